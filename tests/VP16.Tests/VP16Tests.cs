using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualBasic.CompilerServices;
using VisioForge.Types.VideoEffects;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace VP16.Tests
{
    public class VP16Tests
    {
        [Fact]
        public void Startup_Unlicensed_WarnsAndLeavesOnlySettingsAndMiscellaneous()
        {
            using (var host = new Host())
            {
                VPRibbon r = host.Ribbon;
                Assert.Contains("License problem or period expired.", host.Messages);
                Assert.Equal("VideoPoint", r.TabVideoPoint.Label);
                Assert.All(new RibbonControl[] { r.ButtonDPSettings, r.ButtonMiscWebsite, r.ButtonMiscHelp, r.ButtonMiscCheckForUpdates, r.ButtonMiscAbout }, c => Assert.True(c.Enabled));
                Assert.All(new RibbonControl[] { r.ButtonInsertVP, r.ButtonTestVP, r.ButtonRemoveVP, r.DropDownSource, r.DropDownVideoInputDeviceDeviceName, r.ButtonChromaKey, r.EditBoxIPCameraURL, r.ButtonTextOverlay, r.ButtonPictureOverlay }, c => Assert.False(c.Enabled));
            }
        }

        [Fact]
        public void SettingsButton_KeepsTheChosenMonitorInThePresentation()
        {
            using (var host = new Host())
            {
                string monitor = Screen.AllScreens[0].DeviceName;
                host.OnDialog = form =>
                {
                    ((frmSettings)form).SlideShowMonitor = monitor;
                    form.DialogResult = DialogResult.OK;
                };
                host.Ribbon.ButtonDPSettings.PerformClick();
                Assert.Equal(monitor, Host.Tag(host.Presentation.Tags, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"));

                // Opened again it shows the stored monitor; Cancel keeps it.
                string shown = null;
                host.OnDialog = form =>
                {
                    shown = ((frmSettings)form).SlideShowMonitor;
                    ((frmSettings)form).SlideShowMonitor = "";
                    form.DialogResult = DialogResult.Cancel;
                };
                host.Ribbon.ButtonDPSettings.PerformClick();
                Assert.Equal(monitor, shown);
                Assert.Equal(monitor, Host.Tag(host.Presentation.Tags, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"));
            }
        }

        [Fact]
        public void ShapeSettings_AreKeptInTheShapeTags_AndClearRemovesOnlyThose()
        {
            using (var host = new Host())
            {
                host.First.Tags.Add("OTHER ADDIN", "kept");
                var shape = new VPShape(host.Presentation, host.First);
                Assert.False(shape.Enabled());
                shape.Source = VPShape.enumSourceSelection.IPCamera;
                shape.IPCameraURL = "http://127.0.0.1:8080/camera.mjpg";
                shape.VideoInputFrameRate = 29.97;
                shape.TextOverlayEnabled = true;
                shape.ImageOverlayTransparency = 30;

                var again = new VPShape(host.Presentation, host.First);
                Assert.True(again.Enabled());
                Assert.Equal(VPShape.enumSourceSelection.IPCamera, again.Source);
                Assert.Equal("http://127.0.0.1:8080/camera.mjpg", again.IPCameraURL);
                Assert.Equal(29.97, again.VideoInputFrameRate);
                Assert.True(again.TextOverlayEnabled);
                Assert.Equal(30, again.ImageOverlayTransparency);
                // The form presentations already hold.
                Assert.Equal("2", Host.Tag(host.First.Tags, "PRESENTATIONPOINT VIDEOPOINT SOURCE"));
                Assert.Equal("-1", Host.Tag(host.First.Tags, "PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYENABLED"));
                Assert.Equal("30", Host.Tag(host.First.Tags, "PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTRANSPENCY"));

                again.Clear();
                Assert.False(again.Enabled());
                Assert.Equal(VPShape.enumSourceSelection.Nothing, again.Source);
                Assert.Equal("kept", Host.Tag(host.First.Tags, "OTHER ADDIN"));
            }
        }

        // Starts where a passed licence check hands on: the licensing stand-in answers unlicensed.
        [Fact]
        public void SlideShow_PutsAVideoWindowOverEachMarkedShape_AndRestoresTheShapesAtTheEnd()
        {
            using (var host = new Host())
            {
                new VPShape(host.Presentation, host.Second) { Source = VPShape.enumSourceSelection.DirectVideoInput, VideoInputDevice = "Camera" };
                new VPShape(host.Presentation, host.Logo) { Source = VPShape.enumSourceSelection.DirectVideoInput, VideoInputDevice = "Camera 2" };
                PowerPoint.SlideShowWindow wn = host.PowerPoint.RunSlideShow(host.Presentation);
                var show = new VPSlideShow();
                show.SlideShowBegin(wn);
                Assert.Equal(MsoTriState.msoFalse, host.Second.Visible);
                Assert.Equal(MsoTriState.msoFalse, host.Logo.Visible);

                show.SlideShowNextSlide(wn);
                Assert.Equal(new[] { Over(host.Logo) }, Windows());
                wn.View.CurrentShowPosition = 2;
                show.SlideShowNextSlide(wn);
                Assert.Equal(new[] { Over(host.Logo), Over(host.Second) }, Windows());

                show.SlideShowEnd();
                Assert.Empty(Windows());
                Assert.Equal(MsoTriState.msoTrue, host.Second.Visible);
                Assert.Equal(MsoTriState.msoTrue, host.Logo.Visible);
            }
        }

        // The shape's text overlay becomes the text logo of its video window's capture.
        [Fact]
        public void SlideShow_TextOverlayOfAShape_IsTheTextLogoOfItsVideo()
        {
            using (var host = new Host())
            {
                string font = new Font(FontFamily.GenericSansSerif, 20f).ToString() + " ,FontStyle=0";
                new VPShape(host.Presentation, host.First) { Source = VPShape.enumSourceSelection.DirectVideoInput, VideoInputDevice = "Camera", TextOverlayEnabled = true, TextOverlayText = "Live from the hall", TextOverlayFont = font, TextOverlayColor = Color.Red.Name };
                PowerPoint.SlideShowWindow wn = host.PowerPoint.RunSlideShow(host.Presentation);
                var show = new VPSlideShow();
                show.SlideShowBegin(wn);
                show.SlideShowNextSlide(wn);

                VisioForge.Controls.UI.WinForms.VideoCapture capture = Application.OpenForms.OfType<frmVideo>().Single(f => f.Visible).VideoCapture1;
                var logo = (IVFVideoEffectTextLogo)capture.Video_Effects_Get("TextLogo");
                Assert.True(capture.Video_Effects_Enabled);
                Assert.Equal("Live from the hall", logo.Text);
                Assert.Equal(Color.Red.ToArgb(), logo.FontColor.ToArgb());
                show.SlideShowEnd();
            }
        }

        [Fact]
        public void TextOverlayFontAndColour_ReadBackAsTheOverlayStoresThem()
        {
            var font = new Font(FontFamily.GenericSansSerif, 14.5f, FontStyle.Bold | FontStyle.Italic);
            Font back = modFunctions.StringToFont(font.ToString() + " ,FontStyle=" + Conversions.ToString((int)font.Style));
            Assert.Equal(font.Name, back.Name);
            Assert.Equal(14.5f, back.Size);
            Assert.Equal(font.Style, back.Style);

            Assert.Equal(Color.Red, modFunctions.StringToColor(Color.Red.Name));
            Color custom = Color.FromArgb(255, 16, 32, 48);
            Assert.Equal(custom.ToArgb(), modFunctions.StringToColor(custom.Name).ToArgb());
        }

        private static Rectangle[] Windows()
        {
            return Application.OpenForms.OfType<frmVideo>().Where(f => f.Visible).Select(f => f.Bounds).ToArray();
        }

        // A 960 x 540 pt slide fills the primary screen's width, centred between equal margins above and below.
        private static Rectangle Over(PowerPoint.Shape shape)
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            double factor = screen.Width / 960.0;
            double top = (screen.Height - 540 * factor) / 2;
            return new Rectangle((int)Math.Round(screen.Left + shape.Left * factor), (int)Math.Round(screen.Top + top + shape.Top * factor), (int)Math.Round(shape.Width * factor), (int)Math.Round(shape.Height * factor));
        }
    }
}
