using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameRun;

public class Stg7Tests {

    /// <summary>From stage select through the photo and the flashback to talk 13, which starts the countdown.</summary>
    static void ToCountDown(string strItemGeted) {
        FromStgSelect(7, "ItemGeted", strItemGeted);
        Host.Run(5f);
        Talk();                                                         // talk 1
        Tap("syasintate");                                              // the photo stand: talk 35
        Talk();
        Tap("item37icon(Clone)", "bgzoom_syasintate2(Clone)", "ZmItemBgBatu");  // the photo fits: talk 4-5
        Talk(2);
        Host.Run(3.6f);                                                 // the flashback: talk 73-84
        Assert.NotNull(GameObject.Find("BgKaisou(Clone)"));
        Talk(12);
        Assert.Null(GameObject.Find("Footer"));                         // no arrows while the flashback fades out
        Host.Run(3.6f);                                                 // room 12 again: talk 6-13, item31 at 12
        Talk(8);
        Assert.NotNull(GameObject.Find("item31icon(Clone)"));
        Assert.NotNull(GameObject.Find("CountDown"));
    }

    /// <summary>Hides in room 13's closet (the ghost passes: talk 15), comes out (the encounter count starts) and goes down to room 1.</summary>
    static void HideThenDownToRoom1() {
        Tap("FooterLeft", "ToOsiire");
        Host.Run(8f);
        Talk();
        Tap("OsiireClose", "ToOut");
        Assert.Null(GameObject.Find("CountDown"));
        Tap("FooterRight", "backjisitu", "kaidan");
        Host.Run(2f);
        Tap("FooterRight", "FooterRight", "ribingu");
    }

    [Fact]
    public void AllHiddenItemsEndInTrueEndThroughTheFinalTalkAndTheCloset() {
        ToCountDown("111111");
        HideThenDownToRoom1();
        Tap("FooterLeft", "FooterRight");                               // into room 1: the phone rings, talk 19-21
        Host.Run(2f);
        Assert.Equal("Stg7 talk 19", Label);
        Tap("TalkTap");
        Talk(2);
        Tap("ToOsiire");
        Host.Run(2.1f);
        Assert.Equal("TrueEnd", Host.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("ClearFlg"));
    }

    [Fact]
    public void FewerHiddenItemsEndInNormalEndThroughTheBath() {
        ToCountDown("111110");
        HideThenDownToRoom1();
        Tap("FooterLeft", "yokusitukey");                               // room 2: the bathroom key (item38)
        Host.Run(2f);
        Tap("ZmItemBgBatu");
        Tap("FooterRight", "ToGenkan", "FooterLeft");                   // room 6
        Tap("item38icon(Clone)", "ZmItemBgBatu", "senmenjyo");          // talk 22 opens the washroom
        Talk();
        Tap("FooterLeft", "item31icon(Clone)", "ZmItemBgBatu", "yokusou", "nuigurumi_yokusou");
        Host.Run(3.1f);
        Assert.Equal("NormalEnd", Host.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("ClearFlg"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheCountDownOrTheEncounterRunningOutIsGameOver(bool bHide) {
        ToCountDown("000000");
        if (bHide) HideThenDownToRoom1();
        Host.Run(59f);
        Assert.Equal("Game", Host.Scene);
        Host.Run(3.2f);
        AssertGameOver();
    }

    [Fact]
    public void AnItemWithNoUseOnTheWashroomDoorChangesNothingAndNoItemFindsItLocked() {
        StgBase stg = Stage(7);
        Host.Run(5f);
        Talk();
        Host.Send("SceneManager", "moveView", "6");
        Tap("item37icon(Clone)", "ZmItemBgBatu", "senmenjyo");
        Assert.Equal(6, Field(stg, "iNowBg"));
        Assert.Null(GameObject.Find("Talk"));
        Assert.Contains("item37", (List<string>)Field(stg, "listItem"));
        Assert.True(GameRun.Get<UISprite>("select37").enabled);
        Tap("item37icon(Clone)", "senmenjyo");
        Host.Run(2f);
        Assert.Equal("Stg7 talk 18", Label);
        Assert.NotNull(GameObject.Find("Bg06(Clone)"));
    }

    [Fact]
    public void ThePeepholeShowsTheGhostThenTheBaseJyuuketuEndOnASecondLook() {
        Stage(7);
        Host.Run(5f);
        Talk();
        Host.Send("SceneManager", "moveView", "5");
        Tap("nozokiana", "yes");                                        // the first look: the ghost, talk 35
        Host.Run(2f);
        Talk();
        Assert.DoesNotContain(Host.Logs, l => l.Contains("Exception"));
        Tap("nozokiana");                                               // a second look through the peephole
        Assert.NotNull(GameObject.Find("jyuuketueye"));
        Host.Run(3.1f);
        Assert.NotNull(GameObject.Find("GameOverFade(Clone)"));
        Host.Run(2f);
        AssertGameOver();
    }
}
