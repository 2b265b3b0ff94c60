using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VisioForge.Controls.VideoCapture;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;
using Xunit;

// The capture core on the stand-in host under Xvfb: the screen source copies the desktop, the AVI mux and file
// writer stand-ins write what reaches them.
public class CaptureTests : IDisposable
{
    private static readonly Color Paint = Color.FromArgb(200, 40, 90);

    private readonly string dir = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));

    private readonly List<string> errors = new List<string>();

    // A borderless window of one colour over the top-left corner of the screen.
    private readonly Form window = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(240, 180), BackColor = Paint };

    private readonly VideoCaptureCore core;

    public CaptureTests()
    {
        // The window hosts the core, as a capture control does: the core posts its file switches to it.
        core = new VideoCaptureCore(window);
        Directory.CreateDirectory(dir);
        core.OnError += (sender, e) => errors.Add(e.Message);
        window.Show();
        Pump(300);
    }

    public void Dispose()
    {
        core.Dispose();
        window.Dispose();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ScreenCapture_ToAVI_WritesTheAreaOfTheScreenAtTheFrameRateUntilStopped()
    {
        string file = Path.Combine(dir, "screen.avi");
        StartScreenCapture(file);
        Assert.Equal(VFVideoCaptureStatus.Work, core.Status);
        Pump(1500);
        core.Stop();

        Assert.Equal(VFVideoCaptureStatus.Free, core.Status);
        var avi = new Avi(file);
        Assert.Equal(new Size(160, 120), avi.Size);
        Assert.Equal(100000, avi.MicroSecondsPerFrame);
        Assert.InRange(avi.Frames.Count, 8, 20);
        Assert.Equal(Paint.ToArgb(), avi.Pixel(avi.Frames.Count - 1, 80, 60).ToArgb());
    }

    [Fact]
    public void Pause_StopsTheFramesUntilResume_WhichGoesOnInTheSameFile()
    {
        string file = Path.Combine(dir, "paused.avi");
        StartScreenCapture(file);
        Pump(1000);

        Assert.True(core.Pause());
        window.BackColor = Color.Teal;
        Pump(2000);
        Assert.True(core.Resume());
        Pump(1000);
        core.Stop();

        // Two seconds captured at 10 fps of the four (a capture that went on through the pause has some 40).
        var avi = new Avi(file);
        Assert.InRange(avi.Frames.Count, 10, 28);
        Assert.Equal(Paint.ToArgb(), avi.Pixel(0, 80, 60).ToArgb());
        Assert.Equal(Color.Teal.ToArgb(), avi.Pixel(avi.Frames.Count - 1, 80, 60).ToArgb());
    }

    [Fact]
    public void Start_WithoutAKey_ShowsTheTrialNoticeWhenAnAudioCaptureUsesALicensedFeature()
    {
        core.Mode = VFVideoCaptureMode.AudioCapture;
        core.Motion_Detection = new MotionDetectionSettings();
        core.Output_Format = new VFACMOutput();
        core.Output_Filename = Path.Combine(dir, "audio.wav");

        // The notice (Mono draws a message box's text itself) is acknowledged as a user would.
        string notice = null;
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form != window)
                    {
                        notice = form.GetType().Name;
                        form.Close();
                        timer.Stop();
                        return;
                    }
                }
            };
            timer.Start();
            core.Start();
        }

        Assert.Equal("MessageBoxForm", notice);
    }

    [Fact]
    public void Start_WithAKeyThatIsNotOne_IsRefusedBeforeAnythingIsBuilt()
    {
        string file = Path.Combine(dir, "keyed.avi");
        core.SetLicenseKey("1234-5678-9ABC-DEF0", "user", "user@example.org");
        StartScreenCapture(file);

        Assert.Contains(errors, e => e.Contains("incorrect license key"));
        Assert.NotEqual(VFVideoCaptureStatus.Work, core.Status);
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void ScreenCapture_ToGIF_WritesFramesOfTheForcedSizeAtTheGIFsFrameRate()
    {
        string file = Path.Combine(dir, "screen.gif");
        StartScreenCapture(file, new VFAnimatedGIFOutput { ForcedVideoWidth = 80, ForcedVideoHeight = 60, FrameRate = 5 });
        Pump(1500);
        core.Stop();

        using (var gif = Image.FromFile(file))
        {
            Assert.Equal(new Size(80, 60), gif.Size);
            Assert.InRange(gif.GetFrameCount(FrameDimension.Time), 4, 10);
            Assert.Equal(20, BitConverter.ToInt32(gif.GetPropertyItem(0x5100).Value, 0));
            // The GIF's palette keeps the colour to within a few steps.
            var pixel = ((Bitmap)gif).GetPixel(40, 30);
            Assert.True(Math.Abs(pixel.R - Paint.R) + Math.Abs(pixel.G - Paint.G) + Math.Abs(pixel.B - Paint.B) < 12, pixel.ToString());
        }
    }

    [Fact]
    public void SeparateCapture_ByTime_GoesOnInFilesNamedByTheMaskEachTheThresholdLong()
    {
        core.SeparateCapture_Enabled = true;
        core.SeparateCapture_AutostartCapture = true;
        core.SeparateCapture_Mode = VFSeparateCaptureMode.ByTime;
        core.SeparateCapture_TimeThreshold = TimeSpan.FromSeconds(1.5);
        var started = DateTime.Now.AddSeconds(-1);
        StartScreenCapture(Path.Combine(dir, "first.avi"));
        Pump(4200);
        core.Stop();

        // The output file first, then a file named by the default mask ("output %yyyy-%MM-%dd %hh-%mm-%ss.%ext") at
        // each switch: more than 1.5 s at 10 fps in each full file, the last one what was left.
        var names = Directory.GetFiles(dir).Select(Path.GetFileName).ToList();
        Assert.Contains("first.avi", names);
        var splits = names.Where(n => n != "first.avi").OrderBy(n => n, StringComparer.Ordinal).ToList();
        Assert.InRange(splits.Count, 2, 3);
        foreach (var name in splits)
        {
            var time = DateTime.ParseExact(name, "'output 'yyyy-MM-dd hh-mm-ss'.avi'", CultureInfo.InvariantCulture);
            Assert.InRange(time.TimeOfDay.TotalSeconds % 43200, started.TimeOfDay.TotalSeconds % 43200, DateTime.Now.TimeOfDay.TotalSeconds % 43200);
        }

        foreach (var name in new[] { "first.avi", splits[0] })
        {
            var avi = new Avi(Path.Combine(dir, name));
            Assert.Equal(new Size(160, 120), avi.Size);
            Assert.InRange(avi.Frames.Count, 14, 20);
            Assert.Equal(Paint.ToArgb(), avi.Pixel(avi.Frames.Count - 1, 80, 60).ToArgb());
        }
    }

    [Fact]
    public void ImageLogo_IsDrawnIntoTheCapturedFramesAtItsPlace_WhileItsTimeSpanLasts()
    {
        // As the slide show's camera window adds it: a logo of that name, its file, place and transparency.
        string image = Path.Combine(dir, "logo.png");
        using (var logo = new Bitmap(20, 20))
        {
            using (var g = Graphics.FromImage(logo))
            {
                g.Clear(Color.Teal);
            }

            logo.Save(image, ImageFormat.Png);
        }

        core.Video_Effects_Enabled = true;
        core.Video_Effects_Add(new VFVideoEffectImageLogo(true, "ImageLogo", 100, 10) { Filename = image, TransparencyLevel = 255 });
        // A second logo whose time span (in ms of the capture) is long after the end.
        core.Video_Effects_Add(new VFVideoEffectImageLogo(true, "Later", 20, 60) { Filename = image, TransparencyLevel = 255, StartTime = 60000, StopTime = 70000 });
        string file = Path.Combine(dir, "logo.avi");
        StartScreenCapture(file);
        Pump(1500);
        core.Stop();

        var avi = new Avi(file);
        int last = avi.Frames.Count - 1;
        Assert.Equal(Color.Teal.ToArgb(), avi.Pixel(last, 110, 20).ToArgb());
        Assert.Equal(Paint.ToArgb(), avi.Pixel(last, 95, 20).ToArgb());
        Assert.Equal(Paint.ToArgb(), avi.Pixel(last, 30, 70).ToArgb());
    }

    [Fact]
    public void IPCamera_MJPEGOverHTTP_CapturesTheServedPictures()
    {
        // A loopback camera serving a 160x120 picture, teal above and orange below, as MJPEG over HTTP.
        byte[] jpeg;
        using (var picture = new Bitmap(160, 120))
        using (var ms = new MemoryStream())
        {
            using (var g = Graphics.FromImage(picture))
            {
                g.Clear(Color.Teal);
                g.FillRectangle(Brushes.Orange, 0, 60, 160, 60);
            }

            picture.Save(ms, ImageFormat.Jpeg);
            jpeg = ms.ToArray();
        }

        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var server = new Thread(() =>
        {
            try
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    stream.Read(new byte[4096], 0, 4096);
                    var header = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=frame\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    var part = System.Text.Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: " + jpeg.Length + "\r\n\r\n");
                    while (true)
                    {
                        stream.Write(part, 0, part.Length);
                        stream.Write(jpeg, 0, jpeg.Length);
                        stream.Write(new byte[] { 13, 10 }, 0, 2);
                        Thread.Sleep(50);
                    }
                }
            }
            catch (Exception)
            {
                // The capture stopped and closed the connection (or never came, and the listener stopped).
            }
        }) { IsBackground = true };
        server.Start();

        string file = Path.Combine(dir, "camera.avi");
        core.Mode = VFVideoCaptureMode.IPCapture;
        core.IP_Camera_Source = new IPCameraSourceSettings { Type = VFIPSource.MJPEG_HTTP, URL = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/video.mjpg", ForcedFramerate = 10 };
        core.Output_Format = new VFAVIOutput();
        core.Output_Filename = file;
        core.Audio_RecordAudio = false;
        core.Audio_PlayAudio = false;
        core.Start();
        Pump(2000);
        core.Stop();
        listener.Stop();

        var avi = new Avi(file);
        Assert.Equal(new Size(160, 120), avi.Size);
        Assert.InRange(avi.Frames.Count, 8, 30);
        int last = avi.Frames.Count - 1;
        Near(Color.Teal, avi.Pixel(last, 140, 20));
        Near(Color.Orange, avi.Pixel(last, 140, 100));
    }

    [Fact]
    public void TextLogo_WithTheCallersFont_IsDrawnIntoEveryFrame()
    {
        // As the slide show's camera window sets it: its own font, colour and place.
        using (var font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold))
        {
            core.Video_Effects_Enabled = true;
            core.Video_Effects_Add(new VFVideoEffectTextLogo(true, "TextLogo", 20, 10) { Text = "WWW", Font = font, FontColor = Color.Yellow, BackgroundColor = Color.Navy });
            string file = Path.Combine(dir, "text.avi");
            StartScreenCapture(file);
            Pump(1500);
            core.Stop();

            // Each frame draws the text anew (a failed drawing leaves the last one's layer): no drawing failed, and
            // each frame has the text's background at its corner and the text's colour in it.
            Assert.DoesNotContain(errors, e => e.Contains("text logo"));
            var avi = new Avi(file);
            Assert.InRange(avi.Frames.Count, 8, 20);
            for (int frame = 0; frame < avi.Frames.Count; frame++)
            {
                Assert.Equal(Color.Navy.ToArgb(), avi.Pixel(frame, 21, 11).ToArgb());
                Assert.Contains(Enumerable.Range(20, 40), x => Enumerable.Range(10, 25).Any(y => avi.Pixel(frame, x, y).ToArgb() == Color.Yellow.ToArgb()));
            }
        }
    }

    [Fact]
    public void UnlicensedCapture_WithALicensedFeature_CarriesTheUnregisteredMark()
    {
        // Motion detection is one of the features an unlicensed capture marks its frames for.
        core.Motion_Detection = new MotionDetectionSettings();
        string file = Path.Combine(dir, "marked.avi");
        StartScreenCapture(file);
        Pump(1500);
        core.Stop();

        // The mark, a black 120x30 block, over the frame's first rows (the bottom of a bottom-up frame).
        var avi = new Avi(file);
        int last = avi.Frames.Count - 1;
        Assert.Equal(Color.Black.ToArgb(), avi.Pixel(last, 2, 118).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), avi.Pixel(last, 117, 91).ToArgb());
        Assert.Equal(Paint.ToArgb(), avi.Pixel(last, 122, 110).ToArgb());
        Assert.Equal(Paint.ToArgb(), avi.Pixel(last, 60, 88).ToArgb());
    }

    [Fact]
    public void Slave_ScreenCapture_ToAVI_StartsWritesFramesAndStops()
    {
        string file = Path.Combine(dir, "slave.avi");
        bool stopped = false;
        using (var slave = new VideoCaptureSlave(window))
        {
            slave.OnStop += (sender, e) => stopped = true;
            SetSlaveScreenCapture(slave, file);
            slave.Start();
            Pump(1500);
            slave.Stop();
            Assert.True(stopped);
        }

        var avi = new Avi(file);
        Assert.Equal(new Size(160, 120), avi.Size);
        Assert.InRange(avi.Frames.Count, 8, 20);
        Assert.Equal(Paint.ToArgb(), avi.Pixel(avi.Frames.Count - 1, 80, 60).ToArgb());
    }

    [Fact]
    public void Slave_ScreenCapture_ToAVI_WithAudioRecorded_WritesTheFrames()
    {
        // No audio device is here: the audio step finds no pin, and the writer is still built.
        string file = Path.Combine(dir, "slave-audio.avi");
        using (var slave = new VideoCaptureSlave(window))
        {
            SetSlaveScreenCapture(slave, file);
            slave.Audio_RecordAudio = true;
            slave.Start();
            Pump(1500);
            slave.Stop();
        }

        var avi = new Avi(file);
        Assert.InRange(avi.Frames.Count, 8, 20);
        Assert.Equal(Paint.ToArgb(), avi.Pixel(avi.Frames.Count - 1, 80, 60).ToArgb());
    }

    [Fact]
    public void Slave_OutputFilename_ChangeOnTheFly_ReturnsFalseWhenTheWriterDidNotTakeTheName()
    {
        using (var slave = new VideoCaptureSlave(window))
        {
            SetSlaveScreenCapture(slave, Path.Combine(dir, "slave-first.wmv"));
            slave.Output_Format = VFVideoCaptureOutputFormat.WMV;
            slave.Start();
            Pump(500);
            Assert.False(slave.OutputFilename_ChangeOnTheFly(Path.Combine(dir, "slave-second.wmv")));
            slave.Stop();
        }
    }

    private static void SetSlaveScreenCapture(VideoCaptureSlave slave, string file)
    {
        slave.Mode = VFVideoCaptureMode.ScreenCapture;
        slave.Screen_Capture_Right = 160;
        slave.Screen_Capture_Bottom = 120;
        slave.Screen_Capture_FrameRate = 10;
        slave.Output_Format = VFVideoCaptureOutputFormat.AVI;
        slave.Output_Filename = file;
        slave.Audio_RecordAudio = false;
        slave.Audio_PlayAudio = false;
    }

    [Fact]
    public void SettingsSave_WithABareFileName_WritesTheVideoEffectsBesideTheSettings()
    {
        core.Video_Effects_Enabled = true;
        core.Video_Effects_Add(new VFVideoEffectImageLogo(true, "ImageLogo", 10, 10));
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            Assert.True(core.Settings_Save("cam.json", "info.txt"));
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }

        Assert.True(File.Exists(Path.Combine(dir, "cam.json")));
        Assert.True(File.Exists(Path.Combine(dir, "cam_video_effects.json")));
    }

    [Fact]
    public void SeparateCapture_AFailedSwitchWhilePreviewing_IsNotReportedAsTheFinishedFileAtTheNextSwitch()
    {
        core.SeparateCapture_Enabled = true;
        core.Mode = VFVideoCaptureMode.ScreenPreview;
        core.Screen_Capture_Source = new ScreenCaptureSourceSettings { Left = 0, Top = 0, Right = 160, Bottom = 120, FrameRate = 10 };
        core.Output_Format = new VFAVIOutput();
        core.Output_Filename = Path.Combine(dir, "first.avi");
        core.Audio_PlayAudio = false;
        var finished = new List<string>();
        core.OnSeparateCaptureStopped += (sender, e) => finished.Add(e.FileName);
        core.Start();
        Pump(500);

        // A folder that is a file: the new file can't be written, so the switch fails before anything is switched.
        string failed = Path.Combine(dir, "taken", "second.avi");
        File.WriteAllText(Path.Combine(dir, "taken"), string.Empty);
        Assert.False(core.SeparateCapture_ChangeFilenameOnTheFlyAsync(failed).Result);
        core.SeparateCapture_ChangeFilenameOnTheFlyAsync(Path.Combine(dir, "third.avi")).Wait();
        core.Stop();

        Assert.Single(finished);
        Assert.NotEqual(failed, finished[0]);
    }

    [Fact]
    public void IPCamera_CheckAvailable_ReportsACameraReachedOverIPv6AsAvailable()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.IPv6Loopback, 0);
        listener.Start();
        try
        {
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(core.IP_Camera_CheckAvailable(new Uri("http://[::1]:" + port + "/video.mjpg"), port, System.Net.Sockets.ProtocolType.Tcp, TimeSpan.FromSeconds(5)));
        }
        finally
        {
            listener.Stop();
        }
    }

    private static void Near(Color expected, Color pixel)
    {
        // JPEG keeps a flat colour to within a few steps.
        Assert.True(Math.Abs(pixel.R - expected.R) + Math.Abs(pixel.G - expected.G) + Math.Abs(pixel.B - expected.B) < 24, pixel + " for " + expected);
    }

    private void StartScreenCapture(string file, IVFVCBaseOutput output = null)
    {
        core.Mode = VFVideoCaptureMode.ScreenCapture;
        core.Screen_Capture_Source = new ScreenCaptureSourceSettings { Left = 0, Top = 0, Right = 160, Bottom = 120, FrameRate = 10 };
        core.Output_Format = output ?? new VFAVIOutput();
        core.Output_Filename = file;
        core.Audio_RecordAudio = false;
        core.Audio_PlayAudio = false;
        core.Start();
    }

    private static void Pump(int milliseconds)
    {
        var until = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// An uncompressed AVI as the capture wrote it: frame size and time from avih, the frames of movi.
    /// </summary>
    private sealed class Avi
    {
        private readonly byte[] data;

        public Avi(string file)
        {
            data = File.ReadAllBytes(file);
            Assert.Equal("RIFF", Text(0));
            Assert.Equal("AVI ", Text(8));
            int avih = Find("avih") + 8;
            MicroSecondsPerFrame = BitConverter.ToInt32(data, avih);
            Size = new Size(BitConverter.ToInt32(data, avih + 32), BitConverter.ToInt32(data, avih + 36));
            int movi = Find("movi");
            int end = movi - 4 + BitConverter.ToInt32(data, movi - 4) + 4;
            for (int at = movi + 4; at < end; at += 8 + ((BitConverter.ToInt32(data, at + 4) + 1) & ~1))
            {
                Frames.Add(at + 8);
            }
        }

        public Size Size { get; }

        public int MicroSecondsPerFrame { get; }

        public List<int> Frames { get; } = new List<int>();

        /// <summary>The pixel at (x, y) from the top of a bottom-up RGB24 frame.</summary>
        public Color Pixel(int frame, int x, int y)
        {
            int stride = ((Size.Width * 3) + 3) & ~3;
            int at = Frames[frame] + ((Size.Height - 1 - y) * stride) + (x * 3);
            return Color.FromArgb(data[at + 2], data[at + 1], data[at]);
        }

        private string Text(int at) => System.Text.Encoding.ASCII.GetString(data, at, 4);

        private int Find(string fourCC)
        {
            for (int at = 0; at < data.Length - 4; at++)
            {
                if (Text(at) == fourCC)
                {
                    return at;
                }
            }

            return -1;
        }
    }
}
