using System;
using System.Collections.Generic;
using System.IO;
using VisioForge.Controls.MediaPlayer;
using VisioForge.Types;
using Xunit;

/// <summary>
/// MediaPlayerCore's own rules, driven as a caller drives it, on clips made by ffmpeg through the stand-in DirectShow
/// graph's file source (no renderer here: the position moves with the source's clock; no DVD navigator is on this
/// machine).
/// </summary>
public class PlayerCoreTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "playercore-" + Guid.NewGuid().ToString("N"));

    private readonly MediaPlayerCore core = new MediaPlayerCore();

    private readonly List<string> errors = new List<string>();

    public PlayerCoreTests()
    {
        Directory.CreateDirectory(dir);
        core.OnError += (s, e) => errors.Add(e.Message);
        core.Source_Mode = VFMediaPlayerSource.File_DS;
    }

    public void Dispose()
    {
        core.Dispose();
        Directory.Delete(dir, true);
    }

    /// <summary>A 3 s clip made by ffmpeg: MPEG-4 video and PCM audio in an AVI.</summary>
    private string Clip(string name)
    {
        return Media.Make(Path.Combine(dir, name), 3);
    }

    private void PlayClip()
    {
        core.FilenamesOrURL = new List<string> { Clip("clip.avi") };
        Assert.True(core.Play());
    }

    [Fact]
    public void Play_FileThatDoesNotExist_IsReportedAsAnErrorAndNothingStarts()
    {
        string missing = Path.Combine(dir, "missing.avi");
        bool started = false;
        core.OnStart += (s, e) => started = true;
        core.FilenamesOrURL = new List<string> { missing };

        Assert.False(core.Play());

        Assert.False(started);
        Assert.NotEqual(VFMediaPlayerStatus.Play, core.Status);
        Assert.Contains(errors, m => m.Contains(missing));
    }

    [Fact]
    public void Play_TakesThePlaylistInOrder_ThenReplaysTheLastFile()
    {
        string missing = Path.Combine(dir, "first.avi");
        core.FilenamesOrURL = new List<string> { missing, Clip("second.avi") };

        Assert.False(core.Play());
        Assert.True(core.Play());
        Assert.Empty(core.FilenamesOrURL);
        core.Stop();
        Assert.True(core.Play());

        Assert.Equal(VFMediaPlayerStatus.Play, core.Status);
        Assert.Single(errors, m => m.Contains(missing));
    }

    [Theory]
    [InlineData(VFMediaPlayerSource.File_DS, true)]
    [InlineData(VFMediaPlayerSource.DVD_DS, false)]
    public void Play_AFolder_IsASourceOnlyForTheDiscSources(VFMediaPlayerSource source, bool reported)
    {
        core.Source_Mode = source;
        core.FilenamesOrURL = new List<string> { dir };

        core.Play();

        Assert.Equal(reported, errors.Exists(m => m.Contains("not found")));
    }

    [Fact]
    public void Position_SetTime_MovesPlaybackThere_WithinTheFile_AndIsZeroOnceStopped()
    {
        PlayClip();

        Assert.True(core.Position_Set_Time(TimeSpan.FromMilliseconds(1500)));
        Assert.InRange(core.Position_Get_Time().TotalMilliseconds, 1500, 1900);
        Assert.Equal(TimeSpan.FromSeconds(3), core.Duration_Time());

        // A position past the end of the 3 s file is taken as its end.
        Assert.True(core.Position_Set_Time(TimeSpan.FromSeconds(63)));
        Assert.Equal(TimeSpan.FromSeconds(3), core.Position_Get_Time());

        core.Stop();
        Assert.Equal(TimeSpan.Zero, core.Position_Get_Time());
        Assert.Equal(TimeSpan.Zero, core.Duration_Time());
    }

    [Theory]
    [InlineData(VFMediaPlayerSource.File_DS, true)]
    [InlineData(VFMediaPlayerSource.LAV, true)]
    [InlineData(VFMediaPlayerSource.File_FFMPEG, false)]
    [InlineData(VFMediaPlayerSource.File_VLC, false)]
    public void Position_SetFrame_OnlyForTheDirectShowFileSources(VFMediaPlayerSource source, bool seeks)
    {
        PlayClip();
        core.Source_Mode = source;

        Assert.Equal(seeks, core.Position_Set_Frame(25));
    }

    [Fact]
    public void SetSpeed_WhilePlaying_KeepsPlaying_AndAZeroRateIsRefused()
    {
        PlayClip();

        Assert.True(core.SetSpeed(2.0));
        Assert.Equal(VFMediaPlayerStatus.Play, core.Status);
        Assert.False(core.SetSpeed(0));
        Assert.Equal(VFMediaPlayerStatus.Play, core.Status);
    }

    [Fact]
    public void SetSpeed_WhilePaused_LeavesThePlayerPaused()
    {
        PlayClip();
        core.Pause();

        Assert.True(core.SetSpeed(0.5));

        Assert.Equal(VFMediaPlayerStatus.Pause, core.Status);
    }

    [Fact]
    public void NextAndPreviousFrame_PauseThePlayer_AndStepOneFrameOfTheFile()
    {
        PlayClip();
        core.Position_Set_Time(TimeSpan.FromSeconds(2));

        Assert.True(core.NextFrame());
        Assert.Equal(VFMediaPlayerStatus.Pause, core.Status);
        TimeSpan next = core.Position_Get_Time();
        Assert.InRange(next.TotalMilliseconds, 2040, 2200);

        // The clip has 25 frames a second: a step is 40 ms.
        Assert.True(core.PreviousFrame());
        Assert.Equal(next - TimeSpan.FromMilliseconds(40), core.Position_Get_Time());
        Assert.Equal(VFMediaPlayerStatus.Pause, core.Status);
    }

    [Fact]
    public void ReversePlayback_WithNoCachedFrames_IsReportedAndTheFileKeepsPlaying()
    {
        core.ReversePlayback_Enabled = true;
        PlayClip();

        core.ReversePlayback_PreviousFrame();

        Assert.Equal(VFMediaPlayerStatus.Play, core.Status);
        Assert.Contains(errors, m => m.Contains("reverse playback"));
    }

    [Fact]
    public void ReversePlayback_PreviousFrame_WhilePlaying_PausesThePlayer()
    {
        core.ReversePlayback_Enabled = true;
        core.Video_Sample_Grabber_UseForVideoEffects = true;
        PlayClip();
        System.Threading.Thread.Sleep(500);

        core.ReversePlayback_PreviousFrame();

        Assert.Equal(VFMediaPlayerStatus.Pause, core.Status);
        Assert.DoesNotContain(errors, m => m.Contains("reverse playback"));
    }

    [Fact]
    public void Play_WithALicenceKeyThatFailsItsCheck_DoesNotStart()
    {
        core.SetLicenseKey("not-a-key", "user", "user@example.org");
        core.FilenamesOrURL = new List<string> { Clip("clip.avi") };

        Assert.False(core.Play());

        Assert.NotEqual(VFMediaPlayerStatus.Play, core.Status);
        Assert.Contains(errors, m => m.Contains("license key"));
    }
}
