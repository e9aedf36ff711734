using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story scenes OP, NormalEnd, TrueEnd and AfterStory, played from their CSV files.</summary>
public class StoryTests {
    static bool On(string name) { return GameObject.Find(name) != null; }
    static string Sprite(string name) { return GameRun.Get<UISprite>(name).spriteName; }
    static string Label() { return GameRun.Get<UILabel>("Label").text; }
    static bool Playing(string clip) { return Host.Show().Contains("[playing " + clip + "]"); }
    // one tap, then time for the row to type out (or for its 3 s fade)
    static void Next(float seconds = 3.5f) { Assert.True(Host.Tap("Tap")); Host.Run(seconds); }
    // no script error on the way (Game and Gallary are not there yet)
    static void NoErrors() { Assert.DoesNotContain(Host.Logs, l => l.StartsWith("error")); }

    [Fact]
    public void OpTypesRowsAdvancesWithCharacterImageFadeAndMusicAndEndLoadsStageOne() {
        GameRun.Boot();
        GameRun.Go("OP");
        Host.Run(0.3f);
        Assert.StartsWith("O", Label());
        Assert.Equal("Chara1_1", Sprite("CharFace"));
        Next(0.3f);                                    // while typing: only faster (8 letters a second, then 30)
        Assert.Equal("OP\nrow 0", Label());
        Assert.Equal("serifu1", Sprite("CharName"));
        Next();
        Assert.Equal("OP\nrow 1", Label());
        Assert.Equal(new[] { "serifu2", "Chara2_1", "Chara2", "uiaChar2" },
            new[] { Sprite("CharName"), Sprite("CharFace"), Sprite("CharBody"), GameRun.Get<UISprite>("CharFace").atlas.name });
        Assert.Equal("2", GameRun.Get<BtnMng>("Tap").strArrArgs[0]);
        Next(0.5f);                                    // row 2: the first white fade hides the talk for 3 s
        Assert.True(On("WhiteFade"));
        Assert.False(On("TalkCommon"));
        Host.Run(3f);
        Assert.Equal("serifu3", Sprite("CharName"));
        Next(1f);                                      // row 3: the second fade swaps the background under the white
        Assert.Equal("bg01", Sprite("MainImg"));
        Host.Run(1f);
        Assert.Equal("bg02", Sprite("MainImg"));
        Host.Run(1.5f);
        Assert.True(Playing("prologue_BGM1"));
        Next();                                        // row 4: an unknown character hides the character; BGM2
        Assert.False(On("CharName") || On("CharFace") || On("CharBody"));
        Assert.True(Playing("prologue_BGM2"));
        Assert.False(Playing("prologue_BGM1"));
        Next(0.5f);                                    // row 5 "End": its first tap only speeds it up
        Assert.Equal("setEndTalk", GameRun.Get<BtnMng>("Tap").strFuncName);
        Next(1f);
        Assert.True(On("TalkCommon"));
        Next(2.1f);
        Assert.Equal("Game", Host.Scene);
        Assert.Equal(1, AppManager.instance.iChallengeStgNum);
        NoErrors();
    }

