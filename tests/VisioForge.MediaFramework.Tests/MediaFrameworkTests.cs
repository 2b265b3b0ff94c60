using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.FFMPEGCore;
using VisioForge.Types;

using Xunit;

public class MediaFrameworkTests
{
    private static short[] Tone(int frames)
    {
        var data = new short[frames * 2];
        for (int i = 0; i < frames; i++)
        {
            short v = (short)(10000 * Math.Sin(2 * Math.PI * 440 * i / 48000.0));
            data[2 * i] = v;
            data[2 * i + 1] = v;
        }

        return data;
    }

    private static bool Run(BaseAudioEffect effect, short[] data, long time)
    {
        var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
        try
        {
            return effect.Process(handle.AddrOfPinnedObject(), data.Length * 2, time);
        }
        finally
        {
            handle.Free();
        }
    }

    [Fact]
    public void Amplify_ScalesOneChannelAndClipsAndKeepsTimeWindow()
    {
        var amplify = new Amplify(true);
        amplify.Init(AudioFormat.PCM_16, 48000, 2);
        amplify.SetVolume(0, 5000);   // left halved
        amplify.SetVolume(1, 40000);  // right x4, clipped at 16 bits

        var data = Tone(480);
        var original = (short[])data.Clone();
        Assert.True(Run(amplify, data, 0));
        for (int i = 0; i < 480; i++)
        {
            Assert.InRange(data[2 * i] - original[2 * i] / 2, -1, 1);
            Assert.Equal(Math.Max(short.MinValue, Math.Min(short.MaxValue, original[2 * i + 1] * 4)), data[2 * i + 1]);
        }

        // Outside its start/stop window the effect leaves the buffer alone.
        amplify.StartTime = 1000;
        amplify.StopTime = 2000;
        var later = Tone(480);
        Assert.False(Run(amplify, later, 5000));
        Assert.Equal(Tone(480), later);
    }

    private static double Rms(short[] data, int from)
    {
        double sum = 0;
        for (int i = from; i < data.Length; i++)
        {
            sum += (double)data[i] * data[i];
        }

        return Math.Sqrt(sum / (data.Length - from));
    }

    [Fact]
    public void Lowpass_PassesLowToneAndDampsHighTone()
    {
        // Cutoff 500 of 10000 is 1,200 Hz at 48 kHz.
        short[] Filtered(double frequency)
        {
            var lowpass = new Lowpass(true);
            lowpass.Init(AudioFormat.PCM_16, 48000, 2);
            lowpass.SetCutoff(500u);
            var data = new short[4800 * 2];
            for (int i = 0; i < 4800; i++)
            {
                data[2 * i] = data[2 * i + 1] = (short)(10000 * Math.Sin(2 * Math.PI * frequency * i / 48000.0));
            }

            Assert.True(Run(lowpass, data, 0));
            return data;
        }

        double input = 10000 / Math.Sqrt(2);
        Assert.InRange(Rms(Filtered(200), 4800) / input, 0.8, 1.3);
        Assert.InRange(Rms(Filtered(10000), 4800) / input, 0, 0.1);
    }

    [Fact]
    public void Fade_RampsFromFullLevelToTheStopVolumeAndHoldsIt()
    {
        // Only the stop volume is set, so the fade starts at the default full level.
        var fade = new Fade(true) { FadeStartTime = 1000, FadeStopTime = 3000 };
        fade.Init(AudioFormat.PCM_16, 48000, 2);
        fade.SetStopVolume(0);

        var original = Tone(480);
        var half = Tone(480);
        Assert.True(Run(fade, half, 2000));
        for (int i = 0; i < half.Length; i++)
        {
            Assert.InRange(half[i] - original[i] / 2, -1, 1);
        }

        // Past the fade, and for a fade whose start and stop times are equal, the stop volume holds.
        var after = Tone(480);
        Assert.True(Run(fade, after, 4000));
        fade.FadeStopTime = 1000;
        var instant = Tone(480);
        Assert.True(Run(fade, instant, 2000));
        Assert.All(after, v => Assert.Equal(0, v));
        Assert.All(instant, v => Assert.Equal(0, v));
    }

