using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VisioForge.Controls.UI.WinForms;
using VisioForge.Controls.VideoCapture;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using Xunit;

public class ControlTests
{
    [Fact]
    public void StartAndStop_OnAForm_RunTheCoresPreviewAndItsErrorsAndStopReachTheFormsHandlers()
    {
        var form = new Form();
        var capture = new VideoCapture { Dock = DockStyle.Fill };
        form.Controls.Add(capture);
        form.Show();
        var errors = new List<string>();
        int stops = 0;
        capture.OnError += (sender, e) => errors.Add(e.Message);
        capture.OnStop += (sender, e) => stops++;

        capture.Mode = VFVideoCaptureMode.VideoPreview;
        capture.Video_CaptureDevice = "Camera";
        capture.Start();

        // A preview records no audio: the core's start turned it off, and it found no such camera here (the graph
        // runs without it).
        VideoCaptureCore core = capture.GetCore();
        Assert.False(core.Audio_RecordAudio);
        Assert.NotEmpty(errors);
        Assert.Equal(VFVideoCaptureStatus.Work, core.Status);

        stops = 0;
        capture.Stop();
        Assert.Equal(1, stops);
        Assert.Equal(VFVideoCaptureStatus.Free, core.Status);
    }

    [Fact]
    public void FlatSettings_SetOnTheControl_ReachTheOutputAndSourceSettingsTheCoresGraphReads()
    {
        var capture = new VideoCapture();
        VideoCaptureCore core = capture.GetCore();
        var mp4 = new VFMP4Output();
        core.Output_Format = mp4;

        capture.MP4_Video_Bitrate = 2500;
        capture.MP4_Video_Level = VFH264Level.Level31;
        capture.MP4_Audio_AAC_Bitrate = 192;
        capture.BDA_Source_Name = "DVB-T Tuner";
        capture.SeparateCapture_TimeThreshold = 60000;

        // A setting of another output kind waits in that kind's settings until the format is chosen.
        capture.WebM_Video_LagInFrames = 25;

        Assert.Same(mp4, core.Output_Format);
        Assert.Equal(2500, mp4.Video.Bitrate);
        Assert.Equal(31, mp4.Video.Level);
        Assert.Equal(192, mp4.Audio_AAC.Bitrate);
        Assert.Equal("DVB-T Tuner", core.BDA_Source.SourceName);
        Assert.Equal(TimeSpan.FromMinutes(1), core.SeparateCapture_TimeThreshold);

        core.Output_Format_Type = VFVideoCaptureOutputFormat.WebM;
        Assert.Equal(25, Assert.IsType<VFWebMOutput>(core.Output_Format).Video_LagInFrames);
        core.Output_Format_Type = VFVideoCaptureOutputFormat.MP4;
        Assert.Same(mp4, core.Output_Format);
    }
}
