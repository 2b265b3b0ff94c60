/*
 * Wraps a VLC-based DirectShow source filter so that network streams can feed a DirectShow graph.
 * Init creates the filter in the caller's graph or, when IndependentGraph is set, in a private
 * graph. In the private-graph case, bridge sink filters sit in the private graph and matching
 * bridge source filters sit in the caller's graph. Apply must run after Init: it builds the VLC
 * command line, loads the URL and, in private mode, wires the bridges and starts the private
 * graph. Clear and Dispose stop that graph and release every bridge before the base filter is
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.Helpers;
using Serilog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow VLC Source class.
    /// </summary>
    public partial class DSVLCSource : DSBaseFilter
    {
        /// <summary>
        /// Private graph that hosts the VLC filter; it is created only when IndependentGraph is
        /// true and stays null otherwise.
        /// </summary>
        private IFilterGraph2 graph;

        /// <summary>
        /// Control interface of the private graph, obtained by casting it; Apply runs the graph
        /// through it and Clear stops it.
        /// </summary>
        private IMediaControl mediaControl;

        /// <summary>
        /// Bridge sink in the private graph that receives the VLC filter's video output.
        /// </summary>
        private DSBaseFilter filterBridgeSinkVideo;

        private DSBaseFilter filterBridgeSinkAudio;

        /// <summary>
        /// Bridge source in the caller's graph; GetFreePinByMediaType hands out its video pin in
        /// private-graph mode.
        /// </summary>
        private DSBaseFilter filterBridgeSourceVideo;

        /// <summary>
        /// Audio bridge source, created in Apply only when AudioCapture is on and the VLC filter
        /// exposes an audio pin with at least one media type.
        /// </summary>
        private DSBaseFilter filterBridgeSourceAudio;

        /// <summary>
        /// Set only after Clear has run, so repeated Dispose calls skip the teardown but still
        /// reach the base Dispose.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets Username.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets video width.
        /// </summary>
        public int VideoWidth { get; set; }

        /// <summary>
        /// Gets or sets video height.
        /// </summary>
        public int VideoHeight { get; set; }

        /// <summary>
        /// Gets or sets is debug by VLC video source enabled.
        /// </summary>
        public bool DebugEnabled { get; set; }

        /// <summary>
        /// Gets or sets path and/or file name for debug log.
        /// </summary>
        public string DebugFilename { get; set; }

        /// <summary>
        /// Gets or sets the forced framerate.
        /// </summary>
        public double ForcedFrameRate { get; set; } = 0;

        /// <summary>
        /// Gets or sets an value indicating whether independent graph is used.
        /// </summary>
        public bool IndependentGraph { get; set; }

        /// <summary>
        /// Gets or sets an value indicating whether audio capture from RTSP stream is enabled.
        /// </summary>
        public bool AudioCapture { get; set; } = false;

        /// <summary>
        /// Gets or sets the forced FrameInstanceID.
        /// </summary>
        public char ForceFrameInstanceID { get; set; }

        /// <summary>
        /// Gets or sets the user defined latency value for RTSP receive. Off - `0`.
        /// </summary>
        /// <value>
        /// The latency.
        /// </value>
        /// <remarks>
        /// The `custom_latency` defines the RTSP latency property (the `latency` setting of RTSP source).
        /// Adds ``--network-caching``' VLC option.
        /// </remarks>
        public int CustomLatency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DSVLCSource"/> is ClockJitter
        /// </summary>
        /// <value>
        ///   <c>true</c> if ClockJitter; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Adds ``--clock-jitter=0``, ``--sout-mux-caching=0`` and ``--no-sout-display-audio`` to the VLC source.
        /// </remarks>
        public bool CustomZeroClockJitterEnabled { get; set; }

        /// <summary>
        /// Gets or sets the VLC custom settings list, General command line options. Optional. See VLC documentation for more details.
        /// </summary>
        public string[] CustomParameters { get; set; } = null;

        /// <summary>
        /// Clear the filter.
        /// </summary>
        /// <param name="disposing">true if disposing, else false.</param>
        protected override void Dispose(bool disposing)
        {
            // Clear is given a null DLL cache here, and it logs its own exceptions rather than
            // throwing.
            if (!disposed)
            {
                try
                {
                    Clear(null);
                    disposed = true;
                }
                catch (Exception e)
                {
                    Logger?.Error(e, e.Message);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            try
            {
                if (mediaControl != null)
                {
                    // The private graph is stopped before any bridge filter is disposed, so no
                    // filter is torn down while samples are still flowing.
                    mediaControl.Stop();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mediaControl);

                    mediaControl = null;
                }

                // Each bridge is cleared with the same DLL cache, disposed and set to null, so a
                // second Clear skips it.
                if (filterBridgeSinkVideo != null)
                {
                    filterBridgeSinkVideo.Clear(dllCache);
                    filterBridgeSinkVideo.Dispose();
                    filterBridgeSinkVideo = null;
                }

                if (filterBridgeSinkAudio != null)
                {
                    filterBridgeSinkAudio.Clear(dllCache);
                    filterBridgeSinkAudio.Dispose();
                    filterBridgeSinkAudio = null;
                }

                if (filterBridgeSourceVideo != null)
                {
                    filterBridgeSourceVideo.Clear(dllCache);
                    filterBridgeSourceVideo.Dispose();
                    filterBridgeSourceVideo = null;
                }

                if (filterBridgeSourceAudio != null)
                {
                    filterBridgeSourceAudio.Clear(dllCache);
                    filterBridgeSourceAudio.Dispose();
                    filterBridgeSourceAudio = null;
                }

                // The graph is released only after all filters that were added to it are gone;
                // base.Clear then handles this object's own VLC filter.
                if (graph != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(graph);
                    graph = null;
                }

                base.Clear(dllCache);
            }
            catch (System.Exception ex)
            {
                Logger?.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Init filter with new filter graph.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        public bool Init(IFilterGraph2 filterGraph)
        {
            // In private mode the VLC filter and the video bridge sink join the new graph, and the
            // video bridge source joins the caller's filterGraph. Bridge creation failures are
            // only logged; the result depends solely on adding the VLC filter.
            if (IndependentGraph)
            {
                graph = (IFilterGraph2)new FilterGraph();
                mediaControl = graph as IMediaControl;

                filterBridgeSinkVideo = new DSBaseFilter(Logger);
                if (!filterBridgeSinkVideo.InitCLSID(graph, DSFilterInitInfoConsts.VFBridgeVideoSink))
                {
                    Logger?.Error("Unable to create video network sink");
                }

                filterBridgeSourceVideo = new DSBaseFilter(Logger);
                // The bridge source goes into the caller's graph rather than the private one, so
                // the caller's graph receives the frames.
                if (!filterBridgeSourceVideo.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
                {
                    Logger?.Error("Unable to create video network source");
                }

                Name = "VLC Source";
                return InitCLSID(graph, DSFilterInitInfoConsts.VFVLCSource);
            }
            else
            {
                // Shared-graph mode creates no bridges and no private graph, so mediaControl stays
                // null.
                Name = "VLC Source";
                return InitCLSID(filterGraph, DSFilterInitInfoConsts.VFVLCSource);
            }
        }

        /// <summary>
        /// Allow to register VLC filter in GraphEdit for debug.
        /// </summary>
        public bool InitIntf()
        {
            try
            {
                // Returns true even when the filter does not expose IVFRegisterInt; false comes
                // only from an exception.
                var vlcsrc = Filter as IVFRegisterInt;
                if (vlcsrc != null)
                {
                    vlcsrc.SetRegistered();
                }

                return true;
            }
            catch (Exception e)
            {
                Logger?.Error(e, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Applies the settings.
        /// </summary>
        public bool Apply(bool firstTime, IFilterGraph2 filterGraph)
        {
            // Null strings are normalised first so that the Trim, Contains and Insert calls below
            // cannot fail on null.
            if (URL == null)
            {
                URL = string.Empty;
            }

            // An unset char (value 0) becomes the character '0'. Every bridge receives this same
            // value through set_instance.
            if (ForceFrameInstanceID == 0)
            {
                this.ForceFrameInstanceID = '0';
            }

            URL = URL.Trim();

            if (Username == null)
            {
                Username = string.Empty;
            }

            if (Password == null)
            {
                Password = string.Empty;
            }

            // The filter takes no credentials of its own, so, as the capture cores do, they go into
            // the URL when both are set and the URL holds none yet.
            if (Username.Trim() != string.Empty && Password.Trim() != string.Empty && !URL.Contains("@"))
            {
                URL = URL.Insert(URL.IndexOf("//", StringComparison.Ordinal) + 2, Username.Trim() + ":" + Password.Trim() + "@");
            }

            // The bridge pair gets its instance value here; these checks skip it quietly in shared
            // mode, where both bridges are null.
            if (filterBridgeSinkVideo != null)
            {
                var sinkVideo = filterBridgeSinkVideo.Filter as IVFVirtualCamera;
                if (sinkVideo != null)
                {
                    sinkVideo.set_instance(this.ForceFrameInstanceID);
                }
            }

            if (filterBridgeSourceVideo != null)
            {
                var sourceVideo = filterBridgeSourceVideo.Filter as IVFVirtualCamera;
                if (sourceVideo != null)
                {
                    sourceVideo.set_instance(this.ForceFrameInstanceID);
                }
            }

            try
            {
                var vlcsrc = this.Filter as IVlcSrc2;

                if (vlcsrc != null)
                {
                    // Options are appended in a fixed order: the title flag, the jitter flags, the
                    // latency, then the user's CustomParameters last.
                    int i;

                    // no window title
                    var parameters = new List<string>
                    {
                        "--no-video-title-show"
                    };

                    if (CustomZeroClockJitterEnabled)
                    {
                        parameters.Add("--clock-jitter=0");
                        parameters.Add("--sout-mux-caching=0");
                        parameters.Add("--no-sout-display-audio");
                    }

                    // Example: CustomLatency 300 adds "--network-caching=300"; zero or negative
                    // adds nothing.
                    if (CustomLatency > 0)
                    {
                        parameters.Add("--network-caching=" + CustomLatency.ToString());
                    }

                    if (CustomParameters != null && CustomParameters.Length > 0)
                    {
                        var s = CustomParameters;

                        for (i = 0; i < s.Length; i++)
                        {
                            var s1 = s[i];
                            parameters.Add(s1);
                        }
                    }

                    // Each option is turned into a native UTF-8 pointer, and the array goes to the
                    // filter together with its length.
                    var arr = new IntPtr[parameters.Count];

                    for (i = 0; i < parameters.Count; i++)
                    {
                        arr[i] = StringHelper.NativeUtf8FromString(parameters[i]);
                    }

                    vlcsrc.SetCustomCommandLine(arr, parameters.Count);
                }
            }
            catch (System.Exception ex)
            {
                // If any exception is raised while building the command line, Apply stops before
                // the URL is loaded.
                Logger?.Error("Unable to set VLC source filter settings.", ex);
                return false;
            }

            int err = 0;

            try
            {
                // A non-zero HRESULT from Load, or a filter without IFileSourceFilter, makes Apply
                // return false and log the URL.
                var fs = (Filter as IFileSourceFilter);

                if (fs != null)
                {
                    err = fs.Load(URL, null);
                    if (err != 0)
                    {
                        Logger?.Error("Unable to set URL to network VLC source filter (" + URL + ").");
                        return false;
                    }
                }
                else
                {
                    Logger?.Error("Unable to set URL to network VLC source filter (" + URL + ").");
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                Logger?.Error(ex, ex.Message);
                Logger?.Error("Unable to set URL to network VLC source filter (" + URL + ").");
                return false;
            }

            // In shared mode setup ends once the URL is loaded; the caller's graph connects the
            // VLC pins directly.
            if (!IndependentGraph)
            {
                return true;
            }

            // The first free video output pin of the VLC filter is used. Its first enumerated
            // media type becomes the template for the bridge source's format, so at least one type
            // must be offered.
            var videoPin = FilterHelper.GetFreePinWithMediaType(Filter, PinDirection.Output, MediaType.Video, Logger);

            PinHelper.GetPinVideoInfo(videoPin, out int siVidSteams, out int vidWidth, out double vidFPS);

            var videoMediaTypes = new VFEnumMediaType(videoPin);
            var mediaType = videoMediaTypes.Items(0);

            // A failed connection is logged and setup continues.
            if (filterBridgeSinkVideo.ConnectIn(graph, videoPin, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect video sink to network VLC source filter");
            }

            Marshal.ReleaseComObject(videoPin);

            // The pin variable is reused for the bridge source's output pin, whose IAMStreamConfig
            // receives the rewritten format.
            videoPin = FilterHelper.GetFreePinWithMediaType(filterBridgeSourceVideo.Filter, PinDirection.Output, MediaType.Video, Logger);
            var streamConfig = videoPin as IAMStreamConfig;

            var videoInfo = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
            videoInfo.BmiHeader.BitCount = 16;

            // YUY2 FourCC
            videoInfo.BmiHeader.Compression = 0x32595559;
            // Two bytes per pixel at 16 bits. Example: 1280 x 720 gives 1,843,200 bytes. This is
            // computed before the height is negated, so the size stays positive.
            videoInfo.BmiHeader.ImageSize = videoInfo.BmiHeader.Width * videoInfo.BmiHeader.Height * 2;
            videoInfo.BmiHeader.Height *= -1;
            mediaType.sampleSize = videoInfo.BmiHeader.ImageSize;
            mediaType.subType = MediaSubType.YUY2;

            if (ForcedFrameRate > 0)
            {
                // AvgTimePerFrame is in 100-nanosecond units. Example: 25 fps gives 10,000,000 /
                // 25 = 400,000; 29.97 gives about 333,667 after truncation.
                videoInfo.AvgTimePerFrame = (long)(10000000 / ForcedFrameRate);
            }

            // The edited header is written back into the media type's own format block, so the
            // SetFormat call below sees the changes.
            Marshal.StructureToPtr(videoInfo, mediaType.formatPtr, true);

            if (streamConfig != null)
            {
                streamConfig.SetFormat(mediaType);
            }

            // The enumerated types are cleared only after SetFormat, because mediaType still
            // points into their format block.
            videoMediaTypes.Clear();

            if (AudioCapture)
            {
                // This pin is only a probe: the audio bridges are created only if it exists and
                // enumerates at least one media type. Otherwise the probe pin is released and no
                // audio bridge is made.
                var audioPin = FilterHelper.GetFreePinWithMediaType(Filter, PinDirection.Output, MediaType.Audio, Logger);
                if (audioPin != null)
                {
                    var audioMediaTypes = new VFEnumMediaType(audioPin);
                    if (audioMediaTypes.Count == 0)
                    {
                        Marshal.ReleaseComObject(audioPin);
                    }
                    else
                    {
                        filterBridgeSinkAudio = new DSBaseFilter(Logger);
                        // The audio bridges follow the same split as video: the sink goes into the
                        // private graph and the source into the caller's graph. Failures are only
                        // logged.
                        if (!filterBridgeSinkAudio.InitCLSID(graph, DSFilterInitInfoConsts.VFBridgeAudioSink))
                        {
                            Logger?.Error("Unable to create audio network sink");
                        }

                        filterBridgeSourceAudio = new DSBaseFilter(Logger);
                        if (!filterBridgeSourceAudio.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                        {
                            Logger?.Error("Unable to create audio network source");
                        }

                        var sinkAudio = filterBridgeSinkAudio.Filter as IVFVirtualCamera;
                        if (sinkAudio != null)
                        {
                            sinkAudio.set_instance(this.ForceFrameInstanceID);
                        }

                        var sourceAudio = filterBridgeSourceAudio.Filter as IVFVirtualCamera;
                        if (sourceAudio != null)
                        {
                            sourceAudio.set_instance(this.ForceFrameInstanceID);
                        }

                        // A second free-pin lookup supplies the pin for the connection; both it
                        // and the probe pin are released afterwards. Unlike video, no format is
                        // set on the audio bridge source.
                        var sourceAudioPin = FilterHelper.GetFreePinWithMediaType(Filter, PinDirection.Output, MediaType.Audio, Logger);
                        if (filterBridgeSinkAudio.ConnectIn(graph, sourceAudioPin, false, false, null) != 0)
                        {
                            Logger?.Error("Unable to connect audio sink to network VLC source filter");
                        }

                        Marshal.ReleaseComObject(sourceAudioPin);
                        Marshal.ReleaseComObject(audioPin);
                    }

                    audioMediaTypes.Clear();
                }
            }

            // The private graph is started here, so VLC runs independently of the caller's graph.
            // The IMediaControl reference is kept, so Clear stops this graph through it.
            if (mediaControl != null)
            {
                mediaControl.Run();
            }

            return true;
        }

        /// <summary>
        /// Gets the free pin by media type.
        /// </summary>
        /// <param name="pinDirection">The pin direction.</param>
        /// <param name="guid">The media type GUID.</param>
        public IPin GetFreePinByMediaType(PinDirection pinDirection, Guid guid)
        {
            // In private mode callers never receive a pin from the VLC filter itself, only from
            // the bridge sources that live in their own graph.
            if (IndependentGraph)
            {
                if (guid == MediaType.Video)
                {
                    // This assumes Init ran in private mode, which is where the video bridge
                    // source is created.
                    return FilterHelper.GetFreePinWithMediaType(filterBridgeSourceVideo.Filter, pinDirection, guid, Logger);
                }
                else if (guid == MediaType.Audio)
                {
                    // Null when audio capture was off or the stream offered no audio types.
                    if (filterBridgeSourceAudio == null)
                    {
                        return null;
                    }

                    return FilterHelper.GetFreePinWithMediaType(filterBridgeSourceAudio.Filter, pinDirection, guid, Logger);
                }

                // Media types other than video and audio yield no pin in private mode.
                return null;
            }
            else
            {
                return base.GetFreePinByMediaType(pinDirection, guid);
            }
        }

        /// <summary>
        /// Shows the redist message.
        /// </summary>
        public static void ShowRedistMessage()
        {
            var message = "Unable to add VLC source filter. Please install VLC x86 or x64 redist, depending from your app target architecture.";

            // The Yes and No captions are swapped to install labels only for this one dialog; the
            // previous captions are saved and restored right after it closes.
            VisioForge.Shared.MessageBoxManager.Register();
            var btn1 = Shared.MessageBoxManager.Yes;
            var btn2 = Shared.MessageBoxManager.No;
            Shared.MessageBoxManager.Yes = "Install x64";
            Shared.MessageBoxManager.No = "Install x86";

            var result = MessageBox.Show(message, "Redist not found", MessageBoxButton.YesNoCancel);

            Shared.MessageBoxManager.Yes = btn1;
            Shared.MessageBoxManager.No = btn2;

            // Yes opens the x64 installer page and No the x86 one; Cancel does nothing.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    System.Diagnostics.Process.Start(Shared.RedistLinks.VLCX64UI);
                    break;

                case MessageBoxResult.No:
                    System.Diagnostics.Process.Start(Shared.RedistLinks.VLCX86UI);
                    break;
            }

            // Unregister runs after the dialog for every result, Cancel included.
            Shared.MessageBoxManager.Unregister();
        }
    }
}
