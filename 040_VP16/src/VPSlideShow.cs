/*
 * Drives live video windows laid over marked shapes while a PowerPoint slide show runs. When the
 * show begins, each shape on the slides, the slide master and its custom layouts whose VPShape
 * reports Enabled is collected into a VPRuntime. Each one is hidden and given a scale factor and
 * screen offset that map slide coordinates onto the chosen monitor. On each slide change the forms
 * of slide-bound shapes are stopped, and capture forms for shapes on the new slide are prepared
 * and then started, while master and layout shapes are started once and left running. The show
 * window sits in a static field that the nested runtime class also reads to hand activation back
 * to the show, and ending the show stops the capture forms and makes the shapes visible again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VisioForge.Controls.UI.WinForms;
using VisioForge.Types;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;

namespace VP16
{
    /// <summary>
    /// One instance tracks one running show: the collected runtimes, the presentation and the last
    /// handled show position. The window itself is static, so it is shared by all instances and by
    /// VPRuntime.
    /// </summary>
    public class VPSlideShow
    {
        /// <summary>
        /// Static so that VPRuntime.Start, which holds no reference to an outer instance, can
        /// reactivate the show window. SlideShowBegin sets it and RefreshPresentation reads it.
        /// </summary>
        private static Microsoft.Office.Interop.PowerPoint.SlideShowWindow ssw;
        /// <summary>
        /// The presentation passed to every VPShape built in this class, including in
        /// VideoPointEnabled. SlideShowBegin sets it from the window.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Presentation Presentation;

        /// <summary>
        /// One runtime per enabled shape, built by RefreshPresentation. It is null before the show
        /// starts and after SlideShowEnd, and the slide-change handler does nothing while it is
        /// null.
        /// </summary>
        private List<VPRuntime> affectedshapes = null;

        /// <summary>
        /// Last show position acted on by SlideShowNextSlide. Starting at -1, which no real
        /// position equals, lets the first event through.
        /// </summary>
        private int ShowPos = -1;

        /// <summary>
        /// Answers true at the first enabled shape found, checking slide shapes first, then slide
        /// master shapes, then the shapes of each custom layout. Any exception, whether from COM or
        /// from VPShape, makes it answer false.
        /// </summary>
        public bool VideoPointEnabled(Microsoft.Office.Interop.PowerPoint.SlideShowWindow wn)
        {
            try
            {
                foreach (Microsoft.Office.Interop.PowerPoint.Slide o in wn.Presentation.Slides)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape sh in o.Shapes)
                    {
                        VPShape v = new VPShape(Presentation, sh, "");
                        if (v.Enabled())
                        {
                            return true;
                        }
                    }
                }

                foreach (Microsoft.Office.Interop.PowerPoint.Shape sh in wn.Presentation.SlideMaster.Shapes)
                {
                    VPShape v = new VPShape(Presentation, sh, "");
                    if (v.Enabled())
                    {
                        return true;
                    }
                }

                foreach (Microsoft.Office.Interop.PowerPoint.CustomLayout o in wn.Presentation.SlideMaster.CustomLayouts)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape sh in o.Shapes)
                    {
                        VPShape v = new VPShape(Presentation, sh, "");
                        if (v.Enabled())
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// Has to run before slide changes are handled, because it stores the window and
        /// presentation and then builds and hides the runtimes. A failure is shown in a critical
        /// message box and leaves whatever part of the list RefreshPresentation had already built.
        /// </summary>
        public void SlideShowBegin(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            try
            {
                ssw = Wn;
                Presentation = Wn.Presentation;
                RefreshPresentation();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                Interaction.MsgBox("Could not start slide show: " + e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Undoes the work of RefreshPresentation: stops each runtime's capture form and makes its
        /// shape visible again, since the shapes were hidden when the show began.
        /// </summary>
        public void SlideShowEnd()
        {
            try
            {
                modFunctions.LogMessageToFile("SlideShowEnd");
                if (this.affectedshapes != null)
                {
                    foreach (VPSlideShow.VPRuntime affectedshape in this.affectedshapes)
                    {
                        // Each runtime has its own try block, so a failing stop or visibility
                        // change on one shape does not leave the remaining shapes hidden.
                        try
                        {
                            affectedshape.Stop();
                            affectedshape.shape.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            Exception e = ex;
                            ProjectData.ClearProjectError();
                        }
                    }
                }

                // Dropping the list turns later slide-change events into no-ops until a new show
                // begins.
                this.affectedshapes = null;
                return;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                ProjectData.ClearProjectError();
            }
        }

        public void SlideShowNextSlide(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            try
            {
                modFunctions.LogMessageToFile("SlideShowNextSlide");
                int CurrentPosition = Wn.View.CurrentShowPosition;
                // Only a change of position is acted on, so the same position reported twice in a
                // row does nothing. CurrentShowPosition is compared directly with each runtime's
                // SlideNumber.
                if (ShowPos != CurrentPosition)
                {
                    ShowPos = CurrentPosition;
                    if (this.affectedshapes != null)
                    {
                        // First pass: every slide-bound runtime that holds a form is stopped
                        // before anything new is created. For example, moving from position 2 to 3
                        // stops the runtime for slide 2 here.
                        foreach (VPSlideShow.VPRuntime rt in this.affectedshapes)
                        {
                            rt.GoingToNextSlide();
                        }

                        // Second pass: forms are built, shown and started for runtimes matching
                        // the new position, and for -1 runtimes that have not yet been started.
                        // Every form is prepared before any of them gets its final start.
                        foreach (VPSlideShow.VPRuntime rt in this.affectedshapes)
                        {
                            rt.SlideShowNextSlide1(CurrentPosition);
                        }

                        // Third pass: final start for the same runtimes. A -1 runtime is marked as
                        // started here, so from the next handled change on, the second and third
                        // passes skip it.
                        foreach (VPSlideShow.VPRuntime rt in this.affectedshapes)
                        {
                            rt.SlideShowNextSlide2(CurrentPosition);
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                ProjectData.ClearProjectError();
            }
        }

        public void ScrollNextWorker()
        {
        }

        /// <summary>
        /// Builds affectedshapes from the stored window and, for each runtime, precomputes the
        /// scale and margin that Initialize uses to place its form. It does nothing when no window
        /// has been stored.
        /// </summary>
        private void RefreshPresentation()
        {
            if (ssw != null)
            {
                this.affectedshapes = new List<VPSlideShow.VPRuntime>();
                // Slide width and height in the presentation's page units. The larger of the two
                // decides which screen dimension the slide is fitted to.
                double dLeftShow = (double)ssw.Presentation.PageSetup.SlideWidth;
                double dTopShow = (double)ssw.Presentation.PageSetup.SlideHeight;
                double dFactor = 0;
                modFunctions.LogMessageToFile("Screen info1: " + Conversions.ToString(dLeftShow) + " " + Conversions.ToString(dTopShow));

                // A landscape slide is fitted to the screen width, and any other slide, including
                // a square one, to the screen height. The margin is then computed along the other
                // axis.
                if (dLeftShow > dTopShow)
                {
                    dFactor = VideoPointScreen(ssw).Width / dLeftShow;
                    modFunctions.LogMessageToFile("Screen info2: " + Conversions.ToString(VideoPointScreen(ssw).Width) + " " + Conversions.ToString(dLeftShow) + " " + Conversions.ToString(dFactor));
                }
                else
                {
                    dFactor = VideoPointScreen(ssw).Height / dTopShow;
                    modFunctions.LogMessageToFile("Screen info3: " + Conversions.ToString(VideoPointScreen(ssw).Height) + " " + Conversions.ToString(dTopShow) + " " + Conversions.ToString(dFactor));
                }

                // Shapes on normal slides keep their slide number, so they are prepared and
                // started only when the show reaches that position.
                foreach (Microsoft.Office.Interop.PowerPoint.Slide o in this.Presentation.Slides)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape o2 in o.Shapes)
                    {
                        VPShape v = new VPShape(Presentation, o2, "");
                        if (v.Enabled())
                        {
                            VPSlideShow.VPRuntime item = new VPSlideShow.VPRuntime();
                            item.SlideNumber = o.SlideNumber;
                            item.shape = o2;
                            this.affectedshapes.Add(item);
                        }
                    }
                }

                // Slide master shapes, and the custom layout shapes below, get -1. That marks them
                // as not tied to a slide: they are prepared and started on the first handled slide
                // change and are not stopped by later ones.
                foreach (Microsoft.Office.Interop.PowerPoint.Shape o in this.Presentation.SlideMaster.Shapes)
                {
                    VPShape v = new VPShape(Presentation, o, "");
                    if (v.Enabled())
                    {
                        VPSlideShow.VPRuntime item = new VPSlideShow.VPRuntime();
                        item.SlideNumber = -1;
                        item.shape = o;
                        this.affectedshapes.Add(item);
                    }
                }

                foreach (Microsoft.Office.Interop.PowerPoint.CustomLayout o in this.Presentation.SlideMaster.CustomLayouts)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape o2 in o.Shapes)
                    {
                        VPShape v = new VPShape(Presentation, o2, "");
                        if (v.Enabled())
                        {
                            VPSlideShow.VPRuntime item = new VPSlideShow.VPRuntime();
                            item.SlideNumber = -1;
                            item.shape = o2;
                            this.affectedshapes.Add(item);
                        }
                    }
                }

                if (this.affectedshapes.Count == 0)
                {
                    modFunctions.LogMessageToFile("There were no VideoPoint shapes found in this presentation!");
                }
                else
                {
                    modFunctions.LogMessageToFile("There were " + Conversions.ToString(this.affectedshapes.Count) + " VideoPoint shape(s) found in this presentation!");
                }

                foreach (VPSlideShow.VPRuntime v in this.affectedshapes)
                {
                    modFunctions.LogMessageToFile("Shape " + v.shape.Name);
                    // Hidden so that only the video form shows in its place. SlideShowEnd makes it
                    // visible again.
                    v.shape.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;

                    // A fresh VPShape reads the shape's stored settings. These are copied into
                    // plain runtime properties, which Initialize and the overlay methods then
                    // read.
                    VPShape vp = new VPShape(Presentation, v.shape, "");
                    // Each call reads the monitor tag and enumerates the screens again. The origin
                    // here and the size used for the factor come from the same selection rule, so
                    // both refer to the same monitor.
                    v.StartingPositionScreenLeft = VideoPointScreenStartingPosition(ssw).X;
                    v.StartingPositionScreenTop = VideoPointScreenStartingPosition(ssw).Y;
                    modFunctions.LogMessageToFile("Screen info4a: " + Conversions.ToString(v.StartingPositionScreenLeft) + " " + Conversions.ToString(v.StartingPositionScreenTop));

                    if (dLeftShow > dTopShow)
                    {
                        v.factor = dFactor;
                        // In the landscape branch the margin is the screen height left over after
                        // scaling, halved, above the slide. For a 960x540 slide on a 1920x1080 screen,
                        // the factor is 2 and the margin is (1080 - 540*2)/2 = 0.
                        v.factorTop = (VideoPointScreen(ssw).Height - dTopShow * dFactor) / 2;
                        modFunctions.LogMessageToFile("Screen info4: " + Conversions.ToString(v.factor) + " " + Conversions.ToString(v.factorTop));
                    }
                    else
                    {
                        // Portrait example: a 540 by 960 slide on a 1920 by 1080 screen gives
                        // factor 1080/960 = 1.125 and a scaled width of 607.5. The side margin is
                        // then (1920 - 607.5)/2 = 656.25.
                        v.factor = dFactor;
                        v.factorLeft = (VideoPointScreen(ssw).Width - dLeftShow * dFactor) / 2;
                        modFunctions.LogMessageToFile("Screen info5: " + Conversions.ToString(v.factor) + " " + Conversions.ToString(v.factorLeft));
                    }

                    modFunctions.LogMessageToFile("Source: " + Conversions.ToString((int)vp.Source));
                    // Logging only; the settings are copied below for every source.
                    switch (vp.Source)
                    {
                        case VPShape.enumSourceSelection.DirectVideoInput:
                            modFunctions.LogMessageToFile("VideoInputDevice: " + vp.VideoInputDevice);
                            modFunctions.LogMessageToFile("VideoInputFormat: " + vp.VideoInputFormat);
                            modFunctions.LogMessageToFile("VideoInputFrameRate: " + Conversions.ToString(vp.VideoInputFrameRate));
                            modFunctions.LogMessageToFile("AudioInputDevice: " + vp.AudioInputDevice);
                            modFunctions.LogMessageToFile("AudioInputLine: " + vp.AudioInputLine);
                            modFunctions.LogMessageToFile("AudioInputformat: " + vp.AudioInputformat);
                            break;
                        case VPShape.enumSourceSelection.IPCamera:
                            modFunctions.LogMessageToFile("Source: " + vp.IPCameraURL);
                            break;
                    }

                    v.Source = vp.Source;
                    v.VideoInputDevice = vp.VideoInputDevice;
                    v.VideoInputFormat = vp.VideoInputFormat;
                    v.VideoInputFrameRate = vp.VideoInputFrameRate;
                    // Audio settings are copied only when a device is named and the name is not
                    // "none" in any letter case. Otherwise the runtime's audio properties keep
                    // their default null.
                    if (vp.AudioInputDevice != null && Operators.CompareString(vp.AudioInputDevice.ToLower(), "none", false) != 0)
                    {
                        v.AudioInputDevice = vp.AudioInputDevice;
                        v.AudioInputLine = vp.AudioInputLine;
                        v.AudioInputformat = vp.AudioInputformat;
                    }
                    v.IPCameraURL = vp.IPCameraURL;

                    v.TextOverlayEnabled = vp.TextOverlayEnabled;
                    v.TextOverlayText = vp.TextOverlayText;
                    v.TextOverlayFont = vp.TextOverlayFont;
                    v.TextOverlayColor = vp.TextOverlayColor;
                    v.TextOverlayLeft = vp.TextOverlayLeft;
                    v.TextOverlayTop = vp.TextOverlayTop;
                    v.TextOverlayTransparency = vp.TextOverlayTransparency;
                    v.ImageOverlayEnabled = vp.ImageOverlayEnabled;
                    v.ImageOverlayFilename = vp.ImageOverlayFilename;
                    v.ImageOverlayLeft = vp.ImageOverlayLeft;
                    v.ImageOverlayTop = vp.ImageOverlayTop;
                    v.ImageOverlayTransparency = vp.ImageOverlayTransparency;
                    v.UseChromaKey = vp.UseChromaKey;
                    v.ChromaKeyImage = vp.ChromaKeyPicture;
                }
                // Reactivates the slide show window once every runtime has been configured.
                ssw.Activate();
            }
        }

        /// <summary>
        /// Per-shape state for one show: the source shape, its slide number or -1, placement values
        /// from RefreshPresentation, a copy of the shape's capture and overlay settings, and the
        /// capture form f. Each showing goes through Prepare, then Start, then later Stop.
        /// </summary>
        public class VPRuntime
        {
            public frmVideo f;
            public Microsoft.Office.Interop.PowerPoint.Shape shape;
            public int SlideNumber;
            /// <summary>
            /// Set after the first Start of a -1 runtime, so later slide changes neither prepare
            /// nor start it again.
            /// </summary>
            bool StartSlideMasterAlreadyGiven = false;
            /// <summary>
            /// The placement defaults apply only until RefreshPresentation overwrites them: the
            /// margin goes into factorTop for a landscape slide and into factorLeft for a portrait one.
            /// </summary>
            public double factor = 800;
            public double factorTop = 0.0;
            public double factorLeft = 0.0;
            /// <summary>
            /// Defaults to the primary screen's working area. RefreshPresentation replaces both
            /// values with the bounds origin of the selected screen.
            /// </summary>
            public int StartingPositionScreenLeft = Screen.PrimaryScreen.WorkingArea.Left;
            public int StartingPositionScreenTop = Screen.PrimaryScreen.WorkingArea.Top;
            public bool UseChromaKey = false;
            public string ChromaKeyImage = "";

            /// <summary>
            /// The properties below are set only in RefreshPresentation from the matching VPShape
            /// settings and hold no logic of their own.
            /// </summary>
            private VPShape.enumSourceSelection _Source;
            public VPShape.enumSourceSelection Source
            {
                get
                {
                    return _Source;
                }

                set
                {
                    _Source = value;
                }
            }
            private string _VideoInputDevice;
            public string VideoInputDevice
            {
                get
                {
                    return _VideoInputDevice;
                }

                set
                {
                    _VideoInputDevice = value;
                }
            }
            private string _VideoInputFormat;
            public string VideoInputFormat
            {
                get
                {
                    return _VideoInputFormat;
                }

                set
                {
                    _VideoInputFormat = value;
                }
            }
            private double _VideoInputFrameRate;
            public double VideoInputFrameRate
            {
                get
                {
                    return _VideoInputFrameRate;
                }

                set
                {
                    _VideoInputFrameRate = value;
                }
            }
            private string _AudioInputDevice;
            public string AudioInputDevice
            {
                get
                {
                    return _AudioInputDevice;
                }

                set
                {
                    _AudioInputDevice = value;
                }
            }
            private string _AudioInputLine;
            public string AudioInputLine
            {
                get
                {
                    return _AudioInputLine;
                }

                set
                {
                    _AudioInputLine = value;
                }
            }
            private string _AudioInputformat;
            public string AudioInputformat
            {
                get
                {
                    return _AudioInputformat;
                }

                set
                {
                    _AudioInputformat = value;
                }
            }
            private string _IPCameraURL;
            public string IPCameraURL
            {
                get
                {
                    return _IPCameraURL;
                }

                set
                {
                    _IPCameraURL = value;
                }
            }
            private bool _TextOverlayEnabled;
            public bool TextOverlayEnabled
            {
                get
                {
                    return _TextOverlayEnabled;
                }

                set
                {
                    _TextOverlayEnabled = value;
                }
            }
            private string _TextOverlayText;
            public string TextOverlayText
            {
                get
                {
                    return _TextOverlayText;
                }

                set
                {
                    _TextOverlayText = value;
                }
            }
            private string _TextOverlayFont;
            public string TextOverlayFont
            {
                get
                {
                    return _TextOverlayFont;
                }

                set
                {
                    _TextOverlayFont = value;
                }
            }
            private string _TextOverlayColor;
            public string TextOverlayColor
            {
                get
                {
                    return _TextOverlayColor;
                }

                set
                {
                    _TextOverlayColor = value;
                }
            }
            private int _TextOverlayLeft;
            public int TextOverlayLeft
            {
                get
                {
                    return _TextOverlayLeft;
                }

                set
                {
                    _TextOverlayLeft = value;
                }
            }
            private int _TextOverlayTop;
            public int TextOverlayTop
            {
                get
                {
                    return _TextOverlayTop;
                }

                set
                {
                    _TextOverlayTop = value;
                }
            }
            private int _TextOverlayTransparency;
            public int TextOverlayTransparency
            {
                get
                {
                    return _TextOverlayTransparency;
                }

                set
                {
                    _TextOverlayTransparency = value;
                }
            }
            private bool _ImageOverlayEnabled;
            public bool ImageOverlayEnabled
            {
                get
                {
                    return _ImageOverlayEnabled;
                }

                set
                {
                    _ImageOverlayEnabled = value;
                }
            }
            private string _ImageOverlayFilename;
            public string ImageOverlayFilename
            {
                get
                {
                    return _ImageOverlayFilename;
                }

                set
                {
                    _ImageOverlayFilename = value;
                }
            }
            private int _ImageOverlayLeft;
            public int ImageOverlayLeft
            {
                get
                {
                    return _ImageOverlayLeft;
                }

                set
                {
                    _ImageOverlayLeft = value;
                }
            }
            private int _ImageOverlayTop;
            public int ImageOverlayTop
            {
                get
                {
                    return _ImageOverlayTop;
                }

                set
                {
                    _ImageOverlayTop = value;
                }
            }
            private int _ImageOverlayTransparency;
            public int ImageOverlayTransparency
            {
                get
                {
                    return _ImageOverlayTransparency;
                }

                set
                {
                    _ImageOverlayTransparency = value;
                }
            }

            /// <summary>
            /// Builds a new hidden, topmost capture form placed over the shape, then configures its
            /// capture control for the shape's source, audio and overlays. It creates f but neither
            /// shows nor starts it. Any exception, including an overflow in the checked casts, is
            /// shown in a critical message box.
            /// </summary>
            public void Initialize()
            {
                try
                {
                    if (shape == null)
                    {
                        return;
                    }

                    modFunctions.LogMessageToFile("Initialize ");

                    f = new frmVideo();
                    f.TopMost = true;
                    f.Visible = false;
                    f.StartPosition = FormStartPosition.Manual;
                    // Slide coordinates are scaled and then shifted onto the screen. With screen
                    // origin 0, factorLeft 0, factor 2 and shape.Left 100, the form's left edge
                    // lands at 200.
                    f.Left = checked((int)Math.Round(StartingPositionScreenLeft + (factorLeft + (double)(float)shape.Left * factor)));
                    f.Top = checked((int)Math.Round(StartingPositionScreenTop + (factorTop + (double)(float)shape.Top * factor)));
                    // Width and height are only scaled, because the margins apply to position
                    // alone. A 320 by 180 shape at factor 2 gives a 640 by 360 form.
                    f.Width = checked((int)Math.Round((double)(float)shape.Width * factor));
                    f.Height = checked((int)Math.Round((double)(float)shape.Height * factor));

                    VideoCapture vc = f.VideoCapture1;
                    vc.Debug_Mode = true;
                    // Capture debug output goes to a fixed name inside the log folder. Any file
                    // already at that path is deleted, so each Initialize starts with fresh debug
                    // output.
                    vc.Debug_Dir = Path.Combine(modVersionSpecific.PPLIB.Logging.LogFolder(), "videopoint.log");
                    if (File.Exists(vc.Debug_Dir))
                    {
                        File.Delete(vc.Debug_Dir);
                    }

                    // The capture control is made visible only for the two sources configured
                    // below. For other sources its visibility is left unchanged.
                    if (Source == VPShape.enumSourceSelection.DirectVideoInput | Source == VPShape.enumSourceSelection.IPCamera)
                    {
                        vc.Visible = true;
                    }

                    switch (Source)
                    {
                        case VPShape.enumSourceSelection.DirectVideoInput:
                            modFunctions.LogMessageToFile("Setting source to DirectVideoInput ");
                            vc.Video_CaptureDevice = VideoInputDevice;
                            // Preview mode with the stored format and frame rate. Choosing the
                            // best format is switched off so the stored format is the one
                            // requested.
                            vc.Mode = VFVideoCaptureMode.VideoPreview;
                            vc.Video_CaptureDevice_Format_UseBest = false;
                            vc.Video_CaptureDevice_Format = VideoInputFormat;
                            vc.Video_CaptureDevice_FrameRate = (double)(float)VideoInputFrameRate;

                            // Chroma keying is added only when it is enabled and the background
                            // image file exists. The green key uses contrast bounds 10 and 150.
                            if (UseChromaKey && File.Exists(ChromaKeyImage))
                            {
                                vc.ChromaKey = new VisioForge.Shared.MFP.MFPChromaKey();
                                vc.ChromaKey.ContrastHigh = 150;
                                vc.ChromaKey.ContrastLow = 10;
                                vc.ChromaKey.ImageFilename = ChromaKeyImage;
                                vc.ChromaKey.Color = VFChromaColor.Green;
                            }

                            break;
                        case VPShape.enumSourceSelection.IPCamera:
                            modFunctions.LogMessageToFile("Setting source to IPCamera ");
                            vc.IP_Camera_Source = new IPCameraSourceSettings();
                            // The camera URL is read as an MJPEG stream over HTTP and shown in IP
                            // preview mode.
                            vc.IP_Camera_Source.Type = VFIPSource.MJPEG_HTTP;
                            vc.IP_Camera_Source.URL = IPCameraURL;
                            vc.Mode = VFVideoCaptureMode.IPPreview;
                            break;
                    }

                    // Audio playback is turned on for every source. The capture device fields are
                    // set only for direct input and are null when no audio device was chosen.
                    vc.Audio_PlayAudio = true;
                    if (Source == VPShape.enumSourceSelection.DirectVideoInput)
                    {
                        vc.Audio_CaptureDevice = AudioInputDevice;
                        vc.Audio_CaptureDevice_Line = AudioInputLine;
                        vc.Audio_CaptureDevice_Format = AudioInputformat;
                        vc.Audio_PlayAudio = true;
                    }
                    if (Source == VPShape.enumSourceSelection.IPCamera)
                    {
                        vc.IP_Camera_Source.AudioCapture = true;
                    }

                    // Effects are enabled when either overlay is on. The effect list is cleared
                    // first, so the lookups in the overlay methods start from an empty list.
                    vc.Video_Effects_Enabled = (TextOverlayEnabled | ImageOverlayEnabled);
                    vc.Video_Effects_Clear();

                    SetTextOverlay();
                    SetPictureOverlay();
                    vc = null;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    Interaction.MsgBox(e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// First of the two starting steps: it builds a new form, shows it, starts it, and then
            /// applies the overlays again on the running capture. When Initialize leaves f null,
            /// nothing further is done.
            /// </summary>
            public void Prepare()
            {
                try
                {
                    modFunctions.LogMessageToFile("Prepare ");
                    this.Initialize();
                    if (f != null)
                    {
                        f.Visible = true;
                        f.Start();
                        this.SetOverlays();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    Interaction.MsgBox(e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Second starting step, run only after every runtime for the position has been
            /// prepared. FinalStart completes the start, the overlays are applied once more, and
            /// the outer class's static window is reactivated.
            /// </summary>
            public void Start()
            {
                try
                {
                    if (f != null)
                    {
                        f.FinalStart();
                        this.SetOverlays();
                    }

                    if (ssw != null)
                    {
                        ssw.Activate();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    Interaction.MsgBox(e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Errors are logged rather than shown in a message box, so an overlay problem does not
            /// interrupt the video.
            /// </summary>
            private void SetOverlays()
            {
                try
                {
                    this.SetTextOverlay();
                    this.SetPictureOverlay();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    modFunctions.LogMessageToFile("SetOverlays: " + e.Message);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Hides the form, stops capture, then disposes the capture control and the form. It
            /// skips all of this when no form was created.
            /// </summary>
            public void Stop()
            {
                try
                {
                    modFunctions.LogMessageToFile("Stop ");
                    if (f != null)
                    {
                        f.Visible = false;
                        f.VideoCapture1.Stop();
                        f.VideoCapture1.Dispose();
                        f.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    Interaction.MsgBox(e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Reuses the effect named "TextLogo" when the control already has one, and otherwise
            /// creates and adds it, then writes every text setting and calls Update. Font and
            /// colour strings are converted by modFunctions helpers. A failure is logged and leaves
            /// the remaining settings unapplied.
            /// </summary>
            private void SetTextOverlay()
            {
                try
                {
                    var vc = f.VideoCapture1;
                    if (TextOverlayEnabled)
                    {
                        modFunctions.LogMessageToFile("Setting Text Overlay ");
                        IVFVideoEffectTextLogo tl;
                        IVFVideoEffect o = vc.Video_Effects_Get("TextLogo");
                        if (o == null)
                        {
                            tl = new VFVideoEffectTextLogo(TextOverlayEnabled, "TextLogo", 0, 0);
                            vc.Video_Effects_Add(tl);
                        }
                        else
                        {
                            tl = (IVFVideoEffectTextLogo)o;
                        }

                        tl.Enabled = TextOverlayEnabled;
                        tl.Text = TextOverlayText;
                        tl.Left = Convert.ToInt32(TextOverlayLeft);
                        tl.Top = Convert.ToInt32(TextOverlayTop);
                        tl.Font = modFunctions.StringToFont(TextOverlayFont);
                        tl.FontColor = modFunctions.StringToColor(TextOverlayColor.ToString());
                        tl.TransparencyLevel = TextOverlayTransparency;
                        tl.Update();
                    }

                    vc = null;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    modFunctions.LogMessageToFile("Text overlay error: " + e.Message);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Uses the same find-or-create pattern under the name "ImageLogo". Left and top are
            /// converted to unsigned integers, so a negative offset throws OverflowException, which
            /// is logged, and Update is never reached.
            /// </summary>
            private void SetPictureOverlay()
            {
                try
                {
                    var vc = f.VideoCapture1;
                    if (ImageOverlayEnabled)
                    {
                        modFunctions.LogMessageToFile("Setting Image Overlay ");
                        IVFVideoEffectImageLogo il;
                        IVFVideoEffect o = vc.Video_Effects_Get("ImageLogo");
                        if (o == null)
                        {
                            il = new VFVideoEffectImageLogo(ImageOverlayEnabled, "ImageLogo", 0, 0);
                            vc.Video_Effects_Add(il);
                        }
                        else
                        {
                            il = (IVFVideoEffectImageLogo)o;
                        }

                        il.Enabled = ImageOverlayEnabled;
                        il.Filename = ImageOverlayFilename;
                        il.Left = Convert.ToUInt32(ImageOverlayLeft);
                        il.Top = Convert.ToUInt32(ImageOverlayTop);
                        il.TransparencyLevel = ImageOverlayTransparency;
                        il.AnimationEnabled = true;
                        il.Update();
                    }

                    vc = null;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    modFunctions.LogMessageToFile("Image overlay error: " + e.Message);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Called in the first pass of each handled slide change. Only runtimes tied to a slide
            /// and holding a form are stopped, so -1 runtimes keep their form across slides.
            /// </summary>
            public void GoingToNextSlide()
            {
                if (f != null && SlideNumber != -1)
                {
                    modFunctions.LogMessageToFile("GoingToNextSlide ");
                    this.Stop();
                }
            }

            /// <summary>
            /// Prepares the runtime when its slide number equals the new show position, or when it
            /// is a -1 runtime whose start flag is still unset.
            /// </summary>
            public void SlideShowNextSlide1(int CurrentPosition)
            {
                if (this.SlideNumber == CurrentPosition)
                {
                    modFunctions.LogMessageToFile("SlideShowNextSlide ");
                    this.Prepare();
                }
                else if (this.SlideNumber == -1 && !StartSlideMasterAlreadyGiven)
                {
                    this.Prepare();
                }
            }

            /// <summary>
            /// Uses the same match as the prepare step. The -1 flag is set only after Start here,
            /// which is why the prepare step on the same first change still sees it unset.
            /// </summary>
            public void SlideShowNextSlide2(int CurrentPosition)
            {
                if (SlideNumber == CurrentPosition)
                {
                    modFunctions.LogMessageToFile("SlideShowNextSlide ");
                    this.Start();
                }
                else if (this.SlideNumber == -1 && !StartSlideMasterAlreadyGiven)
                {
                    this.Start();
                    StartSlideMasterAlreadyGiven = true;
                }
            }
        }

        internal class VideoShape
        {
            internal int Position;
            internal VPRuntime rtc;

            internal void Run()
            {
            }
        }

        /// <summary>
        /// Returns the value of the first tag whose name exactly equals the upper-cased TagName, or
        /// null when none matches or a COM call fails. A failure whose message contains
        /// RPC_E_SERVERCALL_RETRYLATER restarts the whole scan at once, with no delay and no retry
        /// limit. Any other failure ends the loop.
        /// </summary>
        private object ReadTag(ref Microsoft.Office.Interop.PowerPoint.Presentation pres, string TagName)
        {
            bool Succeeded = true;
            while (Succeeded == true)
            {
                try
                {
                    int loopTo = pres.Tags.Count;
                    // Tag indexes run from 1 to Count inclusive.
                    for (int i = 1; i <= loopTo; i++)
                    {
                        string LookupKey = pres.Tags.Name(i);
                        string LookupValue = pres.Tags.Value(i);
                        if (Operators.CompareString(LookupKey, TagName.ToUpper(), false) == 0)
                        {
                            return LookupValue;
                        }
                    }
                    Succeeded = false;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    if (!e.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
                    {
                        ProjectData.ClearProjectError();
                        break;
                    }
                    else
                    {
                        ProjectData.ClearProjectError();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the top-left corner of the monitor the show uses. For speaker and kiosk shows a
        /// presentation tag may name a screen device: an empty or missing tag picks the first
        /// screen that Screen.AllScreens lists, and otherwise the first screen whose DeviceName
        /// matches, ignoring case. Other show types, no match or an error fall back to the primary
        /// screen's bounds, and to (0, 0) if even that fails.
        /// </summary>
        public Point VideoPointScreenStartingPosition(Microsoft.Office.Interop.PowerPoint.SlideShowWindow _SlideShowWindow)
        {
            try
            {
                if (_SlideShowWindow.Presentation.SlideShowSettings.ShowType == Microsoft.Office.Interop.PowerPoint.PpSlideShowType.ppShowTypeSpeaker | _SlideShowWindow.Presentation.SlideShowSettings.ShowType == Microsoft.Office.Interop.PowerPoint.PpSlideShowType.ppShowTypeKiosk)
                {
                    string keyValue = "";
                    try
                    {
                        Microsoft.Office.Interop.PowerPoint.Presentation pres = _SlideShowWindow.Presentation;
                        // Concatenating with an empty string turns a null tag result into an empty
                        // string, which the loop below treats as a match for any screen.
                        keyValue = Conversions.ToString(Operators.ConcatenateObject(ReadTag(ref pres, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"), ""));
                        if (keyValue == null)
                            keyValue = "";
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        Exception e = ex;
                        keyValue = "";
                        ProjectData.ClearProjectError();
                    }
                    modFunctions.LogMessageToFile("VideoPointScreenStartingPosition: keyValue: " + keyValue ?? "");
                    Screen[] allScreens = Screen.AllScreens;
                    foreach (Screen allScreen in allScreens)
                    {
                        modFunctions.LogMessageToFile("VideoPointScreenStartingPosition: 4 " + allScreen.DeviceName);
                        // An empty key matches the first screen in the list; otherwise both names
                        // are lower-cased before the ordinal comparison.
                        if (Operators.CompareString(keyValue, "", false) == 0 || Operators.CompareString(allScreen.DeviceName.ToLower(), keyValue.ToLower(), false) == 0)
                        {
                            modFunctions.LogMessageToFile("VideoPointScreenStartingPosition: 5 " + Conversions.ToString(allScreen.Bounds.Left) + " " + Conversions.ToString(allScreen.Bounds.Top));
                            return new Point(allScreen.Bounds.Left, allScreen.Bounds.Top);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                modFunctions.LogMessageToFile("Error at VideoPointScreenStartingPosition function (1): " + e.Message);
                ProjectData.ClearProjectError();
            }
            try
            {
                return new Point(Screen.PrimaryScreen.Bounds.Left, Screen.PrimaryScreen.Bounds.Top);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                modFunctions.LogMessageToFile("Error at VideoPointScreenStartingPosition function (1): " + e.Message);
                ProjectData.ClearProjectError();
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// Uses the same screen choice as VideoPointScreenStartingPosition but returns the full
        /// bounds size, not the working area. RefreshPresentation divides this size by the slide
        /// size to get the factor, so both methods have to keep the same selection for forms to
        /// line up with their shapes.
        /// </summary>
        public Size VideoPointScreen(Microsoft.Office.Interop.PowerPoint.SlideShowWindow _SlideShowWindow)
        {
            try
            {
                if (_SlideShowWindow.Presentation.SlideShowSettings.ShowType == Microsoft.Office.Interop.PowerPoint.PpSlideShowType.ppShowTypeSpeaker | _SlideShowWindow.Presentation.SlideShowSettings.ShowType == Microsoft.Office.Interop.PowerPoint.PpSlideShowType.ppShowTypeKiosk)
                {
                    string keyValue = "";
                    try
                    {
                        Microsoft.Office.Interop.PowerPoint.Presentation pres = _SlideShowWindow.Presentation;
                        keyValue = Conversions.ToString(Operators.ConcatenateObject(ReadTag(ref pres, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"), ""));
                        if (keyValue == null)
                            keyValue = "";
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        Exception e = ex;
                        keyValue = "";
                        ProjectData.ClearProjectError();
                    }
                    modFunctions.LogMessageToFile("VideoPointScreen: keyValue: " + keyValue ?? "");
                    Screen[] allScreens = Screen.AllScreens;
                    foreach (Screen allScreen in allScreens)
                    {
                        modFunctions.LogMessageToFile("VideoPointScreen: 4 " + allScreen.DeviceName);
                        // Same matching rule as the starting-position method: an empty key takes
                        // the first listed screen, otherwise the device names are compared after
                        // lower-casing.
                        if (Operators.CompareString(keyValue, "", false) == 0 || Operators.CompareString(allScreen.DeviceName.ToLower(), keyValue.ToLower(), false) == 0)
                        {
                            modFunctions.LogMessageToFile("VideoPointScreen: 5 " + Conversions.ToString(allScreen.Bounds.Width) + " " + Conversions.ToString(allScreen.Bounds.Height));
                            return new Size(allScreen.Bounds.Width, allScreen.Bounds.Height);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                modFunctions.LogMessageToFile("Error at VideoPointScreen function (1): " + e.Message);
                ProjectData.ClearProjectError();
            }
            try
            {
                return new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                modFunctions.LogMessageToFile("Error at VideoPointScreen function (1): " + e.Message);
                ProjectData.ClearProjectError();
            }
            return new Size(0, 0);
        }
    }
}
