using System;
using System.Collections.Generic;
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

    [Fact]
    public void Play_OfAFile_ShowsTheTrialNoticeThenPlaysPausesResumesAndStops()
    {
        string wav = Path.Combine(dir, "tone.wav");
        using (var writer = new BinaryWriter(File.Create(wav)))
        {
            writer.Write(new[] { 'R', 'I', 'F', 'F' });
            writer.Write(36 + 8000);
            writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(8000);
            writer.Write(16000);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write(new[] { 'd', 'a', 't', 'a' });
            writer.Write(8000);
            writer.Write(new byte[8000]);
        }

        var events = new List<string>();
        player.OnStart += (s, e) => events.Add("start");
        player.OnStop += (s, e) => events.Add("stop at " + e.Position);
        player.Source_Mode = VFMediaPlayerSource.File;
        player.FilenameOrURL = wav;

        // The unregistered version shows its notice before the graph runs; it is acknowledged as a user
        // would, and playback goes on.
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

        Assert.Equal("MessageBoxForm", notice);
        Assert.Equal(VFMediaPlayerStatus.Playing, player.Status);
        player.Pause();
        Assert.Equal(VFMediaPlayerStatus.Paused, player.Status);
        player.Resume();
        Assert.Equal(VFMediaPlayerStatus.Playing, player.Status);
        player.Stop();
        Assert.Equal(VFMediaPlayerStatus.Stopped, player.Status);
        // The stand-in graph's file source has sent some of the half-second tone by then.
        Assert.Equal(2, events.Count);
        Assert.Equal("start", events[0]);
        Assert.StartsWith("stop at ", events[1]);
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
