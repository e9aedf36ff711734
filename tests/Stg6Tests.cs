using UnityEngine;
using Xunit;
using static GameRun;

public class Stg6Tests {

    /// <summary>Stage 6 from its start: talk 1-6, the phone (SNS 13), out of the closet into room 1.</summary>
    static StgBase Out() {
        StgBase stg = Stage(6, "StageCreared", "111110");
        Host.Run(5f);
        Talk(6);
        Tap("PhoneBtn", "CloseSNS", "OsiireClose", "ToOut");
        return stg;
    }

    [Fact]
    public void Stage6CandlesLitInOrderEndInResult() {
        Out();
        Tap("ToGenkan", "FooterLeft", "FooterLeft", "nikairouka");     // rooms 5, 6, 9, up the stairs
        Host.Run(2f);
        Tap("ryousinsinnsitu", "lighter");                               // room 14: the lighter (item32)
        Host.Run(2f);
        Tap("ZmItemBgBatu", "backryousin", "FooterLeft", "syosai");      // rooms 10, 11, the study (15)
        Tap("item32icon(Clone)", "ZmItemBgBatu", "rousoku");             // the lighter chosen, the candles: talk 19
        Talk();
        string[] order = { "12", "4", "2", "10", "9", "5", "7" };
        foreach (string n in order) Tap("Num" + n);
        foreach (string n in order) Assert.Equal("bgzoom_15_1_1", Get<UISprite>("Num" + n).spriteName);
        Assert.NotEqual("bgzoom_15_1_1", Get<UISprite>("Num1").spriteName);
        Host.Run(2f);                                                    // they go out: the torn piece is left
        Tap("kirehasi");
        Host.Run(0.3f);
        Tap("ZmItemBgBatu");                                             // closing the half-typed comment: talk 8-9
        Talk(2);
        Host.Run(1.6f);
        Assert.Equal("Result", Host.Scene);
        Assert.Equal(6, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("111111", PlayerPrefs.GetString("StageCreared"));
    }

    [Fact]
    public void Stage6SideItemsTheDiaryAndTheLighterOntoTheTangerine() {
        Out();
        Tap("FooterRight", "ToBg04", "mikan");                           // room 4: the tangerine, item33
        Host.Run(2f);
        Assert.Equal("Stg6 talk 16", Label);
        Tap("ZmItemBgBatu", "item33icon(Clone)", "item33icon(Clone)");   // onto itself: the selection drops
        Assert.False(Get<UISprite>("select33").enabled);
        Assert.NotNull(GameObject.Find("item33icon(Clone)"));
        Tap("ZmItemBgBatu", "ribingu", "ToGenkan", "zugara_bg5");        // room 5: item35
        Host.Run(2f);
        Tap("ZmItemBgBatu", "FooterLeft", "FooterLeft", "nikairouka");
        Host.Run(2f);
        Tap("ryousinsinnsitu", "lighter");                               // room 14: item32
        Host.Run(2f);
        Tap("ZmItemBgBatu", "backryousin", "jisitu", "futon", "zugara"); // room 12, under the futon: item34
        Host.Run(2f);
        Assert.Equal("Stg6 talk 18", Label);
        Tap("ZmItemBgBatu", "backjisitu", "FooterLeft", "syosai", "koukannikki");  // the diary: hidden item25
        Assert.Equal("000001", PlayerPrefs.GetString("ItemGeted"));
        Assert.Null(GameObject.Find("item25icon(Clone)"));
        Tap("ZmItemBgBatu");
        Assert.NotNull(GameObject.Find("kakusiItemPanel(Clone)"));
        Tap("item32icon(Clone)", "item33icon(Clone)");                   // the combine: item36
        Assert.True(Get<TweenAlpha>("ZmItem_item36(Clone)").enabled);
        Host.Run(2f);
        Assert.Equal("Stg6 talk 17", Label);
        Assert.Null(GameObject.Find("item33icon(Clone)"));
        foreach (string s in new[] { "32", "34", "35", "36" }) Assert.NotNull(GameObject.Find("item" + s + "icon(Clone)"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Stage6PeepholeTwiceOrTheGhostCountRunningOutIsGameOver(bool bEnCount) {
        Out();
        if (bEnCount) {
            Tap("ToGenkan", "FooterLeft", "FooterLeft", "nikairouka");
            Host.Run(2f);
            // talk 50 (Next) - 51 (End) starts the count; stage 6 never shows the red thread, so its tap is sent
            Host.Send("SceneManager", "setBgCollider", "rouka_akaiito");
            Talk(2);
            Host.Run(56f);
            Assert.Equal("Game", Host.Scene);
            Host.Run(7f);
        } else {
            Tap("ToGenkan", "nozokiana", "yes");                         // the ghost: talk 35
            Host.Run(2.5f);
            Talk();
            Tap("nozokiana");                                            // the second look
            Host.Run(5.5f);
        }
        AssertGameOver();
    }

    [Fact]
    public void Stage6ClosetStaysShutBeforeThePhoneRings() {
        StgBase stg = Stage(6);
        Host.Run(1.5f);
        Tap("OsiireClose");
        Host.Run(2.5f);
        Assert.Equal("Stg6 talk 10", Label);
        Assert.True(Get<UISprite>("OsiireClose").enabled);
        Assert.False(Get<UISprite>("OsiireOpen").enabled);
        Assert.Null(GameObject.Find("ToOut"));
        Assert.Null(GameObject.Find("PhoneNotice"));
        Assert.Equal(12, Field(stg, "iPhoneTalkState"));
        Tap("TalkTap");
        Assert.Null(GameObject.Find("Talk"));
        Host.Run(4f);
        Assert.Equal("Stg6 talk 1", Label);                              // the stage's start talk still comes
    }
}
