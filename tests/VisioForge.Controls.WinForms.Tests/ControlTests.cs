using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VisioForge.Controls.UI.WinForms;
using VisioForge.Controls.VideoCapture;
using VisioForge.Types;
using Xunit;

public class ControlTests
{
    // The form is not disposed: under Mono the core's Dispose stops at user32's device notices (README).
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

        // A preview records no audio: the core's start turned it off, and it found no such camera here.
        VideoCaptureCore core = capture.GetCore();
        Assert.False(core.Audio_RecordAudio);
        Assert.NotEmpty(errors);
        Assert.NotEqual(VFVideoCaptureStatus.Work, core.Status);

        stops = 0;
        capture.Stop();
        Assert.Equal(1, stops);
        Assert.Equal(VFVideoCaptureStatus.Free, core.Status);
    }
}
