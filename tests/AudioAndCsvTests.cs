/*
 * Tests AudioManager's named sound slots: how they are filled, faded over game time, stopped and
 * destroyed by name, by type or all at once. It also tests how MyCSV.SplitCsvGrid sizes its grid
 * and unquotes fields. Audio() boots the game and then forcibly destroys every slot, so each test
 * starts with an empty manager. Source finds the one AudioSource whose clip has the given name.
 */
using System.Linq;
using MyLib;
using UnityEngine;
using Xunit;

public class AudioManagerTests {
    static AudioManager Audio() {
        GameRun.Boot();
        // Passing true clears even the slots that the plain _Destroy() spares. The 0.1 s run lets
        // the deferred destruction take effect.
        AudioManager.instance._Destroy(true);
        Host.Run(0.1f);
        return AudioManager.instance;
    }

    static AudioSource Source(string name) {
        // Single throws if no source or more than one source carries the clip.
        return AudioManager.instance.gameObject.GetComponents<AudioSource>().Single(a => a.clip != null && a.clip.name == name);
    }

    [Fact]
    public void SlotsAreKeptByNameAndAFreedSlotTakesANewSound() {
        AudioManager audio = Audio();
        audio._SetData("button", enumSoundType.SE, false, 0.5f, false);
        // A second _SetData for a name already in use is ignored: the volume stays 0.5 and only
        // one AudioSource exists.
        audio._SetData("button", enumSoundType.SE, false, 0.9f, false);
        Assert.Equal(0.5f, audio._ReturnSoundVolume("button"));
        Assert.Single(audio.gameObject.GetComponents<AudioSource>());
        audio._Destroy("button");
        Host.Run(0.1f);
        // A destroyed slot reports a volume of 0.
        Assert.Equal(0f, audio._ReturnSoundVolume("button"));
        audio._SetData("button", enumSoundType.SE, false, 0.9f, false);
        Assert.Equal(0.9f, audio._ReturnSoundVolume("button"));
    }

    [Fact]
    public void PlayVolumeFadesInAndStopEffectFadesOutOverGameTime() {
        AudioManager audio = Audio();
        audio._SetData("button", enumSoundType.BGM, false, 1f, true);
        // This fades from 0 to 1 over 2 s, so after 1 s the volume is about 0.5.
        audio._PlayVolume("button", 0f, 1f, 2f);
        Host.Run(1f);
        Assert.InRange(Source("button").volume, 0.45f, 0.55f);
        Host.Run(1.1f);
        Assert.Equal(1f, Source("button").volume);
        Assert.True(Source("button").isPlaying);

        // This fades out over 1 s: about half volume at 0.5 s, then stopped, with the volume set
        // back to 1 for the next play.
        audio._StopEffect("button", 1f);
        Host.Run(0.5f);
        Assert.InRange(Source("button").volume, 0.45f, 0.55f);
        Host.Run(0.6f);
        Assert.False(Source("button").isPlaying);
        Assert.Equal(1f, Source("button").volume);

        audio._SetData("cancel", enumSoundType.BGM, false, 1f, true);
        audio._Play("button");
        audio._Play("cancel");
        audio._StopEffect("button", 1f);
        Host.Run(0.3f);
        audio._StopEffect("cancel", 1f);                // a second fade-out while the first runs
        Host.Run(1.1f);
        Assert.False(Source("button").isPlaying || Source("cancel").isPlaying);
        // Even with two fades overlapping, the first sound's volume is restored to 1.
        Assert.Equal(1f, Source("button").volume);
    }

    [Fact]
    public void StopAndDestroyByNameTypeAndAllSpareBatchControlledSoundsUnlessForced() {
        AudioManager audio = Audio();
        audio._SetData("button", enumSoundType.BGM, false, 1f, true);
        // "cancel" is the only slot given true as the third argument. The bare _Stop() and
        // _Destroy() pass over it, and _Stop(true) and _Destroy(BGM) do not.
        audio._SetData("cancel", enumSoundType.BGM, true, 1f, true);
        audio._SetData("start_button", enumSoundType.SE, false, 1f, true);
        foreach (string s in new[] { "button", "cancel", "start_button" }) audio._Play(s);

        audio._Stop("start_button");
        Assert.False(Source("start_button").isPlaying);
        audio._Stop();
        Assert.False(Source("button").isPlaying);
        Assert.True(Source("cancel").isPlaying);
        audio._Stop(true);
        Assert.False(Source("cancel").isPlaying);

        audio._Destroy();
        Assert.Equal(0f, audio._ReturnSoundVolume("button"));
        Assert.Equal(1f, audio._ReturnSoundVolume("cancel"));
        audio._Destroy(enumSoundType.SE);
        Assert.Equal(1f, audio._ReturnSoundVolume("cancel"));
        audio._Destroy(enumSoundType.BGM);
        Assert.Equal(0f, audio._ReturnSoundVolume("cancel"));
    }
}

public class MyCsvTests {
    [Fact]
    public void RowsAndColumnsComeFromRowZeroAndTheLastFieldAndLineAreDropped() {
        // Trace: the width of 3 comes from row 0, and the empty text after the final CRLF gives no
        // row. In row 1, the quoted field keeps its comma and its doubled quotes become single
        // quotes.
        string[,] csv = MyCSV.SplitCsvGrid("a@b,1,Next\r\n\"x, \"\"y\"\"\",,End\r\n");
        Assert.Equal(2, csv.GetLength(0));
        Assert.Equal(3, csv.GetLength(1));
        Assert.Equal(new[] { "a@b", "1", "Next" }, new[] { csv[0, 0], csv[0, 1], csv[0, 2] });
        Assert.Equal(new[] { "x, \"y\"", "", "End" }, new[] { csv[1, 0], csv[1, 1], csv[1, 2] });
    }
}