    [Fact]
    public void Tempo_SlowsASecondOfAudioWithinItsBuffer()
    {
        // One second of 16-bit stereo at half speed, in an array twice its size whose second half
        // must stay untouched.
        var tempo = new Tempo(true) { Value = 500 };
        tempo.Init(AudioFormat.PCM_16, 48000, 2);
        var data = new short[2 * 96000];
        Array.Copy(Tone(48000), data, 96000);
        var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
        try
        {
            Assert.True(tempo.Process(handle.AddrOfPinnedObject(), 96000 * 2, 0));
        }
        finally
        {
            handle.Free();
            tempo.Dispose();
        }

        Assert.All(new ArraySegment<short>(data, 96000, 96000), v => Assert.Equal(0, v));
    }

    [Fact]
    public void MFP_ConvertsRGB24ToRGB32AndFlipsRows()
    {
        // 2x2 RGB24 image, rows bottom-up: row 0 = (1,2,3)(4,5,6), row 1 = (7,8,9)(10,11,12).
        var rgb24 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
        var rgb32 = new byte[16];
        var src = GCHandle.Alloc(rgb24, GCHandleType.Pinned);
        var dst = GCHandle.Alloc(rgb32, GCHandleType.Pinned);
        try
        {
            VisioForge.Shared.MFP.MFP.RGB24ToRGB32(src.AddrOfPinnedObject(), dst.AddrOfPinnedObject(), 2, 2);
            Assert.Equal(new byte[] { 1, 2, 3, 255, 4, 5, 6, 255, 7, 8, 9, 255, 10, 11, 12, 255 }, rgb32);

            VisioForge.Shared.MFP.MFP.FlipHorizontalRGB32(dst.AddrOfPinnedObject(), 2, 2);
            Assert.Equal(new byte[] { 7, 8, 9, 255, 10, 11, 12, 255, 1, 2, 3, 255, 4, 5, 6, 255 }, rgb32);

            VisioForge.Shared.MFP.MFP.RGB32ToRGB24(dst.AddrOfPinnedObject(), src.AddrOfPinnedObject(), 2, 2);
            Assert.Equal(new byte[] { 7, 8, 9, 10, 11, 12, 1, 2, 3, 4, 5, 6 }, rgb24);
        }
        finally
        {
            src.Free();
            dst.Free();
        }
    }

    [Fact]
    public void GraphCallbacks_AttachAndDetachAsTheGraphSite()
    {
        var graph = new DirectShowLib.FilterGraph();
        var callbacks = new VFGraphCallbacks();
        var iid = Guid.Empty;

        callbacks.AssignToGraph(graph);
        graph.GetSite(ref iid, out object site);
        Assert.Same(callbacks, site);

        callbacks.Clear(graph);
        graph.GetSite(ref iid, out site);
        Assert.Null(site);
        Assert.Equal(0, callbacks.SelectedFilter(null));
    }

    [Fact]
    public void FFProbe_ParsesStreamsFormatAndFrameRate()
    {
        const string json = "{\"streams\":[{\"index\":0,\"codec_type\":\"video\",\"codec_name\":\"h264\",\"width\":1280,\"height\":720,\"avg_frame_rate\":\"30000/1001\",\"duration\":\"4.5\"},"
            + "{\"index\":1,\"codec_type\":\"audio\",\"codec_name\":\"aac\",\"sample_rate\":\"48000\",\"channels\":2,\"duration\":\"5.0\"}],"
            + "\"format\":{\"format_name\":\"mov,mp4\",\"duration\":\"5.000000\",\"bit_rate\":\"128000\",\"nb_streams\":2}}";

        var analysis = FFProbe.Parse("clip.mp4", json);

        Assert.Equal(".mp4", analysis.Extension);
        Assert.Equal(1280, analysis.PrimaryVideoStream.Width);
        Assert.Equal(29.97, analysis.PrimaryVideoStream.FrameRate, 2);
        Assert.Equal(48000, analysis.PrimaryAudioStream.SampleRateHz);
        Assert.Equal(TimeSpan.FromSeconds(5), analysis.Duration);
        Assert.Empty(FFProbe.Parse("none.mp4", "").VideoStreams);
    }