    [Fact]
    public void OpSkipButtonLoadsStageOneAtOnce() {
        GameRun.Boot();
        GameRun.Go("OP");
        Assert.True(Host.Tap("SkipBtn"));
        Host.Run(2.1f);
        Assert.Equal(new[] { "scene: Load", "scene: Game" }, Host.Logs.Where(l => l.StartsWith("scene: ")).TakeLast(2));
        Assert.Equal(1, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void NormalEndAdvancesWithEndMusicThenEndImageEndRollAndScrollEndToTitle() {
        GameRun.Boot();
        GameRun.Go("NormalEnd");
        Host.Run(3.5f);
        Assert.False(Playing("end_BGM1") || Playing("end_BGM2"));
        Next();
        Assert.True(Playing("end_BGM1"));
        Next(3.5f);                                    // row 2: no face hides face and body, not the name
        Assert.True(On("CharName"));
        Assert.False(On("CharFace") || On("CharBody"));
        Next(3.5f);                                    // row 3: second fade, bg02 and end_BGM2
        Assert.Equal("bg02", Sprite("MainImg"));
        Assert.True(Playing("end_BGM2"));
        Assert.False(Playing("end_BGM1"));
        Next();
        Assert.False(On("CharName"));
        Next();
        Assert.Equal("NormalEnd1", Sprite("MainImg"));
        Next(2.1f);                                    // "End": fade out, NormalEnd2, then the end roll
        Assert.Equal("NormalEnd2", Sprite("MainImg"));
        Assert.False(On("EndRoll") || On("TalkCommon"));
        Host.Run(2f);
        Assert.True(On("EndRoll"));
        Host.Run(1.2f);
        Assert.True(On("TitleBtn"));
        Host.Run(9f);
        Assert.Equal("NormalEnd", Host.Scene);
        Host.Run(2.1f);
        Assert.Equal("Title", Host.Scene);
        NoErrors();
    }

    [Fact]
    public void TrueEndSwitchesBackgroundsThenDoorEndRollCreditSwapAndTitle() {
        GameRun.Boot();
        GameRun.Go("TrueEnd");
        Host.Run(3.5f);
        Assert.True(Playing("stage_BGM3"));
        Next();
        Assert.Equal("serifu2", Sprite("CharName"));
        Assert.Equal(new[] { false, true, false }, new[] { On("Bg01"), On("Bg02"), On("ClosetGirl") });
        Next();
        Assert.Equal(new[] { true, false }, new[] { On("Bg01"), On("Bg02") });
        Next();
        Assert.Equal(new[] { false, true, true }, new[] { On("Bg01"), On("Bg02"), On("ClosetGirl") });
        Next();                                        // row 4: empty speaker and background keep both
        Assert.Equal("serifu4", Sprite("CharName"));
        Assert.True(On("ClosetGirl"));
        Next(0.1f);                                    // "End": the door opens and the girl turns
        Assert.True(On("OpenDoor"));
        Assert.False(On("Tap"));
        Assert.True(GameRun.Get<TweenAlpha>("CloseDoor").enabled);
        Host.Run(4f);
        Assert.Equal("bg_closet1_girl1_head2", Sprite("Head"));
        Host.Run(5.5f);                                // white fade, then the end roll with end_BGM2
        Assert.Equal(new[] { true, true, true, false }, new[] { On("EndRoll"), On("EndRol2"), On("Bg03"), On("Bg02") });
        Assert.True(Playing("end_BGM2"));
        Assert.False(Playing("stage_BGM3"));
        Assert.Equal("TrueEnd1", Sprite("EDScrollImg"));
        Host.Run(10.5f);                               // the roll's fade-in sends changeEndScrollSprite: 1 + 5 + 4 s
        Assert.Equal(new[] { "Ending_seec", "uiaCredit", "TrueEnd2" },
            new[] { Sprite("EndRol2"), GameRun.Get<UISprite>("EndRol2").atlas.name, Sprite("EDScrollImg") });
        Assert.True(On("TrueEnd") && On("Btns"));
        Host.Run(7f);                                  // the 15 s scroll ends: scrollEnd, 2 s fade, Title
        Assert.Equal("Title", Host.Scene);
        NoErrors();
    }

    [Theory]
    [InlineData(1, "AfterStory1", "Garally_title3")]
    [InlineData(2, "AfterStory2", "Garally_title4")]
    [InlineData(3, "AfterStory3", "Garally_title5")]
    [InlineData(7, "AfterStory1", "Garally_title9")]
    public void AfterStoryNumberPicksItsFileAndTitle(int no, string file, string title) {
        GameRun.Boot();
        AppManager.instance.iAfterStory = no;
        GameRun.Go("AfterStory");
        Host.Run(3.5f);
        Assert.Equal(file + "\nrow 0", Label());
        Assert.Equal(title, Sprite("StoryTitle"));
    }

    [Fact]
    public void AfterStoryShowsSpecialsFadesAndMusicAndEndReturnsToGallary() {
        GameRun.Boot();
        AppManager.instance.iAfterStory = 2;
        GameRun.Go("AfterStory");
        Host.Run(3.5f);
        Assert.True(Playing("laterdate_bgm"));
        Next();
        Assert.Equal("Special1", Sprite("MainImg"));
        Next(0.5f);                                    // Fade and laterdate_bgm2
        Assert.True(On("WhiteFade") && On("AllNonActive"));
        Assert.True(Playing("laterdate_bgm2"));
        Assert.False(Playing("laterdate_bgm"));
        Host.Run(3f);
        Assert.False(On("AllNonActive"));
        Next(0.5f);                                    // "no": laterdate_bgm2 fades out over 1 s
        Assert.Equal("Special2", Sprite("MainImg"));
        Assert.True(Playing("laterdate_bgm2"));
        Host.Run(1f);
        Assert.False(Playing("laterdate_bgm2"));
        Host.Run(2.5f);
        Next();
        Assert.Equal("Special3", Sprite("MainImg"));
        Assert.True(Playing("laterdate_bgm"));
        Assert.False(On("CharName"));
        Next(1.1f);                                    // "End" row fades laterdate_bgm out
        Assert.False(Playing("laterdate_bgm"));
        Host.Run(2.5f);
        Next(3.1f);
        Assert.Contains("scene: Load", Host.Logs);
        Assert.Equal("Gallary", AppManager.instance.strLoadScene);
        NoErrors();
    }

    // CRLF with a final line break; row 0 gives the column count the manager reads; the last row is "End"
    [Theory]
    [InlineData("OP", 8, 4)]
    [InlineData("NormalEnd", 8, 4)]
    [InlineData("TrueEnd", 4, 2)]
    [InlineData("AfterStory1", 7, 4)]
    [InlineData("AfterStory2", 7, 4)]
    [InlineData("AfterStory3", 7, 4)]
    public void StoryCsvHasTheColumnsItsManagerReadsAndEndsWithEnd(string file, int columns, int ctrl) {
        TextAsset ta = Resources.Load("CSV/" + file) as TextAsset;
        Assert.EndsWith("\r\n", ta.text);
        Assert.Equal(ta.text.Split('\n').Length, ta.text.Split("\r\n").Length);
        string[,] csv = MyLib.MyCSV.CSVLoad(ref ta);
        Assert.Equal(columns, csv.GetLength(1));
        int last = csv.GetLength(0) - 1;
        Assert.Equal("End", csv[last, ctrl]);
        Assert.All(Enumerable.Range(0, last + 1), r => Assert.Equal(file + "@row " + r, csv[r, 0]));
        Assert.All(Enumerable.Range(0, last), r => Assert.Equal("Next", csv[r, ctrl]));
    }
}
