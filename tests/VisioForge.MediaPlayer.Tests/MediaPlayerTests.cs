using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NLog;
using MediaPlayer = VisioForge.MediaPlayer.WinForms.MediaPlayer;
using VisioForge.Types;
using Xunit;

public class MediaPlayerTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "mediaplayer-" + Guid.NewGuid().ToString("N"));

    private readonly MediaPlayer player = new MediaPlayer();

    public MediaPlayerTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        player.Dispose();
        LogManager.Configuration = null;
        Directory.Delete(dir, true);
    }

    [Theory]
    [InlineData(VFMediaPlayerSource.File, "missing.avi")]
    [InlineData(VFMediaPlayerSource.DVD_Drive_Play, "")]
    public void Play_SourceThatIsNotThere_IsLoggedAsAnErrorAndNothingStarts(VFMediaPlayerSource source, string name)
    {
        bool started = false;
        player.OnStart += (s, e) => started = true;
        player.Debug_Dir = dir;
        player.Debug_Mode = true;
        player.Source_Mode = source;
        player.FilenameOrURL = Path.Combine(dir, name);

        player.Play();
        LogManager.Flush();

        Assert.False(started);
        Assert.NotEqual(VFMediaPlayerStatus.Playing, player.Status);
        Assert.Contains("|File not found", File.ReadAllText(Path.Combine(dir, "logs", "mediaplayer_mono.txt")));
    }

    /// <summary>A clip made by ffmpeg: 160x120 MPEG-4 video at 25 frames a second and a tone (PCM), in an AVI.</summary>
    private string Clip(double seconds)
    {
        string path = Path.Combine(dir, "clip.avi");
        string length = seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
        var info = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=160x120:rate=25:d=" + length + " -f lavfi -i sine=d=" + length + " -c:v mpeg4 -c:a pcm_s16le \"" + path + "\"") { UseShellExecute = false };
        using (var ffmpeg = Process.Start(info))
        {
            ffmpeg.WaitForExit();
            Assert.Equal(0, ffmpeg.ExitCode);
        }

        return path;
    }

    /// <summary>
    /// Plays the file; the unregistered version shows its notice before the graph runs, which is acknowledged as a
    /// user would; the name of the notice's form.
    /// </summary>
    private string PlayAfterTheNotice(string file)
    {
        player.Source_Mode = VFMediaPlayerSource.File;
        player.FilenameOrURL = file;
        string notice = null;
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    notice = form.GetType().Name;
                    form.Close();
                    timer.Stop();
                    return;
                }
            };
            timer.Start();
            player.Play();
        }

        return notice;
    }

    /// <summary>Runs the thread's message loop (which takes the graph's events) until the condition holds or the time is up.</summary>
    private static bool WaitFor(Func<bool> condition, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }

        return condition();
    }

    [Fact]
    public void Play_OfAFile_ShowsTheTrialNotice_GivesTheDuration_MovesThePosition_PausesAndStopsAtTheEnd()
    {
        var events = new List<string>();
        player.OnStart += (s, e) => events.Add("start");
        player.OnStop += (s, e) => events.Add("stop at " + e.Position);

        Assert.Equal("MessageBoxForm", PlayAfterTheNotice(Clip(2)));

        Assert.Equal(VFMediaPlayerStatus.Playing, player.Status);
        Assert.Equal(2000, player.Duration_Time());
        Assert.True(WaitFor(() => player.Position_Get_Time() >= 400, 2000));
        player.Pause();
        Assert.Equal(VFMediaPlayerStatus.Paused, player.Status);
        int paused = player.Position_Get_Time();
        WaitFor(() => false, 300);
        Assert.Equal(paused, player.Position_Get_Time());
        player.Resume();
        Assert.Equal(VFMediaPlayerStatus.Playing, player.Status);

        // The end of the file stops the player.
        Assert.True(WaitFor(() => events.Count == 2, 3000));
        Assert.Equal(new[] { "start", "stop at 2000" }, events);
        Assert.Equal(VFMediaPlayerStatus.Stopped, player.Status);
    }

    [Fact]
    public void Position_Set_Time_MovesPlaybackThere()
    {
        var stops = new List<int>();
        player.OnStop += (s, e) => stops.Add(e.Position);
        PlayAfterTheNotice(Clip(3));
        var watch = Stopwatch.StartNew();

        Assert.True(player.Position_Set_Time(2500));

        Assert.InRange(player.Position_Get_Time(), 2500, 2800);
        Assert.True(WaitFor(() => stops.Count > 0, 3000));
        Assert.InRange(watch.ElapsedMilliseconds, 300, 1500);
        Assert.Equal(new[] { 3000 }, stops);
    }

    [Fact]
    public void OSD_Layer_GetsTheTextAndTheColorKeyedImageDrawnIntoIt()
    {
        string image = Path.Combine(dir, "logo.png");
        using (var logo = new Bitmap(20, 10))
        {
            using (var g = Graphics.FromImage(logo))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 10, 0, 10, 10);
            }

            logo.Save(image, ImageFormat.Png);
        }

        Assert.True(player.OSD_Layers_Create(0, 0, 120, 40));
        Assert.True(player.OSD_Layers_Draw_Text(0, 0, 0, "OSD", new Font(FontFamily.GenericSansSerif, 20), Color.White));
        Assert.True(player.OSD_Layers_Draw_ImageFromFile(0, image, 90, 20, true, Color.Blue));
        Assert.True(player.OSD_Layers_GetBitmap(0, out Bitmap layer));

        Assert.Equal(Color.Red.ToArgb(), layer.GetPixel(95, 25).ToArgb());
        Assert.Equal(0, layer.GetPixel(105, 25).A);
        Assert.Equal(0, layer.GetPixel(60, 35).A);
        bool text = false;
        for (int x = 0; x < 60 && !text; x++)
        {
            for (int y = 0; y < 30 && !text; y++)
            {
                text = layer.GetPixel(x, y).ToArgb() == Color.White.ToArgb();
            }
        }

        Assert.True(text);
    }

    [Fact]
    public void OSD_Layers_AreFoundByTheirPlaceInTheList()
    {
        player.OSD_Layers_Create(0, 0, 10, 10);
        player.OSD_Layers_Create(0, 0, 20, 20);

        Assert.True(player.OSD_Layers_Delete(0));
        Assert.True(player.OSD_Layers_GetBitmap(0, out Bitmap second));
        Assert.Equal(20, second.Width);
        Assert.False(player.OSD_Layers_GetBitmap(1, out Bitmap none));
        Assert.Null(none);
        Assert.False(player.OSD_Layers_Draw_Text(1, 0, 0, "x", SystemFonts.DefaultFont, Color.White));
    }

    [Fact]
    public void WithoutPlayback_TransportVolumeAndBalanceCallsChangeNothing()
    {
        VFMediaPlayerStatus status = player.Status;

        player.Pause();
        player.Resume();
        Assert.False(player.SetSpeed(2.0));
        Assert.False(player.Position_Set_Time(1000));
        player.Audio_Volume_Set(0, 50);
        player.Audio_Balance_Set(0, -5000);

        Assert.Equal(status, player.Status);
        Assert.Equal(0, player.Position_Get_Time());
        Assert.Equal(700, player.Audio_Volume_Get(0));
        Assert.Equal(0, player.Audio_Balance_Get(0));
    }

    [Fact]
    public void SecondsToTimeFormatted_GivesTwoDigitsForEachPart()
    {
        Assert.Equal("01:02:05", MediaPlayer.Helpful_SecondsToTimeFormatted(3725));
        Assert.Equal("10:00:00", MediaPlayer.Helpful_SecondsToTimeFormatted(36000));
    }
}
