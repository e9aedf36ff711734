/*
 * Drives stage 2 through chained helpers, each starting from the state the previous one leaves:
 * StartAndLeaveTheCloset, then ToTheRemoteWithItsBattery, then ToThePeephole. The full run checks
 * the Result scene and the saved clear marks. Two branches end in game over: using the remote
 * outside the closet, and looking through the peephole a second time. One fact checks that the
 * closet stays locked before the phone message is read. The last fact works on stage 3 and calls
 * SceneManager's countdown messages directly.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class Stg2Tests {

    /// <summary>Stage select starts stage 2; talk 1-3, SNS 4, talk 4, out of the closet.</summary>
    static void StartAndLeaveTheCloset() {
        // The clear marks start as "100000", and the full run expects "110000", so clearing stage
        // 2 sets only the second character.
        FromStgSelect(2, "StageCreared", "100000");
        Host.Run(5f);
        Talk(3);
        Tap("PhoneBtn", "CloseSNS");
        Talk();
        Tap("OsiireClose", "ToOut");
    }

    /// <summary>Room 3 (talk 7-10), then room 2: remote, battery and penlight picked up, the battery put in (talk 32).</summary>
    static void ToTheRemoteWithItsBattery() {
        StartAndLeaveTheCloset();
        Tap("FooterRight");
        Host.Run(0.6f);
        Talk(4);
        Tap("FooterRight");
        foreach (string s in new[] { "remocon", "denchi", "penright" }) {
            Tap(s);                                         // its comment types out, then the zoom closes
            Host.Run(2f);
            Tap("ZmItemBgBatu");
        }
        // Tapping item7 onto item6 puts the battery into the remote, and the Null check after the
        // talk shows item7 is used up. item6 stays, because both ToThePeephole and the game-over
        // fact use it later.
        Tap("item7icon(Clone)", "item6icon(Clone)");
        Talk();
        Assert.Null(GameObject.Find("item7icon(Clone)"));
        Tap("ZmItemBgBatu");
    }

    /// <summary>The remote used in the closet turns the TV on; the closet opens on talk 11; the peephole, talk 35 and 14.</summary>
    static void ToThePeephole() {
        ToTheRemoteWithItsBattery();
        Tap("FooterRight", "ToOsiire", "item6icon(Clone)", "yes");
        Assert.NotNull(GameObject.Find("yuurei2(Clone)"));
        Tap("OsiireClose");
        Talk();
        Tap("ToOut", "ToGenkan");
        Talk();
        Tap("nozokiana", "yes");
        Host.Run(4f);
        // The label is checked before TalkTap so that the talk shown after the four-second wait is
        // pinned to talk 35.
        Assert.Equal("Stg2 talk 35", Label);
        Tap("TalkTap");
        Talk();
    }

    [Fact]
    public void Stage2PlaysFromStageSelectToResult() {
        ToThePeephole();
        Tap("ribingu");                                     // the hand and legs: talk 16-18, the countdown
        Talk(3);
        Assert.NotNull(GameObject.Find("CountDown"));
        Tap("PhoneBtn", "CloseSNS", "countDownKaijyoBtn(Clone)");   // SNS 5, the salt water: talk 15
        Host.Run(2.1f);
        Talk();
        Assert.Null(GameObject.Find("CountDown"));
        Tap("ribingu", "ToOsiire");
        Host.Run(1.6f);
        // Clearing stage 2 saves ClearStgNum as 2 and flips only the second mark of StageCreared.
        Assert.Equal("Result", Host.Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("110000", PlayerPrefs.GetString("StageCreared"));
    }

    [Fact]
    public void Stage2RemoteUsedOutsideTheClosetIsGameOver() {
        ToTheRemoteWithItsBattery();
        Tap("item6icon(Clone)", "yes");
        Host.Run(2.1f);
        Assert.Equal("Stg2 talk 31", Label);
        Tap("TalkTap");
        AssertGameOver();
    }

    [Fact]
    public void Stage2PeepholeASecondTimeIsGameOver() {
        ToThePeephole();
        Tap("nozokiana", "yes");
        Host.Run(4f);
        // The scene is still Game after four seconds, and the check passes only after 0.2 more,
        // which pins when the game-over change falls.
        Assert.Equal("Game", Host.Scene);
        Host.Run(0.2f);
        AssertGameOver();
    }

    [Fact]
    public void Stage2ClosetStaysShutUntilThePhoneMessageIsRead() {
        Stage(2);
        Host.Run(5f);
        Talk(3);
        Tap("OsiireClose");
        Host.Run(2f);
        Assert.Equal("Stg2 talk 26", Label);
        Tap("TalkTap");
        // A refused closet tap keeps the closed sprite on and the open sprite off, adds no ToOut
        // button, and leaves the phone notice waiting.
        Assert.True(GameRun.Get<UISprite>("OsiireClose").enabled);
        Assert.False(GameRun.Get<UISprite>("OsiireOpen").enabled);
        Assert.Null(GameObject.Find("ToOut"));
        Assert.NotNull(GameObject.Find("PhoneNotice"));
        Tap("PhoneBtn", "CloseSNS");
        Talk();
        Tap("OsiireClose", "ToOut");
    }

    [Fact]
    public void TheReleaseButtonCallsSetCountDownKaijyoWhereTheStageHasNoSaltWater() {
        StgBase stg = Stage(3);
        Host.Send("SceneManager", "setCountDown");
        Host.Send("SceneManager", "setCountDownKaijyoBtn");
        // With no salt water on stage 3, the release button message still sets bCountDownKaijyo,
        // which is read by name.
        Assert.True((bool)Field(stg, "bCountDownKaijyo"));
    }
}