    [Fact]
    public void FFMpegPreview_GivesEveryFrameOfAVideoWhoseRowsAreNotFourByteAligned()
    {
        // 322 pixels: a bgr24 row of 966 bytes; red on the left, blue on the right.
        string file = Path.Combine(Path.GetTempPath(), "vf-preview-" + Guid.NewGuid().ToString("N") + ".avi");
        var info = new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error -f lavfi -i color=c=blue:size=322x240:rate=10:d=3 -vf drawbox=w=100:h=240:color=red:t=fill \"" + file + "\"") { UseShellExecute = false };
        using (var ffmpeg = System.Diagnostics.Process.Start(info))
        {
            ffmpeg.WaitForExit();
        }

        var frames = new System.Collections.Concurrent.BlockingCollection<Bitmap>();
        var preview = new FFMpegPreview(322, 240, 1);
        preview.OnBitmap += (sender, bitmap) => frames.Add(bitmap);
        preview.Start();
        try
        {
            new FFMpegArgumentProcessor(FFMpegArguments.FromFileInput(file).SetPreview(preview)).ProcessAsynchronously().Wait();
            for (int i = 0; i < 3; i++)
            {
                Assert.True(frames.TryTake(out var frame, 10000));
                Assert.True(frame.GetPixel(10, 200).R > 200 && frame.GetPixel(300, 200).B > 200);
            }
        }
        finally
        {
            preview.Dispose();
            File.Delete(file);
        }
    }

    [Fact]
    public void GIFEncoder_WritesAnimatedGifWithAllFrames()
    {
        string file = Path.Combine(Path.GetTempPath(), "vf-gif-" + Guid.NewGuid().ToString("N") + ".gif");
        try
        {
            using (var encoder = new VisioForge.MediaFramework.GIFEncoder.GIFEncoder(file))
            {
                encoder.DefaultFrameDelay = 40;
                foreach (var color in new[] { Color.Red, Color.Blue, Color.Green })
                {
                    using (var bmp = new Bitmap(32, 24))
                    {
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(color);
                        }

                        encoder.AddFrame(bmp);
                    }
                }
            }

            var bytes = File.ReadAllBytes(file);
            Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(bytes, 0, 6));
            Assert.Equal(0x3B, bytes[bytes.Length - 1]);
            using (var image = Image.FromFile(file))
            {
                Assert.Equal(32, image.Width);
                Assert.Equal(3, image.GetFrameCount(FrameDimension.Time));
            }
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void GIFDecoder_ResizeFramesInStretchMode_KeepsTheFramesPixels()
    {
        string file = Path.Combine(Path.GetTempPath(), "vf-gif-" + Guid.NewGuid().ToString("N") + ".gif");
        try
        {
            using (var encoder = new VisioForge.MediaFramework.GIFEncoder.GIFEncoder(file))
            {
                foreach (var color in new[] { Color.Red, Color.Blue })
                {
                    using (var bmp = new Bitmap(32, 24))
                    {
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(color);
                        }

                        encoder.AddFrame(bmp);
                    }
                }
            }

            using (var image = Image.FromFile(file))
            {
                var decoder = new VisioForge.MediaFramework.GIFDecoder.GIFDecoder(image);
                decoder.ResizeFrames(16, 12, VFVideoEffectStretchMode.Stretch);

                Assert.NotEqual(IntPtr.Zero, decoder.Frames[0].RGB32);
                Assert.Equal(decoder.Frames[0].Image.GetPixel(0, 0).ToArgb(), Marshal.ReadInt32(decoder.Frames[0].RGB32));
                decoder.Clear();
            }
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void DSGIFEncoder_WritesTheFramesThatReachItsSampleGrabber()
    {
        // A 32x24 RGB24 capture output at 20 fps feeding a 10 fps GIF: the frame 50 ms after the
        // first falls before the next GIF frame is due and is dropped.
        const int width = 32, height = 24;
        var vih = new DirectShowLib.VideoInfoHeader { SrcRect = new DirectShowLib.DsRect(), TargetRect = new DirectShowLib.DsRect(), AvgTimePerFrame = 500000 };
        vih.BmiHeader.Size = 40;
        vih.BmiHeader.Width = width;
        vih.BmiHeader.Height = height;
        vih.BmiHeader.Planes = 1;
        vih.BmiHeader.BitCount = 24;
        var type = new DirectShowLib.AMMediaType
        {
            majorType = DirectShowLib.MediaType.Video,
            subType = DirectShowLib.MediaSubType.RGB24,
            formatType = DirectShowLib.FormatType.VideoInfo,
            formatSize = Marshal.SizeOf(vih),
        };
        type.formatPtr = Marshal.AllocCoTaskMem(type.formatSize);
        Marshal.StructureToPtr(vih, type.formatPtr, false);
        var camera = new DirectShowLib.StandInPin(null, "Capture", DirectShowLib.PinDirection.Output, type);

        string file = Path.Combine(Path.GetTempPath(), "vf-dsgif-" + Guid.NewGuid().ToString("N") + ".gif");
        var graph = new DirectShowLib.FilterGraph();
        var encoder = new DSGIFEncoder(null) { Filename = file, VideoWidth = width, VideoHeight = height };
        encoder.SetFramerate(10);
        try
        {
            Assert.True(encoder.Init(graph));
            Assert.Equal(0, encoder.ConnectVideoIn(graph, camera));

            var frames = new[] { (0L, Color.Red), (500000L, Color.Yellow), (1000000L, Color.Blue), (2000000L, Color.Lime) };
            foreach (var (time, color) in frames)
            {
                var rgb = new byte[width * height * 3];
                for (int i = 0; i < rgb.Length; i += 3)
                {
                    rgb[i] = color.B;
                    rgb[i + 1] = color.G;
                    rgb[i + 2] = color.R;
                }

                var handle = GCHandle.Alloc(rgb, GCHandleType.Pinned);
                camera.Deliver(handle.AddrOfPinnedObject(), rgb.Length, time);
                handle.Free();
            }

            encoder.Dispose();
            using (var image = Image.FromFile(file))
            {
                Assert.Equal(3, image.GetFrameCount(FrameDimension.Time));
                var expected = new[] { Color.Red, Color.Blue, Color.Lime };
                for (int i = 0; i < 3; i++)
                {
                    image.SelectActiveFrame(FrameDimension.Time, i);
                    // The GIF palette keeps 5 bits of each channel.
                    var pixel = ((Bitmap)image).GetPixel(width / 2, height / 2);
                    Assert.True(Math.Abs(pixel.R - expected[i].R) < 8 && Math.Abs(pixel.G - expected[i].G) < 8 && Math.Abs(pixel.B - expected[i].B) < 8, pixel + " for " + expected[i]);
                }
            }
        }
        finally
        {
            encoder.Dispose();
            File.Delete(file);
        }
    }

    [Fact]
    public void MJPEGStream_ReadsFramesFromHttpMultipartStream()
    {
        byte[] jpeg;
        using (var bmp = new Bitmap(16, 8))
        using (var ms = new MemoryStream())
        {
            bmp.Save(ms, ImageFormat.Jpeg);
            jpeg = ms.ToArray();
        }

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var server = new Thread(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var request = new byte[4096];
                stream.Read(request, 0, request.Length);
                var header = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=frame\r\n\r\n");
                stream.Write(header, 0, header.Length);
                for (int i = 0; i < 3; i++)
                {
                    var part = System.Text.Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\n\r\n");
                    stream.Write(part, 0, part.Length);
                    stream.Write(jpeg, 0, jpeg.Length);
                }
            }
        });
        server.Start();

        var frames = 0;
        var finished = new ManualResetEvent(false);
        var source = new VFMJPEGStream("http://127.0.0.1:" + port + "/video.mjpg");
        source.NewFrame += (s, e) => { Assert.Equal(16, e.Frame.Width); frames++; };
        source.PlayingFinished += (s, reason) => finished.Set();
        source.Start();

        Assert.True(finished.WaitOne(10000));
        server.Join();
        listener.Stop();
        Assert.Equal(3, frames);
    }

    [Fact]
    public void DecklinkFormats_MapDisplayModesToMediaTypes()
    {
        // 8-bit YUV derives the frame size from 16 bits per pixel; 10-bit v210 takes the padded
        // row size from its table; the zeroed modes give an empty type; an unlisted value throws.
        var pal = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat8bitYUV(VisioForge.Shared.Decklink.SDK._BMDDisplayMode.bmdModePAL);
        var vih = (DirectShowLib.VideoInfoHeader)Marshal.PtrToStructure(pal.formatPtr, typeof(DirectShowLib.VideoInfoHeader));
        Marshal.FreeCoTaskMem(pal.formatPtr);
        Assert.Equal(DirectShowLib.MediaSubType.HDYC, pal.subType);
        Assert.Equal(720 * 576 * 2, pal.sampleSize);
        Assert.Equal(576, vih.BmiHeader.Height);
        Assert.Equal(400000, vih.AvgTimePerFrame);

        var ntsc = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat10bitYUV(VisioForge.Shared.Decklink.SDK._BMDDisplayMode.bmdModeNTSC);
        Marshal.FreeCoTaskMem(ntsc.formatPtr);
        Assert.Equal(1920 * 486, ntsc.sampleSize);

        var unknown = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat8bitRGB(VisioForge.Shared.Decklink.SDK._BMDDisplayMode.bmdModeUnknown);
        Marshal.FreeCoTaskMem(unknown.formatPtr);
        Assert.Equal(0, unknown.sampleSize);
        Assert.Throws<ArgumentOutOfRangeException>(() => VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat10bitRGB((VisioForge.Shared.Decklink.SDK._BMDDisplayMode)0x7A7A7A7A));
    }

    [Fact]
    public void MediaInfoReader_GivesTheAudioBitrateOfAWaveFileInBitsPerSecond()
    {
        // 1 s of an 8 kHz mono 16-bit tone: 16,000 bytes, 128,000 bits a second.
        string file = Path.Combine(Path.GetTempPath(), "vf-tone-" + Guid.NewGuid().ToString("N") + ".wav");
        try
        {
            using (var ffmpeg = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error -f lavfi -i sine=sample_rate=8000:d=1 -c:a pcm_s16le \"" + file + "\"") { UseShellExecute = false }))
            {
                ffmpeg.WaitForExit();
            }

            var reader = new VisioForge.MediaFramework.MediaInfo.VFMediaInfoReader(file);
            reader.ReadFileInfo(false);

            Assert.Equal(128000, reader.Audio_Bitrate(0));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void IsFilePlayable_MissingPictureIsNotPlayableWithAnErrorCode()
    {
        string missing = Path.Combine(Path.GetTempPath(), "vf-missing-" + Guid.NewGuid().ToString("N") + ".jpg");

        Assert.False(VisioForge.MediaFramework.MediaInfo.VFMediaInfoReader.IsFilePlayable(missing, out VFFilePlaybackError error, out string text));
        Assert.NotEqual(VFFilePlaybackError.OK, error);
    }

    private class FFMPEGEXECommandLine : DSFFMPEGEXEOutputBase
    {
        public FFMPEGEXECommandLine(VisioForge.Types.FFMPEGEXE.BaseVideoSettings video)
            : base(null)
        {
            Settings = new VisioForge.Types.OutputFormat.VFFFMPEGEXEOutput { Video = video };
        }

        public string VideoParams => BuildVideoCodecParams();
    }

    [Fact]
    public void FFMPEGEXE_VP8InQualityMode_GivesVideoOptionsTheConverterRuns()
    {
        var video = new VisioForge.Types.FFMPEGEXE.BaseVideoSettings { Encoder = VisioForge.Types.FFMPEGEXE.VideoEncoder.libvpx, BasicMode = VisioForge.Types.FFMPEGEXE.VideoMode.Quality, Quality = 30 };
        string file = Path.Combine(Path.GetTempPath(), "vf-vp8-" + Guid.NewGuid().ToString("N") + ".webm");
        var info = new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=10:d=1" + new FFMPEGEXECommandLine(video).VideoParams + " \"" + file + "\"") { UseShellExecute = false };
        try
        {
            using (var ffmpeg = System.Diagnostics.Process.Start(info))
            {
                ffmpeg.WaitForExit();
                Assert.Equal(0, ffmpeg.ExitCode);
            }

            Assert.True(new FileInfo(file).Length > 0);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void VLCEXE_AudioOnlyOutput_CapturesTheAudioDevice()
    {
        // Set up as the capture core's audio-only VLC output: audio on, video off, one file.
        var output = new DSVLCEXEOutput(null) { AudioAvailable = true };
        output.OutputFiles.Add(Path.Combine(Path.GetTempPath(), "vf-vlc.mp4"));
        string line = null;
        output.OnFFMPEGInfo += (sender, e) => line = e.Message;
        output.Build(null);

        Assert.Contains(" --dshow-adev=\"VisioForge Network Streamer Audio Source\"", line);
        Assert.Contains("\"dshow://\"", line);
    }

    private static int FindProcess(string commandLine)
    {
        // /proc/<id>/cmdline holds the program and its arguments, each ended by a NUL.
        foreach (var dir in Directory.GetDirectories("/proc"))
        {
            try
            {
                if (File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' ').Trim() == commandLine)
                {
                    return int.Parse(Path.GetFileName(dir));
                }
            }
            catch (Exception)
            {
            }
        }

        return 0;
    }

    [Fact]
    public void VLCEXE_DisposeAfterStartWithoutStop_EndsThePlayerProcess()
    {
        // sleep stands in for the player; with custom arguments they are all it gets.
        string seconds = "600." + new Random().Next(100000, 999999);
        var output = new DSVLCEXEOutput(null) { ExecutableFile = "/usr/bin/sleep", CustomAllFFMPEGArgs = seconds };
        output.Build(null);
        Assert.True(output.Start());
        int id = FindProcess("/usr/bin/sleep " + seconds);
        try
        {
            Assert.NotEqual(0, id);

            output.Dispose();

            Assert.Equal(0, FindProcess("/usr/bin/sleep " + seconds));
        }
        finally
        {
            if (FindProcess("/usr/bin/sleep " + seconds) != 0)
            {
                System.Diagnostics.Process.GetProcessById(id).Kill();
            }
        }
    }

    [Fact]
    public void VLCEXE_StartWithAMissingPlayer_FailsAndStopStillCompletes()
    {
        var output = new DSVLCEXEOutput(null) { ExecutableFile = Path.Combine(Path.GetTempPath(), "vf-no-vlc-" + Guid.NewGuid().ToString("N"), "vlc.exe") };
        output.Build(null);

        Assert.False(output.Start());
        Assert.True(output.Stop());
    }

    [Fact]
    public void EmbossEffect_GetData_IsRoutedToTheEmbossEffect()
    {
        var data = VisioForge.MediaFramework.DXVideoEffects.DX9.Effects.EmbossEffect.GetData(1f, 2f, true, 0, 1000);

        Assert.Equal(VFGPUVideoEffectType.Emboss, data.EffectType);
    }

    [Fact]
    public void DeviceProfile_ConnectionListKeepsItsItemsAfterTheProfileIsFinalized()
    {
        // The profile is made and dropped on another thread, so that nothing on this stack holds it.
        System.Collections.Generic.List<DSConnection> connections = null;
        var thread = new Thread(() =>
        {
            var profile = new DSDeviceProfile();
            profile.ConnectionsSrc.Add(new DSConnection { SrcFilter = "Tuner", DestFilter = "Crossbar" });
            connections = profile.ConnectionsSrc;
        });
        thread.Start();
        thread.Join();

        for (int i = 0; i < 3; i++)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        Assert.Single(connections);
    }
}
