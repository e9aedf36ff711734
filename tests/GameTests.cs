/*
 * Plays the Game scene through Host by tapping objects and sending messages to SceneManager. It
 * checks talk text, item handling, rooms, countdowns and the progress saved in PlayerPrefs. Most
 * tests start stage 1 with GameRun.Stage. The waits of 2.5 s cover the opening before the help's
 * CloseBtn can be tapped. The static import lets Tap and Talk be called without a prefix.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class GameTests {

    [Fact]
    public void Stage1PlaysFromTitleThroughOpToResult() {
        GameRun.Boot();
        Host.Send("SceneManager", "startGame");
        Host.Run(2.2f);
        Assert.Equal("OP", Host.Scene);
        Tap("SkipBtn");
        Host.Run(2.2f);
        Assert.Equal("Game", Host.Scene);
        Host.Run(2.5f);
        Tap("CloseBtn");                                    // help closed: talk 1
        Talk();
        Assert.Null(GameObject.Find("HeaderOff"));          // the talk's close lifts the header block
        Tap("BgOsiire(Clone)");                             // closet middle: talk 14, phone notice
        Talk();
        Tap("PhoneBtn", "CloseSNS");                        // SNS 2: talk 6
        Talk();
        Tap("OsiireClose", "ToOut", "FooterLeft");          // room 1, room 2
        Tap("FooterLeft");                                  // TV off: talk 9-10 builds room 3
        Host.Run(1f);
        Talk(2);
        Host.Run(0.5f);                                     // talk 12: the ghost, phone notice
        Talk();
        Tap("PhoneBtn", "CloseSNS", "siomizu", "ZmItemBgBatu", "FooterRight");
        Host.Run(2.1f);                                     // room 2: the girl
        Tap("FooterRight", "ToOsiire");                     // room 1, back into the closet
        Host.Run(1.6f);
        Assert.Equal("Result", Host.Scene);
        // The first character of the six in "StageCreared" is set for stage 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("100000", PlayerPrefs.GetString("StageCreared"));
    }

    [Fact]
    public void Stage1ClosetToggledFiveTimesBeforeThePhoneIsGameOver() {
        Stage(1);
        Host.Run(2.5f);
        Tap("CloseBtn");
        Talk();
        // Four toggles leave the game running. The fifth toggle brings the ghost, and game over
        // follows 1.1 s later.
        Tap("OsiireClose", "OsiireOpen", "OsiireClose", "OsiireOpen");
        Host.Run(2f);
        Assert.Equal("Game", Host.Scene);
        Tap("OsiireClose");
        Assert.NotNull(GameObject.Find("yuurei(Clone)"));
        Host.Run(1.1f);
        AssertGameOver();
    }

    [Fact]
    public void TalkTypesLetterByLetterSpeedsUpGoesOnAndEndsInTheStageOption() {
        Stage(1);
        Host.Run(2.5f);
        Tap("CloseBtn");
        Talk();
        Host.Send("SceneManager", "setPlayCameraTap", "kitchen");
        Host.Run(0.3f);
        // xUnit takes the expected start first, so this checks that the partly typed label is a
        // prefix of the full row.
        Assert.StartsWith(Label, "Stg1 talk 15");
        Assert.NotEqual("Stg1 talk 15", Label);
        // A tap while the row is still typing completes it instead of moving on.
        Tap("TalkTap");
        Host.Run(0.5f);
        Assert.Equal("Stg1 talk 15", Label);
        Tap("TalkTap");
        Host.Run(2f);
        Assert.Equal("Stg1 talk 16", Label);
        Tap("TalkTap");
        // A tap on the last row closes the talk.
        Assert.Null(GameObject.Find("Talk"));
        Host.Send("SceneManager", "setOsiireMiddleTap");
        Assert.Null(GameObject.Find("PhoneNotice"));
        Talk();
        Assert.NotNull(GameObject.Find("PhoneNotice"));
    }

    [Fact]
    public void ItemsArePickedUpSelectedCombinedAndCancelled() {
        StgBase stg = Stage(1);
        Host.Run(2.5f);
        Tap("CloseBtn");
        Talk();
        Host.Send("SceneManager", "moveView", "3");
        Tap("siomizu");
        Host.Run(2f);
        Assert.Equal("Stg1 talk 44", Label);
        // Closing the zoom and tapping the item4 icon selects it and opens its zoom.
        Tap("ZmItemBgBatu", "item4icon(Clone)");
        Assert.True(GameRun.Get<UISprite>("select4").enabled);
        Assert.NotNull(GameObject.Find("ZmItem_item4(Clone)"));
        Tap("item4icon(Clone)");
        Assert.False(GameRun.Get<UISprite>("select4").enabled);
        Assert.False(GameRun.Get<GameManager>("SceneManager").bItemSelect);
        // Tapping item1 while item4 is selected combines them into item3. item1's icon goes away
        // and the selection is cleared.
        Tap("item4icon(Clone)", "item1icon(Clone)");
        Assert.Contains("item3", (System.Collections.Generic.List<string>)Field(stg, "listItem"));
        Assert.Null(GameObject.Find("item1icon(Clone)"));
        Assert.NotNull(GameObject.Find("item3icon(Clone)"));
        Assert.NotNull(GameObject.Find("ZmItem_item3(Clone)"));
        Assert.False(GameRun.Get<GameManager>("SceneManager").bItemSelect);
    }

    [Fact]
    public void FindingInsideTheSelectedItemDropsItsSelection() {
        Stage(1);
        // Finding inside item1's zoom adds item2, which then becomes the selected item.
        Tap("item1icon(Clone)", "find", "ZmItemBgBatu", "item2icon(Clone)");
        Assert.True(GameRun.Get<UISprite>("select2").enabled);
        Assert.NotNull(GameObject.Find("ZmItem_item2(Clone)"));
    }

    [Fact]
    public void MoveViewSetsTheRoomBeforeItsSpecialAndFlagsAfterTheRoomOptions() {
        StgBase stg = Stage(1);
        Host.Send("SceneManager", "moveView", "2");
        Host.Send("SceneManager", "moveView", "3");
        // iNowBg is already 3 while Bg02 is still shown. Bg03 appears only after two talk rows,
        // and the ghost only after the talk that follows.
        Assert.Equal(3, Field(stg, "iNowBg"));
        Assert.NotNull(GameObject.Find("Bg02(Clone)"));
        Host.Run(1f);
        Talk(2);
        Assert.NotNull(GameObject.Find("Bg03(Clone)"));
        Assert.Null(GameObject.Find("yuurei(Clone)"));
        Host.Run(0.5f);
        Talk();
        Assert.NotNull(GameObject.Find("yuurei(Clone)"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CountDownEndsInGameOverUnlessReleased(bool bRelease) {
        Stage(2);
        Host.Run(2.5f);
        Assert.Null(GameObject.Find("help(Clone)"));
        Host.Send("SceneManager", "setCountDown");
        // After 29.5 s of game time the label reads "30". The further 33 s runs past the end of
        // the count.
        Host.Run(29.5f);
        Assert.Equal("30", GameRun.Get<UILabel>("CountDownLabel").text);
        if (bRelease) Host.Send("SceneManager", "setCountDownKaijyo");
        Host.Run(33f);
        if (bRelease) {
            Assert.Equal("Game", Host.Scene);
            Assert.Null(GameObject.Find("CountDown"));
        } else {
            AssertGameOver();
        }
    }

    [Fact]
    public void GhostEncounterCountPausesAndThenCatchesThePlayer() {
        StgBase stg = Stage(1);
        // Field sets private StgBase fields through reflection.
        Field(stg, "bYuureiEnCountMode", true);
        Host.Send("SceneManager", "setEnCountDown");
        Host.Run(30f);
        Field(stg, "bYuureiEnCountPause", true);
        // While paused, 60 s pass without a game over.
        Host.Run(60f);
        Assert.Equal("Game", Host.Scene);
        Field(stg, "bYuureiEnCountPause", false);
        Host.Send("SceneManager", "startYuureiEnCount");
        Host.Run(32.1f);
        AssertGameOver();
    }

    [Fact]
    public void HiddenItemIsSavedInItemGetedAndItsPanelShowsWhenTheZoomCloses() {
        // Starting from the stored "0001", getting item20 saves "100100".
        Stage(1, "ItemGeted", "0001");
        Host.Send("SceneManager", "ctrlGetItem", "item20");
        Assert.Equal("100100", PlayerPrefs.GetString("ItemGeted"));
        Assert.NotNull(GameObject.Find("ZmItem_item20(Clone)"));
        Tap("ZmItemBgBatu");
        Assert.Equal("kakushi_line_text1", GameRun.Get<UISprite>("kakusiItemName").spriteName);
    }

    [Fact]
    public void SceneEventsAndThePowerGaugeWork() {
        Stage(1);
        GameManager gm = GameRun.Get<GameManager>("SceneManager");
        // AllNotActive is present at first and gone after 1.1 s.
        Assert.NotNull(GameObject.Find("AllNotActive"));
        Host.Run(1.1f);
        Assert.Null(GameObject.Find("AllNotActive"));
        Host.Send("SceneManager", "setOsiireMiddleTap");
        Assert.NotNull(GameObject.Find("Flash1(Clone)"));
        Host.Run(0.6f);
        Assert.Null(GameObject.Find("Flash1(Clone)"));
        gm.goGrayScreen.SetActive(true);
        Host.Run(0.4f);
        Assert.True(gm.goGrayScreen.GetComponent<UISprite>().enabled);
        Host.Send("SceneManager", "setDownPower");
        Tap("PowerBtn", "yes");
        // The precision argument compares to 3 decimal places.
        Assert.Equal(1f, GameObject.FindWithTag("PowerExp").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("play_CM2", GameRun.Get<UISprite>("UnityAdsPopUp(Clone)").spriteName);
        Host.Send("SceneManager", "setGameOver");
        Host.Run(2.1f);
        AssertGameOver();
    }
}
