/*
 * Drives stage 4 from stage select to Result, and checks its two game-over paths and two refused
 * actions. OutOfTheCloset does not start a stage itself, so every caller must call FromStgSelect
 * or Stage first. The long fact walks the rooms in order: the key, the calendar, the dial lock,
 * the handkerchief, the photo piece, the countdown and the closet, and finally the photo stand.
 * The shorter tests skip the walk by sending ctrlGetItem and moveView straight to SceneManager.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class Stg4Tests {

    /// <summary>Talk 1 ends with the phone's notice; SNS 8 closed gives talk 2; then out of the closet into room 1.</summary>
    static void OutOfTheCloset() {
        Host.Run(7f);
        Talk();
        Tap("PhoneBtn", "CloseSNS");
        Talk();
        Tap("OsiireClose", "ToOut");
    }

    [Fact]
    public void Stage4PlaysFromStageSelectToResult() {
        // The stage starts with ClearStgNum 3 and marks "111000". The end asserts 4 and "111100".
        FromStgSelect(4, "ClearStgNum", 3, "StageCreared", "111000");
        OutOfTheCloset();
        Tap("ToGenkan", "FooterLeft", "senmenjyo", "blood", "yes");    // room 5, 6, 7: the blood washed away
        Host.Run(1f);
        Tap("bloodunderkey", "ZmItemBgBatu", "rouka", "FooterLeft", "nikairouka");  // item14; room 6, 9, upstairs
        Host.Run(2f);
        Tap("FooterLeft", "item14icon(Clone)", "ZmItemBgBatu", "ryousinsinnsitu"); // room 11: the key opens the door
        Talk();                                                         // talk 31: room 14
        Tap("karenda", "bgzoom_karenda(Clone)");
        Assert.Equal("bgzoom_14_1_2", Get<UISprite>("bgzoom_karenda(Clone)").spriteName);
        // Three more taps on the calendar zoom step past its pages until the zoom object is gone.
        Tap("bgzoom_karenda(Clone)", "bgzoom_karenda(Clone)", "bgzoom_karenda(Clone)");
        Assert.Null(GameObject.Find("bgzoom_karenda(Clone)"));
        Tap("syuunou");                                                 // the lock: 0-7-4-3
        // Each dial is tapped once per step. "three" is tapped 7 times, "two" 4 times and "one" 3
        // times, and the sprite check confirms "three" shows count_7.
        foreach (var (strDial, iTaps) in new[] { ("three", 7), ("two", 4), ("one", 3) })
            for (int i = 0; i < iTaps; i++) Tap(strDial);
        Assert.Equal("count_7", Get<UISprite>("three").spriteName);
        Host.Run(1.1f);
        Talk(2);                                                        // talk 3-4
        Tap("hankati");                                                 // item15 and its comment
        Host.Run(2f);
        Tap("ZmItemBgBatu", "ryousinPic");                              // the photo
        Talk();                                                         // talk 24
        Tap("item15icon(Clone)", "ZmItemBgBatu", "bgzoom_ryousinPic(Clone)", "pic_hahen"); // wiped: item16
        Host.Run(2f);
        Tap("ZmItemBgBatu", "backryousin", "jisitu");                   // room 10, 12: talk 36, 5, 37 and the countdown
        Talk(3);
        Assert.NotNull(GameObject.Find("CountDown"));
        Tap("FooterLeft", "ToOsiire");                                  // room 13's closet releases it
        Host.Run(2f);
        Talk(3);                                                        // talk 6-7, 39; the music box holds talk 40
        // Host.Tap returns false here: the music box holds talk 40, so TalkTap cannot advance it
        // until the 9.5-second wait has passed.
        Assert.False(Host.Tap("TalkTap"));
        Assert.Null(GameObject.Find("CountDown"));
        Host.Run(9.5f);
        Talk();
        Host.Run(4f);                                                   // the ghost passes: talk 8-9
        Assert.NotNull(GameObject.Find("yuurei3(Clone)"));
        Talk(2);
        Tap("OsiireClose", "ToOut", "FooterRight");                     // room 13, room 12: talk 10
        Talk();
        Tap("syasintate");
        Talk();                                                         // talk 34
        Tap("item16icon(Clone)", "ZmItemBgBatu", "bgzoom_syasintate(Clone)");
        Host.Run(1.6f);
        Assert.Equal("Result", Host.Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("111100", PlayerPrefs.GetString("StageCreared"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Stage4IsGameOverOnASecondPeepholeLookOrWhenTheCountdownRunsOut(bool bPeephole) {
        Stage(4);
        if (bPeephole) {
            OutOfTheCloset();
            Tap("ToGenkan", "nozokiana", "yes");
            Host.Run(2f);
            Talk();                                                     // talk 35: the ghost at the door
            Tap("nozokiana");
            Host.Run(3f);
        } else {
            Host.Run(7f);
            Talk();                                                     // talk 1
            // item16 is given and room 12 entered by message, which skips the item walk and lets
            // the countdown start from talk 36, 5 and 37.
            Host.Send("SceneManager", "ctrlGetItem", "item16");
            Host.Run(2f);
            Tap("ZmItemBgBatu");
            Host.Send("SceneManager", "moveView", "12");
            Talk(3);                                                    // talk 36, 5, 37: the countdown
            // After 57 seconds the scene is still Game. The extra 1.5 seconds brings the game-over
            // fade, where both branches meet.
            Host.Run(57f);
            Assert.Equal("Game", Host.Scene);
            Host.Run(1.5f);
        }
        Assert.NotNull(GameObject.Find("GameOverFade(Clone)"));
        Host.Run(2.1f);
        AssertGameOver();
    }

    [Fact]
    public void TheClosetBeforeThePhoneAndAnItemWithNoUseOnThePhotoStandOnlyTalk() {
        StgBase stg = Stage(4);
        Host.Run(1.5f);
        Tap("OsiireClose");
        Host.Run(2f);
        Assert.Equal("Stg4 talk 28", Label);
        Assert.True(Get<UISprite>("OsiireClose").enabled);
        Assert.False(Get<UISprite>("OsiireOpen").enabled);
        Assert.Null(GameObject.Find("ToOut"));
        // While the closet is refused before the phone talk, iPhoneTalkState reads 7.
        Assert.Equal(7, Field(stg, "iPhoneTalkState"));
        Tap("TalkTap");
        Host.Run(5f);
        Talk();                                                         // talk 1
        Host.Send("SceneManager", "ctrlGetItem", "item14");
        Host.Run(2f);
        Tap("ZmItemBgBatu");
        Host.Send("SceneManager", "moveView", "12");
        Tap("syasintate");
        Talk();                                                         // talk 34
        // item14 has no use on the photo stand: the zoom stays, the second photo zoom never
        // appears, item14 stays selected and no talk opens.
        Tap("item14icon(Clone)", "ZmItemBgBatu", "bgzoom_syasintate(Clone)");
        Host.Run(2f);
        Assert.NotNull(GameObject.Find("bgzoom_syasintate(Clone)"));
        Assert.Null(GameObject.Find("bgzoom_syasintate2(Clone)"));
        Assert.True(Get<GameManager>("SceneManager").bItemSelect);
        Assert.True(Get<UISprite>("select14").enabled);
        Assert.Null(GameObject.Find("Talk"));
        Assert.Equal("Game", Host.Scene);
    }
}
