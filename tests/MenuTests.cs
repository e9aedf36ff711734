/*
 * Drives the menu scenes: stage select, GameOver, Result, gallery and profile. It checks locks,
 * sounds, timed steps, button handlers and which scene each route reaches. LoadedThroughLoad
 * passes only if AppManager's target scene matches and the last two "scene: " log entries are Load
 * followed by that scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

    /// <summary>
    /// GameObject.Find returns only active objects, so a null result means inactive or missing.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }
    static string Sprite(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }
    static bool Played(string clip) {
        // This looks in the manager's children too, and counts only sources that are playing.
        return AudioManager.instance.GetComponentsInChildren<AudioSource>().Any(a => a.clip != null && a.clip.name == clip && a.isPlaying);
    }
    static void LoadedThroughLoad(string scene) {
        Assert.Equal(scene, AppManager.instance.strLoadScene);
        Assert.Equal(new[] { "scene: Load", "scene: " + scene }, Host.Logs.Where(l => l.StartsWith("scene: ")).TakeLast(2));
    }

    [Fact]
    public void StageSelectHidesTheLocksOfOpenStagesAndStartsThroughOpOrGame() {
        GameRun.Boot("ClearStgNum", 2);
        GameRun.Go("StgSelect");
        // With ClearStgNum 2, Lock1 to Lock3 are hidden and Lock4 to Lock7 are shown.
        for (int i = 1; i <= 7; i++) Assert.Equal(i > 3, GameRun.Get<UISprite>("Lock" + i).enabled);
        Assert.True(Host.Tap("Stg1Btn"));
        Host.Run(2.1f);
        // Stage 1 goes through OP, while stage 5 loads Game directly.
        LoadedThroughLoad("OP");
        Assert.Equal(1, AppManager.instance.iChallengeStgNum);
        GameRun.Go("StgSelect");
        Host.Send("SceneManager", "startStg", "5");
        Host.Run(2.1f);
        LoadedThroughLoad("Game");
        Assert.Equal(5, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void GameOverRunsItsSequenceThenGoesToTitle() {
        GameRun.Boot();
        GameRun.Go("GameOver");
        Assert.True(Played("badend"));
        Assert.False(Active("Hand") || Active("DeadEnd") || Active("NextBtn"));
        Host.Run(0.7f);
        Assert.True(Active("Hand"));
        Host.Run(0.7f);
        Assert.True(Active("Redoverray"));
        Host.Run(0.2f);
        Assert.False(Active("Redoverray") || Active("Hand"));
        Assert.True(Active("SunaBg"));
        Host.Run(1.1f);
        Assert.Equal("fadeout2", Sprite("SunaEnd"));
        Assert.True(Active("DeadEnd") && Played("tvoff"));
        // The header stays hidden until the sand screens are gone.
        Assert.False(Active("Header"));
        Host.Run(1.2f);
        Assert.False(Active("SunaBg") || Active("SunaEnd"));
        Assert.True(Active("Header"));
        Assert.True(Host.Tap("NextBtn"));
        Assert.True(Active("FadeIn") && Active("AllNonActive"));
        Host.Run(2.1f);
        Assert.Equal("Title", Host.Scene);
        // Title is reached through Load after GameOver.
        Assert.Contains("scene: Load", Host.Logs.Skip(Host.Logs.LastIndexOf("scene: GameOver")));
    }

    [Fact]
    public void ResultGoesOnToTheNextStageOnce() {
        GameRun.Boot();
        AppManager.instance.iChallengeStgNum = 2;
        GameRun.Go("Result");
        Assert.True(Played("stage_clear"));
        // Stage 2's Result shows AdsBanner2 and not AdsBanner1.
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner2").bShown);
        Assert.False(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
        Assert.True(Active("AllNonActive"));
        Host.Run(1.1f);
        Assert.False(Active("AllNonActive"));
        Assert.True(Host.Tap("NextBtn"));
        Host.Run(0.5f);
        // A second tap 0.5 s later still leaves the stage number at 3 rather than 4.
        Assert.True(Host.Tap("NextBtn"));
        Assert.Equal(3, AppManager.instance.iChallengeStgNum);
        Host.Run(1.6f);
        LoadedThroughLoad("Game");
        Assert.Equal(3, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void GallerySlotsFollowProgressAndTheVideoOpensALockedSlot() {
        // Slot 1 is cleared and its item owned, so it opens the item popup. Slot 2 is cleared but
        // not owned, so it offers the video and shows Hint2. Slots 3 to 6 cannot be tapped.
        GameRun.Boot("StageCreared", "110000", "ItemGeted", "100000");
        GameRun.Go("Gallary");
        Assert.Equal("popUpHiddenItem", GameRun.Get<BtnMng>("ItemBtn1").strFuncName);
        Assert.Equal("popUpChooseMovieAD", GameRun.Get<BtnMng>("ItemBtn2").strFuncName);
        Assert.True(Active("Hint2"));
        for (int i = 3; i <= 6; i++) Assert.False(Host.Tap("ItemBtn" + i) || Active("Hint" + i));
        Assert.True(Active("AfterStoryBtn"));
        Assert.False(Host.Tap("ProfileBtn"));
        Host.Tap("ItemBtn1");
        // While slot 1's popup is open, the slot 2 tap opens no video popup.
        Host.Tap("ItemBtn2");
        Assert.Equal("HiddenItem1", Sprite("PopUpItem"));
        Assert.Equal("Garally_item1", Sprite("ItemName"));
        Assert.Null(GameObject.Find("PopUpChooseMovieAD(Clone)"));
        Host.Tap("CloseBtn");
        Assert.Null(GameObject.Find("PopUpGalleryItem(Clone)"));
        Host.Tap("ItemBtn2");
        Assert.Equal(2, AppManager.instance.iHintItemNo);
        // Watching the video sets slot 2 in "ItemGeted" and switches its button to the item popup.
        Assert.True(Host.Tap("MovieBtn"));
        Host.Run(0.1f);
        Assert.Equal("Gallary", Host.Scene);
        Assert.Equal("110000", PlayerPrefs.GetString("ItemGeted"));
        Assert.Equal("popUpHiddenItem", GameRun.Get<BtnMng>("ItemBtn2").strFuncName);
        Host.Send("SceneManager", "goToAfterStory", "2");
        Host.Run(2.1f);
        LoadedThroughLoad("AfterStory");
        Assert.Equal(2, AppManager.instance.iAfterStory);
    }

    [Fact]
    public void GalleryAfterTheTrueEndAndAReviewHidesAfterStoryAndOpensProfile() {
        GameRun.Boot("ClearFlg", 1, "ReviewFlg", 1);
        GameRun.Go("Gallary");
        Assert.False(Active("AfterStoryBtn"));
        Assert.Equal("Garally_button8", Sprite("ProfileBtn"));
        Assert.True(Host.Tap("ProfileBtn"));
        Assert.Equal("Profile", Host.Scene);
    }

    [Fact]
    public void GalleryWithNoVideoReadyGrantsTheSlotAtOnce() {
        GameRun.Boot("StageCreared", "001000");
        GameRun.Go("Gallary");
        // bReady is static, so finally restores it and later tests are not affected.
        VideoAdNetwork.bReady = false;
        try {
            Host.Tap("ItemBtn3");
            Host.Tap("MovieBtn");
        } finally { VideoAdNetwork.bReady = true; }
        Host.Run(0.1f);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("ad: video"));
        // No video ad is logged, yet slot 3 is saved as owned and its button sprite changes.
        Assert.Equal("001000", PlayerPrefs.GetString("ItemGeted"));
        Assert.Equal("Garally_button3_1", Sprite("ItemBtn3"));
    }

    [Fact]
    public void ProfileSwitchesCharactersAndCyclesTheirParts() {
        GameRun.Boot();
        GameRun.Go("Profile");
        Assert.True(Active("Char1/Shadow"));
        Assert.True(Host.Tap("CharBtn2"));
        // Char1 turns to 90 degrees. At 0.55 s the characters swap, and Char2 turns back to 0.
        Assert.Equal(new Vector3(0, 90, 0), GameRun.Get<TweenRotation>("Char1").to);
        Host.Run(0.55f);
        Assert.False(Active("Char1") || Active("CharBG1") || Active("NameProf1"));
        Assert.True(Active("Char2") && Active("CharBG2") && Active("NameProf2"));
        Assert.Equal(new Vector3(0, 0, 0), GameRun.Get<TweenRotation>("Char2").to);
        Host.Run(0.4f);
        Assert.True(Active("Char2/Shadow"));
        Assert.False(Active("AllNonActive"));
        // The chosen character's button is enlarged to 1.15, and tapping it again does nothing.
        Assert.Equal(1.15f, GameObject.Find("CharBtn2").transform.localScale.x);
        Assert.False(Host.Tap("CharBtn2"));
        Host.Run(0.7f);
        Assert.True(Active("NameProf2/serif"));
        // Each "Head" message moves to the next head sprite: 2, then 3, then back to 1.
        foreach (string n in new[] { "2", "3", "1" }) {
            Host.Send("SceneManager", "charPartsChange", "Head");
            Assert.Equal("Garally_plofile_2head_" + n, Sprite("Char2/Head"));
        }
        Host.Tap("BackBtn");
        Assert.Equal("Gallary", Host.Scene);
    }
}
