/*
 * Drives stage 5 from the knocks at the door to the NormalEnd scene, and checks its refusals and
 * game overs. ToTheDoor returns the StgBase from Stage so that tests can read its fields by name.
 * DoorOpened builds on it by refusing the first knock and answering the second. Answering the
 * first knock leads to game over, and so does a second look through the peephole after the ghost
 * has been seen.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class Stg5Tests {

    /// <summary>Stage 5 from its start to the door question at the first knock.</summary>
    static StgBase ToTheDoor() {
        // The marks "111100" are set before the stage starts. The normal end later expects
        // "111110".
        StgBase stg = Stage(5, "StageCreared", "111100");
        Host.Run(6f);
        Talk(3);                                            // talks 1-3: phone notice
        Tap("PhoneBtn", "CloseSNS");                        // SNS 10: talk 5
        Talk();
        Host.Run(2.6f);                                     // the entrance: talk 42
        Talk();
        Host.Run(1f);                                       // the first knock: talk 47
        Talk();
        Host.Run(1.6f);
        // The door question appears only after the first knock's talk and a further 1.6-second
        // wait.
        Assert.NotNull(GameObject.Find("doorEventQuestion(Clone)"));
        return stg;
    }

    /// <summary>On to the second knock, answered: Yurika, talk 9.</summary>
    static StgBase DoorOpened() {
        StgBase stg = ToTheDoor();
        // Refusing the first knock is what brings the second knock, talk 48, and its own question.
        Tap("no");                                          // ignored: the second knock, talk 48
        Host.Run(2f);
        Talk();
        Host.Run(1.6f);
        Tap("yes");
        Host.Run(5.1f);
        // The AllNotActive blocker is gone once the door is answered and talk 9 has played.
        Assert.Null(GameObject.Find("AllNotActive"));       // talk 9 lifted the block
        Talk();
        return stg;
    }

    [Fact]
    public void Stage5PlaysToNormalEndWithTheToyInTheBath() {
        DoorOpened();
        Tap("FooterLeft", "senmenjyo", "kibako", "bgzoom_kibako");     // room 7: item17, its dial
        // The dial sequence is eleven taps across four dials, and it must finish before the Key
        // tap can yield item19.
        foreach (string s in "four four three three three two one one one one one".Split(' ')) Tap(s);
        Host.Run(2f);
        Tap("Key");                                                     // item18 opened: item19
        Host.Run(2f);
        Tap("ZmItemBgBatu", "rouka", "FooterLeft", "nikairouka");
        Host.Run(2f);
        Tap("FooterLeft");                                              // room 11: talk 29
        Talk();
        Tap("item19icon(Clone)", "ZmItemBgBatu", "syosai");             // talk 40: the study
        Talk();
        Tap("hondana");                                                 // item30
        Host.Run(2f);
        Tap("ZmItemBgBatu", "item30icon(Clone)", "ZmItemBgBatu", "tukue");
        Talk();                                                         // talk 41: the drawer
        Tap("batu_daiyaru", "item18icon(Clone)", "ZmItemBgBatu", "item18icon(Clone)", "tukue");  // closed, nothing selected: open again
        Tap("bgzoom_tukue(Clone)");                                     // item31
        Host.Run(2f);
        Tap("ZmItemBgBatu", "ToNikairouka", "FooterRight", "kaidan");
        Host.Run(2f);
        Tap("FooterRight", "senmenjyo", "FooterLeft");                  // to the bath: the knife, talk 30
        Assert.NotNull(GameObject.Find("Bg07(Clone)"));
        Talk();
        Host.Run(1.1f);
        Tap("bgzoom_houtyou(Clone)");
        Talk(4);                                                        // talks 31-34: the bath
        Tap("item31icon(Clone)", "ZmItemBgBatu", "yokusou", "nuigurumi_yokusou", "yes");
        Host.Run(3.2f);
        // Putting item31 into the bath and answering yes leads to NormalEnd and sets the fifth
        // clear mark.
        Assert.Equal("NormalEnd", Host.Scene);
        Assert.Equal("111110", PlayerPrefs.GetString("StageCreared"));
    }

    [Fact]
    public void AnsweringTheFirstKnockIsGameOver() {
        ToTheDoor();
        // Answering yes at the first knock stays in Game for 2.9 seconds. The extra 0.2 seconds
        // brings game over.
        Tap("yes");
        Host.Run(2.9f);
        Assert.Equal("Game", Host.Scene);
        Host.Run(0.2f);
        AssertGameOver();
    }

    [Fact]
    public void TheClosetStaysShutWhileThePhoneHasNotRung() {
        StgBase stg = Stage(5);
        Host.Run(1.1f);
        Tap("OsiireClose");
        Host.Run(2f);
        Assert.Equal("Stg5 talk 4", Label);
        Tap("TalkTap");
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("Talk"));
        Assert.True(Get<UISprite>("OsiireClose").enabled);
        Assert.False(Get<UISprite>("OsiireOpen").enabled);
        Assert.Null(GameObject.Find("ToOut"));
        Assert.Null(GameObject.Find("Bg05(Clone)"));
        // When the closet is refused before the phone rings, iPhoneTalkState reads 9, and neither
        // ToOut nor room 5's background is created.
        Assert.Equal(9, Field(stg, "iPhoneTalkState"));
    }

    [Fact]
    public void ThePeepholeShowsTheGhostOnceAndTheSecondLookIsGameOver() {
        StgBase stg = DoorOpened();
        Tap("nozokiana", "yes");                            // the base's scNozokianaAction
        Host.Run(2.1f);
        Assert.NotNull(GameObject.Find("yuureiZm(Clone)"));
        Assert.Null(GameObject.Find("nozokianaZoom"));
        // The flag set by the first look is what makes the ribingu tap show talk 16. A second
        // peephole tap then shows jyuuketueye and, after 5.1 seconds, game over.
        Assert.Equal(true, Field(stg, "bScNozokianaFirstAction"));
        Talk();
        Tap("ribingu");                                     // Stg5 reads the flag: talk 16
        Host.Run(2f);
        Assert.Equal("Stg5 talk 16", Label);
        Tap("nozokiana");                                   // the base's scJyuuketuEnd
        Assert.NotNull(GameObject.Find("jyuuketueye"));
        Host.Run(5.1f);
        AssertGameOver();
    }
}
