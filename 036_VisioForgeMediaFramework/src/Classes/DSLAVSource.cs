/*
 * Wraps the LAV Splitter Source DirectShow filter and builds a small decoding chain around it.
 * Init creates the splitter in the caller's graph, loads URL into it, and adds a LAV video decoder
 * and either a LAV audio decoder or a filter labelled Null Renderer (LAV). Apply must follow a
 * successful Init: it connects the splitter's free video and audio output pins to those decoders,
 * so GetFreePinByMediaType can then hand the decoder outputs to downstream filters. With
 * IndependentGraph set, Apply and GetFreePinByMediaType work through graph2int and bridge
 * sink/source filters paired by ForceFrameInstanceID. Clear stops and releases everything, and
 * Dispose calls it once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.Shared.Helpers;
using System.ComponentModel;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Interfaces.LAV;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using Serilog;
using VisioForge.Types;
using MediaType = DirectShowLib.MediaType;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Owns the decoder and sink filters it creates; Clear clears and disposes each of them before
    /// base.Clear runs.
    /// </summary>
    public class DSLAVSource : DSBaseFilter
    {
        /// <summary>
        /// Trimmed and passed to the splitter's IFileSourceFilter.Load during Init; null is treated
        /// as empty.
        /// </summary>
        [Localizable(false)]
        public string URL { get; set; }

        [Localizable(false)]
        public string Username { get; set; }

        [Localizable(false)]
        public string Password { get; set; }

        public bool DebugEnabled { get; set; }

        public string DebugFilename { get; set; }

        /// <summary>
        /// Read only on the IndependentGraph path of Apply, where a value above zero replaces
        /// AvgTimePerFrame; zero or less keeps the enumerated format's frame duration.
        /// </summary>
        public double ForcedFrameRate { get; set; }

        /// <summary>
        /// Init refuses to build when this is true, while Apply and GetFreePinByMediaType switch to
        /// graph2int and the bridge filters.
        /// </summary>
        public bool IndependentGraph { get; set; }

        /// <summary>
        /// When false, Init creates the Null Renderer (LAV) filter in place of the audio decoder
        /// and Apply skips audio.
        /// </summary>
        public bool AudioCapture { get; set; }

        public bool VideoCapture { get; set; }

        /// <summary>
        /// Passed to set_instance on both bridge filters so the sink in one graph and the source in
        /// the other share an instance; SetURL replaces a zero char with '0'.
        /// </summary>
        public char ForceFrameInstanceID { get; set; }

        /// <summary>
        /// When true, GPUMode selects the LAV hardware acceleration; when false, acceleration is
        /// set to none.
        /// </summary>
        public bool GPUUse { get; set; }

        public VFMediaPlayerSourceGPUDecoder GPUMode { get; set; }

        /// <summary>
        /// Second graph, used only when IndependentGraph is true; Clear releases it after all child
        /// filters.
        /// </summary>
        private IFilterGraph2 graph2int;

        /// <summary>
        /// Clear stops and releases it; on the IndependentGraph path Apply runs it and then
        /// releases it, so each assignment is run at most once.
        /// </summary>
        private IMediaControl mc;

        /// <summary>
        /// On the IndependentGraph path audioSink1 takes the decoded video, audioSink3 supplies the
        /// video output pin that is reformatted and handed out, audioSink2 is the bridge audio sink
        /// in graph2int and audioSink4 the bridge audio source in the caller's graph.
        /// </summary>
        private DSBaseFilter audioSink1;

        private DSBaseFilter audioSink2;

        private DSBaseFilter audioSink3;

        private DSBaseFilter audioSink4;

        /// <summary>
        /// Created by Init when VideoCapture is true; its output pin is what GetFreePinByMediaType
        /// returns for video in the shared graph.
        /// </summary>
        private DSBaseFilter vdecoder;

        public DSBaseFilter VideoDecoder
        {
            get { return this.vdecoder; }
        }

        /// <summary>
        /// Holds the LAV audio decoder, or the Null Renderer (LAV) filter when AudioCapture is
        /// false, so AudioDecoder returns whichever was built.
        /// </summary>
        private DSBaseFilter adecoder;

        public DSBaseFilter AudioDecoder
        {
            get { return this.adecoder; }
        }

        public DSLAVSource(ILogger logger)
            : base(logger)
        {
            // Both audio and video are captured unless turned off before Init.
            Username = string.Empty;
            Password = string.Empty;
            URL = string.Empty;
            // Init overwrites this with "LAV Splitter Source".
            Name = "VisioForge LAV Source";
            AudioCapture = true;
            VideoCapture = true;
        }

        private bool disposed;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The flag makes repeated Dispose calls clear only once, while base.Dispose still
                // runs every time, after the try block.
                if (!this.disposed)
                {
                    this.Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Stops the media control first so nothing streams while the decoders and sinks are
        /// cleared with the same dllCache and disposed; the second graph is released next and
        /// base.Clear runs last. Each member is nulled after release so a later Clear skips it;
        /// exceptions are logged and not rethrown.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            try
            {

                if (this.mc != null)
                {
                    this.mc.Stop();
                    Marshal.ReleaseComObject(this.mc);
                    this.mc = null;
                }

                if (this.vdecoder != null)
                {
                    vdecoder.Clear(dllCache);
                    this.vdecoder.Dispose();
                    this.vdecoder = null;
                }

                if (this.adecoder != null)
                {
                    adecoder.Clear(dllCache);
                    this.adecoder.Dispose();
                    this.adecoder = null;
                }

                if (this.audioSink1 != null)
                {
                    this.audioSink1.Clear(dllCache);
                    this.audioSink1.Dispose();
                    this.audioSink1 = null;
                }

                if (this.audioSink2 != null)
                {
                    audioSink2.Clear(dllCache);
                    this.audioSink2.Dispose();
                    this.audioSink2 = null;
                }

                if (this.audioSink3 != null)
                {
                    audioSink3.Clear(dllCache);
                    this.audioSink3.Dispose();
                    this.audioSink3 = null;
                }

                if (this.audioSink4 != null)
                {
                    audioSink4.Clear(dllCache);
                    this.audioSink4.Dispose();
                    this.audioSink4 = null;
                }

                if (this.graph2int != null)
                {
                    Marshal.ReleaseComObject(this.graph2int);
                    this.graph2int = null;
                }

                base.Clear(dllCache);
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Normalises settings before loading: null strings become empty, a zero
        /// ForceFrameInstanceID becomes the character '0', and URL is trimmed, so " movie.mp4 " is
        /// loaded as "movie.mp4".
        /// </summary>
        private void SetURL()
        {
            if (URL == null)
            {
                URL = string.Empty;
            }

            if (ForceFrameInstanceID == 0)
            {
                ForceFrameInstanceID = '0';
            }

            this.URL = this.URL.Trim();

            if (Username == null)
            {
                Username = string.Empty;
            }

            if (Password == null)
            {
                Password = string.Empty;
            }

            // The URL reaches the splitter only through IFileSourceFilter; if the filter lacks it,
            // or Load returns a non-zero HRESULT or throws, the failure is only logged and Init
            // carries on.
            var fileSourceFilter = Filter as IFileSourceFilter;
            if (fileSourceFilter == null)
            {
                Logger?.Error("Unable to set URL to LAV Splitter Source filter. (" + this.URL + ")");
                return;
            }

            try
            {
                if (fileSourceFilter.Load(this.URL, null) != 0)
                {
                    Logger?.Error("Unable to set URL to LAV Splitter Source filter. (" + this.URL + ")");
                }
            }
            catch
            {
                Logger?.Error("Unable to set URL to LAV Splitter Source filter. (" + this.URL + ")");
            }
        }

        /// <summary>
        /// Builds in a fixed order: splitter, format enabling, URL load, then decoders, so the
        /// splitter has its source before Apply looks for its output pins. Returns false when
        /// IndependentGraph is set or any filter cannot be created; filters created before the
        /// failure stay for Clear to release.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (IndependentGraph)
            {
                Logger?.Error("Forced frame rate worked in VLC engine, please use it.");
                return false;
            }

            Name = "LAV Splitter Source";

            if (!this.InitCLSID(filterGraph, DSFilterInitInfoConsts.LAVSplitterSource))
            {
                Logger?.Error("Unable to create LAV Splitter Source filter. Please be sure that LAV filters installed.");
                return false;
            }

            LAVHelper.EnableAllFormats(this.Filter);

            SetURL();

            if (VideoCapture)
            {
                this.vdecoder = new DSBaseFilter(Logger);

                if (!this.vdecoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.LAVVideoDecoder))
                {
                    Logger?.Error("Unable to create LAV Video Decoder filter. Please be sure that LAV filters installed.");
                    return false;
                }

                var videoSettings = this.vdecoder.Filter as ILAVVideoSettings;
                // A decoder that does not expose ILAVVideoSettings keeps its own acceleration
                // setting.
                if (videoSettings != null)
                {
                    if (this.GPUUse)
                    {
                        switch (GPUMode)
                        {
                            case VFMediaPlayerSourceGPUDecoder.nVidiaCUDA://nVidia CUDA
                                videoSettings.SetHWAccel(LAVHWAccel.HWAccel_CUDA);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.IntelQuickSync:// Intel QuickSync
                                videoSettings.SetHWAccel(LAVHWAccel.HWAccel_QuickSync);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.MicrosoftDXVA2:// Microsoft DXVA2
                                videoSettings.SetHWAccel(LAVHWAccel.HWAccel_DXVA2);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.MicrosoftDXVA2Native://Microsoft DXVA2 Native
                                videoSettings.SetHWAccel(LAVHWAccel.HWAccel_DXVA2Native);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.MicrosoftDirect3D11://Microsoft Direct3D 11
                                videoSettings.SetHWAccel(LAVHWAccel.HWAccel_D3D11);
                                break;
                            // Any GPUMode value not listed throws out of Init, since nothing here
                            // catches it.
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    else
                    {
                        videoSettings.SetHWAccel(LAVHWAccel.HWAccel_None);
                    }
                }
            }

            // With audio on, success is returned here and the Null Renderer branch below is never
            // reached.
            if (AudioCapture)
            {
                this.adecoder = new DSBaseFilter(Logger);

                if (!this.adecoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.LAVAudioDecoder))
                {
                    Logger?.Error("Unable to create LAV Audio Decoder filter. Please be sure that LAV filters installed.");
                    return false;
                }

                return true;
            }

            // Null renderer (LAV)
            var nullRendererGuid = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");
            // Reached only when AudioCapture is false; the filter still goes into adecoder, so
            // Clear disposes it and AudioDecoder returns it.
            this.adecoder = new DSBaseFilter(Logger);
            if (!this.adecoder.InitCLSID(filterGraph, new DSFilterInitInfo(nullRendererGuid, "Null Renderer (LAV)")))
            {
                Logger?.Error("Unable to create LAV Audio Decoder filter. Please be sure that LAV filters installed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Relies on Init having succeeded, since it uses vdecoder, adecoder and the splitter's
        /// pins directly.
        /// </summary>
        public void Apply(bool firstTime, IFilterGraph2 filterGraph)
        {
            IPin videoOut = null;
            IPin audioOut = null;

            // The decoders are wired into graph2int when IndependentGraph is true, otherwise into
            // the caller's graph.
            IFilterGraph2 graphint;

            if (this.IndependentGraph)
            {
                graphint = this.graph2int;
            }
            else
            {
                graphint = filterGraph;
            }

            if (VideoCapture)
            {
                videoOut = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Video, Logger);
                if (videoOut != null)
                {
                    // connect LAV video decoder to LAV splitter
                    var result = this.vdecoder.ConnectIn(graphint, videoOut, false, false, null);
                    // On success the splitter pin is released and videoOut becomes the decoder's
                    // output pin, which the later steps use; on failure videoOut still holds the
                    // splitter pin.
                    if (result == 0)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(videoOut);
                        this.vdecoder.GetOut(out videoOut);
                    }
                    else
                    {
                        Logger?.Error("Unable to connect LAV Video Decoder to LAV Splitter.");
                    }
                }
            }

            if (AudioCapture)
            {
                audioOut = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Audio, Logger);
                if (audioOut != null)
                {
                    // connect LAV audio decoder to LAV splitter
                    var result = this.adecoder.ConnectIn(graphint, audioOut, false, false, null);
                    // Same pattern as video: on success audioOut becomes the audio decoder's
                    // output pin.
                    if (result != 0)
                    {
                        Logger?.Error("Unable to connect LAV Audio Decoder to LAV Splitter.");
                    }
                    else
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(audioOut);
                        this.adecoder.GetOut(out audioOut);
                    }
                }
            }

            // In the shared graph the work ends here; downstream filters fetch the decoder outputs
            // through GetFreePinByMediaType.
            if (!IndependentGraph)
            {
                return;
            }

            int w, h;
            double fps;
            // Width, height and rate of the decoded video are read here and written into the
            // reformatted output below.
            PinHelper.GetPinVideoInfo(videoOut, out w, out h, out fps);

            // connect video sink
            VFEnumMediaType enumMT = new VFEnumMediaType(videoOut);
            // The first enumerated media type is the template whose format block is rewritten
            // below.
            var mt = enumMT.Items(0);

            // audioSink1 takes the decoded video in graph2int; failure is logged and the
            // reformatting still proceeds.
            if (this.audioSink1.ConnectIn(this.graph2int, videoOut, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect video sink to LAV Video Decoder filter");
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(videoOut);
            videoOut = null;

            // now setting resolution for video
            videoOut = FilterHelper.GetFreePinWithMediaType(this.audioSink3.Filter, PinDirection.Output, MediaType.Video, Logger);
            // Only a pin exposing IAMStreamConfig receives the new format; any other pin keeps its
            // own.
            var strmConfg = videoOut as IAMStreamConfig;
            var vi = (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));
            vi.BmiHeader.BitCount = 16;
            vi.BmiHeader.Compression = 844715353; // YUY2
            vi.BmiHeader.Width = w;
            vi.BmiHeader.Height = h;
            // The header is rewritten as packed YUY2 at two bytes per pixel, so ImageSize is width
            // × height × 2, e.g. 1280 × 720 gives 1,843,200 bytes, also used as the sample size.
            vi.BmiHeader.ImageSize = vi.BmiHeader.Width * vi.BmiHeader.Height * 2;
            mt.sampleSize = vi.BmiHeader.ImageSize;
            mt.subType = MediaSubType.YUY2;

            if (ForcedFrameRate > 0.0)
            {
                // AvgTimePerFrame is in 100-ns units: a forced 25 fps gives 10000000 / 25 =
                // 400000, and the cast truncates, so 29.97 gives 333667.
                vi.AvgTimePerFrame = (int)(10000000 / ForcedFrameRate);
            }

            // The edited header is written back into the same format block, with fDeleteOld true,
            // before SetFormat reads mt.
            Marshal.StructureToPtr(vi, mt.formatPtr, true);

            if (strmConfg != null)
            {
                if (strmConfg.SetFormat(mt) != 0)
                {
                    Logger?.Error("Unable to set video format in LAV source.");
                }
            }

            // Clearing the enumeration is left until after SetFormat because mt was taken from it.
            enumMT.Clear();

            PinHelper.GetPinVideoInfo(videoOut, out w, out h, out fps);

            if (AudioCapture && audioOut != null)
            {
                var audioSinkTest = new VFEnumMediaType(audioOut);
                // An audio pin offering no media types is dropped and no bridge filters are
                // created.
                if (audioSinkTest.Count == 0) // not contains data, delete it
                {
                    Marshal.ReleaseComObject(audioOut);
                    audioOut = null;
                }
                else
                {
                    // The bridge sink goes into graph2int and the bridge source into the caller's
                    // graph; both get ForceFrameInstanceID so they pair.
                    this.audioSink2 = new DSBaseFilter(Logger);

                    if (!this.audioSink2.InitCLSID(graph2int, DSFilterInitInfoConsts.VFBridgeAudioSink))
                    {
                        Logger?.Error("Unable to create audio network sink");
                    }

                    this.audioSink4 = new DSBaseFilter(Logger);

                    if (!this.audioSink4.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                    {
                        Logger?.Error("Unable to create audio network source");
                    }

                    // support instances sinks and sources
                    if (this.audioSink2 != null)
                    {
                        var iVfSink = this.audioSink2.Filter as IVFVirtualCamera;
                        if (iVfSink != null)
                        {
                            iVfSink.set_instance(ForceFrameInstanceID);
                        }
                    }

                    if (this.audioSink4 != null)
                    {
                        var iVfSource = this.audioSink4.Filter as IVFVirtualCamera;
                        if (iVfSource != null)
                        {
                            iVfSource.set_instance(ForceFrameInstanceID);
                        }
                    }

                    // connect with audio sink filter
                    IPin iOut = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Audio, Logger);

                    // ... and connect
                    if (this.audioSink2.ConnectIn(this.graph2int, iOut, false, false, null) != 0)
                    {
                        Logger?.Error("Unable to connect audio sink to network LAV source filter");
                    }

                    // iOut was a free audio output pin taken again from the splitter and connected
                    // to the bridge sink; audioOut is released after it.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(iOut);
                    iOut = null;

                    // Delete unneeded pin
                    Marshal.ReleaseComObject(audioOut);
                    audioOut = null;
                }

                audioSinkTest.Clear();
            }

            if (videoOut != null)
            {
                Marshal.ReleaseComObject(videoOut);
                videoOut = null;
            }

            if (audioOut != null)
            {
                Marshal.ReleaseComObject(audioOut);
                audioOut = null;
            }

            // The second graph is started only if mc is set, then released so later Apply or Clear
            // calls skip it.
            if (this.mc != null)
            {
                this.mc.Run();
                Marshal.ReleaseComObject(this.mc);
                this.mc = null;
            }
        }

        /// <summary>
        /// Returns the pin downstream filters should connect to: in the shared graph the decoders'
        /// output pins; with IndependentGraph the video pin of audioSink3 and the audio pin of the
        /// bridge source audioSink4, which lives in the caller's graph. Any other media type, or a
        /// null audioSink4, gives null.
        /// </summary>
        public IPin GetFreePinByMediaType(PinDirection pinDirection, Guid guid)
        {
            if (IndependentGraph)
            {
                if (guid == MediaType.Video)
                {
                    return (IPin)FilterHelper.GetFreePinWithMediaType(this.audioSink3.Filter, pinDirection, guid, Logger);
                }

                if (guid == MediaType.Audio)
                {
                    if (this.audioSink4 != null)
                    {
                        return FilterHelper.GetFreePinWithMediaType(this.audioSink4.Filter, pinDirection, guid, Logger);
                    }
                }

                return null;
            }

            // In the shared graph an output pin is requested from the decoders whatever
            // pinDirection was passed.
            if (guid == MediaType.Video)
            {
                return this.vdecoder.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            }

            if (guid == MediaType.Audio)
            {
                return (IPin)this.adecoder.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
            }

            return null;
        }
    }
}
