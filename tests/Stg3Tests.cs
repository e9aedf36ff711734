using UnityEngine;
using Xunit;
using static GameRun;

public class Stg3Tests {

    /// <summary>Stage 3 as stage select starts it; talk 1-3, SNS 6, talk 5, then out of the closet into room 1.</summary>
    static void Out(int iCleared = 2, string strCleared = "110000") {
        Stage(3, "ClearStgNum", iCleared, "StageCreared", strCleared);
        Host.Run(5.1f);
        Talk(3);                                                        // talk 1-3: phone notice
        Tap("PhoneBtn", "CloseSNS");                                    // SNS 6: talk 5
        Talk();
        Tap("OsiireClose", "ToOut");
    }

    /// <summary>On to the call (talk 68-70, the phone rings) and back down to room 2, item11 still selected.</summary>
    static void ToTheRingingPhone(int iCleared = 2, string strCleared = "110000") {
        Out(iCleared, strCleared);
        Tap("FooterLeft", "FooterLeft", "sio");                         // room 2, room 3: salt (item8)
        Host.Run(2f);
        Tap("ZmItemBgBatu", "ToBg04", "water");                         // room 4: water (item9)
        Host.Run(2f);
        Tap("ZmItemBgBatu", "item8icon(Clone)", "item9icon(Clone)");    // combined: item10
        Host.Run(2f);
        Tap("ZmItemBgBatu", "ribingu", "ToGenkan", "kutubera");         // room 1, room 5: shoehorn (item11)
        Host.Run(2f);
        Tap("ZmItemBgBatu", "FooterLeft");                              // room 6: talk 6
        Talk();
        Tap("item10icon(Clone)", "senmenjyo", "yes");                   // item10 used: talk 42
        Talk();
        Tap("ZmItemBgBatu", "senmenjyo", "FooterLeft");                 // room 7, room 8: talk 9-10
        Talk(2);
        Tap("FooterRight", "rouka", "FooterLeft");                      // room 7, room 6, room 9: talk 11
        Talk();
        Tap("nikairouka");
        Host.Run(2f);                                                   // room 10
        Tap("jisitu", "item11icon(Clone)", "orugoru", "orugorusnap");   // room 12: item12, its snap item13
        Host.Run(2f);
        Tap("ZmItemBgBatu");                                            // talk 68-70
        Talk(2);
        Assert.Contains("[playing phone_call]", Host.Show());
        Talk();
        Tap("backjisitu", "kaidan");                                    // room 10, down to room 9
        Host.Run(2f);
        Tap("FooterRight", "FooterRight", "ribingu", "FooterLeft");     // room 6, 5, 1, 2
    }

    [Theory]
    [InlineData(2, "110000", 3, "111000")]
    [InlineData(6, "111111", 6, "111111")]                                 // a replay keeps the later stages' marks
    public void Stage3PlaysFromItsStartToResultWithTheBirthdayCard(int iCleared, string strCleared, int iClearedAfter, string strClearedAfter) {
        ToTheRingingPhone(iCleared, strCleared);
        Tap("birthdaycard");                                            // item11 on it: hidden item 22
        Assert.Equal("001000", PlayerPrefs.GetString("ItemGeted"));
        Host.Run(2f);
        Tap("ZmItemBgBatu");
        Assert.Equal("kakushi_line_text3", Get<UISprite>("kakusiItemName").spriteName);
        Tap("FooterRight");                                             // room 1: talk 57, the phone
        Talk();
        Tap("dennwa", "no");                                            // talk 48-56, 49 stops the ring
        Talk(2);
        Assert.DoesNotContain("[playing phone_call]", Host.Show());
        Talk(7);
        Host.Run(1.6f);
        Assert.Equal("Result", Host.Scene);
        Assert.Equal(iClearedAfter, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal(strClearedAfter, PlayerPrefs.GetString("StageCreared"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Stage3TakingTheRingingPhoneOrPeepingTwiceIsGameOver(bool bPhone) {
        if (bPhone) {
            ToTheRingingPhone();
            Tap("FooterRight");                                         // room 1: talk 57
            Talk();
            Tap("dennwa", "yes");                                       // talk 58-59
            Talk();
            Host.Run(2f);
            Assert.Equal("Stg3 talk 59", Label);
            Tap("TalkTap");
        } else {
            Out();
            Tap("ToGenkan", "nozokiana", "yes");                        // the ghost: talk 35
            Host.Run(2f);
            Talk();
            Assert.Equal("Game", Host.Scene);
            Tap("nozokiana");                                           // eyes, then the game-over fade
            Host.Run(5f);
        }
        Host.Run(0.2f);
        AssertGameOver();
    }

    [Fact]
    public void RefusedTapsChangeOnlyWhatTheCodeSays() {
        Stage(3);
        Host.Run(5.1f);
        Talk(3);
        Tap("OsiireClose");                                             // no SNS yet: locked, talk 25
        Host.Run(2f);
        Assert.Equal("Stg3 talk 25", Label);
        Tap("TalkTap");
        Assert.True(Get<UISprite>("OsiireClose").enabled);
        Assert.False(Get<UISprite>("OsiireOpen").enabled);
        Assert.Null(GameObject.Find("ToOut"));
        Assert.NotNull(GameObject.Find("PhoneNotice"));
        Tap("PhoneBtn", "CloseSNS");
        Talk();
        Tap("OsiireClose", "ToOut", "FooterRight", "sio");              // room 3: salt (item8)
        Host.Run(2f);
        Tap("ZmItemBgBatu", "FooterLeft", "ToGenkan", "FooterLeft");    // room 1, 5, 6: talk 6
        Talk();
        Tap("item8icon(Clone)", "senmenjyo");                           // item8 has no use here
        Assert.NotNull(GameObject.Find("Bg06(Clone)"));
        Assert.Null(GameObject.Find("Talk"));
        Assert.Null(GameObject.Find("Item10UseQuestion(Clone)"));
        Assert.True(Get<UISprite>("select8").enabled);
    }
}
