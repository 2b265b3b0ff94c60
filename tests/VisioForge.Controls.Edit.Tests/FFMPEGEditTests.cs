using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NLog;
using VisioForge.Controls.VideoEditFFMPEG;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using Xunit;

/// <summary>
/// The FFMPEG editor: output profiles to ffmpeg command lines, and real conversions by Debian's ffmpeg (found on the
/// PATH, as the converter's binary setting leaves it empty) of clips the tests make.
/// </summary>
public class FFMPEGEditTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "ffmpegedit-" + Guid.NewGuid().ToString("N"));

    private readonly List<string> errors = new List<string>();

    public FFMPEGEditTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        LogManager.Configuration = null;
        Directory.Delete(dir, true);
    }

    [Fact]
    public void Profile_Preset_GivesItsFormatAndEncoders()
    {
        var param = new FFConverterParams { DestFile = "out.mp4", Profile = new FFConverterProfile(VFFFMPEGSDKProfile.IPad_720p) };

        Assert.Equal("-f mp4 -c:v libx264 -pix_fmt yuv420p -s 1280x720 -c:a aac \"out.mp4\"", DSFFMPEGConverter.GetOutputArguments(param));
    }

    [Fact]
    public void Profile_Custom_GivesTheSettingsFiltersInFfmpegNamesAndNoVideoFiltersOnACopiedStream()
    {
        var param = new FFConverterParams
        {
            DestFile = "out.avi",
            VideoFilters = "crop=320:240:0:0",
            AudioFilters = "sox=vol 1.5, sox=echo 0.7 0.77 50 0.35, atempo=2",
            Profile = new FFConverterProfile(VFFFMPEGSDKProfile.Custom)
            {
                Format = VFFFMPEGSDKMuxFormat.AVI,
                VideoEncoder = VFFFMPEGSDKVideoEncoder.CopyStream,
                AudioEncoder = VFFFMPEGSDKAudioEncoder.MP3,
                AudioBitrate = 128,
                AudioSampleRate = 44100,
                AudioChannels = VFFFMPEGSDKAudioChannels.Stereo,
            },
        };

        Assert.Equal(
            "-af \"volume=1.5, aecho=0.7:0.77:50:0.35, atempo=2\" -f avi -c:v copy -c:a libmp3lame -b:a 128k -ar 44100 -ac 2 \"out.avi\"",
            DSFFMPEGConverter.GetOutputArguments(param));
    }

    [Fact]
    public void Convert_WavToMp3_WritesAnMp3OfTheClipsLength()
    {
        string wav = Path.Combine(dir, "tone.wav"), mp3 = Path.Combine(dir, "tone.mp3");
        WriteTone(wav, 44100, 2);
        var editor = NewEditor(mp3, wav);
        editor.Profile = VFFFMPEGSDKProfile.pfCustom;
        editor.Output_Audio_Encoder = VFFFMPEGSDKAudioEncoder.MP3;
        editor.Output_Audio_Bitrate = 128000;
        editor.Output_Audio_SampleRate = 44100;
        editor.Output_Audio_Channels = VFFFMPEGSDKAudioChannels.Stereo;
        int progress = -1;
        editor.OnProgress += (s, e) => progress = e.Progress;

        Run(editor);

        Assert.Empty(errors);
        Assert.Equal(100, progress);
        string probe = Probe(mp3, "-show_entries stream=codec_name,sample_rate,channels:format=duration");
        Assert.Contains("codec_name=mp3", probe);
        Assert.Contains("sample_rate=44100", probe);
        Assert.Contains("channels=2", probe);
        double duration = double.Parse(probe.Substring(probe.IndexOf("duration=", StringComparison.Ordinal) + 9).Trim(), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(duration, 1.9, 2.2);
    }

    [Fact]
    public void Start_Again_WithAnAudioEffect_ConvertsWithTheSameFilterAgain()
    {
        string wav = Path.Combine(dir, "tone.wav"), mp3 = Path.Combine(dir, "tone.mp3");
        WriteTone(wav, 44100, 1);
        var editor = NewEditor(mp3, wav);
        editor.Profile = VFFFMPEGSDKProfile.pfCustom;
        editor.Output_Audio_Encoder = VFFFMPEGSDKAudioEncoder.MP3;
        editor.Audio_Effects_Add_Volume(2);

        Run(editor);
        File.Delete(mp3);
        Run(editor);

        Assert.Empty(errors);
        Assert.Contains("codec_name=mp3", Probe(mp3, "-show_entries stream=codec_name"));
    }

    [Fact]
    public void Start_KeyOfTheWrongFormat_IsRefusedAndTheUnregisteredMarkIsOnTheFrames()
    {
        string clip = Path.Combine(dir, "white.avi"), mp4 = Path.Combine(dir, "white.mp4");
        Ffmpeg("-f lavfi -i color=white:s=320x240:r=25:d=1 -c:v mpeg4 -q:v 2 \"" + clip + "\"");
        var editor = NewEditor(mp4, clip);
        editor.SetLicenseKey("ABCD-1234", "user", "user@example.org");
        editor.Profile = VFFFMPEGSDKProfile.MP4;

        Run(editor);

        Assert.Empty(errors);
        string frame = Path.Combine(dir, "frame.gray");
        Ffmpeg("-i \"" + mp4 + "\" -frames:v 1 -f rawvideo -pix_fmt gray \"" + frame + "\"");
        byte[] luma = File.ReadAllBytes(frame);
        Assert.Equal(320 * 240, luma.Length);
        Assert.InRange(luma[(225 * 320) + 50], 0, 40);
        Assert.InRange(luma[(100 * 320) + 160], 215, 255);
        Assert.InRange(luma[(225 * 320) + 200], 215, 255);
    }

    private static void WriteTone(string path, int rate, int seconds)
    {
        using (var w = new BinaryWriter(File.Create(path)))
        {
            int bytes = rate * seconds * 2;
            w.Write("RIFF".ToCharArray()); w.Write(36 + bytes); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(bytes);
            for (int i = 0; i < rate * seconds; i++)
            {
                w.Write((short)(Math.Sin(2 * Math.PI * 440 * i / rate) * 8000));
            }
        }
    }

    private VideoEditFFMPEGSlave NewEditor(string output, string source)
    {
        var editor = new VideoEditFFMPEGSlave { Output_Filename = output };
        editor.OnError += (s, e) => { if (e.Level == DebugLevel.Debug_Level_Error) { errors.Add(e.Message); } };
        editor.Debug_Mode = true;
        editor.Video_Effects_Clear();
        editor.Audio_Effects_Clear();
        editor.Sources_AddFile(source, true, true, -1);
        return editor;
    }

    private static void Run(VideoEditFFMPEGSlave editor)
    {
        var stopped = new ManualResetEvent(false);
        editor.OnStop += (s, e) => stopped.Set();
        Assert.True(editor.Start());
        Assert.True(stopped.WaitOne(60000), "the conversion did not end");
    }

    private static string Probe(string file, string entries)
    {
        return Tool("ffprobe", "-v error " + entries + " -of default=nw=1 \"" + file + "\"");
    }

    private static void Ffmpeg(string args)
    {
        Tool("ffmpeg", "-y -v error " + args);
    }

    private static string Tool(string name, string args)
    {
        var info = new ProcessStartInfo(name, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (var process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, name + " " + args + ": " + error);
            return output;
        }
    }
}
