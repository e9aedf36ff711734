/*
 * Boots the game into the Title scene and checks what Title offers: the persistent managers, some
 * sound volumes and which ad banner shows. Each test boots afresh, optionally with saved progress.
 * It then drives SceneManager by message or tap and advances time with Host.Run to observe scene
 * changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests {

    [Fact]
    public void StartBringsUpTitleWithThePersistentManagers() {
        GameRun.Boot();
        Assert.Equal("Title", Host.Scene);
        Assert.NotNull(AppManager.instance);
        Assert.NotNull(PPManager.instance);
        Assert.NotNull(AdsManager.instance);
        Assert.Equal(1.0f, AudioManager.instance._ReturnSoundVolume("start_button"));
        Assert.Equal(0.5f, AudioManager.instance._ReturnSoundVolume("button"));
        Assert.Equal(0.7f, AudioManager.instance._ReturnSoundVolume("cancel"));
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
        Assert.False(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner2").bShown);
    }

    [Fact]
    public void StartGameWithNoProgressGoesThroughLoadToOP() {
        GameRun.Boot();
        Host.Send("SceneManager", "startGame");
        // The scene is still Title at 1.9 s, and Load has been logged by 2.1 s, so the switch
        // falls between the two.
        Host.Run(1.9f);
        Assert.Equal("Title", Host.Scene);
        Host.Run(0.2f);
        Assert.Contains("scene: Load", Host.Logs);
        Assert.Equal("OP", AppManager.instance.strLoadScene);
    }

    [Fact]
    public void StartGameAfterStageThreeGoesToStageFour() {
        // Saved progress of 3 cleared stages makes startGame pick stage 3 + 1 = 4 instead of OP.
        GameRun.Boot("ClearStgNum", 3);
        Host.Send("SceneManager", "startGame");
        Host.Run(2.1f);
        Assert.Equal("Game", AppManager.instance.strLoadScene);
        Assert.Equal(4, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void HelpOpensOnceAndCloses() {
        GameRun.Boot();
        Host.Send("SceneManager", "openHelpPopUp");
        // The second call must not add another popup: exactly one help(Clone) is expected under
        // HelpParent.
        Host.Send("SceneManager", "openHelpPopUp");
        Assert.Single(GameObject.Find("HelpParent").GetComponentsInChildren<Transform>(), t => t.name == "help(Clone)");
        Assert.True(Host.Tap("CloseBtn"));
        Assert.Null(GameObject.Find("help(Clone)"));
    }

    [Fact]
    public void NextSceneTitleComesBackToAFreshTitleWithOneOfEachManager() {
        GameRun.Boot();
        AppManager app = AppManager.instance;
        Host.Tap("StgSelectBtn");
        Host.Send("SceneManager", "nextScene", "Title");
        Host.Run(2.2f);
        Assert.Equal("Title", Host.Scene);
        // The same instance after the reload, plus the single-object counts, show the managers
        // carry over without duplicates.
        Assert.Same(app, AppManager.instance);
        Assert.Single(Object.FindObjectsOfType<AppManager>());
        Assert.Single(Object.FindObjectsOfType<PPManager>());
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Single(Object.FindObjectsOfType<AdsManager>());
    }
}
