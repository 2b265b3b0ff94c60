/*
 * Wraps a DirectShow RTSP source filter and places it in one of three arrangements, chosen by
 * DirectCapture and IndependentGraph. In the first, the filter sits inside the caller's graph. In
 * the second, it sits in a private graph linked to the caller's graph through paired bridge sink
 * and source filters. In the third, it sits in a private graph that feeds a muxer and writes a
 * file. The code expects Init, then InitIntf to obtain IFileSourceFilter, then Apply to load the
 * URL; in independent mode Apply also connects the bridges, rewrites the forwarded video format to
 * YUY2 and runs the private graph. Direct capture continues with DirectCaptureBuild,
 * DirectCaptureStart and DirectCaptureStop, and Clear and Dispose release the COM references,
 * helper filters and private graphs held in the fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Represents the RTSP source filter Live555.
    /// </summary>
    public class DSRTSPSourceLive555 : DSBaseFilter
    {
        #region Fields

        /// <summary>
        /// Set to true only by InitIntf when the filter exposes IFileSourceFilter, and reset to
        /// false by Clear.
        /// </summary>
        private bool _intfAvailable;

        /// <summary>
        /// Gets a value indicating whether interface available.
        /// </summary>
        public bool IntfAvailable
        {
            get
            {
                return this._intfAvailable;
            }
        }

        /// <summary>
        /// Interface on the RTSP filter through which Apply loads URL; while it is null, Apply
        /// returns right after setting the bridge instance characters.
        /// </summary>
        private IFileSourceFilter _fileSourceFilter;

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string URL { get; set; }

        /// <summary>
        /// Selects the muxer and output path in DirectCaptureBuild: MKV writes through the muxer's
        /// own file sink, while the two MP4 values add a separate file writer after the muxer.
        /// </summary>
        private VFDirectCaptureFormat _directCaptureFormat;

        /// <summary>
        /// Gets or sets the direct capture format.
        /// </summary>
        public VFDirectCaptureFormat DirectCaptureFormat 
        {
            get
            {
                return this._directCaptureFormat;
            }

            set
            {
                this._directCaptureFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the video.
        /// </summary>
        public int VideoWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the video.
        /// </summary>
        public int VideoHeight { get; set; }

        /// <summary>
        /// Gets or sets the direct capture.
        /// </summary>
        public bool DirectCapture { get; set; }

        /// <summary>
        /// Gets or sets the forced frame rate.
        /// </summary>
        /// <value>The forced frame rate.</value>
        public double ForcedFrameRate { get; set; }

        /// <summary>
        /// Gets or sets the independent graph.
        /// </summary>
        public bool IndependentGraph { get; set; }

        /// <summary>
        /// Gets or sets the audio capture.
        /// </summary>
        public bool AudioCapture { get; set; }

        /// <summary>
        /// Muxer in the direct capture graph, created by DirectCaptureBuild and cleared first by
        /// Clear.
        /// </summary>
        private DSBaseFilter _mux;

        /// <summary>
        /// Private graph used in direct capture mode; it holds the RTSP filter, the muxer and, for
        /// MP4, the file writer.
        /// </summary>
        private IFilterGraph2 _graphDirect;

        /// <summary>
        /// Control for _graphDirect; DirectCaptureStart and DirectCaptureStop return -1 while it is
        /// null.
        /// </summary>
        private IMediaControl _mediaControlDirect;

        /// <summary>
        /// File writer used only for the MP4 formats; Clear leaves it in place and only Dispose
        /// releases it.
        /// </summary>
        private DSFileWriter _fileWriter;

        /// <summary>
        /// Private graph used in independent mode; it holds the RTSP filter and the bridge sinks.
        /// </summary>
        private IFilterGraph2 _graph;

        /// <summary>
        /// Control for _graph; Apply runs the private graph through it and Clear stops it before
        /// releasing it.
        /// </summary>
        private IMediaControl _mediaControl;

        /// <summary>
        /// Bridge sink in the private graph that receives video from the RTSP filter.
        /// </summary>
        private DSBaseFilter _videoSink;

        /// <summary>
        /// Bridge sink for audio, created in Apply only when AudioCapture is set and the audio pin
        /// lists at least one media type.
        /// </summary>
        private DSBaseFilter _audioSink;

        /// <summary>
        /// Bridge source added to the caller's graph; in independent mode GetFreePinByMediaType
        /// returns its video pin.
        /// </summary>
        private DSBaseFilter _videoSource;

        /// <summary>
        /// Audio counterpart of _videoSource, created together with _audioSink in Apply.
        /// </summary>
        private DSBaseFilter _audioSource;

        /// <summary>
        /// Keeps Dispose from running Clear and the file writer disposal a second time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Gets or sets the force frame instance ID.
        /// </summary>
        /// <value>The force frame instance ID.</value>
        public char ForceFrameInstanceID { get; set; }

        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the <see cref="DSRTSPSourceLive555"/> class.
        /// </summary>
        public DSRTSPSourceLive555(ILogger logger)
            : base(logger)
        {
            this.VideoWidth = 0;
            this.VideoHeight = 0;

            this.Name = "VisioForge RTSP Source Live555";

            // Start with an empty URL; Apply trims it and hands it to Load.
            this.URL = string.Empty;
        }

        #endregion

        #region Dispose.

        /// <summary>
        /// Dispose class.
        /// </summary>
        /// <param name="disposing">Clear managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            // The guard only covers this class's own cleanup; base.Dispose below runs on every
            // call.
            if (!this._disposed)
            {
                // Clear gets no DLL cache here, so null is passed on to the helper filters and the
                // base class.
                this.Clear(null);

                if (this._fileWriter != null)
                {
                    this._fileWriter.Dispose();
                    this._fileWriter = null;
                }

                this._disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears this instance and frees all resources by calling CleanUp method.
        /// </summary>
        public new void Clear(List<IntPtr> dllCache)
        {
            // Each step releases one resource and nulls its field, so Clear can be called again;
            // an exception from any step ends the remaining steps without being rethrown.
            try
            {
                // delete muxer filter
                if (this._mux != null)
                {
                    this._mux.Clear(dllCache);
                    this._mux.Dispose();
                    this._mux = null;
                }

                if (this._mediaControlDirect != null)
                {
                    Marshal.ReleaseComObject(this._mediaControlDirect);
                    this._mediaControlDirect = null;
                }

                if (this._graphDirect != null)
                {
                    Marshal.ReleaseComObject(this._graphDirect);
                    this._graphDirect = null;
                }

                if (this._fileSourceFilter != null)
                {
                    Marshal.ReleaseComObject(this._fileSourceFilter);
                    this._fileSourceFilter = null;
                }

                if (this._mediaControl != null)
                {
                    // stop first

                    this._mediaControl.Stop();
                    // The private graph is stopped before its bridge filters are cleared below, so
                    // streaming halts while those filters still exist.
                    Marshal.ReleaseComObject(this._mediaControl);
                    this._mediaControl = null;
                }

                if (this._videoSink != null)
                {
                    // delete video sink network filter
                    this._videoSink.Clear(dllCache);
                    this._videoSink.Dispose();
                    this._videoSink = null;
                }

                if (this._audioSink != null)
                {
                    // delete audio sink network filter
                    this._audioSink.Clear(dllCache);
                    this._audioSink.Dispose();
                    this._audioSink = null;
                }

                if (this._videoSource != null)
                {
                    // delete video source network filter
                    this._videoSource.Clear(dllCache);
                    this._videoSource.Dispose();
                    this._videoSource = null;
                }

                if (this._audioSource != null)
                {
                    // delete audio source network filter
                    this._audioSource.Clear(dllCache);
                    this._audioSource.Dispose();
                    this._audioSource = null;
                }

                // The private graph itself is released only after the filters inside it have been
                // cleared.
                if (this._graph != null)
                {
                    Marshal.ReleaseComObject(this._graph);
                    this._graph = null;
                }

                this._intfAvailable = false;

                // The base cleanup runs last, after every helper filter and graph owned here.
                base.Clear(dllCache);
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Initializes the specified filter graph.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns><c>true</c> if success; otherwise <c>false</c>.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            // DirectCapture takes priority over IndependentGraph, and in that mode filterGraph is
            // not used at all.
            if (this.DirectCapture)
            {
                return this.InitDirectCapture();
            }
            
            return this.InitStandard(filterGraph);
        }

        /// <summary>
        /// Initializes the standard.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns><c>true</c> if success; otherwise <c>false</c>.</returns>
        public bool InitStandard(IFilterGraph2 filterGraph)
        {
            // standard filter mode

            if (!this.IndependentGraph)
            {
                // Shared mode: the RTSP filter goes straight into the caller's graph and no
                // private objects are created.
                return this.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRTSPSourceFilterLive555);
            }

            // Independent mode: a new private graph is made, and its IMediaControl is obtained
            // from the same COM object.
            this._graph = new FilterGraph() as IFilterGraph2;

            this._mediaControl = this._graph as IMediaControl;

            this._videoSink = new DSBaseFilter(Logger);

            // The video sink lives in the private graph and its matching source in the caller's
            // graph; failures here are only logged, so the return value reflects only the RTSP
            // filter creation below.
            if (!this._videoSink.InitCLSID(this._graph, DSFilterInitInfoConsts.VFBridgeVideoSink))
            {
                Logger?.Error("Unable to create video network sink");
            }

            this._videoSource = new DSBaseFilter(Logger);

            if (!this._videoSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
            {
                Logger?.Error("Unable to create video network source");
            }
            
            // The RTSP filter is placed in the private graph, upstream of the video sink that
            // Apply connects later.
            return this.InitCLSID(this._graph, DSFilterInitInfoConsts.VFRTSPSourceFilterLive555);
        }

        /// <summary>
        /// Builds a fresh private graph and inserts the RTSP filter; an exception yields false,
        /// while the graph and control stay set for Clear to release.
        /// </summary>
        private bool InitDirectCapture()
        {
            // direct capture mode

            this._graphDirect = new FilterGraph() as IFilterGraph2;

            this._mediaControlDirect = this._graphDirect as IMediaControl;

            try
            {
                return this.InitCLSID(this._graphDirect, DSFilterInitInfoConsts.VFRTSPSourceFilterLive555);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Initializes the interface.
        /// </summary>
        /// <returns><c>true</c> if success; otherwise <c>false</c>.</returns>
        public bool InitIntf()
        {
            // Queries the filter created by Init for IFileSourceFilter; a failed cast returns
            // false and leaves IntfAvailable false.
            try
            {
                this._intfAvailable = false;

                this._fileSourceFilter = this.Filter as IFileSourceFilter;
                if (this._fileSourceFilter != null)
                {
                    this._intfAvailable = true;
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch
            {
                // ignored
            }

            // Reached only when the cast throws.
            return false;
        }
        
        /// <summary>
        /// Applies the specified first time.
        /// </summary>
        /// <param name="firstTime">if set to <c>true</c> [first time].</param>
        /// <param name="filterGraph">The filter graph.</param>
        public void Apply(bool firstTime, IFilterGraph2 filterGraph)
        {
            // A null URL becomes empty so the Trim below cannot throw.
            if (this.URL == null)
            {
                this.URL = string.Empty;
            }

            // A default '\0' is replaced with the character '0'; this one value is later passed to
            // every bridge sink and source through set_instance.
            if (this.ForceFrameInstanceID == '\0')
            {
                this.ForceFrameInstanceID = '0';
            }

            this.URL = this.URL.Trim();

            // Registration runs whenever the filter exposes IVFRegisterInt, before any URL is
            // loaded.
            var ireg = this.Filter as MediaFramework.Interfaces.IVFRegisterInt;
            if (ireg != null)
            {
                ireg.SetRegistered();
            }

            // The bridge fields are set only by the independent branch of InitStandard; in the
            // other modes they are null and both blocks are skipped.
            if (this._videoSink != null)
            {
                var ivr1 = (this._videoSink.Filter as MediaFramework.Interfaces.IVFVirtualCamera);
                if (ivr1 != null)
                {
                    ivr1.set_instance(this.ForceFrameInstanceID);
                }
            }

            if (this._videoSource != null)
            {
                var ivr2 = (this._videoSource.Filter as MediaFramework.Interfaces.IVFVirtualCamera);
                if (ivr2 != null)
                {
                    ivr2.set_instance(this.ForceFrameInstanceID);
                }
            }

            // Without the interface obtained by InitIntf, no URL is loaded and nothing else is
            // wired.
            if (this._fileSourceFilter == null)
            {
                return;
            }

            // hr starts at -1 so that an exception inside Load is treated like a failed Load and
            // ends Apply at the next check.
            int hr = -1;

            try
            {
                hr = this._fileSourceFilter.Load(this.URL, null);
                if (hr != 0)
                {
                    Logger?.Error("Unable to set URL to network RTSP Source Live555 filter.");
                }
            }
            catch
            {
            }

            if (hr != 0)
            {
                return;
            }

            // When IndependentGraph is false, loading the URL is all Apply does; the remaining
            // steps wire and run the private graph.
            if (!this.IndependentGraph)
            {
                return;
            }

            // video connect

            IPin freePinVideo = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Video, Logger);

            VideoInfoHeader vih;

            int videoWidth, videoHeight;
            double frameRate;

            PinHelper.GetPinVideoInfo(freePinVideo, out videoWidth, out videoHeight, out frameRate);

            VFEnumMediaType enumMedia = new VFEnumMediaType(freePinVideo);

            // The first media type offered by the RTSP video pin becomes the template for the
            // format forwarded to the caller's graph.
            AMMediaType mt = enumMedia.Items(0);

            // A failed sink connection is only logged; the format rewrite below still proceeds.
            if (this._videoSink.ConnectIn(this._graph, freePinVideo, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect video sink to network FFMPEG source filter");
            }

            Marshal.ReleaseComObject(freePinVideo);
            freePinVideo = null;

            // The pin variable is reused for the bridge source's output pin, which sits in the
            // caller's graph.
            freePinVideo = FilterHelper.GetFreePinWithMediaType(this._videoSource.Filter, PinDirection.Output, MediaType.Video, Logger);

            var config = freePinVideo as IAMStreamConfig;

            // Copies the template's format block into a managed VideoInfoHeader so it can be
            // edited and written back.
            vih = (VideoInfoHeader) Marshal.PtrToStructure(mt.formatPtr, typeof (VideoInfoHeader));

            // The forwarded format is forced to 16-bit YUY2 whatever the RTSP pin offered; width
            // and height are kept.
            vih.BmiHeader.BitCount = 16;

            vih.BmiHeader.Compression = 0x32595559; // YUY2
            // YUY2 takes 2 bytes per pixel, so the image size is width times height times 2; for
            // 1280x720 that is 1,843,200 bytes.
            vih.BmiHeader.ImageSize = vih.BmiHeader.Width*vih.BmiHeader.Height*2;
            mt.sampleSize = vih.BmiHeader.ImageSize;
            mt.subType = MediaSubType.YUY2;

            if (this.ForcedFrameRate > 0)
            {
                // AvgTimePerFrame is in 100-nanosecond units: 10,000,000 divided by the rate, so
                // 25 fps gives 400,000 and 30 fps gives 333,333 after truncation.
                vih.AvgTimePerFrame = (int)(10000000 / this.ForcedFrameRate);
            }

            // Writes the edited header back into the template's own format buffer, so mt now
            // describes the YUY2 format.
            Marshal.StructureToPtr(vih, mt.formatPtr, true);

            // need to change media type for source
            if (config != null)
            {
                // The bridge source pin is given this format; when the pin lacks IAMStreamConfig,
                // nothing is set.
                hr = config.SetFormat(mt);
            }

            enumMedia.Clear();

            // audio connect
            if (this.AudioCapture)
            {
                // Audio bridges are created only here, after the URL is loaded, and only when the
                // RTSP filter has a free audio output pin.
                var freePinAudio = FilterHelper.GetFreePinWithMediaType(Filter, PinDirection.Output, MediaType.Audio, Logger);
                if (freePinAudio != null)
                {
                    var enumMediaAudio = new VFEnumMediaType(freePinAudio);

                    // With no media types listed, the audio pin is released and no audio bridge is
                    // built, so GetFreePinByMediaType later returns null for audio.
                    if (enumMediaAudio.Count == 0)
                    {
                        // if format is unknown

                        Marshal.ReleaseComObject(freePinAudio);
                        freePinAudio = null;
                    }
                    else
                    {
                        // if format known

                        this._audioSink = new DSBaseFilter(Logger);

                        // As with video, the audio sink goes into the private graph and the audio
                        // source into the caller's graph, with failures only logged.
                        if (!this._audioSink.InitCLSID(this._graph, DSFilterInitInfoConsts.VFBridgeAudioSink))
                        {
                            Logger?.Error("Unable to create audio network sink");
                        }

                        this._audioSource = new DSBaseFilter(Logger);

                        if (!this._audioSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                        {
                            Logger?.Error("Unable to create audio network source");
                        }

                        // Both audio bridge ends get the same instance character as the video
                        // bridges.
                        if (this._audioSink != null)
                        {
                            var ivr1 = (this._audioSink.Filter as MediaFramework.Interfaces.IVFVirtualCamera);
                            if (ivr1 != null)
                            {
                                ivr1.set_instance(this.ForceFrameInstanceID);
                            }
                        }

                        if (this._audioSource != null)
                        {
                            var ivr2 = (this._audioSource.Filter as MediaFramework.Interfaces.IVFVirtualCamera);
                            if (ivr2 != null)
                            {
                                ivr2.set_instance(this.ForceFrameInstanceID);
                            }
                        }

                        // A second lookup of the free audio pin is used for the connection; the
                        // pin from the first lookup is released separately afterwards.
                        IPin freeAudioPinSource = FilterHelper.GetFreePinWithMediaType(
                            this.Filter,
                            PinDirection.Output,
                            MediaType.Audio,
                            Logger);
                        if (this._audioSink.ConnectIn(this._graph, freeAudioPinSource, false, false, null) != 0)
                        {
                            Logger?.Error("Unable to connect audio sink to network FFMPEG source filter");
                        }

                        Marshal.ReleaseComObject(freeAudioPinSource);
                        freeAudioPinSource = null;

                        Marshal.ReleaseComObject(freePinAudio);
                        freePinAudio = null;
                    }

                    enumMediaAudio.Clear();
                }
            }

            // save filter graph if enabled
            FilterGraphTools.SaveGraphAsText(this._graph, null, Logger);

            // Running the private graph is the last step, after both video and audio bridges are
            // wired.
            if (this._mediaControl != null)
            {
                // The private graph is started here once everything is connected, and its media
                // control reference is kept so Clear can stop this graph.
                this._mediaControl.Run();
            }
        }
        
        /// <summary>
        /// Prepares the direct capture build.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="captureAudio">if set to <c>true</c> [capture audio].</param>
        public void DirectCaptureBuild(string filename, bool captureAudio)
        {
            // create DS muxer
            this._mux = new DSBaseFilter(Logger);

            // Each listed format names the muxer and creates its filter in the direct graph; a
            // failed creation is logged and ends the build with nothing connected.
            switch (this.DirectCaptureFormat)
            {
                case VFDirectCaptureFormat.MKV:
                    this._mux.Name = "MKV mux";

                    if (!this._mux.InitCLSID(this._graphDirect, DSFilterInitInfoConsts.VFMatroskaMuxer))
                    {
                        Logger?.Error("Unable to create Haali Matroska Muxer filter.");
                        return;
                    }

                    break;
                case VFDirectCaptureFormat.MP4GDCL:
                    this._mux.Name = "MP4 GDCL mux";

                    if (!this._mux.InitCLSID(this._graphDirect, DSFilterInitInfoConsts.GDCLMP4Muxer))
                    {
                        Logger?.Error("Unable to create GDCL MP4 filter");
                        return;
                    }

                    break;
                case VFDirectCaptureFormat.MP4Monogram:
                    this._mux.Name = "Monogram MP4 mux";

                    if (!this._mux.InitCLSID(this._graphDirect, DSFilterInitInfoConsts.MonogramMP4Muxer))
                    {
                        Logger?.Error("Unable to create GDCL MP4 filter");
                        return;
                    }

                    break;
            }

            if (this.DirectCaptureFormat == VFDirectCaptureFormat.MKV)
            {
                // For MKV the muxer writes the file itself through IFileSinkFilter; if it lacks
                // that interface, no file name is set.
                var fileSink = this._mux.Filter as IFileSinkFilter;
                if (fileSink != null)
                {
                    fileSink.SetFileName(filename, null);
                }
            }
            else if (this.DirectCaptureFormat == VFDirectCaptureFormat.MP4GDCL || this.DirectCaptureFormat == VFDirectCaptureFormat.MP4Monogram)
            {
                // create FW
                this._fileWriter = new DSFileWriter(Logger);

                // For MP4 a separate file writer joins the direct graph and gets its file name
                // only after its interface initialises; either failure ends the build before any
                // pin is connected.
                if (this._fileWriter.Init(this._graphDirect, string.Empty))
                {
                    if (this._fileWriter.InitIntf())
                    {
                        // set filename
                        this._fileWriter.FileName = filename;
                    }
                    else
                    {
                        Logger?.Error("Unable to init FileWriter interface.");
                        return;
                    }
                }
                else
                {
                    Logger?.Error("Unable to init FileWriter.");
                    return;
                }
            }

            // connect video
            IPin freePinVideo = this.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            // DirectCapture is true in this mode, so GetFreePinByMediaType takes the pin from the
            // RTSP filter itself rather than a bridge source.
            int hrConnDirect = this._mux.ConnectIn(this._graphDirect, freePinVideo, false, false, null);
            if (freePinVideo != null)
            {
                Marshal.ReleaseComObject(freePinVideo);
            }

            // A failed video connection ends the build, leaving audio and the file writer
            // unconnected.
            if (hrConnDirect != 0)
            {
                Logger?.Error("Unable to connect muxer to IP capture filter.");
                return;
            }

            // connect audio
            if (captureAudio)
            {
                IPin freePinAudio = this.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                // Audio is optional: a failed audio connection is only logged and the build goes
                // on.
                int hrConnAudio = this._mux.ConnectIn(this._graphDirect, freePinAudio, false, false, null);
                if (freePinAudio != null)
                {
                    Marshal.ReleaseComObject(freePinAudio);
                }

                if (hrConnAudio != 0)
                {
                    Logger?.Error("Unable to connect Matroska muxer to audio pin.");
                }
            }

            // connect muxer to file writer
            if (this.DirectCaptureFormat == VFDirectCaptureFormat.MP4GDCL || this.DirectCaptureFormat == VFDirectCaptureFormat.MP4Monogram)
            {
                // The file writer is connected downstream of the muxer last, completing the chain
                // RTSP filter, muxer, file writer.
                int hrConn = this._fileWriter.ConnectIn(this._graphDirect, (DSSimpleBaseFilter)this._mux, false, null);
                if (hrConn != 0)
                {
                    Logger?.Error("Unable to connect FileWriter to Matroska muxer.");
                }
            }
        }

        /// <summary>
        /// Starts the direct capture.
        /// </summary>
        /// <returns>0 if success.</returns>
        public int DirectCaptureStart()
        {
            // Returns -1 when InitDirectCapture never ran or Clear released the graph; otherwise
            // returns the HRESULT of Run.
            return this._mediaControlDirect != null ? this._mediaControlDirect.Run() : -1;
        }

        /// <summary>
        /// Stops the direct capture.
        /// </summary>
        /// <returns>0 if success.</returns>
        public int DirectCaptureStop()
        {
            if (this._mediaControlDirect == null)
            {
                return -1;
            }

            FilterState st;

            // The state is read with a zero timeout and its HRESULT is not checked; only a paused
            // or running graph is stopped, and any other state returns -1.
            this._mediaControlDirect.GetState(0, out st);

            return st == FilterState.Paused || st == FilterState.Running ? this._mediaControlDirect.Stop() : -1;
        }

        /// <summary>
        /// Gets the free pin by media type.
        /// </summary>
        /// <param name="pinDirection">The pin direction.</param>
        /// <param name="guid">The unique identifier.</param>
        /// <returns>IPin.</returns>
        public IPin GetFreePinByMediaType(PinDirection pinDirection, Guid guid)
        {
            // Callers get pins from the filter that actually sits in their graph: the camera
            // itself in shared or direct mode, or the bridge sources in independent mode.
            if (!this.IndependentGraph || this.DirectCapture)
            {
                // use source filter pins directly

                return base.GetFreePinByMediaType(pinDirection, guid);
            }

            // use bridge sources in current graph

            if (guid == MediaType.Video)
            {
                // In independent mode video always comes from the bridge source that InitStandard
                // placed in the caller's graph.
                return FilterHelper.GetFreePinWithMediaType(this._videoSource.Filter, pinDirection, guid, Logger);
            }

            // Audio is returned only when Apply built the audio bridges; any other media type
            // gives null.
            if (guid == MediaType.Audio && this._audioSource != null)
            {
                return FilterHelper.GetFreePinWithMediaType(this._audioSource.Filter, pinDirection, guid, Logger);
            }

            return null;
        }

        #endregion
    }
}
