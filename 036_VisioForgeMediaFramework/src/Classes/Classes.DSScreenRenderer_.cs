/*
 * Wraps one DirectShow video renderer filter, chosen by the Renderer property, and holds the
 * display settings that callers set through plain properties. InitRenderer adds the matching
 * filter to a graph and caches its control interfaces. The Connect and Render methods then attach
 * upstream pins to that filter's inputs. Setters only store values, so flip, zoom, stretch,
 * aspect, background and deinterlace settings reach the renderer only when UpdateRenderer or
 * UpdateResolutionToSource runs. ProcAmp calls route colour adjustments to VMR-9 or EVR, and Clear
 * or Dispose releases the cached COM interfaces.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib;
using MediaFoundation;
using MediaFoundation.EVR;
using MediaFoundation.Misc;

using NLog;

using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Base class for custom screen renderer.
    /// </summary>
    public partial class DSScreenRenderer : IDisposable
    {
        /// <summary>
        /// Current class logger.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #region Variables

        /// <summary>
        /// Flip image horizontally?
        /// </summary>
        private bool dsFlipH = false;

        /// <summary>
        /// Flip image vertically?
        /// </summary>
        private bool dsFlipV = false;

        /// <summary>
        /// Override aspect ratio for video?
        /// </summary>
        private bool dsARO = false;

        /// <summary>
        /// Aspect numerator, read only when Aspect_Ratio_Override is set; with X and Y both 1,
        /// CalculateDestRect uses the video's own input size rather than a square box.
        /// </summary>
        private int dsARX = 0;

        /// <summary>
        /// Aspect denominator paired with dsARX; when the target size is positive, a value of 0
        /// makes CalculateDestRect return the whole screen rectangle instead of dividing by zero.
        /// </summary>
        private int dsARY = 0;

        /// <summary>
        /// Rotation value handed unchanged to the Direct2D filter's SetRotation; no other renderer
        /// path reads it.
        /// </summary>
        private int dsRotation = 0;

        /// <summary>
        /// Render area height; with Width it bounds every computed destination, and a value of 0
        /// makes the old renderer path cover the area without letterboxing.
        /// </summary>
        private int dsHeight = 0;

        /// <summary>
        /// Set background color when there is no image.
        /// </summary>
        private Color dsPlayerBackgroundColor = Color.FromArgb(0, 0, 0);

        //* ------------------------------------ EVR INTERFACES ---------------- */

        private IMFVideoMixerControl2 dsMFVideoMixerControl = null;

        /// <summary>
        /// Video processor (control EVR processing).
        /// </summary>
        private IMFVideoProcessor dsMFVideoProcessor = null;

        //* ------------------------------------- VIDEO MIXING RENDERER 9 INTERFACES ------------- */

        /// <summary>
        /// Renderer filter.
        /// </summary>
        private IBaseFilter dsPlayerBaseFilter;

        /// <summary>
        /// True from the moment an Init method adds a filter until Clear releases it; a failed
        /// AddFilterFromClsid leaves it false.
        /// </summary>
        public bool Initiated => this.dsPlayerBaseFilter != null;

        /// <summary>
        /// Deinterlace mode (VMR-9).
        /// </summary>
        private string dsPlayerDeinterlaceVMR9Mode;

        /// <summary>
        /// Use default mode for VMR-9?
        /// </summary>
        private bool dsPlayerDeinterlaceVMR9UseDefault;

        /// <summary>
        /// Read only by UpdateEVR, which maps each listed mode to an EVR mixing preference; any
        /// other value throws there and is caught, so the position and aspect settings of that
        /// update are skipped too.
        /// </summary>
        private EVRDeinterlaceMode dsPlayerDeinterlaceEVRMode;

        /// <summary>
        /// Display / render window handle.
        /// </summary>
        private IntPtr dsPlayerScreenHandle;

        /// <summary>
        /// Video zoom ratio.
        /// </summary>
        private int dsPlayerZoomRatio;

        /// <summary>
        /// Zoom X pos.
        /// </summary>
        private int dsPlayerZoomShiftX = 0;

        /// <summary>
        /// Zoom Y pos.
        /// </summary>
        private int dsPlayerZoomShiftY = 0;

        /// <summary>
        /// Stretch image to window?
        /// </summary>
        private VFVideoRendererStretchMode dsPlayerStretchVideo = VFVideoRendererStretchMode.KeepAspectRatio;

        //* ----------------------------------------------------------- */

        /// <summary>
        /// Video input height.
        /// </summary>
        private int dsVideoInHeight;

        /// <summary>
        /// Video input width.
        /// </summary>
        private int dsVideoInWidth;

        /// <summary>
        /// Width for rendering.
        /// </summary>
        private int dsPlayerFormWidth;

        /// <summary>
        /// Use forced postion and size.
        /// </summary>
        private bool dsPlayerForcePosition = false;

        /// <summary>
        /// Forced video postion.
        /// </summary>
        private VFRect dsPlayerForcedPosition;

        /// <summary>
        /// Set after the first Clear so that repeated Dispose calls do not release the interfaces a
        /// second time.
        /// </summary>
        private bool dispose_value = false;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the renderer.
        /// </summary>
        /// <value>
        /// The renderer.
        /// </value>
        public VFVideoRendererInternal Renderer { get; set; }

        /// <summary>
        /// Specifies whether the video should be flipped horizontally
        /// </summary>		
        public bool FlipHorizontal {
            // Stored only; UpdateDirect2D and UpdateVMR9 read it on the next UpdateRenderer call,
            // and the EVR and old renderer paths ignore it.
            get { return this.dsFlipH; }
            set { this.dsFlipH = value; }
        }

        /// <summary>
        /// Specifies whether the video should be flipped vertically
        /// </summary>		
        public bool FlipVertical {
            get { return this.dsFlipV; }
            set { this.dsFlipV = value; }
        }

        /// <summary>
        /// Specifies whether to override the aspect ratio
        /// </summary>
        public bool Aspect_Ratio_Override {
            // When true, UpdateVMR9 and UpdateVideoRenderer size the picture from
            // Aspect_Ratio_X:Aspect_Ratio_Y through CalculateDestRect; in UpdateVMR9 a Fit stretch
            // still takes precedence, and EVR and Direct2D do not read it.
            get { return this.dsARO; }
            set { this.dsARO = value; }
        }

        /// <summary>
        /// specifies the X value of the aspect ratio
        /// This property also requires setting Aspect_Ratio_Override to TRUE for value change
        /// to take effect.
        /// </summary>
        public int Aspect_Ratio_X {
            get { return this.dsARX; }
            set { this.dsARX = value; }
        }

        /// <summary>
        /// specifies the Y value of the aspect ratio
        /// This property also requires setting Aspect_Ratio_Override to TRUE for value change
        /// to take effect.
        /// </summary>
        public int Aspect_Ratio_Y {
            get { return this.dsARY; }
            set { this.dsARY = value; }
        }

        /// <summary>
        /// Specifies the video rotation angle.
        /// </summary>		
        public int RotationAngle {
            get { return this.dsRotation; }
            set { this.dsRotation = value; }
        }

        /// <summary>
        /// Specifies the height of the rendering window.
        /// </summary>
        public int Height {
            // Together with Width this is the render area; the EVR, VMR-9 and old renderer updates
            // build their destination from these two values, not from the window's actual size.
            get { return this.dsHeight; }
            set { this.dsHeight = value; }
        }

        /// <summary>
        /// Specifies the background color of the render window.
        /// </summary>
        public Color BackgroundColor {
            // Converted with ImageHelper.MakeCOLORREF on each update and used as the EVR processor
            // background, the VMR-9 border colour, the old renderer border and the Direct2D
            // background.
            get { return this.dsPlayerBackgroundColor; }
            set { this.dsPlayerBackgroundColor = value; }
        }

        /// <summary>
        /// EVR filter config interface. 
        /// </summary>
        public IEVRFilterConfig dsEVRFilterConfig { get; set; }

        /// <summary>
        /// Set by InitEVR when the filter exposes it; the EVR ProcAmp methods treat null as
        /// unavailable and return false.
        /// </summary>
        public IMFGetService dsMFGetService { get; set; }

        /// <summary>
        /// EVR video renderer interface.
        /// </summary>
        public IMFVideoRenderer dsMFVideoRenderer { get; set; }

        /// <summary>
        /// Assigned only by InitVideoRenderer; its presence is what makes UpdateVideoRenderer and
        /// ClearVideoWindow do anything.
        /// </summary>
        public IVideoWindow dsVideoWindow { get; set; }

        /// <summary>
        /// Obtained from the EVR mixer service in InitEVR and released in Clear.
        /// </summary>
        public IMFVideoMixerBitmap dsMFMixerBitmap { get; set; }

        /// <summary>
        /// Obtained from the EVR render service; UpdateEVR does nothing at all while this is null.
        /// </summary>
        public IMFVideoDisplayControl dsMFVideoDisplayControl { get; set; }

        /// <summary>
        /// Video Renderer
        /// </summary>
        public IVMRFilterConfig9 dsPlayerVMRFilterConfig { get; set; }

        /// <summary>
        /// Filled by InitVMR9Boost; once it is set, InitVMR9Boost returns early, so it is assigned
        /// only on the first VMR-9 init.
        /// </summary>
        public IVMRWindowlessControl9 dsPlayerVMRWindowlessControl { get; set; }

        public IVMRMixerControl9 dsPlayerVMRMixerControl9 { get; set; }

        /// <summary>
        /// Cached by InitVMR9Boost; a non-null value also stops InitVMR9Boost early, and Clear only
        /// drops the reference.
        /// </summary>
        public IVMRMixerBitmap9 dsPlayerVMRMixerBitmap9 { get; set; }

        public IVMRDeinterlaceControl9 dsPlayerVMRDeinterlaceControl9 { get; set; }

        /// <summary>
        /// Deinterlace mode for VMR-9.
        /// </summary>
        public string DeinterlaceVMR9Mode {
            get { return this.dsPlayerDeinterlaceVMR9Mode; }
            set { this.dsPlayerDeinterlaceVMR9Mode = value; }
        }

        /// <summary>
        /// Use default deinterlace mode for VMR-9?
        /// </summary>
        public bool DeinterlaceVMR9UseDefault {
            get { return this.dsPlayerDeinterlaceVMR9UseDefault; }
            set { this.dsPlayerDeinterlaceVMR9UseDefault = value; }
        }

        /// <summary>
        /// Deinterlace mode for EVR.
        /// </summary>
        public EVRDeinterlaceMode DeinterlaceEVRMode {
            get { return this.dsPlayerDeinterlaceEVRMode; }
            set { this.dsPlayerDeinterlaceEVRMode = value; }
        }

        /// <summary>
        /// Window that receives the video. The Init methods hand it to the renderer once, so it
        /// must be assigned before InitRenderer; only the old renderer path picks up a later
        /// change, during UpdateRenderer.
        /// </summary>
        public IntPtr ScreenHandle {
            get { return this.dsPlayerScreenHandle; }
            set { this.dsPlayerScreenHandle = value; }
        }

        /// <summary>
        /// Specifies zoom ratio (%). 0 to disable.
        /// </summary>
        public int ZoomRatio {
            // EVR and VMR-9 apply zoom only when this is above 0 and the input size is known; the
            // old renderer and Direct2D paths pass it on to GetZoomPos or SetZoom.
            get { return this.dsPlayerZoomRatio; }
            set { this.dsPlayerZoomRatio = value; }
        }

        /// <summary>
        /// Offset handed together with ZoomRatio to DSHelper.GetZoomPos or to the Direct2D SetZoom
        /// call.
        /// </summary>
        public int ZoomShiftX {
            get { return this.dsPlayerZoomShiftX; }
            set { this.dsPlayerZoomShiftX = value; }
        }

        public int ZoomShiftY {
            get { return this.dsPlayerZoomShiftY; }
            set { this.dsPlayerZoomShiftY = value; }
        }

        /// <summary>
        /// Fit fills the whole render area and turns off the renderer's own aspect preservation;
        /// every update path treats every other mode as keep-aspect.
        /// </summary>
        public VFVideoRendererStretchMode Stretch {
            get { return this.dsPlayerStretchVideo; }
            set { this.dsPlayerStretchVideo = value; }
        }

        /// <summary>
        /// Input video size, normally filled by UpdateResolutionToSource from the connected media
        /// type; while either side is 0 the zoom and letterbox steps are skipped.
        /// </summary>
        public int VideoInHeight {
            get { return this.dsVideoInHeight; }
            set { this.dsVideoInHeight = value; }
        }

        public int VideoInWidth {
            get { return this.dsVideoInWidth; }
            set { this.dsVideoInWidth = value; }
        }

        /// <summary>
        /// Render area width; CalculateDestRect also falls back to it when called with a screen
        /// width of 0.
        /// </summary>
        public int Width {
            get { return this.dsPlayerFormWidth; }
            set { this.dsPlayerFormWidth = value; }
        }

        /// <summary>
        /// Forced video postion.
        /// </summary>
        public VFRect ForcedRect {
            get { return this.dsPlayerForcedPosition; }
            set { this.dsPlayerForcedPosition = value; }
        }

        /// <summary>
        /// Use forced postion and size.
        /// </summary>
        public bool ForceRect {
            get { return this.dsPlayerForcePosition; }
            set { this.dsPlayerForcePosition = value; }
        }
        #endregion

        /// <summary>
        /// Releases the interfaces once through Dispose(bool) and tells the garbage collector that
        /// no finalization is needed for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears once, guarded by dispose_value; any exception is logged and swallowed, so
        /// disposal does not throw to the caller.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.dispose_value)
                {
                    this.Clear();

                    this.dispose_value = true;
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Each interface is released on its own and errors are logged, so one failed release does
        /// not stop the rest. The old-renderer window is detached before it is released. The
        /// filter's own interfaces (IMFVideoRenderer, IEVRFilterConfig, IMFGetService, IVideoWindow)
        /// are casts of the same wrapper, released with the filter, so they are only dropped.
        /// </summary>
        public void Clear()
        {
            // The calls it makes go through dsVideoWindow, which is a cast of the filter wrapper;
            // they must run while that wrapper is still alive, before it is released below.
            this.ClearVideoWindow();

            // Release and zero DirectShow interfaces
            if (this.dsPlayerBaseFilter != null)
            {
                try
                {
                    // The field is nulled only after a successful release, so if the release
                    // throws the filter stays referenced and Initiated still reports true.
                    Marshal.FinalReleaseComObject(this.dsPlayerBaseFilter);
                    this.dsPlayerBaseFilter = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsMFVideoMixerControl != null)
            {
                try
                {
                    // Obtained through GetService in InitEVR rather than cast from the filter, so
                    // it is released here on its own.
                    Marshal.FinalReleaseComObject(this.dsMFVideoMixerControl);
                    this.dsMFVideoMixerControl = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsEVRFilterConfig != null)
            {
                try
                {
                    this.dsEVRFilterConfig = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsMFGetService != null)
            {
                try
                {
                    this.dsMFGetService = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsMFVideoRenderer != null)
            {
                try
                {
                    this.dsMFVideoRenderer = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsMFVideoDisplayControl != null)
            {
                try
                {
                    Marshal.FinalReleaseComObject(this.dsMFVideoDisplayControl);
                    this.dsMFVideoDisplayControl = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsMFMixerBitmap != null)
            {
                try
                {
                    Marshal.FinalReleaseComObject(this.dsMFMixerBitmap);
                    this.dsMFMixerBitmap = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (this.dsVideoWindow != null)
            {
                try
                {
                    this.dsVideoWindow = null;
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }

            // Dropped without a release call, as it was taken by casting the filter in
            // InitVMR9Boost.
            this.dsPlayerVMRMixerBitmap9 = null;
        }

        public void ClearVideoWindow()
        {
            // Revert video renderer to desktop
            if (this.dsVideoWindow != null)
            {
                try
                {
                    // Hidden first so it is not shown as a top-level window once its owner is
                    // cleared; zeroing the message drain stops its input messages from being
                    // forwarded to ScreenHandle.
                    this.dsVideoWindow.put_Visible(OABool.False);
                    this.dsVideoWindow.put_Owner(IntPtr.Zero);
                    this.dsVideoWindow.put_MessageDrain(IntPtr.Zero);
                }
                catch (Exception exc)
                {
                    if (logger != null)
                    {
                        logger.ErrorException(exc.Message, exc);
                    }
                }
            }
        }

        /// <summary>
        /// Connects outputPin to the renderer input at index 1 with ConnectDirect, so the graph
        /// inserts no intermediate filters and the two pins must agree on a media type themselves.
        /// Returns -1 without a graph, the preset negative code when no pin is found, and otherwise
        /// the HRESULT from ConnectDirect.
        /// </summary>
        public int ConnectDirectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            // Kept as the result when GetPin finds no pin, so the caller gets a negative value on
            // that path.
            int result = -2147467259;
            IPin pin;

            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, 1, out pin);

            if (pin != null)
            {
                result = filterGraph.ConnectDirect(outputPin, pin, null);

                // Only the local pin reference is released; the graph keeps the connection itself.
                Marshal.ReleaseComObject(pin);
            }

            return result;
        }

        /// <summary>
        /// Same as ConnectDirectIn but selects the input pin by index, which matters for VMR-9 and
        /// EVR, where InitVMR9 and InitEVR configure pipCount + 1 input streams.
        /// </summary>
        public int ConnectDirectInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            int result = -2147467259;

            IPin pin;

            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, index, out pin);

            if (pin != null)
            {
                result = filterGraph.ConnectDirect(outputPin, pin, null);

                Marshal.ReleaseComObject(pin);
            }

            return result;
        }

        /// <summary>
        /// Uses the graph's Connect instead, which may insert conversion filters between outputPin
        /// and the renderer when the two pins do not accept each other's types directly.
        /// </summary>
        public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            int result = -2147467259;

            IPin pin;

            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, 1, out pin);

            if (pin != null)
            {
                result = filterGraph.Connect(outputPin, pin);

                VisioForge.Shared.ComHelper.ReleaseComObject(pin);
            }

            return result;
        }

        /// <summary>
        /// Indexed form of ConnectIn, for targeting one of the renderer's several input pins.
        /// </summary>
        public int ConnectInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            int result = -2147467259;

            IPin pin;

            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, index, out pin);

            if (pin != null)
            {
                result = filterGraph.Connect(outputPin, pin);
                Marshal.ReleaseComObject(pin);
            }

            return result;
        }

        /// <summary>
        /// The other methods release pins obtained this way, so the caller should release this one
        /// when finished with it.
        /// </summary>
        public void GetInPin(int index, out IPin inputPin)
        {
            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, index, out inputPin);
        }

        /// <summary>
        /// Returns an unconnected input pin found by FilterHelper.GetFreePin, or whatever that
        /// helper yields when none is free; the caller owns the returned reference.
        /// </summary>
        public IPin GetFreePin()
        {
            IPin pin;

            pin = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(this.dsPlayerBaseFilter, PinDirection.Input);

            return pin;
        }

        /// <summary>
        /// Lets the capture graph builder route the source's stream of the given media type to this
        /// renderer and insert any filters it needs; a null category means no pin category is
        /// required. captureBuilder is used without a check, so null throws.
        /// </summary>
        public int RenderToFilter(ICaptureGraphBuilder2 captureBuilder, IBaseFilter source, DsGuid mediaType)
        {
            int hr = captureBuilder.RenderStream(null, mediaType, source, null, this.dsPlayerBaseFilter);

            return hr;
        }

        /// <summary>
        /// Reports, through FilterHelper.IsFilterConnected, whether the renderer's pins are
        /// connected, so callers can check that a Connect or Render call took effect.
        /// </summary>
        public bool FilterConnected()
        {
            bool result;

            result = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(this.dsPlayerBaseFilter, false);

            return result;
        }

        /// <summary>
        /// Adds EVR to the graph and caches its interfaces: first the casts of the filter, then the
        /// services reached through IMFGetService. pipCount is the number of picture-in-picture
        /// streams on top of the main one. ScreenHandle is bound only if it was set before this
        /// call. A missing interface is logged and the rest continue, except that without
        /// IMFGetService nothing after it is fetched.
        /// </summary>
        public void InitEVR(IFilterGraph2 filterGraph, int pipCount)
        {
            var guid = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");

            this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(guid, "EVR"), null);

            if (filterGraph == null || this.dsPlayerBaseFilter == null)
            {
                return;
            }

            this.dsMFVideoRenderer = this.dsPlayerBaseFilter as IMFVideoRenderer;
            if (this.dsMFVideoRenderer == null)
            {
                logger?.Error("Unable to query IMFVideoRenderer interface.");
            }

            //This has to be done before any pins are connected
            this.dsEVRFilterConfig = this.dsPlayerBaseFilter as IEVRFilterConfig;
            if (this.dsEVRFilterConfig == null)
            {
                logger?.Error("Unable to query IEVRFilterConfig interface.");
            }
            else
            {
                // One main stream plus one per PIP overlay; for example, a pipCount of 2 gives 3
                // input streams.
                this.dsEVRFilterConfig.SetNumberOfStreams(pipCount + 1);
            }

            this.dsMFGetService = this.dsPlayerBaseFilter as IMFGetService;
            if (this.dsMFGetService == null)
            {
                logger?.Error("Unable to query IMFGetService interface.");
                return;
            }

            object o;

            // The display control is provided by the render service rather than by the filter
            // itself, so it is requested by service id and interface GUID.
            this.dsMFGetService.GetService(MFServices.MR_VIDEO_RENDER_SERVICE, typeof(IMFVideoDisplayControl).GUID, out o);

            if (o == null)
            {
                logger?.Error("Unable to query IMFVideoDisplayControl interface.");
            }
            else
            {
                this.dsMFVideoDisplayControl = o as IMFVideoDisplayControl;

                if (this.dsMFVideoDisplayControl != null && this.ScreenHandle != IntPtr.Zero)
                {
                    this.dsMFVideoDisplayControl.SetVideoWindow(this.ScreenHandle);
                }
            }

            // The same out variable is reused for each request; each result is checked or cast
            // before the next call overwrites it.
            this.dsMFGetService.GetService(MFServices.MR_VIDEO_MIXER_SERVICE, typeof(IMFVideoMixerControl2).GUID, out o);

            if (o == null)
            {
                logger?.Error("Unable to get EVR Video Mixer Control interface.");
            }
            else
            {
                this.dsMFVideoMixerControl = o as IMFVideoMixerControl2;
            }

            this.dsMFGetService.GetService(MFServices.MR_VIDEO_MIXER_SERVICE, typeof(IMFVideoMixerBitmap).GUID, out o);

            if (o != null)
            {
                this.dsMFMixerBitmap = o as IMFVideoMixerBitmap;
            }
            else
            {
                if (logger != null)
                {
                    logger.Error("Unable to get VMR-9 Mixer Bitmap interface.");
                }
            }

            // Not checked here; UpdateEVR and the EVR ProcAmp methods skip their processor work
            // while this stays null.
            this.dsMFGetService.GetService(MFServices.MR_VIDEO_MIXER_SERVICE, typeof(IMFVideoProcessor).GUID, out o);

            this.dsMFVideoProcessor = o as IMFVideoProcessor;
        }

        /// <summary>
        /// Adds the filter named Screen Null Renderer so the graph has a sink for the video stream;
        /// only the filter reference is cached.
        /// </summary>
        public void InitNone(IFilterGraph2 filterGraph)
        {
            var guid = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");
            this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(guid, "Screen Null Renderer"), null);
        }

        /// <summary>
        /// Adds the same filter under the same name as InitNone; the Custom renderer reaches this
        /// path, and UpdateRenderer applies nothing for it.
        /// </summary>
        public void InitWPF(IFilterGraph2 filterGraph)
        {
            var guid = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");
            this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(guid, "Screen Null Renderer"), null);
        }

        /// <summary>
        /// Entry point that picks the Init method from Renderer, so Renderer and ScreenHandle must
        /// be set before it runs; Custom and any value not listed fall into InitWPF.
        /// </summary>
        public void InitRenderer(IFilterGraph2 filterGraph, int pipCount)
        {
            switch (this.Renderer)
            {
                case VFVideoRendererInternal.VideoRendererOld:
                    this.InitVideoRenderer(filterGraph);
                    break;
                case VFVideoRendererInternal.VMR9:
                    this.InitVMR9(filterGraph, pipCount);
                    break;
                case VFVideoRendererInternal.Direct2D:
                    this.InitDirect2D(filterGraph);
                    break;
                case VFVideoRendererInternal.None:
                    this.InitNone(filterGraph);
                    break;
                case VFVideoRendererInternal.EnhancedVideo:
                    this.InitEVR(filterGraph, pipCount);
                    break;
                case VFVideoRendererInternal.Custom:
                default:
                    this.InitWPF(filterGraph);
                    break;
            }
        }

        /// <summary>
        /// VMR-9 accepts its rendering mode and stream count only before its pins connect, so both
        /// are set here, right after the filter is added; the windowless control then clips drawing
        /// to ScreenHandle.
        /// </summary>
        public void InitVMR9(IFilterGraph2 filterGraph, int pipCount)
        {
            var dsGuidRenderer = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
            this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(dsGuidRenderer, "VMR-9"), null);

            if (filterGraph == null || this.dsPlayerBaseFilter == null)
            {
                return;
            }

            var filterConfig = this.dsPlayerBaseFilter as IVMRFilterConfig9;

            if (filterConfig == null)
            {
                return;
            }

            filterConfig.SetRenderingMode(VMR9Mode.Windowless);
            filterConfig.SetNumberOfStreams(pipCount + 1);
            var windowlessControl = this.dsPlayerBaseFilter as IVMRWindowlessControl9;

            if (windowlessControl != null)
            {
                windowlessControl.SetVideoClippingWindow(this.ScreenHandle);
            }

            // Caches the mixer bitmap and windowless interfaces; InitVMR9Boost leaves them
            // unchanged if either of them was already set.
            this.InitVMR9Boost();
        }

        /// <summary>
        /// Adds the Direct2D filter and binds it to ScreenHandle when the filter exposes
        /// ID2DVideoRenderer; UpdateDirect2D applies all display settings later and casts the
        /// filter again instead of caching the interface.
        /// </summary>
        private void InitDirect2D(IFilterGraph2 filterGraph)
        {
            Guid direct2DFilter = new Guid("1EEDB941-0836-4DC5-9CB9-A2C155AC318E");

            this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(direct2DFilter, "Direct2D Video Renderer"), null);

            if (filterGraph == null || this.dsPlayerBaseFilter == null)
            {
                return;
            }

            ID2DVideoRenderer video = this.dsPlayerBaseFilter as ID2DVideoRenderer;

            video?.SetVideoWindow(this.ScreenHandle);
        }

        /// <summary>
        /// Adds the older video renderer and makes ScreenHandle both its owner and its message
        /// drain, so the renderer's window lives inside the host and forwards input there. Any
        /// exception is logged and swallowed.
        /// </summary>
        private void InitVideoRenderer(IFilterGraph2 filterGraph)
        {
            try
            {
                var videoRendererFilter = new Guid("70e102b0-5556-11ce-97c0-00aa0055595a");
                this.dsPlayerBaseFilter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(videoRendererFilter, "Video Renderer"), null);

                this.dsVideoWindow = this.dsPlayerBaseFilter as IVideoWindow;

                if (this.dsVideoWindow != null)
                {
                    this.dsVideoWindow.put_MessageDrain(this.ScreenHandle);
                    this.dsVideoWindow.put_Owner(this.ScreenHandle);
                }
                else
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to receive IVideoWindow Interface.");
                    }
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Pushes the deinterlace preference, background colour and video position to EVR. It needs
        /// the display control, the graph and the mixer control, and returns without changes if any
        /// is missing. The source rectangle is in normalized 0 to 1 units and the destination is in
        /// pixels of the render area.
        /// </summary>
        private void UpdateEVR(IFilterGraph2 filterGraph)
        {
            var screenRect = new MFRect();

            var srcRect = new MFVideoNormalizedRect();
            try
            {
                if (this.dsMFVideoDisplayControl != null)
                {
                    if (filterGraph == null || this.dsMFVideoMixerControl == null)
                    {
                        return;
                    }

                    MFVideoMixPrefs prefs;
                    this.dsMFVideoMixerControl.GetMixingPrefs(out prefs);

                    // Each listed mode replaces the mixing preferences read above instead of
                    // combining with them; an unlisted mode throws, the catch below logs it, and
                    // the position and aspect mode are left as they were.
                    switch (this.dsPlayerDeinterlaceEVRMode)
                    {
                        case EVRDeinterlaceMode.Progressive:
                            prefs = MFVideoMixPrefs.None;
                            break;
                        case EVRDeinterlaceMode.FrameLinearInterpolation:
                            prefs = MFVideoMixPrefs.ForceHalfInterlace;
                            break;
                        case EVRDeinterlaceMode.FrameMedianFiltering:
                            prefs = MFVideoMixPrefs.ForceBob;
                            break;
                        case EVRDeinterlaceMode.Field:
                            prefs = MFVideoMixPrefs.AllowDropToHalfInterlace;
                            break;
                        case EVRDeinterlaceMode.Bob:
                            prefs = MFVideoMixPrefs.AllowDropToBob;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // A nonzero HRESULT is only logged; the rest of the update still runs.
                    if (this.dsMFVideoMixerControl.SetMixingPrefs(prefs) != 0)
                    {
                        if (logger != null)
                        {
                            logger.Error("Unable to set EVR deinterlace mode.");
                        }
                    }

                    if (this.dsMFVideoProcessor != null)
                    {
                        // The colour fills the parts of the area that EVR leaves empty when it
                        // preserves the picture's aspect ratio.
                        this.dsMFVideoProcessor.SetBackgroundColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));
                    }

                    // Set the display rectangle.
                    screenRect.left = 0;
                    screenRect.top = 0;
                    screenRect.right = this.Width;
                    screenRect.bottom = this.Height;

                    // Zoom needs a known input size because the pixel rectangle from GetZoomPos is
                    // divided by it; for example, with a 640x480 input, a returned rectangle of
                    // 160,120,480,360 becomes 0.25,0.25,0.75,0.75.
                    if (this.ZoomRatio > 0 && this.dsVideoInWidth > 0 && this.dsVideoInHeight > 0)
                    {
                        DsRect zoomPos = Helpers.DSHelper.GetZoomPos(this.dsVideoInWidth, this.dsVideoInHeight, this.ZoomShiftX,
                            this.ZoomShiftY, this.ZoomRatio);
                        srcRect.left = (float)zoomPos.Left / this.dsVideoInWidth;
                        srcRect.top = (float)zoomPos.Top / this.dsVideoInHeight;
                        srcRect.right = (float)zoomPos.Right / this.dsVideoInWidth;
                        srcRect.bottom = (float)zoomPos.Bottom / this.dsVideoInHeight;
                    }
                    else
                    {
                        srcRect.left = 0;
                        srcRect.top = 0;
                        srcRect.right = 1;
                        srcRect.bottom = 1;
                    }

                    // With srcRect 0,0,1,1 the whole frame is shown; the destination starts at 0,0
                    // and spans Width by Height.
                    this.dsMFVideoDisplayControl.SetVideoPosition(srcRect, screenRect);

                    // EVR's own aspect handling does the letterboxing here, unlike the old
                    // renderer path, which sizes its video window itself.
                    if (this.Stretch == VFVideoRendererStretchMode.Fit)
                    {
                        this.dsMFVideoDisplayControl.SetAspectRatioMode(MFVideoAspectRatioMode.None);
                    }
                    else
                    {
                        this.dsMFVideoDisplayControl.SetAspectRatioMode(MFVideoAspectRatioMode.PreservePicture);
                    }
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Dispatches to the update for the active renderer; None and Custom have nothing to apply.
        /// Call it after changing any display property or the render area size, since the setters
        /// do not touch the renderer.
        /// </summary>
        public void UpdateRenderer(IFilterGraph2 filterGraph)
        {
            try
            {
                switch (this.Renderer)
                {
                    case VFVideoRendererInternal.EnhancedVideo:
                        this.UpdateEVR(filterGraph);
                        break;
                    case VFVideoRendererInternal.VMR9:
                        this.UpdateVMR9(filterGraph);
                        break;
                    case VFVideoRendererInternal.VideoRendererOld:
                        this.UpdateVideoRenderer(filterGraph);
                        break;
                    case VFVideoRendererInternal.None:
                        break;
                    case VFVideoRendererInternal.Custom:
                        break;
                    case VFVideoRendererInternal.Direct2D:

                        this.UpdateDirect2D();
                        break;
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Direct2D handles flip, rotation, zoom and background inside the filter, so every setting
        /// is passed straight through on each update.
        /// </summary>
        private void UpdateDirect2D()
        {
            ID2DVideoRenderer video = this.dsPlayerBaseFilter as ID2DVideoRenderer;

            if (video == null)
            {
                return;
            }

            if (this.Stretch == VFVideoRendererStretchMode.Fit)
            {
                video.SetDisplayMode(D2DRendererDisplayMode.Fill);
            }
            else
            {
                video.SetDisplayMode(D2DRendererDisplayMode.KeepAspectRatio);
            }

            video.SetRotation(this.RotationAngle);
            video.SetFlip(this.FlipHorizontal, this.FlipVertical);
            video.SetBackgroundColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));
            video.SetZoom(this.ZoomRatio, this.ZoomShiftX, this.ZoomShiftY);
        }

        /// <summary>
        /// Applies border colour, aspect mode, mirroring, source and destination rectangles and an
        /// optional deinterlace mode to VMR-9 stream 0. The windowless control, the graph and the
        /// filter config are required. The mixer control is optional; without it, mirroring is
        /// skipped and only the logged message reports it.
        /// </summary>
        private void UpdateVMR9(IFilterGraph2 filterGraph)
        {
            DsRect sourceRect, destRect;
            VMR9VideoDesc desc = new VMR9VideoDesc();
            VMR9DeinterlaceCaps deinterlaceCaps = new VMR9DeinterlaceCaps();

            destRect = new DsRect();
            sourceRect = new DsRect();

            try
            {
                // Each interface is cast again from the filter on every update instead of being
                // taken from the cached properties, so this path works even when InitVMR9Boost
                // cached nothing.
                IVMRWindowlessControl9 mDsWindowlessCtrl = this.dsPlayerBaseFilter as IVMRWindowlessControl9;
                IVMRFilterConfig9 filterConfig = this.dsPlayerBaseFilter as IVMRFilterConfig9;
                IVMRMixerControl9 mDsMixer = this.dsPlayerBaseFilter as IVMRMixerControl9;

                if (mDsMixer == null)
                {
                    if (logger != null)
                    {
                        logger.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                    }
                }

                if ((mDsWindowlessCtrl == null) || (filterGraph == null) || (filterConfig == null))
                {
                    return;
                }

                mDsWindowlessCtrl.SetBorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                // When the code sizes the destination itself, with Fit or an aspect override,
                // VMR-9's letterboxing is turned off so that VMR-9 does not re-fit the picture
                // inside the computed rectangle.
                if (this.Stretch == VFVideoRendererStretchMode.Fit || this.Aspect_Ratio_Override)
                {
                    mDsWindowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.None);
                }
                else
                {
                    mDsWindowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.LetterBox);
                }

                if (mDsMixer != null)
                {
                    NormalizedRect rect;

                    // Starts from the current output rectangle of stream 0; reversing a pair of
                    // edges, 1 to 0 instead of 0 to 1, mirrors the picture along that axis, and
                    // the other branches restore the normal 0 to 1 range.
                    mDsMixer.GetOutputRect(0, out rect);
                    NormalizedRect rect2 = rect;

                    if (this.FlipVertical)
                    {
                        rect2.left = 1f;
                        rect2.right = 0f;
                    }
                    else
                    {
                        rect2.left = 0f;
                        rect2.right = 1f;
                    }

                    if (this.FlipHorizontal)
                    {
                        rect2.top = 1f;
                        rect2.bottom = 0f;
                    }
                    else
                    {
                        rect2.top = 0f;
                        rect2.bottom = 1f;
                    }

                    mDsMixer.SetOutputRect(0, ref rect2);
                }

                // Fit takes precedence over the aspect override. The override rectangle is clamped
                // to the render area; for example, 1280x720 at 4:3 gives 160,0,1120,720, which
                // already fits.
                if (this.Stretch == VFVideoRendererStretchMode.Fit)
                {
                    destRect.Left = 0;
                    destRect.Top = 0;
                    destRect.Right = this.Width;
                    destRect.Bottom = this.Height;
                }
                else if (this.Aspect_Ratio_Override)
                {
                    destRect = this.CalculateDestRect(this.Width, this.Height, this.Aspect_Ratio_X, this.Aspect_Ratio_Y);

                    if (destRect.Right > this.Width)
                    {
                        destRect.Right = this.Width;
                    }

                    if (destRect.Bottom > this.Height)
                    {
                        destRect.Bottom = this.Height;
                    }
                }
                else
                {
                    destRect.Left = 0;
                    destRect.Top = 0;
                    destRect.Right = this.Width;
                    destRect.Bottom = this.Height;
                }

                // Without a known input size the source rectangle is passed as null, so zoom
                // cannot apply until UpdateResolutionToSource has filled VideoInWidth and
                // VideoInHeight.
                if (this.VideoInWidth > 0 && this.VideoInHeight > 0)
                {
                    if (this.ZoomRatio > 0)
                    {
                        sourceRect = Helpers.DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);
                    }
                    else
                    {
                        sourceRect.Left = 0;
                        sourceRect.Top = 0;
                        sourceRect.Right = this.VideoInWidth;
                        sourceRect.Bottom = this.VideoInHeight;
                    }

                    mDsWindowlessCtrl.SetVideoPosition(sourceRect, destRect);
                }
                else
                {
                    mDsWindowlessCtrl.SetVideoPosition(null, destRect);
                }

                // The deinterlace mode is matched by name: DeinterlaceVMR9Mode, trimmed, is
                // compared with the string DSHelper builds from each available mode's technology,
                // and the first match is set.
                if (!this.DeinterlaceVMR9UseDefault && !string.IsNullOrEmpty(this.DeinterlaceVMR9Mode))
                {
                    var vmr9Control = this.dsPlayerBaseFilter as IVMRDeinterlaceControl9;

                    if (vmr9Control != null)
                    {
                        // The sample description is fixed rather than read from the stream:
                        // field-interleaved, even field first, YUY2 at the input size, with 25
                        // input samples and 50 output frames per second. The modes offered are the
                        // ones the driver reports for this description.
                        desc.dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc));
                        desc.dwSampleWidth = this.VideoInWidth;
                        desc.dwSampleHeight = this.VideoInHeight;
                        desc.SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst;
                        desc.dwFourCC = MediaTypeHelper.MakeFOURCC("YUY2");

                        desc.InputSampleFreq.dwNumerator = 25000;
                        desc.InputSampleFreq.dwDenominator = 1000;
                        desc.OutputFrameFreq.dwNumerator = 50000;
                        desc.OutputFrameFreq.dwDenominator = 1000;

                        int numModes = 0;
                        Guid[] modes = null;

                        // Two calls are made: the first, with a null array, gets the count, and
                        // the second, with an array of that size, receives the mode GUIDs.
                        int hr = vmr9Control.GetNumberOfDeinterlaceModes(ref desc, ref numModes, null);

                        if (hr == 0 && numModes > 0)
                        {
                            modes = new Guid[numModes];
                            vmr9Control.GetNumberOfDeinterlaceModes(ref desc, ref numModes, modes);

                            deinterlaceCaps.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));

                            for (int i = 0; i < numModes; i++)
                            {
                                vmr9Control.GetDeinterlaceModeCaps(modes[i], ref desc, ref deinterlaceCaps);

                                if (DSHelper.VMR9DeinterlaceModeToStr(deinterlaceCaps.DeinterlaceTechnology) == this.DeinterlaceVMR9Mode.Trim())
                                {
                                    // unchecked((uint)-1) gives 0xFFFFFFFF as the stream id, which
                                    // makes the mode apply to all VMR-9 streams; the loop stops
                                    // after the first match even if this call fails.
                                    hr = vmr9Control.SetDeinterlaceMode(unchecked((uint)-1), modes[i]);

                                    if (hr != 0)
                                    {
                                        if (logger != null)
                                        {
                                            logger.Error("Unable to set deinterlace mode.");
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Updates the older renderer, which draws in its own child window. Zoom is applied as a
        /// pixel source crop on the filter's IBasicVideo, and letterboxing is done by moving and
        /// sizing that child window inside ScreenHandle. It needs dsVideoWindow and the graph.
        /// </summary>
        private void UpdateVideoRenderer(IFilterGraph2 filterGraph)
        {
            try
            {
                if (this.dsVideoWindow != null && filterGraph != null)
                {
                    this.dsVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                    if (this.ZoomRatio >= 0 && this.dsVideoInWidth > 0 && this.dsVideoInHeight > 0)
                    {
                        IBasicVideo dsBasicVideo = this.dsPlayerBaseFilter as IBasicVideo;

                        try
                        {
                            if (dsBasicVideo != null)
                            {
                                // The crop comes from GetZoomPos as a pixel rectangle and is set
                                // as width, height, then left and top; any failure in this block
                                // is ignored, so the window update below still runs.
                                dsBasicVideo.SetDefaultSourcePosition();

                                DsRect zoomPos = Helpers.DSHelper.GetZoomPos(this.dsVideoInWidth, this.dsVideoInHeight,
                                    this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);

                                dsBasicVideo.put_SourceWidth(zoomPos.Right - zoomPos.Left);
                                dsBasicVideo.put_SourceHeight(zoomPos.Bottom - zoomPos.Top);

                                dsBasicVideo.put_SourceLeft(zoomPos.Left);
                                dsBasicVideo.put_SourceTop(zoomPos.Top);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    IntPtr hWnd;
                    this.dsVideoWindow.get_Owner(out hWnd);

                    // Re-parenting happens only when the owner differs, so ScreenHandle can change
                    // after init and this update moves the video into the new window as a clipped,
                    // visible child.
                    if (hWnd != this.ScreenHandle)
                    {
                        this.dsVideoWindow.put_MessageDrain(this.ScreenHandle);
                        this.dsVideoWindow.put_Owner(this.ScreenHandle);
                        this.dsVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);
                        this.dsVideoWindow.put_Visible(OABool.True);
                    }

                    int w, h;
                    w = this.Width;
                    h = this.Height;

                    IBasicVideo dsBasicVideo2 = filterGraph as IBasicVideo;

                    if (dsBasicVideo2 != null)
                    {
                        int destW, destH, destX, destY;

                        if ((w > 0) && (h > 0) && (this.dsVideoInWidth > 0) && (this.dsVideoInHeight > 0))
                        {
                            if (this.Aspect_Ratio_Override)
                            {
                                DsRect rect = this.CalculateDestRect(w, h, this.Aspect_Ratio_X, this.Aspect_Ratio_Y);
                                destX = rect.Left;
                                destY = rect.Top;
                                destW = rect.Right - rect.Left;
                                destH = rect.Bottom - rect.Top;
                            }
                            else
                            {
                                // Letterbox inside w by h: for example, a 640x480 input in 800x450
                                // gives 1.33 < 1.78, so destW = round(640/480*450) = 600, destH =
                                // 450, destX = round(400-300) = 100, destY = 0.
                                if ((double)this.dsVideoInWidth / (double)this.dsVideoInHeight > (double)w / (double)h)
                                {
                                    destW = w;
                                    destH = (int)Math.Round((double)this.dsVideoInHeight / (double)this.dsVideoInWidth * w);
                                }
                                else
                                {
                                    destW = (int)Math.Round((double)this.dsVideoInWidth / (double)this.dsVideoInHeight * h);
                                    destH = h;
                                }

                                destX = (int)Math.Round((double)w / 2 - (double)destW / 2);
                                destY = (int)Math.Round((double)h / 2 - (double)destH / 2);
                            }
                        }
                        else
                        {
                            // Without a positive area or a known input size, the window covers the
                            // area from 0,0 to w by h.
                            destX = 0;
                            destY = 0;
                            destW = w;
                            destH = h;
                        }

                        // Fit overrides both the letterbox rectangle and the aspect override
                        // rectangle computed above.
                        if (this.Stretch == VFVideoRendererStretchMode.Fit)
                        {
                            this.dsVideoWindow.SetWindowPosition(0, 0, this.Width, this.Height);
                        }
                        else
                        {
                            this.dsVideoWindow.SetWindowPosition(destX, destY, destW, destH);
                        }

                        // The video fills the child window, so the window rectangle chosen above
                        // alone decides the visible picture area.
                        dsBasicVideo2.SetDefaultDestinationPosition();

                        this.dsVideoWindow.HideCursor(OABool.False);
                        this.dsVideoWindow.SetWindowForeground(OABool.True);
                        this.dsVideoWindow.put_FullScreenMode(OABool.False);
                    }
                }
            }
            catch (Exception exc)
            {
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Returns a centred letterbox rectangle for a clip inside a screen, as left, top, right,
        /// bottom in screen pixels. For example, 1920x1080 in 800x600: 1.78 &gt; 1.33, so width
        /// 800, height round(1080/1920*800) = 450, top round(300-225) = 75, giving 0,75,800,525. A
        /// clip height of 0, or any exception, returns the full screen; a non-positive screen size
        /// gives a zero-size rectangle at its centre.
        /// </summary>
        public static DsRect CalculateLetterboxRect(int screenWidth, int screenHeight, int clipWidth, int clipHeight)
        {
            try
            {
                int calcWidth = 0;
                int calcHeight = 0;

                if (screenWidth > 0 && screenHeight > 0)
                {
                    if (clipHeight == 0)
                    {
                        return new DsRect(0, 0, screenWidth, screenHeight);
                    }

                    if ((clipWidth / (double)clipHeight) > (screenWidth / (double)screenHeight))
                    {
                        calcWidth = screenWidth;

                        calcHeight = (int)Math.Round(clipHeight / (double)clipWidth * screenWidth);
                    }
                    else
                    {
                        calcWidth = (int)Math.Round(clipWidth / (double)clipHeight * screenHeight);

                        calcHeight = screenHeight;
                    }
                }

                int left = (int)Math.Round((double)screenWidth / 2 - (double)calcWidth / 2);
                int top = (int)Math.Round((double)screenHeight / 2 - (double)calcHeight / 2);

                return new DsRect(left, top, left + calcWidth, top + calcHeight);
            }
            catch
            {
                return new DsRect(0, 0, screenWidth, screenHeight);
            }
        }

        /// <summary>
        /// Works like CalculateLetterboxRect, but the shape comes from the aspect numbers, and a
        /// screen width of 0 means the current Width and Height are used. For example, 1280x720 at
        /// 4:3: 1.33 &lt; 1.78, so width round(4/3*720) = 960, height 720, left 160, giving
        /// 160,0,1120,720.
        /// </summary>
        private DsRect CalculateDestRect(int screenWidth, int screenHeight, int aspectX, int aspectY)
        {
            try
            {
                int width, height;

                int videoWidth, videoHeight;

                int left, top;

                int destWidth = 0;
                int destHeight = 0;

                if (screenWidth == 0)
                {
                    width = this.Width;
                    height = this.Height;
                }
                else
                {
                    width = screenWidth;
                    height = screenHeight;
                }

                // 1:1 acts as a marker for using the input video's own width and height as the
                // shape.
                if (aspectX == 1 && aspectY == 1)
                {
                    videoWidth = this.VideoInWidth;
                    videoHeight = this.VideoInHeight;
                }
                else
                {
                    videoWidth = aspectX;
                    videoHeight = aspectY;
                }

                // With a non-positive target size, destWidth and destHeight stay 0 and the result
                // is a zero-size rectangle at the centre.
                if (width > 0 && height > 0)
                {
                    if (videoHeight == 0)
                    {
                        return new DsRect(0, 0, screenWidth, screenHeight);
                    }

                    if ((videoWidth / (double)videoHeight) > (width / (double)height))
                    {
                        destWidth = width;

                        destHeight = (int)Math.Round(videoHeight / (double)videoWidth * width);
                    }
                    else
                    {
                        destWidth = (int)Math.Round(videoWidth / (double)videoHeight * height);

                        destHeight = height;
                    }
                }

                left = (int)Math.Round((double)width / 2 - (double)destWidth / 2);
                top = (int)Math.Round((double)height / 2 - (double)destHeight / 2);

                return new DsRect(left, top, left + destWidth, top + destHeight);
            }
            catch
            {
                return new DsRect(0, 0, screenWidth, screenHeight);
            }
        }

        /// <summary>
        /// Routes the range query to VMR-9 or EVR. The unsupported renderers log and fall through;
        /// Direct2D has no case either, so it also returns false with all outputs 0, but without a
        /// log entry.
        /// </summary>
        public bool ProcAmp_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            switch (this.Renderer)
            {
                case VFVideoRendererInternal.None:
                    logger?.Error("Video adjustment is not available for Null Renderer filter.");
                    break;
                case VFVideoRendererInternal.VideoRendererOld:
                    logger?.Error("Video adjustment is not available for Video Renderer (Old) filter.");
                    break;
                case VFVideoRendererInternal.VMR9:
                    return this.ProcAmp_GetRangesVMR9(adjustment, out min, out max, out @default, out step);
                case VFVideoRendererInternal.Custom:
                    logger?.Error("Video adjustment is not available for internal WPF renderer.");
                    break;
                case VFVideoRendererInternal.EnhancedVideo:
                    return this.ProcAmp_GetRangesEVR(adjustment, out min, out max, out @default, out step);
            }

            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            return false;
        }

        /// <summary>
        /// EVR is reported as supporting all four adjustments without querying the device, so a
        /// later range or value call can still return false; VMR-9 asks its mixer.
        /// </summary>
        public bool ProcAmp_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            brightness = false;
            contrast = false;
            hue = false;
            saturation = false;

            switch (this.Renderer)
            {
                case VFVideoRendererInternal.None:
                    logger?.Error("Video adjustment is not available for Null Renderer filter.");
                    break;
                case VFVideoRendererInternal.VideoRendererOld:
                    logger?.Error("Video adjustment is not available for Video Renderer (Old) filter.");
                    break;
                case VFVideoRendererInternal.VMR9:
                    return this.ProcAmp_GetSupportedVMR9(out brightness, out contrast, out hue, out saturation);
                case VFVideoRendererInternal.Custom:
                    logger?.Error("Video adjustment is not available for internal WPF renderer.");
                    break;
                case VFVideoRendererInternal.EnhancedVideo:
                    brightness = true;
                    contrast = true;
                    hue = true;
                    saturation = true;

                    return true;
            }

            return false;
        }

        /// <summary>
        /// Like ProcAmp_GetRanges, only VMR-9 and EVR give a real value; every other renderer
        /// returns false with value 0.
        /// </summary>
        public bool ProcAmp_GetValue(VFVideoRendererAdjustment adjustment, out float value)
        {
            switch (this.Renderer)
            {
                case VFVideoRendererInternal.None:
                    logger?.Error("Video adjustment is not available for Null Renderer filter.");
                    break;
                case VFVideoRendererInternal.VideoRendererOld:
                    logger?.Error("Video adjustment is not available for Video Renderer (Old) filter.");
                    break;
                case VFVideoRendererInternal.VMR9:
                    return this.ProcAmp_GetValueVMR9(adjustment, out value);
                case VFVideoRendererInternal.Custom:
                    logger?.Error("Video adjustment is not available for internal WPF renderer.");
                    break;
                case VFVideoRendererInternal.EnhancedVideo:
                    return this.ProcAmp_GetValueEVR(adjustment, out value);
            }

            value = 0;

            return false;
        }

        /// <summary>
        /// Returns false without touching the renderer unless it is VMR-9 or EVR; on those paths
        /// the result reflects the HRESULT of the set call.
        /// </summary>
        public bool ProcAmp_SetValues(VFVideoRendererAdjustment adjustment, float value)
        {
            switch (this.Renderer)
            {
                case VFVideoRendererInternal.None:
                    logger?.Error("Video adjustment is not available for Null Renderer filter.");

                    break;
                case VFVideoRendererInternal.VideoRendererOld:
                    logger?.Error("Video adjustment is not available for Video Renderer (Old) filter.");

                    break;
                case VFVideoRendererInternal.VMR9:
                    return this.ProcAmp_SetValuesVMR9(adjustment, value);
                case VFVideoRendererInternal.Custom:
                    logger?.Error("Video adjustment is not available for internal WPF renderer.");

                    break;
                case VFVideoRendererInternal.EnhancedVideo:
                    return this.ProcAmp_SetValuesEVR(adjustment, value);
            }

            return false;
        }

        /// <summary>
        /// Caches the interfaces once: if either cache is already filled, nothing is changed, and
        /// nothing is done without a filter.
        /// </summary>
        private void InitVMR9Boost()
        {
            if (this.dsPlayerBaseFilter == null)
            {
                return;
            }

            if (this.dsPlayerVMRMixerBitmap9 != null)
            {
                return;
            }

            if (this.dsPlayerVMRWindowlessControl != null)
            {
                return;
            }

            this.dsPlayerVMRMixerBitmap9 = this.dsPlayerBaseFilter as IVMRMixerBitmap9;
            this.dsPlayerVMRWindowlessControl = this.dsPlayerBaseFilter as IVMRWindowlessControl9;
        }

        /// <summary>
        /// Removes the renderer from the graph but keeps every cached interface; Clear is still
        /// needed to release them, and Initiated stays true.
        /// </summary>
        public void KillFilter(IFilterGraph2 filterGraph)
        {
            FilterGraphTools.DSRemoveFilter(filterGraph, this.dsPlayerBaseFilter);
        }

        private bool ProcAmp_GetRangesVMR9(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            var filterGraph = this.dsPlayerBaseFilter as IVMRMixerControl9;

            if (filterGraph == null)
            {
                return false;
            }

            VMR9ProcAmpControlRange range = new VMR9ProcAmpControlRange();

            // The adjustment value is reused directly as the VMR-9 ProcAmp flag, so the two enums
            // must share their numbering; only stream 0 is queried.
            range.dwProperty = (VMR9ProcAmpControlFlags)adjustment;
            range.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControlRange));

            int hr = filterGraph.GetProcAmpControlRange(0, ref range);

            if (hr == 0)
            {
                min = range.MinValue;
                max = range.MaxValue;
                @default = range.DefaultValue;
                step = range.StepSize;

                return true;
            }

            return false;
        }

        private bool ProcAmp_GetRangesEVR(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            if (this.dsMFGetService == null)
            {
                return false;
            }

            if (this.dsMFVideoProcessor == null)
            {
                return false;
            }

            DXVA2ValueRange range;
            // The adjustment is cast to DXVA2ProcAmp in the same way, which relies on matching
            // enum values.
            int hr = this.dsMFVideoProcessor.GetProcAmpRange((DXVA2ProcAmp)adjustment, out range);
            if (hr != 0)
            {
                if (logger != null)
                {
                    logger.Error($"Unable to get video card video processing ranges: {hr}.");
                }

                return false;
            }

            min = range.MinValue;
            max = range.MaxValue;
            @default = range.DefaultValue;
            step = range.StepSize;

            return true;
        }

        /// <summary>
        /// Reports which of the four adjustments the VMR-9 mixer offers for stream 0; all outputs
        /// stay false when the mixer interface is missing or the query fails.
        /// </summary>
        private bool ProcAmp_GetSupportedVMR9(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            brightness = false;
            contrast = false;
            hue = false;
            saturation = false;

            var filterConfig = this.dsPlayerBaseFilter as IVMRMixerControl9;
            if (filterConfig == null)
            {
                return false;
            }

            var procAmpControl = new VMR9ProcAmpControl();
            procAmpControl.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl));

            // dwFlags is left at 0 on entry, and the flags returned in it are split into the four
            // outputs below.
            int hr = filterConfig.GetProcAmpControl(0, ref procAmpControl);
            if (hr != 0)
            {
                // This one HRESULT is logged as missing hardware ProcAmp support; any other
                // failure is logged with its code.
                if (hr == unchecked((int)0x80040299))
                {
                    if (logger != null)
                    {
                        logger.Error("Video card do not support hardware processing (ProcAmp).");
                    }
                }
                else
                {
                    if (logger != null)
                    {
                        logger.Error($"Unable to get video card video processing capatibilities: {hr}.");
                    }
                }

                return false;
            }

            brightness = ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Brightness) != 0);
            contrast = ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Contrast) != 0);
            hue = ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Hue) != 0);
            saturation = ((procAmpControl.dwFlags & VMR9ProcAmpControlFlags.Saturation) != 0);

            return true;
        }

        private bool ProcAmp_GetValueVMR9(VFVideoRendererAdjustment adjustment, out float value)
        {
            value = 0;

            var filterConfig = this.dsPlayerBaseFilter as IVMRMixerControl9;

            if (filterConfig == null)
            {
                return false;
            }

            var procAmpControl = new VMR9ProcAmpControl();
            procAmpControl.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl));

            // The flag names the property to read; an adjustment outside these four cases leaves
            // the flags at 0, and the method then returns true with value 0.
            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    procAmpControl.dwFlags = VMR9ProcAmpControlFlags.Brightness;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    procAmpControl.dwFlags = VMR9ProcAmpControlFlags.Contrast;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    procAmpControl.dwFlags = VMR9ProcAmpControlFlags.Hue;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    procAmpControl.dwFlags = VMR9ProcAmpControlFlags.Saturation;
                    break;
            }

            int hr = filterConfig.GetProcAmpControl(0, ref procAmpControl);

            if (hr != 0)
            {
                if (hr == unchecked((int)0x80040299))
                {
                    if (logger != null)
                    {
                        logger.Error("Video card do not support hardware processing (ProcAmp).");
                    }
                }
                else
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to get video card processing values: " + hr + ".");
                    }
                }

                return false;
            }

            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    value = procAmpControl.Brightness;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    value = procAmpControl.Contrast;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    value = procAmpControl.Hue;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    value = procAmpControl.Saturation;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Reads through the video processor cached by InitEVR; both it and the service must be
        /// present, or the method returns false with value 0.
        /// </summary>
        private bool ProcAmp_GetValueEVR(VFVideoRendererAdjustment adjustment, out float value)
        {
            value = 0;

            if (this.dsMFGetService == null || this.dsMFVideoProcessor == null)
            {
                return false;
            }

            DXVA2ProcAmpValues value2 = new DXVA2ProcAmpValues();

            // The returned struct holds all four properties; the switch below picks the one that
            // was asked for.
            int hr = this.dsMFVideoProcessor.GetProcAmpValues((DXVA2ProcAmp)adjustment, out value2);

            if (hr == 0)
            {
                switch (adjustment)
                {
                    case VFVideoRendererAdjustment.Brightness:
                        value = value2.Brightness;
                        break;
                    case VFVideoRendererAdjustment.Contrast:
                        value = value2.Contrast;
                        break;
                    case VFVideoRendererAdjustment.Hue:
                        value = value2.Hue;
                        break;
                    case VFVideoRendererAdjustment.Saturation:
                        value = value2.Saturation;
                        break;
                }

                return true;
            }
            else
            {
                if (logger != null)
                {
                    logger.Error($"Unable to get video card processing values: {hr}.");
                }

                return false;
            }
        }

        private bool ProcAmp_SetValuesVMR9(VFVideoRendererAdjustment adjustment, float value)
        {
            var filterConfig = this.dsPlayerBaseFilter as IVMRMixerControl9;
            if (filterConfig == null)
            {
                return false;
            }

            // Only the chosen property's flag and field are filled, and the other fields stay 0;
            // dwSize is set after the switch, before the call.
            VMR9ProcAmpControl p = new VMR9ProcAmpControl();

            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    p.dwFlags = VMR9ProcAmpControlFlags.Brightness;
                    p.Brightness = value;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    p.dwFlags = VMR9ProcAmpControlFlags.Contrast;
                    p.Contrast = value;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    p.dwFlags = VMR9ProcAmpControlFlags.Hue;
                    p.Hue = value;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    p.dwFlags = VMR9ProcAmpControlFlags.Saturation;
                    p.Saturation = value;
                    break;
            }

            p.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl));

            int hr = filterConfig.SetProcAmpControl(0, ref p);
            if (hr != 0)
            {
                if (hr != unchecked((int)0x80040299))
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to set video card processing values: " + hr + ".");
                    }
                }
                else
                {
                    if (logger != null)
                    {
                        logger.Error("Video card do not support hardware processing (ProcAmp).");
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets one adjustment through the EVR video processor; both the service and the processor
        /// must have been cached by InitEVR.
        /// </summary>
        private bool ProcAmp_SetValuesEVR(VFVideoRendererAdjustment adjustment, float value)
        {
            if (this.dsMFGetService == null || this.dsMFVideoProcessor == null)
            {
                return false;
            }

            DXVA2ProcAmpValues p = new DXVA2ProcAmpValues();

            // The float is truncated toward zero by the int cast; for example, 12.7 becomes 12 and
            // -3.9 becomes -3.
            switch (adjustment)
            {
                case VFVideoRendererAdjustment.Brightness:
                    p.Brightness = (int)value;
                    break;
                case VFVideoRendererAdjustment.Contrast:
                    p.Contrast = (int)value;
                    break;
                case VFVideoRendererAdjustment.Hue:
                    p.Hue = (int)value;
                    break;
                case VFVideoRendererAdjustment.Saturation:
                    p.Saturation = (int)value;
                    break;
            }

            // The adjustment cast to DXVA2ProcAmp tells the processor which field of p to apply.
            int hr = this.dsMFVideoProcessor.SetProcAmpValues((DXVA2ProcAmp)adjustment, p);

            if (hr != 0)
            {
                if (logger != null)
                {
                    logger.Error($"Unable to set video card processing values: {hr}.");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the input size from the media type of the renderer's connected input pin at index
        /// 1, then reapplies every display setting so zoom and letterbox use the real frame size.
        /// Call it after that pin is connected; with no filter or no pin it returns without
        /// updating.
        /// </summary>
        public void UpdateResolutionToSource(IFilterGraph2 filterGraph)
        {
            IPin outputPin;

            if (this.dsPlayerBaseFilter == null)
            {
                return;
            }

            VisioForge.Shared.Helpers.FilterHelper.GetPin(this.dsPlayerBaseFilter, PinDirection.Input, 1, out outputPin);

            if (outputPin == null)
            {
                return;
            }

            AMMediaType mediaType = new AMMediaType();

            outputPin.ConnectionMediaType(mediaType);

            double fps;
            // Width and height are written straight into the backing fields through out
            // parameters; the frame rate is read but not stored.
            MediaTypeHelper.GetMediaTypeInfo(mediaType, out this.dsVideoInWidth, out this.dsVideoInHeight, out fps);

            Marshal.ReleaseComObject(outputPin);
            outputPin = null;

            this.UpdateRenderer(filterGraph);
        }
    }
}
