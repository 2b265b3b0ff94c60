/*
 * Holds the settings for one picture-in-picture source, which may be a capture device, an IP
 * camera, a screen region, a file or an image, together with the DirectShow filter objects and
 * output pin built for that source. The properties only store values and check nothing, so any
 * validation happens in the code that reads them. CrossBar_Fill reads the four crossbar lists to
 * route the input named by Video_Capture_Device_Input to the "Video Decoder" output and then to
 * route the paired related pins, recording each route in CrossbarConnections. Dispose first clears
 * the filters through DestroyGraph and then disposes them, each step in its own try block so that
 * one failing filter does not stop the others from being released.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Picture-in-picture class.
    /// </summary>
    public class VFPIP : IDisposable
    {
        /// <summary>
        /// Sets nothing, so every setting starts at its field default: zero sizes, positions and
        /// rates, false flags, null strings, empty crossbar lists and no filters or pin.
        /// </summary>
        public VFPIP()
        {
        }

        #region get/set

        /// <summary>
        /// Stored as given with no range check, so it stays 0 until a caller sets it.
        /// </summary>
        public double Video_Capture_Device_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureDeviceFrameRate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureDeviceFrameRate = value;
            }
        }

        /// <summary>
        /// FlipX and FlipY are only stored here; nothing in this class reads them.
        /// </summary>
        public bool FlipX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.flipX;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.flipX = value;
            }
        }

        public bool FlipY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.flipY;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.flipY = value;
            }
        }

        /// <summary>
        /// Left, Top, Width and Height are stored as given, and nothing here keeps Width or Height
        /// positive.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.height;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.height = value;
            }
        }

        public int Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.left;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.left = value;
            }
        }

        public int Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.top;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.top = value;
            }
        }

        public string Video_Capture_Device_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureDeviceFormat;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureDeviceFormat = value;
            }
        }

        /// <summary>
        /// CrossBar_Fill compares this value to CrossbarInputs names with an exact, case-sensitive
        /// match, so a name that differs in case or spacing makes routing return false.
        /// </summary>
        public string Video_Capture_Device_Input
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureDeviceInput;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureDeviceInput = value;
            }
        }

        /// <summary>
        /// Only stored; this class never looks the name up against the devices.
        /// </summary>
        public string Video_Capture_Device_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureDeviceName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureDeviceName = value;
            }
        }

        public bool Video_Capture_Device_UseBestFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureDeviceUseBestFormat;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureDeviceUseBestFormat = value;
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.width;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.width = value;
            }
        }

        public int Transparency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transparency;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transparency = value;
            }
        }

        /// <summary>
        /// The IP camera values below are only stored here, and none of them is read inside this
        /// class.
        /// </summary>
        public bool IP_Camera_Audio_Capture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraAudioCapture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraAudioCapture = value;
            }
        }

        public int IP_Camera_Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraHeight;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraHeight = value;
            }
        }

        public string IP_Camera_Login
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraLogin;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraLogin = value;
            }
        }

        public string IP_Camera_Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraPassword;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraPassword = value;
            }
        }

        public string IP_Camera_URL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraUrl;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraUrl = value;
            }
        }

        public double IP_Camera_Forced_Framerate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraForcedFramerate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraForcedFramerate = value;
            }
        }

        public int IP_Camera_Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraWidth;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraWidth = value;
            }
        }

        public VFIPSource IP_Camera_Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipCameraType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipCameraType = value;
            }
        }

        /// <summary>
        /// The four screen edges are separate values, and nothing checks that Right exceeds Left or
        /// that Bottom exceeds Top.
        /// </summary>
        public int Screen_Capture_Bottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureBottom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureBottom = value;
            }
        }

        public double Screen_Capture_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureFrameRate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureFrameRate = value;
            }
        }

        /// <summary>
        /// Only stored; the edge values above are kept whether or not this flag is set.
        /// </summary>
        public bool Screen_Capture_FullScreen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureFullScreen;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureFullScreen = value;
            }
        }

        public bool Screen_Capture_Grab_Mouse_Cursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureGrabMouseCursor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureGrabMouseCursor = value;
            }
        }

        public bool Screen_Capture_AllowDesktopDuplicationEngine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureAllowDesktopDuplicationEngine;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureAllowDesktopDuplicationEngine = value;
            }
        }

        public int Screen_Capture_Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureLeft;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureLeft = value;
            }
        }

        public int Screen_Capture_Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureRight;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureRight = value;
            }
        }

        public int Screen_Capture_Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureTop;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureTop = value;
            }
        }

        public int Screen_Capture_DisplayIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenCaptureDisplayIndex;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenCaptureDisplayIndex = value;
            }
        }

        /// <summary>
        /// This class never branches on SourceType. DestroyGraph and Dispose release whichever
        /// filters are non-null, whatever the source type is.
        /// </summary>
        public VFPIPSource SourceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sourceType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sourceType = value;
            }
        }

        public string FileSource_Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fileSourceFilename;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fileSourceFilename = value;
            }
        }

        /// <summary>
        /// Returns the live list held in a readonly field, so callers fill or clear it in place and
        /// cannot replace it. CrossBar_Fill indexes it with positions found in CrossbarOutputs, so
        /// entry k must describe output k and the two lists must stay the same length and order.
        /// </summary>
        public List<VFCrossBarOutputPin> Crossbar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.crossbar;
            }
        }

        /// <summary>
        /// CrossBar_Fill appends to this list and never clears it, so calling it twice records the
        /// same pairs twice.
        /// </summary>
        public List<VFCrossBarConnections> CrossbarConnections
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.crossbarConnections;
            }
        }

        /// <summary>
        /// Searched by Name from the start, so when two inputs share a name the first one wins.
        /// </summary>
        public List<VFCrossBarInputPin> CrossbarInputs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.crossbarInputs;
            }
        }

        /// <summary>
        /// Holds the output pin names; a name's position here is also its index into Crossbar.
        /// </summary>
        public List<string> CrossbarOutputs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.crossbarOutputs;
            }
        }

        /// <summary>
        /// The crossbar input routed to the audio decoder, beside Video_Capture_Device_Input for the video decoder.
        /// </summary>
        public string Video_Capture_Device_AudioInput { get; set; }

        /// <summary>
        /// The part of the source's frame an encoder input of this source takes (form PIP mode).
        /// </summary>
        public System.Drawing.Rectangle CropRectangle { get; set; }

        #endregion

        #region DirectShow

        /// <summary>
        /// Setting a new device replaces the reference without disposing the one held before;
        /// Dispose releases only the object held at that time.
        /// </summary>
        public DSVideoCaptureSource dsVidCapDevice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCaptureSource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCaptureSource = value;
            }
        }

        /// <summary>
        /// Has no setter, so Dispose works on the private fileSource field directly. DestroyGraph
        /// does not clear this filter.
        /// </summary>
        public DSBaseFilter dsFileSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fileSource;
            }
        }

        public DSScreenSource dsScreenSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.screenSource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.screenSource = value;
            }
        }

        public DSNetworkSource dsIPSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ipSource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ipSource = value;
            }
        }

        public DSNetworkSourceFFMPEG dsFFMPEGSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ffmpegSource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ffmpegSource = value;
            }
        }

        /// <summary>
        /// Cleared and disposed together with the other filters, even when the graph never used it.
        /// </summary>
        public DSCatFilter dsColorConv
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.colorConverter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.colorConverter = value;
            }
        }

        public DSSampleGrabber dsVideoSampleGrabber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoSampleGrabber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoSampleGrabber = value;
            }
        }

        /// <summary>
        /// The filter that renders an image source into the graph, and its output pin.
        /// </summary>
        public sealed class ImageRenderer
        {
            /// <summary>
            /// Neither DestroyGraph nor Dispose touches the renderer filter or its pin, so whoever
            /// builds them must release them.
            /// </summary>
            public DSBaseFilter Filter { get; set; }

            /// <summary>
            /// The renderer's output pin, kept beside Filter.
            /// </summary>
            public IPin pPin;
        }

        /// <summary>
        /// The image source's renderer, when the source type is an image.
        /// </summary>
        public ImageRenderer dsRenderer { get; set; }

        /// <summary>
        /// Calls Clear on each non-null filter in a fixed order and then releases the output pin.
        /// The filter objects stay referenced so that Dispose can still dispose them afterward. An
        /// exception from any step is swallowed, so the steps after it still run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyGraph()
        {
            try
            {
                if (this.dsVidCapDevice != null)
                {
                    this.dsVidCapDevice.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsScreenSource != null)
                {
                    this.dsScreenSource.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsIPSource != null)
                {
                    this.dsIPSource.Clear();
                }
            }
            catch
            {
            }

            try
            {
                // Clear is called through the DSSimpleBaseFilter type; if that cast fails, the
                // exception is swallowed like any other.
                if (this.dsColorConv != null)
                {
                    ((DSSimpleBaseFilter)this.dsColorConv).Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsVideoSampleGrabber != null)
                {
                    this.dsVideoSampleGrabber.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsFFMPEGSource != null)
                {
                    this.dsFFMPEGSource.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsVideoOutputPin != null)
                {
                    // Drops the runtime callable wrapper's reference to the COM pin.
                    Marshal.ReleaseComObject(this.dsVideoOutputPin);
                    // Nulling the field keeps a later DestroyGraph or Dispose from releasing the
                    // same pin a second time.
                    this.dsVideoOutputPin = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Dispose

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Runs the shared cleanup and then tells the garbage collector that no finalization is
            // needed for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the graph first and then disposes each filter and nulls its field. After one call
        /// every field checked here is null, so a second Dispose does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // Clearing must come before disposal, because DestroyGraph still needs the live filter
            // objects that the steps below dispose and null.
            this.DestroyGraph();

            try
            {
                if (this.dsVidCapDevice != null)
                {
                    this.dsVidCapDevice.Dispose();
                    // Nulling after Dispose keeps a repeated call from working on an object that
                    // has already been disposed.
                    this.dsVidCapDevice = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsScreenSource != null)
                {
                    ((DSBaseFilter)this.dsScreenSource).Dispose();
                    this.dsScreenSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsFFMPEGSource != null)
                {
                    ((DSBaseFilter)this.dsFFMPEGSource).Dispose();
                    this.dsFFMPEGSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsIPSource != null)
                {
                    ((DSBaseFilter)this.dsIPSource).Dispose();
                    this.dsIPSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsColorConv != null)
                {
                    this.dsColorConv.Dispose();
                    this.dsColorConv = null;
                }
            }
            catch
            {
            }

            try
            {
                // Uses the field because dsFileSource has no setter, and this is the only place
                // the file source is released.
                if (this.fileSource != null)
                {
                    this.fileSource.Dispose();
                    this.fileSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this.dsVideoSampleGrabber != null)
                {
                    ((DSBaseFilter)this.dsVideoSampleGrabber).Dispose();
                    this.dsVideoSampleGrabber = null;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Crossbar

        /// <summary>
        /// Crossbar to routing.
        /// </summary>
        /// <returns>true if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        public bool CrossBar_Fill()
        {
            // Any exception, such as an index past the end of Crossbar when it is shorter than
            // CrossbarOutputs, ends the method with false.
            try
            {
                int inIndex = -1;
                // Example: outputs ["Video Decoder", "Audio Decoder"] and inputs named
                // ["Composite", "Audio Line"], with Video_Capture_Device_Input set to "Composite".
                // Then outIndex is 0, inIndex is 0, Crossbar[0].RoutedTo becomes 0 and a (0,0)
                // connection is added.
                int outIndex = this.CrossbarOutputs.IndexOf("Video Decoder");

                // With no "Video Decoder" output nothing is routed, and the method returns false
                // before touching any list.
                if (outIndex == -1)
                {
                    return false;
                }

                int i = 0;
                // A linear search by exact name, stopping at the first match.
                while (i < this.CrossbarInputs.Count)
                {
                    if (this.CrossbarInputs[i].Name == this.Video_Capture_Device_Input)
                    {
                        inIndex = i;
                        break;
                    }

                    i++;
                }

                // An unknown input returns false before any route or connection is written.
                if (inIndex == -1)
                {
                    return false;
                }

                // RoutedTo records the input's position in CrossbarInputs, not its name.
                this.Crossbar[outIndex].RoutedTo = inIndex;
                var con = new VFCrossBarConnections();
                con.InPin = inIndex;
                con.OutPin = outIndex;
                this.CrossbarConnections.Add(con);

                // The second pass routes the pins paired with the chosen ones. In the example, if
                // Crossbar[0].RelatedPinIndex is 1 and the input's RelatedPinIndex is 1, this
                // yields "Audio Decoder" and "Audio Line".
                string relatedInputPin;
                string relatedOutputPin;
                this.CrossBar_GetRelated(this.Video_Capture_Device_Input, "Video Decoder", out relatedInputPin, out relatedOutputPin);
                outIndex = this.CrossbarOutputs.IndexOf(relatedOutputPin);

                // Returns false when relatedOutputPin names no output, for example when
                // CrossBar_GetRelated found none. The video route and connection set above are not
                // undone.
                if (outIndex == -1)
                {
                    return false;
                }

                inIndex = -1;
                int j = 0;
                while (j < this.CrossbarInputs.Count)
                {
                    if (this.CrossbarInputs[j].Name == relatedInputPin)
                    {
                        inIndex = j;
                        break;
                    }

                    j++;
                }

                // Same rule as above: the first route stays recorded even when the method returns
                // false here.
                if (inIndex == -1)
                {
                    return false;
                }

                // In the example, Crossbar[1].RoutedTo becomes 1 and a (1,1) connection is added.
                this.Crossbar[outIndex].RoutedTo = inIndex;
                var icon = new VFCrossBarConnections();
                icon.InPin = inIndex;
                icon.OutPin = outIndex;
                this.CrossbarConnections.Add(icon);

                // True only when both routes were written, so the list holds two connections more
                // than before.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get related pin
        /// </summary>
        /// <param name="inputPin">Input pin</param>
        /// <param name="outputPin">Output pin</param>
        /// <param name="relatedInputPin">Related Input pin</param>
        /// <param name="relatedOutputPin">Related Output pin</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CrossBar_GetRelated(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
        {
            // Both outputs are set before any early return, so callers always get non-null
            // strings, and an empty string means no match.
            relatedInputPin = string.Empty;
            relatedOutputPin = string.Empty;
            // Only the output's related pin is looked up by position; the input is found by name
            // further down.
            int outIndex = this.CrossbarOutputs.IndexOf(outputPin);

            if (outIndex == -1)
            {
                return;
            }

            try
            {
                // The output's RelatedPinIndex is used directly as a position in CrossbarOutputs.
                // An out-of-range value throws, the catch below swallows it, and both results stay
                // empty.
                int i = this.Crossbar[outIndex].RelatedPinIndex;
                relatedOutputPin = this.CrossbarOutputs[i];

                // Reuses i as a not-found marker for the input search.
                i = -1;
                int j = 0;
                while (j < this.CrossbarInputs.Count)
                {
                    if (this.CrossbarInputs[j].Name == inputPin)
                    {
                        i = this.CrossbarInputs[j].RelatedPinIndex;
                        break;
                    }

                    j++;
                }

                // The result stays empty when the input name was not found or when its own
                // RelatedPinIndex is -1.
                if (i != -1)
                {
                    relatedInputPin = this.CrossbarInputs[i].Name;
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// The crossbar lists are created once and are readonly, so their properties never return
        /// null.
        /// </summary>
        private readonly List<VFCrossBarOutputPin> crossbar = new List<VFCrossBarOutputPin>();

        private readonly List<VFCrossBarConnections> crossbarConnections = new List<VFCrossBarConnections>();

        private readonly List<VFCrossBarInputPin> crossbarInputs = new List<VFCrossBarInputPin>();

        private readonly List<string> crossbarOutputs = new List<string>();

        /// <summary>
        /// The filter fields below are set from outside through the ds* properties, and Dispose
        /// releases and nulls each of them.
        /// </summary>
        private DSVideoCaptureSource videoCaptureSource;

        /// <summary>
        /// Video output pin
        /// </summary>
        public IPin dsVideoOutputPin;

        private DSBaseFilter fileSource;

        private DSScreenSource screenSource;

        private DSNetworkSource ipSource;

        private DSNetworkSourceFFMPEG ffmpegSource;

        private DSCatFilter colorConverter;

        private DSSampleGrabber videoSampleGrabber;

        /// <summary>
        /// The setting fields below back the plain properties above and keep their language
        /// defaults until they are set.
        /// </summary>
        private double videoCaptureDeviceFrameRate;

        private bool flipX;

        private bool flipY;

        private int height;

        private int left;

        private int top;

        private string videoCaptureDeviceFormat;

        private string videoCaptureDeviceInput;

        private string videoCaptureDeviceName;

        private bool videoCaptureDeviceUseBestFormat;

        private int width;

        private int transparency;

        private bool ipCameraAudioCapture;

        private int ipCameraHeight;

        private string ipCameraLogin;

        private string ipCameraPassword;

        private string ipCameraUrl;

        private double ipCameraForcedFramerate;

        private int ipCameraWidth;

        private VFIPSource ipCameraType;

        private int screenCaptureBottom;

        private double screenCaptureFrameRate;

        private bool screenCaptureFullScreen;

        private bool screenCaptureGrabMouseCursor;

        private bool screenCaptureAllowDesktopDuplicationEngine;

        private int screenCaptureLeft;

        private int screenCaptureRight;

        private int screenCaptureTop;

        private int screenCaptureDisplayIndex;

        /// <summary>
        /// Stored only; no code in this class reads it.
        /// </summary>
        private VFPIPSource sourceType;

        private string fileSourceFilename;
    }
}
