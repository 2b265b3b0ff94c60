using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Controls.VideoEdit.Timeline.Timeline;
using VisioForge.Controls.VideoEdit;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using Xunit;

/// <summary>
/// The editor's timeline through VideoEditCore as a caller uses it: inputs added, a start in Convert mode (the
/// unlicensed copy's notice acknowledged as a user would), and the length of the timeline it built (Duration).
/// The inputs are WAV files, which the stand-in media detector reads itself, and video files that ffmpeg makes and
/// it reads through ffprobe.
/// </summary>
public class TimelineTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "videoedit-" + Guid.NewGuid().ToString("N"));

    private readonly VideoEditCore core = new VideoEditCore();

    public TimelineTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        core.Dispose();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AudioInputs_FollowOneAnotherOnTheTimeline()
    {
        Assert.True(core.Input_AddAudioFile(Wav("a.wav", 1.0)));
        Assert.True(core.Input_AddAudioFile(Wav("b.wav", 1.5)));

        Convert();

        Assert.Equal(TimeSpan.FromSeconds(2.5), core.Duration());
    }

    [Fact]
    public void AudioInput_WithAConnectedVideoFile_TakesThatFilesLength()
    {
        Assert.True(core.Input_AddAudioFile(Wav("voice.wav", 1.0), Wav("scene.wav", 2.0)));
        Assert.True(core.Input_AddAudioFile(Wav("music.wav", 0.5)));

        Convert();

        Assert.Equal(TimeSpan.FromSeconds(2.5), core.Duration());
    }

    [Fact]
    public void MissingInput_IsRefusedAndLeavesNoGapOnTheTimeline()
    {
        Assert.True(core.Input_AddAudioFile(Wav("a.wav", 1.0)));
        Assert.False(core.Input_AddAudioFile(Path.Combine(dir, "missing.wav")));
        Assert.True(core.Input_AddAudioFile(Wav("b.wav", 0.5)));

        Convert();

        Assert.Equal(TimeSpan.FromSeconds(1.5), core.Duration());
    }

    [Fact]
    public void Transition_WithNoVideoTrackUnderIt_IsLeftOutAndTheClipKeepsItsPlace()
    {
        Assert.True(core.Input_AddAudioFile(Wav("a.wav", 2.0)));
        core.Video_Transition_Add(TimeSpan.FromSeconds(0.5), TimeSpan.FromSeconds(1.5), 1);

        Convert();

        var timeline = (DefaultTimeline)typeof(VideoEditCore).GetField("editTimeline", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(core);
        timeline.Timeline.GetGroupCount(out int groups);
        Assert.Equal(1, groups);
        timeline.Timeline.GetGroup(out IAMTimelineObj group, 0);
        var track = (AMTimelineTrack)((AMTimelineGroup)group).Children.Single();
        var clip = (AMTimelineSrc)track.Children.Single();
        Assert.Equal(Path.Combine(dir, "a.wav"), clip.MediaName);
        Assert.Equal(new[] { 0L, 20000000L }, new[] { clip.Start, clip.Stop });
        Assert.Empty(track.Transitions);
        Assert.Empty(((AMTimelineGroup)group).Transitions);
        Assert.Equal(TimeSpan.FromSeconds(2), core.Duration());
    }

    [Fact]
    public void VideoInputs_FollowOneAnotherOnOneVideoTrack_AndTheTransitionSitsThereAtItsTimes()
    {
        string a = Video("a.avi"), b = Video("b.avi");
        Assert.True(core.Input_AddVideoFile(a));
        Assert.True(core.Input_AddVideoFile(b));
        core.Video_Transition_Add(TimeSpan.FromSeconds(1.5), TimeSpan.FromSeconds(2.5), 1);

        Convert();

        var timeline = (DefaultTimeline)typeof(VideoEditCore).GetField("editTimeline", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(core);
        timeline.Timeline.GetGroupCount(out int groups);
        Assert.Equal(1, groups);
        timeline.Timeline.GetGroup(out IAMTimelineObj obj, 0);
        var group = (AMTimelineGroup)obj;
        Assert.Equal(MediaType.Video, group.MediaType.majorType);
        var header = (VideoInfoHeader)Marshal.PtrToStructure(group.MediaType.formatPtr, typeof(VideoInfoHeader));
        Assert.Equal(new[] { 160, 120 }, new[] { header.BmiHeader.Width, header.BmiHeader.Height });
        var track = (AMTimelineTrack)group.Children.Single();
        var clips = track.Children.Cast<AMTimelineSrc>().ToList();
        Assert.Equal(new[] { a, b }, clips.Select(c => c.MediaName));
        Assert.Equal(new[] { 0L, 20000000L, 20000000L, 40000000L }, clips.SelectMany(c => new[] { c.Start, c.Stop }));
        var transition = (AMTimelineFX)track.Transitions.Single();
        Assert.Equal(new[] { 15000000L, 25000000L }, new[] { transition.Start, transition.Stop });
        Assert.Empty(group.Transitions);
    }

    [Fact]
    public void Convert_ToMP4_EndsWithOnStopWhenTheTimelineHasRun()
    {
        Assert.True(core.Input_AddVideoFile(Video("a.avi")));
        bool started = false, done = false;
        core.OnStart += (s, e) => started = true;
        core.OnStop += (s, e) => done = e.Successful;

        Convert(new VFMP4Output(), "out.mp4");

        for (var waited = Stopwatch.StartNew(); !done && waited.Elapsed < TimeSpan.FromSeconds(10); System.Threading.Thread.Sleep(20))
        {
            Application.DoEvents();
        }

        Assert.True(started);
        Assert.True(done);
    }

    [Fact]
    public void Convert_ToAnEncryptedNVENCMP4_HandsBothSettingsToTheMP4Encoder()
    {
        Assert.True(core.Input_AddVideoFile(Video("a.avi")));
        var errors = new System.Collections.Generic.List<string>();
        core.OnError += (s, e) => errors.Add(e.Message);
        var output = new VFMP4Output { MP4Mode = VFMP4Mode.vfmp4Nvenc, Encryption = true, Encryption_Key = "secret" };

        Convert(output, "out.mp4");

        var encoder = typeof(VideoEditCore).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(core)).OfType<DSMP4Encoder>().Single();
        Assert.Same(output.Video_NVENC, encoder.NVENC);
        Assert.True(encoder.Encryption_Enabled);
        Assert.Contains(errors, m => m.Contains("Encryptor"));
        Assert.DoesNotContain(errors, m => m.Contains("MP4 muxer"));
    }

    private void Convert(IVFVCBaseOutput output = null, string file = "out.wav")
    {
        core.CustomRedist_DisableDialog = true;
        core.Mode = VFVideoEditMode.Convert;
        core.Output_Format = output ?? new VFACMOutput();
        core.Output_Filename = Path.Combine(dir, file);

        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    form.Close();
                    return;
                }
            };
            timer.Start();
            core.Start();
        }
    }

    /// <summary>A 2 s 160x120 test picture at 10 fps (MPEG-4 in AVI), made by Debian's ffmpeg.</summary>
    private string Video(string name)
    {
        string path = Path.Combine(dir, name);
        using (var process = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=10 -t 2 \"" + path + "\"") { UseShellExecute = false }))
        {
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        return path;
    }

    /// <summary>A silent 8 kHz mono 16-bit WAV file of the given length.</summary>
    private string Wav(string name, double seconds)
    {
        string path = Path.Combine(dir, name);
        int bytes = (int)(seconds * 8000) * 2;
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write("RIFF".ToCharArray());
            writer.Write(36 + bytes);
            writer.Write("WAVEfmt ".ToCharArray());
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(8000);
            writer.Write(16000);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write("data".ToCharArray());
            writer.Write(bytes);
            writer.Write(new byte[bytes]);
        }

        return path;
    }
}
