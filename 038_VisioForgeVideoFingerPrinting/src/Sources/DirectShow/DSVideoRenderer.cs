/*
 * Wraps one DirectShow video renderer filter behind a single set of calls. The Renderer property
 * picks the filter: the legacy Video Renderer, VMR-9, EVR, Direct2D, MadVR or a null renderer. The
 * caller sets Renderer, ScreenHandle and the display properties, then calls InitRenderer to add
 * the filter to a graph, with a colour space converter for some renderers. A source is then
 * connected through ConnectIn, ConnectInX or RenderToFilter. UpdateResolutionToSource or
 * UpdateRenderer then applies size, zoom, aspect, flip and colour settings. Picture-in-picture
 * calls and frame capture dispatch on Renderer to VMR-9 or EVR code, and Clear or Dispose releases
 * the cached COM interfaces.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

using MediaFoundation;
using MediaFoundation.Misc;
using MediaFoundation.EVR;
using VisioForge.VideoFingerPrinting.Sources.MFP;
using DirectShowLib;
using VisioForge.VideoFingerPrinting.Sources;

namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    /// <summary>
    /// Handles video renderer.
    /// </summary>
    public class DSVideoRenderer : IDisposable
    {
        /// <summary>
        /// Shared by all instances. Most catch blocks in this class write the exception message
        /// here and swallow the exception, so a failed COM call usually shows up only in the log
        /// and not as an exception to the caller.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The EVR mixer control interface.
        /// </summary>
        private IMFVideoMixerControl2 dsMFVideoMixerControl = null;

        /// <summary>
        /// The EVR processor interface.
        /// </summary>
        private IMFVideoProcessor dsMFVideoProcessor = null;

        /// <summary>
        /// The video window interface.
        /// </summary>
        private IVideoWindow FVideoWindow = null;

        /// <summary>
        /// The EVR mixer bitmap interface.
        /// </summary>
        private MediaFoundation.EVR.IMFVideoMixerBitmap FMFMixerBitmap = null;

        /// <summary>
        /// The EVR display control interface.
        /// </summary>
        private IMFVideoDisplayControl dsMFVideoDisplayControl = null;

        /// <summary>
        /// The video renderer.
        /// </summary>
        private IBaseFilter FVideoRenderer;

        /// <summary>
        /// The color space converter.
        /// </summary>
        private IBaseFilter colorSpaceConverter;

        /// <summary>
        /// The VMR9 windowless control.
        /// </summary>
        private IVMRWindowlessControl9 _vmrWindowlessControl9 = null;

        /// <summary>
        /// The VMR9 mixer bitmap control.
        /// </summary>
        private IVMRMixerBitmap9 _vmrMixerBitmap9 = null;

        /// <summary>
        /// The stream sizes array. Required for PIP.
        /// </summary>
        private Size[] _streamSizes;

        /// <summary>
        /// The max video in width. Required for PIP.
        /// </summary>
        private int MaxVideoInWidth;

        /// <summary>
        /// The max video in height. Required for PIP.
        /// </summary>
        private int MaxVideoInHeight;

        /// <summary>
        /// The video height from the source.
        /// </summary>
        private int videoInHeight;

        /// <summary>
        /// The video width from the source.
        /// </summary>
        private int videoInWidth;

        /// <summary>
        /// Gets the source rectangle.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <param name="lpRect">The lp rect.</param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        private static extern bool GetClientRect(
            IntPtr hWnd, out VFRect lpRect);

        /// <summary>
        /// Gets or sets force rectangle.
        /// </summary>
        public bool ForceRect { get; set; }

        /// <summary>
        /// Gets or sets forced rectangle.
        /// </summary>
        public VFRect ForcedRect { get; set; }

        /// <summary>
        /// Gets or sets the renderer.
        /// </summary>
        /// <value>The renderer.</value>
        public VFVideoRendererInternal Renderer { get; set; }

        /// <summary>
        /// Gets or sets flip horizontal.
        /// </summary>
        public bool FlipHorizontal { get; set; }

        /// <summary>
        /// Gets or sets flip vertical.
        /// </summary>
        public bool FlipVertical { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether aspect ratio override (preserve original video aspect ratio).
        /// </summary>
        public bool Aspect_Ratio_Override { get; set; }

        /// <summary>
        /// Gets or sets the aspect ratio X.
        /// </summary>
        public int Aspect_Ratio_X { get; set; }

        /// <summary>
        /// Gets or sets aspect Ratio Y.
        /// </summary>
        public int Aspect_Ratio_Y { get; set; }

        /// <summary>
        /// Gets or sets the rotation angle.
        /// </summary>
        public int RotationAngle { get; set; }

        /// <summary>
        /// Gets or sets the video renderer height.
        /// </summary>
        /// <value>The video renderer height.</value>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>The color of the background.</value>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the video window DirectShow interface.
        /// </summary>
        public IVideoWindow dsVideoWindow
        {
            // InitVR and InitMadVR fill the backing field; ClearVideoWindow, UpdateVR and
            // UpdateMadVR then act on whatever is stored, including a window interface assigned
            // from outside through this setter.
            get { return FVideoWindow; }
            set { FVideoWindow = value; }
        }

        /// <summary>
        /// Gets or sets the mixer bitmap interface (MediaFoundation).
        /// </summary>
        public MediaFoundation.EVR.IMFVideoMixerBitmap dsMFMixerBitmap
        {
            // Clear passes whatever is stored here to Marshal.ReleaseComObject, so a wrapper
            // assigned through the setter is released by this class when it is cleared or
            // disposed.
            get { return FMFMixerBitmap; }
            set { FMFMixerBitmap = value; }
        }

        /// <summary>
        /// Returns true if video renderer is initiated.
        /// </summary>
        public bool Initiated
        {
            // Becomes true as soon as an Init method gets a filter back from
            // FilterGraphTools.AddFilterFromClsid, and false again once Clear releases and nulls
            // the renderer.
            get { return FVideoRenderer != null; }
        }
        
        /// <summary>
        /// Gets or sets VMR
        /// </summary>
        public IVMRMixerBitmap9 dsPlayerVMRMixerBitmap9
        {
            // Shares its field with GetVMRInterfaces, which returns early while this field is
            // non-null; assigning a value here therefore stops that method from caching the
            // windowless control on the next VMR-9 init.
            get { return _vmrMixerBitmap9; }
            set { _vmrMixerBitmap9 = value; }
        }
        
        /// <summary>
        /// Gets or sets the VMR9 Deinterlace mode.
        /// </summary>
        public string DeinterlaceVMR9Mode { get; set; }

        /// <summary>
        /// Gets or sets the VMR9 Deinterlace flag (default method).
        /// </summary>
        public bool DeinterlaceVMR9UseDefault { get; set; }

        /// <summary>
        /// Gets or sets the EVR Deinterlace mode.
        /// </summary>
        public EVRDeinterlaceMode DeinterlaceEVRMode { get; set; }

        /// <summary>
        /// Gets or sets screen handle.
        /// </summary>
        public IntPtr ScreenHandle { get; set; }

        /// <summary>
        /// Gets or sets the zoom ratio.
        /// </summary>
        /// <value>The zoom ratio.</value>
        public int ZoomRatio { get; set; }

        /// <summary>
        /// Gets or sets the zoom shift x.
        /// </summary>
        public int ZoomShiftX { get; set; }

        /// <summary>
        /// Gets or sets the zoom shift y.
        /// </summary>
        public int ZoomShiftY { get; set; }

        /// <summary>
        /// Gets or sets the video renderer stretch mode.
        /// </summary>
        public VFVideoRendererStretchMode Stretch { get; set; }

        /// <summary>
        /// Gets or sets the video height in from the source.
        /// </summary>
        public int VideoInHeight { get { return videoInHeight; } set { videoInHeight = value; } }

        /// <summary>
        /// Gets or sets the video width in from the source.
        /// </summary>
        public int VideoInWidth { get { return videoInWidth; } set { videoInWidth = value; } }

        /// <summary>
        /// Gets or sets the video renderer width.
        /// </summary>
        /// <value>The video renderer width.</value>.
        public int Width { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSVideoRenderer"/> class.
        /// </summary>
        public DSVideoRenderer()
        {
            // With no renderer filter yet, Initiated reports false, and every method that needs
            // the filter either returns early or passes null to FilterHelper.
            FVideoRenderer = null;
            ForceRect = false;

            Aspect_Ratio_Override = false;
            // A 16:9 default is only read when Aspect_Ratio_Override is set; GetLetterboxRect then
            // fits a 16:9 box inside the window instead of the source's own shape.
            Aspect_Ratio_X = 16;
            Aspect_Ratio_Y = 9;

            // None makes InitRenderer add the null renderer unless the caller picks another
            // renderer before calling it.
            Renderer = VFVideoRendererInternal.None;
            // Holds one size per picture-in-picture stream, at indexes 0 to 23. SetStreamSize
            // ignores any index outside that range, and SetStreamPositionVMR9 divides by these
            // sizes to normalise positions.
            _streamSizes = new Size[24];
            MaxVideoInHeight = 0;
            MaxVideoInHeight = 0;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="DSVideoRenderer"/> is reclaimed by garbage collection.
        /// </summary>
        ~DSVideoRenderer()
        {
            // The finalizer also runs Clear, so the COM wrappers are released even when the owner
            // never calls Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Public dispose method.
        /// </summary>
        public void Dispose()
        {
            // After an explicit Dispose, suppressing finalization keeps Clear from running again
            // on the finalizer thread; the disposed flag also guards a repeated Dispose call.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// The dispose method.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag is set only after Clear returns, so if an exception escapes Clear
            // the flag stays false and a later Dispose repeats the cleanup.
            try
            {
                if (!disposed)
                {
                    // Both the disposing and finalizer paths release the same objects, because the
                    // flag argument is not consulted.
                    Clear();
                    disposed = true;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Cleans up on object destruction.
        /// </summary>
        public void Clear()
        {
            // Each release sits in its own try block, so one failing COM call does not stop the
            // rest of the cleanup. The EVR interfaces came from the renderer's GetService, and
            // they are released before the renderer filter itself.
            try
            {
                if (this.dsMFVideoDisplayControl != null)
                {
                    // Nulling after the release makes a second Clear skip this interface instead
                    // of releasing an already released wrapper.
                    Marshal.ReleaseComObject(this.dsMFVideoDisplayControl);
                    this.dsMFVideoDisplayControl = null;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }

            try
            {
                if (this.dsMFVideoMixerControl != null)
                {
                    Marshal.ReleaseComObject(this.dsMFVideoMixerControl);
                    this.dsMFVideoMixerControl = null;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }

            try
            {
                if (this.FMFMixerBitmap != null)
                {
                    Marshal.ReleaseComObject(this.FMFMixerBitmap);
                    this.FMFMixerBitmap = null;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }

            // The video window is detached before the renderer is released, because InitVR and
            // InitMadVR obtain FVideoWindow by casting the renderer object. FVideoWindow itself is
            // neither released nor nulled here.
            this.ClearVideoWindow();
            
            try
            {
                // ConnectIn, ConnectInX and RenderToFilter test this field to choose their path.
                // Nulling it lets a later init that adds no converter, such as InitVR, connect the
                // source straight to the renderer.
                if (this.colorSpaceConverter != null)
                {
                    Marshal.ReleaseComObject(this.colorSpaceConverter);
                    this.colorSpaceConverter = null;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }

            // A fresh 24-slot table drops the sizes recorded for the old graph, so
            // SetStreamPositionVMR9 re-seeds stream 0 from the next input size.
            _streamSizes = new Size[24];
            MaxVideoInHeight = 0;
            MaxVideoInHeight = 0;

            try
            {
                // Releasing and nulling the renderer makes Initiated false and turns the VMR-9 and
                // pin helpers into no-ops until InitRenderer runs again.
                if (this.FVideoRenderer != null)
                {
                    Marshal.ReleaseComObject(this.FVideoRenderer);
                    this.FVideoRenderer = null;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }

            // When GetVMRInterfaces set them, these are casts of the renderer's wrapper already
            // released above, so they are only dropped. Nulling them also lets GetVMRInterfaces
            // cache fresh pointers after the next InitVMR9 instead of returning early.
            _vmrMixerBitmap9 = null;
            _vmrWindowlessControl9 = null;

        }

        /// <summary>
        /// Stops drawing video image.
        /// </summary>
        public void ClearVideoWindow()
        {
            // Leaves FVideoWindow assigned, so UpdateVR or UpdateMadVR can attach it to a window
            // again later.
            try
            {
                if (this.FVideoWindow != null)
                {
                    // Hiding comes first so that the renderer's window does not appear as a
                    // top-level window once its owner is cleared; clearing the message drain stops
                    // it forwarding input to the host.
                    this.FVideoWindow.put_Visible(OABool.False);
                    this.FVideoWindow.put_Owner(IntPtr.Zero);
                    this.FVideoWindow.put_MessageDrain(IntPtr.Zero);
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Connects the video renderer with the source
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="outputPin">The output pin from source.</param>
        /// <returns>If connection established returns 0. Returns -1 otherwise.</returns>
        public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            // A null graph yields -1, which is a plain sentinel rather than an HRESULT, so callers
            // checking for 0 treat it as failure.
            if (filterGraph == null)
                return -1;

            // E_FAIL, the generic COM failure code, is returned unchanged when no connection is
            // tried, for example when FilterHelper.GetPin finds no input pin.
            int hr = unchecked((int)0x80004005);

            // When a converter was added by InitEVR, InitVMR9 or InitMadVR, the stream runs
            // source, converter, renderer; otherwise the source goes straight to the renderer.
            if (colorSpaceConverter != null)
            {
                // If the source cannot reach the converter, that HRESULT is returned at once and
                // the renderer stays unconnected.
                hr = FilterHelper.Connect(colorSpaceConverter, outputPin, filterGraph);
                if (hr != 0)
                {
                    if (Logger != null) Logger.Error("Unable to connect ColorSpace Converter for Video Renderer to source.");
                    return hr;
                }

                // The overall result is the converter-to-renderer connection; a failure here
                // leaves the source wired to the converter only.
                hr = FilterHelper.Connect(this.FVideoRenderer, colorSpaceConverter, filterGraph);
            }
            else
            {
                IPin inputPin;
                // Input pin number 1 as FilterHelper.GetPin counts it; IFilterGraph2.Connect
                // performs intelligent connect, so the graph may insert intermediate filters
                // between source and renderer.
                FilterHelper.GetPin(FVideoRenderer, PinDirection.Input, 1, out inputPin);

                if (inputPin != null)
                {
                    hr = filterGraph.Connect(outputPin, inputPin);
                    // The pin reference is dropped as soon as Connect returns, whether or not the
                    // connection succeeded.
                    Marshal.ReleaseComObject(inputPin);
                }
            }

            return hr;
        }

        /// <summary>
        /// Same steps as ConnectIn, but the caller picks the renderer input pin, which lets
        /// picture-in-picture sources reach other mixer inputs. With a converter present the index
        /// is not used, because FilterHelper.Connect chooses the converter-to-renderer pins.
        /// </summary>
        public int ConnectInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (filterGraph == null)
                return -1;

            int hr = unchecked((int)0x80004005);

            if (colorSpaceConverter != null)
            {
                hr = FilterHelper.Connect(colorSpaceConverter, outputPin, filterGraph);
                if (hr != 0)
                {
                    if (Logger != null) Logger.Error("Unable to connect ColorSpace Converter for Video Renderer to source.");
                    return hr;
                }

                hr = FilterHelper.Connect(this.FVideoRenderer, colorSpaceConverter, filterGraph);
            }
            else
            {
                IPin inputPin;
                // Only this direct path honours index, for example index 2 for the second
                // picture-in-picture input if GetPin counts from 1 as ConnectIn's use suggests.
                FilterHelper.GetPin(FVideoRenderer, PinDirection.Input, index, out inputPin);

                if (inputPin != null)
                {
                    hr = filterGraph.Connect(outputPin, inputPin);
                    Marshal.ReleaseComObject(inputPin);
                }
            }

            return hr;
        }

        /// <summary>
        /// ConnectIn releases the pin it gets from this same helper, so the pin handed out here is
        /// the caller's to release.
        /// </summary>
        public void GetInPin(int index, out IPin inputPin)
        {
            FilterHelper.GetPin(FVideoRenderer, PinDirection.Input, index, out inputPin);
        }

        /// <summary>
        /// Gets free input pin.
        /// </summary>
        /// <returns>Instance of <see cref="IPin"/>.</returns>
        public IPin GetFreePin()
        {
            // Lets callers attach extra streams to whichever renderer input is still unconnected,
            // without tracking pin numbers themselves.
            return FilterHelper.GetFreePin(FVideoRenderer, PinDirection.Input);
        }

        /// <summary>
        /// Uses ICaptureGraphBuilder2.RenderStream with no pin category, letting the builder find
        /// the source's output that matches mediaType.
        /// </summary>
        public int RenderToFilter(ICaptureGraphBuilder2 captureBuilder, IBaseFilter source, DsGuid mediaType)
        {
            if (colorSpaceConverter != null)
            {
                // The converter is passed as the intermediate filter, so the builder routes the
                // stream through it into the renderer.
                return captureBuilder.RenderStream(null, mediaType, source, colorSpaceConverter, this.FVideoRenderer);
            }

            return captureBuilder.RenderStream(null, mediaType, source, null, this.FVideoRenderer);
        }

        /// <summary>
        /// Determines whether [is filter connected].
        /// </summary>
        /// <returns>If there is connection - returns true.</returns>
        public bool FilterConnected()
        {
            // Delegates to FilterHelper.IsFilterConnected on the renderer filter; before
            // InitRenderer the filter is null.
            return FilterHelper.IsFilterConnected(this.FVideoRenderer, false);
        }
        
        /// <summary>
        /// Initiates EVR renderer.
        /// </summary>
        /// <param name="filterGraph">Instance of <see cref="DirectShowLib.IFilterGraph2"></see></param>
        /// <param name="pipCount">PIP features count.</param>
        private void InitEVR(IFilterGraph2 filterGraph, int pipCount)
        {
            // Create the EVR filter
            Guid EvrGuid = new Guid(@"FA10746C-9B63-4b6c-BC49-FC300EA5F256");
            // If filter creation fails, FVideoRenderer stays null and the remaining setup is
            // skipped, leaving Initiated false.
            FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(EvrGuid, "EVR"), null);

            if (filterGraph != null && FVideoRenderer != null)
            {
                Guid vrGuid = new Guid(@"1643E180-90F5-11CE-97D5-00AA0055595A");
                // The converter is added beside the renderer so that ConnectIn and RenderToFilter
                // route the source through it.
                colorSpaceConverter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Video Renderer ColorSpaceConverter"), null);

                // Set number of streams
                IEVRFilterConfig pConfig = (IEVRFilterConfig)FVideoRenderer;
                if (pConfig != null)
                {
                    // One main stream plus one per picture-in-picture source: pipCount 3 gives 4
                    // mixer inputs, matching the stream indexes later used by SetStreamPosition
                    // and SetStreamZOrder.
                    pConfig.SetNumberOfStreams(pipCount + 1);
                }
                else
                {
                    if (Logger != null) Logger.Error("Unable to query IEVRFilterConfig interface.");
                }

                // Query for IMFGetService
                IMFGetService pService = (IMFGetService)FVideoRenderer;
                // A failed query leaves both EVR service interfaces null, which turns UpdateEVR,
                // the EVR stream calls and GetFrameEVR into no-ops.
                if (pService == null)
                {
                    if (Logger != null) Logger.Error("Unable to query IMFGetService interface.");
                    return;
                }

                // Get interface for IMFVideoDisplayControl.
                object obj;
                // The display control obtained here drives video position and aspect in UpdateEVR
                // and frame capture in GetFrameEVR; Clear releases it.
                pService.GetService(MFServices.MR_VIDEO_RENDER_SERVICE, typeof(IMFVideoDisplayControl).GUID, out obj);

                if (obj != null)
                {
                    this.dsMFVideoDisplayControl = obj as IMFVideoDisplayControl;
                    // The EVR is bound to a window only if ScreenHandle was set before
                    // InitRenderer; a handle assigned later is not passed to the EVR by any method
                    // here.
                    if (this.dsMFVideoDisplayControl != null && ScreenHandle != IntPtr.Zero)
                        this.dsMFVideoDisplayControl.SetVideoWindow(this.ScreenHandle);
                }
                else
                {
                    if (Logger != null) Logger.Error("Unable to query IMFVideoDisplayControl interface.");
                }

                // Get interface for IMFVideoMixerControl2, also released in Clear.
                object mixerObj;
                // The `as` cast yields null when the mixer service does not return this interface;
                // deinterlace prefs, stream rectangles and z-order for EVR are then skipped
                // silently.
                pService.GetService(MFServices.MR_VIDEO_MIXER_SERVICE, typeof(IMFVideoMixerControl2).GUID, out mixerObj);
                this.dsMFVideoMixerControl = mixerObj as IMFVideoMixerControl2;
            }
        }

        /// <summary>
        /// Initiates null video renderer.
        /// </summary>
        /// <param name="filterGraph">Instance of <see cref="DirectShowLib.IFilterGraph2"></see></param>
        public void InitNone(IFilterGraph2 filterGraph)
        {
            // Only the filter is added, with no window, converter or cached interfaces, so
            // UpdateRenderer, the stream calls and GetFrame do nothing or return null for this
            // renderer.
            Guid vrGuid = new Guid(@"C1F400A4-3F08-11d3-9F0B-006008039E37"); // Screen Null Renderer
            FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Screen Null Renderer"), null);
        }

        /// <summary>
        /// Initiates null video renderer for WPF host.
        /// </summary>
        /// <param name="filterGraph">Instance of <see cref="DirectShowLib.IFilterGraph2"></see></param>
        private void InitWPF(IFilterGraph2 filterGraph)
        {
            // Adds the same filter as InitNone; InitRenderer reaches this for any Renderer value
            // not matched above, such as WPFInternalUsage.
            Guid vrGuid = new Guid(@"C1F400A4-3F08-11d3-9F0B-006008039E37"); // Screen Null Renderer
            FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Screen Null Renderer"), null);
        }

        /// <summary>
        /// Initiates video renderer.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="pipCount">PIP features count.</param>
        public void InitRenderer(IFilterGraph2 filterGraph, int pipCount)
        {
            // Renderer and ScreenHandle must be set before this call, since several Init methods
            // bind the filter to ScreenHandle while adding it. Each branch replaces
            // FVideoRenderer, so call Clear between graphs.
            if (this.Renderer == VFVideoRendererInternal.VideoRenderer)
            {
                InitVR(filterGraph);
                return;
            }

            if (this.Renderer == VFVideoRendererInternal.VMR9)
            {
                InitVMR9(filterGraph, pipCount);
                return;
            }

            if (Renderer == VFVideoRendererInternal.EVR)
            {
                InitEVR(filterGraph, pipCount);
                return;
            }

            if (Renderer == VFVideoRendererInternal.None)
            {
                InitNone(filterGraph);
                return;
            }

            if (Renderer == VFVideoRendererInternal.Direct2D)
            {
                InitDirect2D(filterGraph);
                return;
            }

            if (Renderer == VFVideoRendererInternal.MadVR)
            {
                InitMadVR(filterGraph);
                return;
            }

            // Fallback for every Renderer value not tested above.
            InitWPF(filterGraph);
        }

        /// <summary>
        /// Initiates VMR-9 renderer.
        /// </summary>
        /// <param name="filterGraph">Instance of <see cref="DirectShowLib.IFilterGraph2"></see></param>
        /// <param name="pipCount">PIP features count.</param>
        private void InitVMR9(IFilterGraph2 filterGraph, int pipCount)
        {
            // Creating the filter yields null on failure, which skips all configuration below.
            Guid vr9Guid = new Guid(@"51b4abf3-748f-4e3b-a276-c828330e926a");
            FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vr9Guid, "VMR-9"), null);

            if (filterGraph != null && FVideoRenderer != null)
            {
                Guid vrGuid = new Guid(@"1643E180-90F5-11CE-97D5-00AA0055595A");
                // Same converter as in InitEVR, placed ahead of the mixer by ConnectIn.
                colorSpaceConverter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Video Renderer ColorSpaceConverter"), null);

                IVMRFilterConfig9 filterConfig = FVideoRenderer as IVMRFilterConfig9;

                // Without the config interface the converter stays in the graph but the renderer
                // keeps its default mode and stream count.
                if (filterConfig == null)
                    return;

                // Windowless mode makes VMR-9 draw into the clipping window given below instead of
                // its own window; like the stream count, it must be set before the renderer's pins
                // are connected.
                filterConfig.SetRenderingMode(VMR9Mode.Windowless);

                // Set number of streams.
                int streamCount = pipCount + 1;
                // Gives one input per stream, numbered 0 to pipCount, which SetStreamPositionVMR9,
                // SetStreamZOrderVMR9 and SetStreamAlphaVMR9 address.
                filterConfig.SetNumberOfStreams(streamCount);

                IVMRWindowlessControl9 windowlessCtrl = FVideoRenderer as IVMRWindowlessControl9;
                if (windowlessCtrl != null)
                {
                    // ScreenHandle is the window VMR-9 paints into; a zero handle at this point
                    // leaves no clipping window set.
                    windowlessCtrl.SetVideoClippingWindow(ScreenHandle);
                }
                // Caches the windowless and mixer bitmap pointers used by GetFrameVMR9 and the
                // VMR9 forwarding methods.
                GetVMRInterfaces();
            }
        }

        /// <summary>
        /// Pushes every display setting on each call rather than tracking changes, so it is safe to
        /// call after any property change.
        /// </summary>
        private void UpdateDirect2D()
        {
            ID2DVideoRenderer d2dVR = FVideoRenderer as ID2DVideoRenderer;
            if (d2dVR != null)
            {
                // Any stretch mode other than Stretch keeps the aspect ratio.
                if (Stretch == VFVideoRendererStretchMode.Stretch)
                {
                    d2dVR.SetDisplayMode(D2DRendererDisplayMode.Fill);
                }
                else
                {
                    d2dVR.SetDisplayMode(D2DRendererDisplayMode.KeepAspectRatio);
                }

                // RotationAngle is passed as is; this class places no range on it.
                d2dVR.SetRotation(RotationAngle);
                d2dVR.SetFlip(FlipHorizontal, FlipVertical);
                d2dVR.SetBackgroundColor(ImageHelper.MakeCOLORREF(BackgroundColor));
                d2dVR.SetZoom(ZoomRatio, ZoomShiftX, ZoomShiftY);
            }
        }

        /// <summary>
        /// The filter is bound to ScreenHandle only when creation succeeds and it exposes the
        /// Direct2D renderer interface; display settings come later through UpdateDirect2D.
        /// </summary>
        private void InitDirect2D(IFilterGraph2 filterGraph)
        {
            Guid vrGuid = new Guid(@"1EEDB941-0836-4DC5-9CB9-A2C155AC318E"); // Direct2D Video Renderer
            FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Direct2D Video Renderer"), null);

            if (filterGraph != null && FVideoRenderer != null)
            {
                ID2DVideoRenderer d2dVR = FVideoRenderer as ID2DVideoRenderer;
                // A ScreenHandle set after this call is not passed to the Direct2D renderer by any
                // method here.
                if (d2dVR != null)
                    d2dVR.SetVideoWindow(this.ScreenHandle);
            }
        }

        /// <summary>
        /// Initiates VR video renderer.
        /// </summary>
        /// <param name="filterGraph">Instance of <see cref="DirectShowLib.IFilterGraph2"></see></param>
        private void InitVR(IFilterGraph2 filterGraph)
        {
            // Exceptions are logged and swallowed; a filter added before the failure stays in
            // FVideoRenderer and in the graph.
            try
            {
                Guid vrGuid = new Guid(@"70e102b0-5556-11ce-97c0-00aa0055595a");
                FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "Video Renderer"), null);

                // The video window interface is a cast of the renderer object itself; without it
                // nothing below runs and UpdateVR later skips all work.
                FVideoWindow = FVideoRenderer as IVideoWindow;
                if (FVideoWindow == null)
                {
                    if (Logger != null) Logger.Error("Unable to receive IVideoWindow Interface.");
                    return;
                }

                // The drain forwards mouse and keyboard messages from the video window to the
                // host, and the owner makes the host its parent window.
                FVideoWindow.put_MessageDrain(this.ScreenHandle);
                FVideoWindow.put_Owner(this.ScreenHandle);
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Same window setup as InitVR, plus a colour space converter and an immediate window size
        /// and show, since UpdateMadVR does not re-parent the window.
        /// </summary>
        private void InitMadVR(IFilterGraph2 filterGraph)
        {
            try
            {
                Guid vrGuid = new Guid(@"E1A8B82A-32CE-4B0D-BE0D-AA68C772E423");
                FVideoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(vrGuid, "MadVR"), null);

                Guid convGuid = new Guid(@"1643E180-90F5-11CE-97D5-00AA0055595A");
                // Added for ConnectIn and RenderToFilter even if the window setup below fails.
                colorSpaceConverter = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(convGuid, "Video Renderer ColorSpaceConverter"), null);

                FVideoWindow = FVideoRenderer as IVideoWindow;
                if (FVideoWindow == null)
                {
                    if (Logger != null) Logger.Error("Unable to receive IVideoWindow Interface.");
                    return;
                }

                FVideoWindow.put_MessageDrain(this.ScreenHandle);
                FVideoWindow.put_Owner(this.ScreenHandle);

                // Child keeps the video inside the host; ClipSiblings stops it painting over
                // sibling controls of the host.
                FVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);
                FVideoWindow.put_BackgroundPalette(OABool.True);
                FVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(BackgroundColor));

                // An empty caption leaves no title text on the video window.
                FVideoWindow.put_Caption("");

                // get the size of the window
                VFRect rect;
                // Client coordinates always start at 0,0, so Right and Bottom are the client width
                // and height used just below; the return value is ignored.
                GetClientRect(this.ScreenHandle, out rect);

                // set the whole window for video playback
                FVideoWindow.SetWindowPosition(0, 0, rect.Right, rect.Bottom);
                // Brings the video window to the foreground and then shows it filling the whole
                // client area.
                FVideoWindow.SetWindowForeground(OABool.True);
                // enable video
                FVideoWindow.put_Visible(OABool.True);
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Updates EVR Renderer settings.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        private void UpdateEVR(IFilterGraph2 filterGraph)
        {
            // The EVR takes the source region as fractions of the frame (0 to 1) and the
            // destination in window pixels.
            MFRect rcDest = new MFRect();

            MFVideoNormalizedRect pr = new MFVideoNormalizedRect();

            try
            {
                if (this.dsMFVideoMixerControl != null)
                {
                    MFVideoMixPrefs flags;
                    // The fetched flags are replaced below by exactly one preference chosen from
                    // DeinterlaceEVRMode.
                    this.dsMFVideoMixerControl.GetMixingPrefs(out flags);

                    // Auto clears all preferences so the EVR picks its own mode. An unlisted value
                    // throws, the outer catch logs it, and the display settings below are skipped
                    // for that call.
                    switch (this.DeinterlaceEVRMode)
                    {
                        case EVRDeinterlaceMode.Auto:
                            flags = MFVideoMixPrefs.None;
                            break;
                        case EVRDeinterlaceMode.ForceHalfInterlace:
                            flags = MFVideoMixPrefs.ForceHalfInterlace;
                            break;
                        case EVRDeinterlaceMode.ForceBob:
                            flags = MFVideoMixPrefs.ForceBob;
                            break;
                        case EVRDeinterlaceMode.AllowDropToHalfInterlace:
                            flags = MFVideoMixPrefs.AllowDropToHalfInterlace;
                            break;
                        case EVRDeinterlaceMode.AllowDropToBob:
                            flags = MFVideoMixPrefs.AllowDropToBob;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // A rejected preference is only logged; the display part still runs.
                    HResult hr = this.dsMFVideoMixerControl.SetMixingPrefs(flags);

                    if (hr != HResult.S_OK)
                    {
                        if (Logger != null)
                            Logger.Error("Unable to set EVR deinterlace mode.");
                    }
                }

                // Positioning needs the display control from InitEVR; a null graph also skips it,
                // even though the graph itself is not used below.
                if (this.dsMFVideoDisplayControl != null && filterGraph != null)
                {
                    if (this.dsMFVideoProcessor != null)
                        this.dsMFVideoProcessor.SetBackgroundColor(ImageHelper.MakeCOLORREF(BackgroundColor));

                    // The destination covers the host area given by Width and Height, starting at
                    // 0,0.
                    rcDest.left = 0;
                    rcDest.top = 0;
                    rcDest.right = Width;
                    rcDest.bottom = Height;

                    // Zoom applies only when ZoomRatio is above 0 and the input size is known, for
                    // example after UpdateResolutionToSource.
                    if (this.ZoomRatio > 0 && this.VideoInWidth > 0 && this.VideoInHeight > 0)
                    {
                        DsRect rect = DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);

                        // The zoom rectangle is turned into fractions of the input frame. If
                        // GetZoomPos returns (480,270,1440,810) for a 1920x1080 input, the result
                        // is (0.25,0.25,0.75,0.75).
                        pr.left = (float)rect.Left / this.VideoInWidth;
                        pr.top = (float)rect.Top / this.VideoInHeight;

                        pr.right = (float)rect.Right / this.VideoInWidth;
                        pr.bottom = (float)rect.Bottom / this.VideoInHeight;

                        this.dsMFVideoDisplayControl.SetVideoPosition(pr, rcDest);
                    }
                    else
                    {
                        // No zoom means the whole frame as the source.
                        pr.left = 0;
                        pr.top = 0;
                        pr.right = 1;
                        pr.bottom = 1;

                        this.dsMFVideoDisplayControl.SetVideoPosition(pr, rcDest);
                    }

                    // None lets the EVR fill the destination and ignore the source's shape;
                    // PreservePicture fits the picture inside it with bars.
                    if (this.Stretch == VFVideoRendererStretchMode.Stretch)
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
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Updates video renderer settings.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        public void UpdateRenderer(IFilterGraph2 filterGraph)
        {
            // VideoRenderer and VMR9 return early; EVR, Direct2D and MadVR use separate tests, but
            // Renderer matches only one. None and WPFInternalUsage change nothing.
            try
            {
                if (this.Renderer == VFVideoRendererInternal.VideoRenderer)
                {
                    this.UpdateVR(filterGraph);
                    return;
                }

                if (this.Renderer == VFVideoRendererInternal.VMR9)
                {
                    this.UpdateVMR9(filterGraph);
                    return;
                }

                // There is no return after the EVR branch, yet the following tests cannot match
                // because Renderer holds one value.
                if (this.Renderer == VFVideoRendererInternal.EVR)
                {
                    this.UpdateEVR(filterGraph);
                }

                if (this.Renderer == VFVideoRendererInternal.Direct2D)
                {
                    this.UpdateDirect2D();
                }

                if (this.Renderer == VFVideoRendererInternal.MadVR)
                {
                    this.UpdateMadVR(filterGraph);
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Updates VMR-9 Renderer settings.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        private void UpdateVMR9(IFilterGraph2 filterGraph)
        {
            // Source rectangle rr is in input-video pixels; destination rect is in host-window
            // pixels.
            DsRect rect = new DsRect();
            DsRect rr = new DsRect();

            try
            {
                IVMRWindowlessControl9 windowlessCtrl = FVideoRenderer as IVMRWindowlessControl9;
                IVMRFilterConfig9 filterConfig = FVideoRenderer as IVMRFilterConfig9;

                // A missing mixer control only disables flipping here; aspect and position are
                // still applied through the windowless control.
                IVMRMixerControl9 VMRMC = FVideoRenderer as IVMRMixerControl9;

                if (VMRMC == null)
                {
                    if (Logger != null)
                        Logger.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                }

                // All three interfaces are casts of the renderer, so a VMR-9 added by InitVMR9 has
                // them; any other renderer makes this method a no-op.
                if (windowlessCtrl != null && filterGraph != null && filterConfig != null)
                {
                    windowlessCtrl.SetBorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                    // With Aspect_Ratio_Override the letterbox rectangle is computed below, so
                    // VMR-9's own letterboxing is turned off to avoid fitting twice.
                    if (Stretch == VFVideoRendererStretchMode.Stretch || Aspect_Ratio_Override)
                    {
                        windowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.None);
                    }
                    else
                    {
                        windowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.LetterBox);
                    }

                    if (VMRMC != null)
                    {
                        NormalizedRect nrc;
                        // Stream 0's current output rectangle is read, but all four edges are then
                        // overwritten.
                        VMRMC.GetOutputRect(0, out nrc);

                        NormalizedRect nrc1;
                        nrc1 = nrc;

                        // With FlipVertical the left edge goes to 1 and the right to 0, mirroring
                        // stream 0 left to right. FlipHorizontal does the same for top and bottom,
                        // mirroring it top to bottom.
                        if (this.FlipVertical)
                        {
                            nrc1.left = 1;
                            nrc1.right = 0;
                        }
                        else
                        {
                            nrc1.left = 0;
                            nrc1.right = 1;
                        }

                        if (this.FlipHorizontal)
                        {
                            nrc1.top = 1;
                            nrc1.bottom = 0;
                        }
                        else
                        {
                            nrc1.top = 0;
                            nrc1.bottom = 1;
                        }

                        VMRMC.SetOutputRect(0, ref nrc1);
                    }

                    // Stretch sends the video to the whole host area regardless of the source's
                    // shape.
                    if (Stretch == VFVideoRendererStretchMode.Stretch)
                    {
                        rect.Left = 0;
                        rect.Top = 0;
                        rect.Right = Width;
                        rect.Bottom = Height;
                    }
                    else
                    {
                        if (Aspect_Ratio_Override)
                        {
                            // Example: a 1280x720 host with 4:3 gives DestWidth round(4/3*720)=960
                            // and Left round(640-480)=160, so the destination is (160,0,1120,720).
                            rect = this.GetLetterboxRect(Width, Height, Aspect_Ratio_X, Aspect_Ratio_Y);

                            // Clamps keep a rectangle pushed one pixel past the host by rounding
                            // inside Width and Height.
                            if (rect.Right > Width)
                                rect.Right = Width;

                            if (rect.Bottom > Height)
                                rect.Bottom = Height;
                        }
                        else
                        {
                            // Calculate width and height.
                            rect.Left = 0;
                            rect.Top = 0;
                            rect.Right = Width;
                            rect.Bottom = Height;
                        }
                    }

                    // A zero input size, for example before UpdateResolutionToSource, leaves the
                    // source rectangle unset.
                    if (VideoInWidth > 0 && VideoInHeight > 0)
                    {
                        if (ZoomRatio > 0)
                        {
                            // ZoomRatio above 0 shows only the part of the frame chosen by
                            // GetZoomPos, scaled into rect.
                            rr = DSHelper.GetZoomPos(VideoInWidth, VideoInHeight, ZoomShiftX, ZoomShiftY, ZoomRatio);
                            windowlessCtrl.SetVideoPosition(rr, rect);
                        }
                        else
                        {
                            // Without zoom the source is the full frame, for example
                            // (0,0,1920,1080).
                            rr.Left = 0;
                            rr.Top = 0;
                            rr.Right = VideoInWidth;
                            rr.Bottom = VideoInHeight;

                            windowlessCtrl.SetVideoPosition(rr, rect);
                        }
                    }
                    else
                    {
                        // A null source means no source rectangle is supplied; only the
                        // destination is set.
                        windowlessCtrl.SetVideoPosition(null, rect);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Updates VR renderer settings.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        private void UpdateVR(IFilterGraph2 filterGraph)
        {
            // FVideoWindow is only set by InitVR and InitMadVR, so for other renderers nothing
            // happens.
            try
            {
                if (FVideoWindow != null && filterGraph != null)
                {
                    IntPtr Owner;

                    // The border colour fills the part of the host that the video window does not
                    // cover.
                    FVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                    // Unlike the EVR and VMR-9 paths, a ZoomRatio of 0 also enters, so whenever
                    // the input size is known the source rectangle is recomputed by GetZoomPos.
                    if (this.ZoomRatio >= 0 && this.VideoInWidth > 0 && this.VideoInHeight > 0)
                    {
                        IBasicVideo pBasicVideo = FVideoRenderer as IBasicVideo;

                        try
                        {
                            if (pBasicVideo != null)
                            {
                                // Resetting to the full video first gives the four puts below a
                                // known starting rectangle.
                                pBasicVideo.SetDefaultSourcePosition();

                                // GetZoomPos returns edges, so width and height are Right minus
                                // Left and Bottom minus Top; errors from these puts are ignored by
                                // the empty catch.
                                DsRect sRect = DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);

                                pBasicVideo.put_SourceWidth(sRect.Right - sRect.Left);
                                pBasicVideo.put_SourceHeight(sRect.Bottom - sRect.Top);
                                pBasicVideo.put_SourceLeft(sRect.Left);
                                pBasicVideo.put_SourceTop(sRect.Top);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Re-parenting and restyling happen only when the current owner differs from
                    // ScreenHandle, so the window moves to a new host handle on the next update.
                    FVideoWindow.get_Owner(out Owner);
                    if (Owner != this.ScreenHandle)
                    {
                        FVideoWindow.put_MessageDrain(this.ScreenHandle);
                        FVideoWindow.put_Owner(this.ScreenHandle);
                        FVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings); // WS_CHILD | WS_CLIPSIBLINGS
                        FVideoWindow.put_Visible(OABool.True);
                    }

                    int VideoWidth, VideoHeight;

                    // The property values are copied first because the locals declared below
                    // shadow Width and Height, and from there on only this.Width and this.Height
                    // reach the properties.
                    VideoWidth = Width;
                    VideoHeight = Height;

                    // The Filter Graph Manager exposes IBasicVideo and forwards it to the
                    // renderer; without it, window size and position are not updated.
                    IBasicVideo pBasicVideo2 = filterGraph as IBasicVideo;

                    if (pBasicVideo2 != null)
                    {
                        int Width;
                        int Height;
                        int Left;
                        int Top;

                        // Aspect fitting needs all four sizes; otherwise the window fills the
                        // host.
                        if (VideoWidth > 0 && VideoHeight > 0 && VideoInWidth > 0 && VideoInHeight > 0)
                        {
                            if (Aspect_Ratio_Override)
                            {
                                // The override path uses the Aspect_Ratio_X:Aspect_Ratio_Y box
                                // from GetLetterboxRect instead of the source's shape.
                                DsRect rr = this.GetLetterboxRect(VideoWidth, VideoHeight, Aspect_Ratio_X, Aspect_Ratio_Y);
                                Left = rr.Left;
                                Top = rr.Top;
                                Width = rr.Right - rr.Left;
                                Height = rr.Bottom - rr.Top;
                            }
                            else
                            {
                                // If the input is wider than the host, width is fixed and height
                                // scaled; for 1920x1080 into 800x600 (1.78 > 1.33) this gives
                                // 800x450.
                                if ((double)VideoInWidth / (double)VideoInHeight > (double)VideoWidth / (double)VideoHeight)
                                {
                                    Width = VideoWidth;
                                    Height = (int)Math.Round((double)VideoInHeight / (double)VideoInWidth * VideoWidth);
                                }
                                else
                                {
                                    Width = (int)Math.Round((double)VideoInWidth / (double)VideoInHeight * VideoHeight);
                                    Height = VideoHeight;
                                }

                                // Centres the box: Top = round(300 - 225) = 75. Math.Round rounds
                                // halves to even, so 0.5 becomes 0.
                                Left = (int)Math.Round((double)VideoWidth / 2 - (double)Width / 2);
                                Top = (int)Math.Round((double)VideoHeight / 2 - (double)Height / 2);
                            }
                        }
                        else
                        {
                            // With unknown sizes the window covers the host from 0,0.
                            Left = 0;
                            Top = 0;
                            Width = VideoWidth;
                            Height = VideoHeight;
                        }

                        // Stretch uses the properties through this., which ignores the letterbox
                        // box computed above.
                        if (Stretch == VFVideoRendererStretchMode.Stretch)
                        {
                            FVideoWindow.SetWindowPosition(
                                0, // X
                                0, // Y
                                this.Width, // VideoWidth
                                this.Height //VideoHeight
                                );
                        }
                        else
                        {
                            // The video window itself is shrunk and centred;
                            // SetDefaultDestinationPosition then makes the video fill that window.
                            FVideoWindow.SetWindowPosition(
                               Left, // X
                               Top, // Y
                               Width, // VideoWidth
                               Height //VideoHeight
                               );
                        }

                        //set rect
                        pBasicVideo2.SetDefaultDestinationPosition();

                        //show mouse
                        FVideoWindow.HideCursor(OABool.False);

                        //foreground
                        FVideoWindow.SetWindowForeground(OABool.True);

                        //normal
                        FVideoWindow.put_FullScreenMode(OABool.False);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Updates MadVR renderer settings.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        private void UpdateMadVR(IFilterGraph2 filterGraph)
        {
            // Same sizing as UpdateVR, but the owner is not checked or reset, because InitMadVR
            // already made the window a child of ScreenHandle.
            try
            {
                if (FVideoWindow != null && filterGraph != null)
                {
                    FVideoWindow.put_BorderColor(ImageHelper.MakeCOLORREF(this.BackgroundColor));

                    // A ZoomRatio of 0 also enters, so the source rectangle is recomputed whenever
                    // the input size is known; put failures are swallowed by the empty catch.
                    if (this.ZoomRatio >= 0 && this.VideoInWidth > 0 && this.VideoInHeight > 0)
                    {
                        IBasicVideo pBasicVideo = FVideoRenderer as IBasicVideo;

                        try
                        {
                            if (pBasicVideo != null)
                            {
                                pBasicVideo.SetDefaultSourcePosition();

                                DsRect sRect = DSHelper.GetZoomPos(this.VideoInWidth, this.VideoInHeight, this.ZoomShiftX, this.ZoomShiftY, this.ZoomRatio);

                                pBasicVideo.put_SourceWidth(sRect.Right - sRect.Left);
                                pBasicVideo.put_SourceHeight(sRect.Bottom - sRect.Top);
                                pBasicVideo.put_SourceLeft(sRect.Left);
                                pBasicVideo.put_SourceTop(sRect.Top);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // The copies are needed because the locals below shadow the Width and Height
                    // properties.
                    int VideoWidth, VideoHeight;

                    VideoWidth = Width;
                    VideoHeight = Height;

                    IBasicVideo pBasicVideo2 = filterGraph as IBasicVideo;

                    if (pBasicVideo2 != null)
                    {
                        int Width;
                        int Height;
                        int Left;
                        int Top;

                        // The same fitting rule as UpdateVR applies: 1920x1080 into 800x600 gives
                        // an 800x450 window at (0,75).
                        if (VideoWidth > 0 && VideoHeight > 0 && VideoInWidth > 0 && VideoInHeight > 0)
                        {
                            if (Aspect_Ratio_Override)
                            {
                                DsRect rr = this.GetLetterboxRect(VideoWidth, VideoHeight, Aspect_Ratio_X, Aspect_Ratio_Y);
                                Left = rr.Left;
                                Top = rr.Top;
                                Width = rr.Right - rr.Left;
                                Height = rr.Bottom - rr.Top;
                            }
                            else
                            {
                                if ((double)VideoInWidth / (double)VideoInHeight > (double)VideoWidth / (double)VideoHeight)
                                {
                                    Width = VideoWidth;
                                    Height = (int)Math.Round((double)VideoInHeight / (double)VideoInWidth * VideoWidth);
                                }
                                else
                                {
                                    Width = (int)Math.Round((double)VideoInWidth / (double)VideoInHeight * VideoHeight);
                                    Height = VideoHeight;
                                }

                                Left = (int)Math.Round((double)VideoWidth / 2 - (double)Width / 2);
                                Top = (int)Math.Round((double)VideoHeight / 2 - (double)Height / 2);
                            }
                        }
                        else
                        {
                            Left = 0;
                            Top = 0;
                            Width = VideoWidth;
                            Height = VideoHeight;
                        }

                        // Stretch ignores the fitted box and sizes the window to the full host.
                        if (Stretch == VFVideoRendererStretchMode.Stretch)
                        {
                            FVideoWindow.SetWindowPosition(
                                0, // X
                                0, // Y
                                this.Width, // VideoWidth
                                this.Height //VideoHeight
                                );
                        }
                        else
                        {
                            FVideoWindow.SetWindowPosition(
                               Left, // X
                               Top, // Y
                               Width, // VideoWidth
                               Height //VideoHeight
                               );
                        }

                        //set rect
                        pBasicVideo2.SetDefaultDestinationPosition();

                        //show mouse
                        FVideoWindow.HideCursor(OABool.False);

                        //foreground
                        FVideoWindow.SetWindowForeground(OABool.True);

                        //normal
                        FVideoWindow.put_FullScreenMode(OABool.False);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Fits a clip shape inside the screen and centres it. For 1280x720 with a 4x3 clip the
        /// result is (160,0,1120,720). A screen width or height of 0 or less keeps Width and Height
        /// at 0, giving an empty rectangle at the centre.
        /// </summary>
        public static DsRect CalculateLetterboxRect(int screenWidth, int screenHeight, int clipWidth, int clipHeight)
        {
            try
            {
                int Width = 0;
                int Height = 0;

                if (screenWidth > 0 && screenHeight > 0)
                {
                    // A zero clip height has no ratio to fit, so the whole screen is returned.
                    if (clipHeight == 0)
                        return new DsRect(0, 0, screenWidth, screenHeight);

                    if ((double)clipWidth / (double)clipHeight > (double)screenWidth / (double)screenHeight)
                    {
                        Width = screenWidth;
                        Height = (int)Math.Round((double)clipHeight / (double)clipWidth * screenWidth);
                    }
                    else
                    {
                        Width = (int)Math.Round((double)clipWidth / (double)clipHeight * screenHeight);
                        Height = screenHeight;
                    }
                }

                // The offsets split the spare space evenly; for example 1280 - 960 leaves 320,
                // giving Left 160.
                int Left = (int)Math.Round((double)screenWidth / 2 - (double)Width / 2);
                int Top = (int)Math.Round((double)screenHeight / 2 - (double)Height / 2);

                return new DsRect(Left, Top, Left + Width, Top + Height);
            }
            catch
            {
                // Any exception falls back to the whole screen.
                return new DsRect(0, 0, screenWidth, screenHeight);
            }
        }

        /// <summary>
        /// Instance variant of CalculateLetterboxRect whose clip shape comes from the aspect pair
        /// or, when the pair is 1:1, from the input video size.
        /// </summary>
        private DsRect GetLetterboxRect(int screenWidth, int screenHeight, int aspectX, int aspectY)
        {
            try
            {
                int Width;
                int Height;
                // A zero screenWidth switches to the Width and Height properties; screenHeight is
                // then not read.
                if (screenWidth == 0)
                {
                    Width = this.Width;
                    Height = this.Height;
                }
                else
                {
                    Width = screenWidth;
                    Height = screenHeight;
                }

                int ClipWidth = VideoInWidth;
                int ClipHeight = VideoInHeight;

                // Any pair other than 1:1 replaces the input size. With the default 16:9 on an
                // 800x600 host, 16/9 > 4/3 gives 800x450 at Top 75.
                if (aspectX != 1 || aspectY != 1)
                {
                    ClipWidth = aspectX;
                    ClipHeight = aspectY;
                }

                int DestWidth = 0;
                int DestHeight = 0;

                // A zero or negative area leaves DestWidth and DestHeight at 0, so the result is
                // an empty rectangle at the area's centre.
                if (Width > 0 && Height > 0)
                {
                    // A zero clip height returns the raw parameters, which are zero-wide if
                    // screenWidth was 0.
                    if (ClipHeight == 0)
                        return new DsRect(0, 0, screenWidth, screenHeight);

                    if ((double)ClipWidth / (double)ClipHeight > (double)Width / (double)Height)
                    {
                        DestWidth = Width;
                        DestHeight = (int)Math.Round((double)ClipHeight / (double)ClipWidth * Width);
                    }
                    else
                    {
                        DestWidth = (int)Math.Round((double)ClipWidth / (double)ClipHeight * Height);
                        DestHeight = Height;
                    }
                }

                // With a 1:1 pair and a 1920x1080 input on 800x600, the result is (0,75,800,525).
                int Left = (int)Math.Round((double)Width / 2 - (double)DestWidth / 2);
                int Top = (int)Math.Round((double)Height / 2 - (double)DestHeight / 2);

                return new DsRect(Left, Top, Left + DestWidth, Top + DestHeight);
            }
            catch
            {
                // Any exception returns the rectangle built from the parameters, not from the
                // properties.
                return new DsRect(0, 0, screenWidth, screenHeight);
            }
        }

        /// <summary>
        /// Updates class members for VMR-9 renderer.
        /// </summary>
        private void GetVMRInterfaces()
        {
            // Returns early if either pointer is already cached; Clear nulls both, so only the
            // first InitVMR9 after a Clear fills them.
            if (FVideoRenderer == null)
                return;

            if (_vmrMixerBitmap9 != null)
                return;

            if (_vmrWindowlessControl9 != null)
                return;

            // The mixer bitmap uses `as` and may end up null. The windowless control is a direct
            // cast, so a renderer without it throws InvalidCastException here, which InitVMR9 does
            // not catch.
            _vmrMixerBitmap9 = FVideoRenderer as IVMRMixerBitmap9;
            _vmrWindowlessControl9 = (IVMRWindowlessControl9)FVideoRenderer;
        }

        /// <summary>
        /// Kills the DirectShow filter.
        /// </summary>
        public void KillFilter(IFilterGraph2 filterGraph)
        {
            // Removes the filter from the graph but neither releases nor nulls FVideoRenderer, so
            // Initiated stays true until Clear.
            FilterGraphTools.DSRemoveFilter(filterGraph, this.FVideoRenderer);
        }

        /// <summary>
        /// Updates the size of the video width in & video height in to the source.
        /// </summary>
        public void UpdateResolutionToSource(IFilterGraph2 filterGraph)
        {
            // Call this only after the renderer is connected; the input size is read from the live
            // connection.
            if (this.FVideoRenderer == null)
                return;

            IPin inputPin;
            FilterHelper.GetPin(FVideoRenderer, PinDirection.Input, 1, out inputPin);

            if (inputPin != null)
            {
                AMMediaType pMediaType = new AMMediaType();
                // Reads the media type of the current connection on input pin number 1, as
                // ConnectIn uses.
                inputPin.ConnectionMediaType(pMediaType);

                double frameRate;

                // The out arguments write straight into the videoInWidth and videoInHeight fields,
                // which is why the properties have explicit backing fields; the frame rate is
                // discarded.
                MediaTypeHelper.GetMediaTypeInfo(pMediaType, out this.videoInWidth, out this.videoInHeight, out frameRate);

                Marshal.ReleaseComObject(inputPin);
                inputPin = null;

                // Reapplies zoom, aspect and position now that the input size is known. If no pin
                // is found, neither the sizes nor the renderer are updated.
                UpdateRenderer(filterGraph);
            }
        }

        /// <summary>
        /// Updates video source size for video renderer stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="size"></param>
        public void SetStreamSize(int stream, Size size)
        {
            // The maximums grow even when the stream index is out of range and the size itself is
            // not stored.
            MaxVideoInWidth = Math.Max(MaxVideoInWidth, size.Width);
            MaxVideoInHeight = Math.Max(MaxVideoInHeight, size.Height);

            // Only indexes 0 to 23 fit the table created in the constructor and Clear.
            if (stream >= 0 && stream < _streamSizes.Length)
            {
                _streamSizes[stream] = new Size(size.Width, size.Height);
            }

        }

        /// <summary>
        /// Sets the stream position.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rect">The rect.</param>
        public void SetStreamPosition(int stream, Rectangle rect)
        {
            try
            {
                // Only VMR-9 and EVR support stream positions; the other listed renderers, and any
                // unlisted value, ignore the call. Exceptions are logged rather than thrown.
                switch (Renderer)
                {
                    case VFVideoRendererInternal.VMR9:
                        SetStreamPositionVMR9(stream, rect);
                        break;
                    case VFVideoRendererInternal.EVR:
                        SetStreamPositionEVR(stream, rect);
                        break;
                    case VFVideoRendererInternal.VideoRenderer:
                        break;
                    case VFVideoRendererInternal.None:
                        break;
                    case VFVideoRendererInternal.WPFInternalUsage:
                        break;
                    case VFVideoRendererInternal.Direct2D:
                        break;
                    case VFVideoRendererInternal.MadVR:
                        break;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Sets the EVR stream position.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rect">The rect.</param>
        private void SetStreamPositionEVR(int stream, Rectangle rect)
        {
            // Needs the mixer control obtained in InitEVR; without it the call does nothing.
            if (dsMFVideoMixerControl == null)
                return;

            HResult hr;

            MFVideoNormalizedRect prcOut = new MFVideoNormalizedRect();

            // Pixels are divided by the main input size, not the stream's own size. With a
            // 1920x1080 input, rect (0,0,960,540) becomes (0,0,0.5,0.5).
            prcOut.left = (float)rect.Left / VideoInWidth;
            prcOut.top = (float)rect.Top / VideoInHeight;
            prcOut.right = (float)rect.Right / VideoInWidth;
            prcOut.bottom = (float)rect.Bottom / VideoInHeight;
            
            // The mixer applies the normalised rectangle to that stream's input; a failure is only
            // logged.
            hr = dsMFVideoMixerControl.SetStreamOutputRect(stream, prcOut);

            if (hr != HResult.S_OK)
            {
                if (Logger != null)
                    Logger.Error("Unable to set stream position for EVR.");
            }
        }

        /// <summary>
        /// Sets the VMR9 stream position.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rect">The rect.</param>
        private void SetStreamPositionVMR9(int stream, Rectangle rect)
        {
            // Checks only the renderer; _streamSizes is indexed without a range check, so stream
            // must be below 24.
            if (FVideoRenderer == null)
                return;

            // Stream 0 falls back to the input size when SetStreamSize was never called for it, so
            // its fractions have a non-zero divisor once the input size is known.
            if (stream == 0 && _streamSizes[stream].IsEmpty)
            {
                _streamSizes[0] = new Size(this.VideoInWidth, this.videoInHeight);
            }

            IVMRWindowlessControl9 pWindowlessCtrl = FVideoRenderer as IVMRWindowlessControl9;
            if (pWindowlessCtrl != null)
            {
                int nw, nh, aw, ah;
                // Re-fits the whole native frame to the full host area, since stream placement is
                // done below in mixer fractions. A native width of 0, before connection, skips
                // this step.
                pWindowlessCtrl.GetNativeVideoSize(out nw, out nh, out aw, out ah);

                if (nw > 0)
                {
                    DsRect source = new DsRect(0, 0, nw, nh);
                    DsRect dest = new DsRect(0, 0, Width, Height);

                    pWindowlessCtrl.SetVideoPosition(source, dest);
                }
            }

            // Without the mixer control nothing can be placed, so the call stops after logging.
            IVMRMixerControl9 mixerControl = FVideoRenderer as IVMRMixerControl9;
            if (mixerControl == null)
            {
                if (Logger != null)
                    Logger.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                return;
            }

            NormalizedRect r;
            // The current rectangle for stream 0 is read, but all four edges are overwritten
            // below.
            mixerControl.GetOutputRect(0, out r);
            NormalizedRect r1;
            r1 = r;

            // Rectangle.IsEmpty holds when position and size are all zero, and that case maps to
            // the whole output area.
            if (rect.IsEmpty)
            {
                r1.left = 0;
                r1.top = 0;
                r1.right = 1;
                r1.bottom = 1;
            }
            else
            {
                // Pixel edges are divided by the size recorded for that stream. With 640x480
                // recorded for stream 1, rect (320,240,320,240) gives (0.5,0.5,1,1).
                r1.left = (float)rect.Left / _streamSizes[stream].Width;
                r1.top = (float)rect.Top / _streamSizes[stream].Height;
                r1.right = (float)rect.Right / _streamSizes[stream].Width;
                r1.bottom = (float)rect.Bottom / _streamSizes[stream].Height;
            }

            // A non-zero result is only logged.
            int hr = mixerControl.SetOutputRect(stream, ref r1);

            if (hr != 0)
            {
                if (Logger != null)
                    Logger.Error("Unable to set stream position for EVR.");
            }
        }

        /// <summary>
        /// Sets the stream z-order
        /// </summary>
        /// <param name="stream">The stream ID.</param>
        /// <param name="order">The z-order.</param>
        public void SetStreamZOrder(int stream, int order)
        {
            // Only VMR-9 and EVR support z-order; all other renderers ignore it, and exceptions
            // are logged.
            try
            {
                switch (Renderer)
                {
                    case VFVideoRendererInternal.VMR9:
                        SetStreamZOrderVMR9(stream, order);
                        break;
                    case VFVideoRendererInternal.EVR:
                        SetStreamZOrderEVR(stream, order);
                        break;
                    case VFVideoRendererInternal.VideoRenderer:
                        break;
                    case VFVideoRendererInternal.None:
                        break;
                    case VFVideoRendererInternal.WPFInternalUsage:
                        break;
                    case VFVideoRendererInternal.Direct2D:
                        break;
                    case VFVideoRendererInternal.MadVR:
                        break;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }

        /// <summary>
        /// Sets the stream z-order for EVR.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="order">The order.</param>
        private void SetStreamZOrderEVR(int stream, int order)
        {
            if (dsMFVideoMixerControl == null)
                return;

            // Forwards the stream index and order to the EVR mixer; a failure is only logged.
            HResult hr = dsMFVideoMixerControl.SetStreamZOrder(stream, order);
            if (hr != HResult.S_OK)
            {
                if (Logger != null)
                    Logger.Error("Unable to set stream z-order for EVR.");
            }
        }
        /// <summary>
        /// Sets the stream z-order for VMR-9.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="order">The order.</param>
        private void SetStreamZOrderVMR9(int stream, int order)
        {
            if (FVideoRenderer == null)
                return;

            IVMRMixerControl9 mixerControl = FVideoRenderer as IVMRMixerControl9;
            if (mixerControl == null)
            {
                if (Logger != null)
                    Logger.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                return;
            }

            // Forwards to the VMR-9 mixer; a non-zero result is only logged.
            int hr = mixerControl.SetZOrder(stream, order);
            if (hr != 0)
            {
                if (Logger != null)
                    Logger.Error("Unable to set stream z-order for VMR-9.");
            }
        }
        
        /// <summary>
        /// Sets the stream alpha.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="alpha">The alpha value.</param>
        public void SetStreamAlpha(int stream, float alpha)
        {
            // Only VMR-9 has an alpha path; EVR is listed but does nothing.
            try
            {
                switch (Renderer)
                {
                    case VFVideoRendererInternal.VMR9:
                        SetStreamAlphaVMR9(stream, alpha);
                        break;
                    case VFVideoRendererInternal.VideoRenderer:
                        break;
                    case VFVideoRendererInternal.EVR:
                        break;
                    case VFVideoRendererInternal.None:
                        break;
                    case VFVideoRendererInternal.WPFInternalUsage:
                        break;
                    case VFVideoRendererInternal.Direct2D:
                        break;
                    case VFVideoRendererInternal.MadVR:
                        break;
                }
            }
            catch (Exception exc)
            {
                if (Logger != null)
                    Logger.Error(exc.Message, exc);
            }
        }
        
        /// <summary>
        /// Sets the stream alpha for VMR-9.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="alpha">The alpha value.</param>
        private void SetStreamAlphaVMR9(int stream, float alpha)
        {
            if (FVideoRenderer == null)
                return;

            IVMRMixerControl9 mixerControl = FVideoRenderer as IVMRMixerControl9;
            if (mixerControl == null)
            {
                if (Logger != null)
                    Logger.Error("VMR-9 mixer control interface not found. VMR-9 Renderer required for PIP.");
                return;
            }

            // VMR-9 alpha runs from 0, fully transparent, to 1, fully opaque.
            int hr = mixerControl.SetAlpha(stream, alpha);
            if (hr != 0)
            {
                if (Logger != null)
                    Logger.Error("Unable to set stream alpha for VMR-9.");
            }
        }

        /// <summary>
        /// Gets the video frame.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <returns>The video frame. NULL if video renderer does not support video frame capture.</returns>
        public Bitmap GetFrame(out long timestamp)
        {
            // Only the EVR path sets a timestamp; VMR-9 frames report 0. An unlisted Renderer
            // value throws, because this dispatcher has no catch.
            timestamp = 0;

            switch (Renderer)
            {
                case VFVideoRendererInternal.VMR9:
                    return GetFrameVMR9();
                case VFVideoRendererInternal.EVR:
                    return GetFrameEVR(out timestamp);
                case VFVideoRendererInternal.VideoRenderer:
                case VFVideoRendererInternal.None:
                case VFVideoRendererInternal.WPFInternalUsage:
                case VFVideoRendererInternal.Direct2D:
                case VFVideoRendererInternal.MadVR:
                    return null;
                default:
                    // Unlike the other dispatchers, an unknown value here reaches the caller as an
                    // exception.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the EVR video frame.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <returns></returns>
        private Bitmap GetFrameEVR(out long timestamp)
        {
            // Returns null when there is no display control, for example before InitEVR, or when
            // the capture call fails.
            timestamp = 0;

            if (dsMFVideoDisplayControl != null)
            {
                MediaFoundation.Misc.BitmapInfoHeader bmiHeader = new MediaFoundation.Misc.BitmapInfoHeader();

                // The header size must be filled in before the call so the EVR knows which header
                // layout to write back.
                bmiHeader.Size = Marshal.SizeOf(typeof(MediaFoundation.Misc.BitmapInfoHeader));

                IntPtr pDib;
                int pcbDib;
                long pTimestamp;
                // The EVR allocates pDib with COM task memory, so it is freed with
                // Marshal.FreeCoTaskMem on the success paths below.
                HResult hr = dsMFVideoDisplayControl.GetCurrentImage(bmiHeader, out pDib, out pcbDib, out pTimestamp);
                
                if (hr == HResult.S_OK)
                {
                    // Success
                    timestamp = pTimestamp / 10000;

                    // Bytes per row, for example 640 pixels at 24 bits gives 640*3 = 1920. No row
                    // padding is added.
                    int iStride = bmiHeader.Width * ((int)bmiHeader.BitCount / 8); // Stride = Width * BytesPerPixel).

                    PixelFormat pf;

                    // Only 24, 32 and 48 bits per pixel are mapped; anything else frees the buffer
                    // and returns null.
                    switch (bmiHeader.BitCount)
                    {
                        case 24:
                            pf = PixelFormat.Format24bppRgb;
                            break;

                        case 32:
                            pf = PixelFormat.Format32bppRgb;
                            break;

                        case 48:
                            pf = PixelFormat.Format48bppRgb;
                            break;

                        default:
                            {
                                if (Logger != null)
                                    Logger.Error("Unable to get frame from video renderer. Unsupported pixel format.");

                                // This early exit frees the buffer itself, since the shared free
                                // at the end is never reached.
                                Marshal.FreeCoTaskMem(pDib);
                                return null;
                            }
                    }

                    // Rotate180FlipX amounts to a vertical flip, which puts rows stored bottom-up
                    // in a DIB into top-down order.
                    Bitmap v;
                    // The wrapping Bitmap points straight at the unmanaged buffer. new Bitmap(src)
                    // copies the pixels into GDI+ memory, so the buffer can be freed once src is
                    // disposed.
                    using (Bitmap src = new Bitmap(bmiHeader.Width, bmiHeader.Height, iStride,
                                  pf,
                                  pDib))
                    {
                        v = new Bitmap(src);
                    }

                    //Flips bitmap horizontally and vertically
                    v.RotateFlip(RotateFlipType.Rotate180FlipX);

                    // By this point the wrapper over the buffer has been disposed and only the
                    // copy remains, so freeing the buffer cannot break the returned bitmap.
                    if (pDib != IntPtr.Zero)
                    {
                        // Free the memory.
                        Marshal.FreeCoTaskMem(pDib);
                        pDib = IntPtr.Zero;
                    }

                    return v;
                }
                return null;
            }

            return null;
        }

        /// <summary>
        /// Gets the VMR9 video frame.
        /// </summary>
        /// <returns>Video frame. NULL if video renderer does not support video frame capture.</returns>
        private Bitmap GetFrameVMR9()
        {
            // The windowless control is cached only by GetVMRInterfaces, so this returns null
            // unless InitVMR9 ran since the last Clear.
            if (_vmrWindowlessControl9 != null)
            {
                IntPtr pDib;
                // VMR-9 returns one buffer holding a BITMAPINFOHEADER followed by the pixel data.
                int hr = _vmrWindowlessControl9.GetCurrentImage(out pDib);
                if (hr == 0)
                {
                    // The header is copied out to learn the width, height and bit depth of the
                    // pixels that follow it.
                    MediaFoundation.Misc.BitmapInfoHeader v = (MediaFoundation.Misc.BitmapInfoHeader)Marshal.PtrToStructure(pDib, typeof(MediaFoundation.Misc.BitmapInfoHeader));

                    //get width and height
                    int realWidth = v.Width;
                    int realHeight = v.Height;

                    //determine stride
                    int iStride = (realWidth * (v.BitCount / 8)); // Stride = Width * BytesPerPixel).

                    // Same pixel format mapping as GetFrameEVR, with no row padding added to the
                    // stride.
                    PixelFormat pf;
                    switch (v.BitCount)
                    {
                        case 24:
                            pf = PixelFormat.Format24bppRgb;
                            break;

                        case 32:
                            pf = PixelFormat.Format32bppRgb;
                            break;

                        case 48:
                            pf = PixelFormat.Format48bppRgb;
                            break;
                        default:
                            // Unlike the EVR path, this throws, and GetFrame passes the exception
                            // on to its caller.
                            throw new Exception("Unknown BitCount");
                    }

                    Bitmap vr;
                    // Pixels start right after the header, so the scan start is pDib plus the
                    // header's own size field (40 for a plain BITMAPINFOHEADER).
                    using (Bitmap src = new Bitmap(realWidth, realHeight, iStride,
                                  pf,
                                  new IntPtr(pDib.ToInt64() + v.Size)))
                    {
                        vr = new Bitmap(src);
                    }

                    //Flips bitmap horizontally and vertically
                    vr.RotateFlip(RotateFlipType.Rotate180FlipX);

                    // The buffer is freed only after the copy, because the copy no longer refers
                    // to it.
                    if (pDib != IntPtr.Zero)
                    {
                        //free the memory.
                        Marshal.FreeCoTaskMem(pDib);
                        pDib = IntPtr.Zero;
                    }
                    return vr;
                }

                return null;

            }

            return null;
        }

        /// <summary>
        /// In windowless mode the host must ask VMR-9 to repaint from its own paint handling; this
        /// is a no-op unless the windowless control is cached.
        /// </summary>
        public void VMR9RepaintVideo(IntPtr host, IntPtr hdc)
        {
            if (_vmrWindowlessControl9 != null)
                _vmrWindowlessControl9.RepaintVideo(host, hdc);
        }

        /// <summary>
        /// Sets source and destination directly; the next UpdateVMR9 overwrites them with the
        /// computed rectangles.
        /// </summary>
        public void VMR9SetVideoPosition(DsRect srcRect, DsRect dstRect)
        {
            if (_vmrWindowlessControl9 != null)
                _vmrWindowlessControl9.SetVideoPosition(srcRect, dstRect);
        }

        /// <summary>
        /// Forwards a display mode change from the host to VMR-9 so it can adapt to the new display
        /// settings; a no-op without a cached windowless control.
        /// </summary>
        public void VMR9DisplayModeChanged()
        {
            if (_vmrWindowlessControl9 != null)
                _vmrWindowlessControl9.DisplayModeChanged();
        }
    }
}
