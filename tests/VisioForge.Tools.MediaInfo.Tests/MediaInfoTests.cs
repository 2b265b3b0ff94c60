using System;
using System.Diagnostics;
using System.IO;

using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

using Xunit;

public class MediaInfoTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "mediainfo-" + Guid.NewGuid().ToString("N"));

    public MediaInfoTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    // A RIFF WAVE file of PCM silence.
    private string WriteWav(int sampleRate, short channels, short bits, double seconds)
    {
        string path = Path.Combine(folder, "tone.wav");
        short blockAlign = (short)(channels * bits / 8);
        int dataSize = (int)(sampleRate * seconds) * blockAlign;
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray());
            w.Write(36 + dataSize);
            w.Write("WAVEfmt ".ToCharArray());
            w.Write(16);
            w.Write((short)1);
            w.Write(channels);
            w.Write(sampleRate);
            w.Write(sampleRate * blockAlign);
            w.Write(blockAlign);
            w.Write(bits);
            w.Write("data".ToCharArray());
            w.Write(dataSize);
            w.Write(new byte[dataSize]);
        }

        return path;
    }

    [Fact]
    public void ReadFileInfo_WavFile_ListsItsAudioStreamAndCodec()
    {
        var info = new MediaInfoNV { Filename = WriteWav(44100, 2, 16, 2.5) };

        info.ReadFileInfo(false, null, true);

        Assert.Equal("WAV", info.FileFormat);
        Assert.Equal(1, info.Audio_Streams_Count());
        Assert.Equal(0, info.Video_Streams_Count());
        Assert.Equal(0, info.Text_Streams_Count());
        Assert.Equal("Microsoft PCM Format", info.Audio_Codec(0));
        Assert.Equal(44100, info.Audio_SampleRate(0));
        Assert.Equal(2, info.Audio_Channels(0));
        Assert.Equal(16, info.Audio_BPS(0));
        Assert.Equal(1411200, info.Audio_Bitrate(0));
        Assert.Equal(2500, info.Audio_DurationMSec(0));
    }

    [Fact]
    public void ReadFileInfo_MissingFileHasNoStreamsAndIsNotPlayable_UnreadableFileGetsEmptyStreams()
    {
        string missing = Path.Combine(folder, "missing.wav");
        var info = new MediaInfoNV { Filename = missing };

        info.ReadFileInfo(false, null, true);

        Assert.Equal(0, info.Audio_Streams_Count());
        Assert.Equal(0, info.Video_Streams_Count());
        Assert.False(MediaInfoNV.IsFilePlayable(missing, out VFFilePlaybackError error, out string text));
        Assert.NotEqual(VFFilePlaybackError.NoError, error);
        Assert.NotEmpty(text);

        // A file that exists but that nothing reads gets one empty stream of each kind.
        info.Filename = Path.Combine(folder, "notes.avi");
        File.WriteAllText(info.Filename, "not a movie");
        info.ReadFileInfo(false, null, true);

        Assert.Equal("AVI", info.FileFormat);
        Assert.Equal(1, info.Audio_Streams_Count());
        Assert.Equal(1, info.Video_Streams_Count());
        Assert.Equal(0, info.Video_Width(0));
    }

    [Fact]
    public void MediaInfoReader_GivesTheStreamsAndLengthOfAVideoFile_WhichIsPlayable()
    {
        // 2 s of a 160x120 test picture at 10 fps (MPEG-4) and an 8 kHz tone (PCM), made by Debian's ffmpeg.
        string path = Path.Combine(folder, "clip.avi");
        using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=10 -f lavfi -i sine=sample_rate=8000 -t 2 -c:a pcm_s16le \"" + path + "\"") { UseShellExecute = false }))
        {
            ffmpeg.WaitForExit();
        }

        var reader = new MediaInfoReader { Filename = path };
        reader.ReadFileInfo(true);

        Assert.Equal("AVI", reader.FileFormat);
        Assert.Equal(new[] { 1, 1 }, new[] { reader.Video_Streams_Count(), reader.Audio_Streams_Count() });
        Assert.Equal(new[] { 160, 120 }, new[] { reader.Video_Width(), reader.Video_Height() });
        Assert.Equal(10, reader.Video_FrameRate(), 3);
        Assert.Equal(2000, reader.Video_DurationMSec());
        Assert.Equal(2000, reader.Audio_DurationMSec(0));
        Assert.Equal(8000, reader.Audio_SampleRate(0));
        Assert.True(MediaInfoNV.IsFilePlayable(path, out VFFilePlaybackError error, out string text));
        Assert.Equal(VFFilePlaybackError.NoError, error);
    }
}
