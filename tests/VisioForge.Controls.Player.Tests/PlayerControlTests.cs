using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using VisioForge.Controls.UI.WinForms;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;
using Xunit;

/// <summary>
/// 034's WinForms MediaPlayer on a form, as a program plays a file with it (unlicensed: the trial the player core
/// allows), on clips made by ffmpeg; the stand-in DirectShow graph's file source decodes them (there is no video
/// renderer here, so nothing is shown), and the form's message loop takes the graph's events.
/// </summary>
public class PlayerControlTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "playercontrol-" + Guid.NewGuid().ToString("N"));

    private readonly Form form = new Form();

    private readonly MediaPlayer player = new MediaPlayer { Dock = DockStyle.Fill };

    private readonly List<long> stops = new List<long>();

    public PlayerControlTests()
    {
        Directory.CreateDirectory(dir);
        form.Controls.Add(player);
        form.Show();
        player.OnStop += (s, e) => stops.Add(e.Position);
        player.Source_Mode = VFMediaPlayerSource.File_DS;
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void Play_AFile_GivesItsDuration_MovesItsPosition_AndStopsAtItsEnd()
    {
        player.FilenamesOrURL = new List<string> { Media.Make(Path.Combine(dir, "clip.avi"), 2) };

        Assert.True(player.Play());

        Assert.Equal(2000, player.Duration_Time());
        Assert.True(Media.WaitFor(() => player.Position_Get_Time() >= 500, 3000));
        Assert.Equal(VFMediaPlayerStatus.Play, player.Status);
        Assert.Empty(stops);
        Assert.True(Media.WaitFor(() => stops.Count > 0, 3000));
        Assert.Equal(new long[] { 2000 }, stops);
        Assert.Equal(VFMediaPlayerStatus.Stop, player.Status);
    }

    [Fact]
    public void Play_InLAVMode_GivesTheDuration_AndStopsAtTheEnd()
    {
        player.Source_Mode = VFMediaPlayerSource.LAV;
        player.FilenamesOrURL = new List<string> { Media.Make(Path.Combine(dir, "clip.avi"), 2) };

        Assert.True(player.Play());

        Assert.Equal(2000, player.Duration_Time());
        Assert.True(Media.WaitFor(() => stops.Count > 0, 4000));
        Assert.Equal(new long[] { 2000 }, stops);
    }

    [Fact]
    public void Position_Set_Time_MovesPlaybackThere()
    {
        player.FilenamesOrURL = new List<string> { Media.Make(Path.Combine(dir, "clip.avi"), 3) };
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Assert.True(player.Play());

        Assert.True(player.Position_Set_Time(2500));

        Assert.InRange(player.Position_Get_Time(), 2500, 2800);
        Assert.True(Media.WaitFor(() => stops.Count > 0, 3000));
        Assert.InRange(watch.ElapsedMilliseconds, 400, 2000);
        Assert.Equal(new long[] { 3000 }, stops);
    }

    [Fact]
    public void Play_WithTheSampleGrabber_HandsEachFrameUprightToTheFrameEvents_WithTheEffectsDrawnIn()
    {
        string logo = Path.Combine(dir, "logo.png");
        using (var image = new Bitmap(20, 20))
        {
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(Color.Lime);
            }

            image.Save(logo, ImageFormat.Png);
        }

        player.Video_Sample_Grabber_UseForVideoEffects = true;
        player.Video_Effects_Enabled = true;
        player.Video_Effects_Add(new VFVideoEffectImageLogo(true, "logo", 10, 80) { Filename = logo, TransparencyLevel = 255 });
        int buffers = 0;
        Color top = Color.Empty, bottom = Color.Empty, drawn = Color.Empty, mark = Color.Empty;
        player.OnVideoFrameBuffer += (s, e) => buffers++;
        player.OnVideoFrameBitmap += (s, e) =>
        {
            top = e.Frame.GetPixel(140, 10);
            mark = e.Frame.GetPixel(60, 10);
            bottom = e.Frame.GetPixel(80, 110);
            drawn = e.Frame.GetPixel(20, 90);
        };
        player.FilenamesOrURL = new List<string> { Media.Make(Path.Combine(dir, "clip.avi"), 1) };

        Assert.True(player.Play());
        Assert.True(Media.WaitFor(() => stops.Count > 0, 3000));

        // 25 frames a second for 1 s; the clip is red above and blue below, the logo is drawn at (10, 80), and the
        // unlicensed player's 120x30 unregistered mark (a black block here) at the top left.
        Assert.InRange(buffers, 24, 26);
        Assert.True(top.R > 200 && top.B < 50, "top " + top);
        Assert.True(bottom.B > 200 && bottom.R < 50, "bottom " + bottom);
        Assert.True(drawn.G > 200 && drawn.R < 50 && drawn.B < 50, "logo " + drawn);
        Assert.True(mark.R < 50 && mark.G < 50 && mark.B < 50, "mark " + mark);
    }

    [Fact]
    public void Play_WithTheSampleGrabber_AFrameBufferHandlersEdit_ReachesTheBitmapHandler_WhenItSetsUpdateData()
    {
        player.Video_Sample_Grabber_UseForVideoEffects = true;
        Color top = Color.Empty;
        player.OnVideoFrameBuffer += (s, e) =>
        {
            var white = new byte[e.Frame.DataSize];
            for (int i = 0; i < white.Length; i++)
            {
                white[i] = 255;
            }

            System.Runtime.InteropServices.Marshal.Copy(white, 0, e.Frame.Data, white.Length);
            e.UpdateData = true;
        };
        player.OnVideoFrameBitmap += (s, e) => top = e.Frame.GetPixel(140, 10);
        player.FilenamesOrURL = new List<string> { Media.Make(Path.Combine(dir, "clip.avi"), 1) };

        Assert.True(player.Play());
        Assert.True(Media.WaitFor(() => stops.Count > 0, 3000));

        // The clip is red there; the handler painted the whole frame white.
        Assert.True(top.R > 200 && top.G > 200 && top.B > 200, "top " + top);
    }

    [Fact]
    public void Play_AVariableRateFile_HandsEachFrameWithTheTimeOfItsPictureInTheFile()
    {
        // testsrc (a seconds counter and a scrolling band) at 25 frames a second with the frames of 1-1.8 s left out:
        // 80 frames in 4 s, so the file's average is 20 a second, and 3 s is a frame's time at both rates.
        string clip = Path.Combine(dir, "vfr.mp4");
        Media.FFmpeg("-f lavfi -i testsrc=size=160x120:rate=25:d=4 -vf \"select='lt(t,1)+gte(t,1.8)'\" -vsync vfr -c:v mpeg4 \"" + clip + "\"");
        byte[] frame = null;
        TimeSpan time = TimeSpan.Zero;
        player.Video_Sample_Grabber_UseForVideoEffects = true;
        player.OnVideoFrameBuffer += (s, e) =>
        {
            if (frame == null && e.StartTime >= TimeSpan.FromSeconds(3))
            {
                var data = new byte[e.Frame.Stride * e.Frame.Height];
                System.Runtime.InteropServices.Marshal.Copy(e.Frame.Data, data, 0, data.Length);
                time = e.StartTime;
                frame = data;
            }
        };
        player.FilenamesOrURL = new List<string> { clip };

        Assert.True(player.Play());
        Assert.True(Media.WaitFor(() => frame != null, 5000));

        // ffmpeg's own picture at that time, below the unregistered mark's 30 rows.
        byte[] picture = Media.FFmpeg("-ss " + time.TotalSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture) + " -i \"" + clip + "\" -frames:v 1 -f rawvideo -pix_fmt bgr24 -");
        long difference = 0;
        for (int i = 30 * 480; i < picture.Length; i++)
        {
            difference += Math.Abs(frame[i] - picture[i]);
        }

        Assert.Equal(TimeSpan.FromSeconds(3), time);
        Assert.True(difference < picture.Length - 30 * 480, "mean difference " + (double)difference / (picture.Length - 30 * 480));
    }
}
