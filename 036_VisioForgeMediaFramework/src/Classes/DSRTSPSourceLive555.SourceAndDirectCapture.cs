/*
 * Wraps an RTSP network source filter for DirectShow and runs it in one of three modes chosen by
 * flags: added to the caller's graph, run in a private graph that records straight to a file
 * through a muxer, or wired through bridge sink/source filter pairs so a separate bridge graph
 * feeds the caller's graph. The expected call order is Init, then InitIntf to obtain the
 * IFileSourceFilter, then Apply to load the URL and wire any bridges; direct capture also needs
 * DirectCaptureBuild before DirectCaptureStart and DirectCaptureStop. All COM interfaces and child
 * filters live in fields and are released by Clear. GetFreePinByMediaType sends pin lookups to the
 * bridge sources when the independent graph is in use.
 */
using System;
using VisioForge.MediaFramework.Classes;
using Serilog;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.MediaFramework.Interfaces;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.Shared.Helpers;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Extends the <see cref="DSBaseFilter" />
    /// </summary>
    /// <seealso cref="DSBaseFilter" />
    public partial class DSRTSPSourceLive555 : DSBaseFilter
    {
        /// <summary>
        /// File writer used only by the two MP4 direct-capture formats, because the MKV muxer takes
        /// the file name itself through IFileSinkFilter. Clear leaves it alone; it is released only
        /// in Dispose.
        /// </summary>
        private DSFileWriter writer;

        /// <summary>
        /// Makes Dispose release resources only once, while base.Dispose still runs on every call.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Muxer inside localGraph, created by DirectCaptureBuild and torn down in Clear.
        /// </summary>
        private DSBaseFilter directCaptureMuxer;

        /// <summary>
        /// Control interface of localGraph. It stays null unless InitDirectCapture ran, and in that
        /// case DirectCaptureStart and DirectCaptureStop return -1.
        /// </summary>
        private IMediaControl mediaControl;

        /// <summary>
        /// Private graph used in direct-capture mode, kept apart from any graph the caller passes
        /// to Init.
        /// </summary>
        private IFilterGraph2 localGraph;

        /// <summary>
        /// Set by InitIntf from Filter. Apply loads the URL and builds bridges only when this is
        /// non-null.
        /// </summary>
        private IFileSourceFilter srcFilter;

        /// <summary>
        /// Control of the bridge graph. Clear stops it before releasing it, so the graph is not
        /// running while its filters are disposed.
        /// </summary>
        private IMediaControl bridgeMediaControl;

        /// <summary>
        /// Receives the source's video output inside bridgeGraph; Apply connects it.
        /// </summary>
        private DSBaseFilter videoBridgeSink;

        private DSBaseFilter audioBridgeSink;

        /// <summary>
        /// Output side of the video bridge. Apply rewrites its format to YUY2, and
        /// GetFreePinByMediaType hands out its video pin.
        /// </summary>
        private DSBaseFilter videoBridgeSource;

        /// <summary>
        /// Audio bridge filters are created in Apply only when AudioCapture is set and the source
        /// offers at least one audio media type. The sink goes into bridgeGraph and the source into
        /// the caller's graph.
        /// </summary>
        private DSBaseFilter audioBridgeSource;

        private IFilterGraph2 bridgeGraph;

        /// <summary>
        /// Gets a value indicating whether [intf available].
        /// </summary>
        /// <value><c>true</c> if [intf available]; otherwise, <c>false</c>.</value>
        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        [System.ComponentModel.Localizable(false)]
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets the direct capture format.
        /// </summary>
        /// <value>The direct capture format.</value>
        public VFDirectCaptureFormat DirectCaptureFormat { get; set; }

        /// <summary>
        /// Gets or sets the width of the video.
        /// </summary>
        /// <value>The width of the video.</value>
        public int VideoWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the video.
        /// </summary>
        /// <value>The height of the video.</value>
        public int VideoHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [direct capture].
        /// </summary>
        /// <value><c>true</c> if [direct capture]; otherwise, <c>false</c>.</value>
        public bool DirectCapture { get; set; }

        /// <summary>
        /// Gets or sets the forced frame rate.
        /// </summary>
        /// <value>The forced frame rate.</value>
        public double ForcedFrameRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [independent graph].
        /// </summary>
        /// <value><c>true</c> if [independent graph]; otherwise, <c>false</c>.</value>
        public bool IndependentGraph { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [audio capture].
        /// </summary>
        /// <value><c>true</c> if [audio capture]; otherwise, <c>false</c>.</value>
        public bool AudioCapture { get; set; }

        /// <summary>
        /// Gets or sets the force frame instance ID.
        /// </summary>
        /// <value>The force frame instance ID.</value>
        public char ForceFrameInstanceID { get; set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Passes no DLL cache, so child filters are cleared with a null list.
                Clear(null);

                if (writer != null)
                {
                    writer.Dispose(); writer = null;
                }

                disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases the local-graph side first, then the source interface, then stops the bridge
        /// graph before tearing down its filters and the graph itself. Each field is nulled, so a
        /// repeated call skips what is already gone. Any exception is swallowed; if one is thrown
        /// part way, the remaining fields stay set and base.Clear is skipped.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            try
            {
                if (directCaptureMuxer != null)
                {
                    directCaptureMuxer.Clear(dllCache);
                    directCaptureMuxer.Dispose(); directCaptureMuxer = null;
                }

                if (mediaControl != null)
                {
                    Marshal.ReleaseComObject(mediaControl); mediaControl = null;
                }

                if (localGraph != null)
                {
                    Marshal.ReleaseComObject(localGraph); localGraph = null;
                }

                if (srcFilter != null)
                {
                    Marshal.ReleaseComObject(srcFilter); srcFilter = null;
                }

                if (bridgeMediaControl != null)
                {
                    bridgeMediaControl.Stop();
                    Marshal.ReleaseComObject(bridgeMediaControl); bridgeMediaControl = null;
                }

                if (videoBridgeSink != null)
                {
                    videoBridgeSink.Clear(dllCache);
                    videoBridgeSink.Dispose(); videoBridgeSink = null;
                }

                if (audioBridgeSink != null)
                {
                    audioBridgeSink.Clear(dllCache);
                    audioBridgeSink.Dispose(); audioBridgeSink = null;
                }

                if (videoBridgeSource != null)
                {
                    videoBridgeSource.Clear(dllCache);
                    videoBridgeSource.Dispose(); videoBridgeSource = null;
                }

                if (audioBridgeSource != null)
                {
                    audioBridgeSource.Clear(dllCache);
                    audioBridgeSource.Dispose(); audioBridgeSource = null;
                }

                if (bridgeGraph != null)
                {
                    Marshal.ReleaseComObject(bridgeGraph); bridgeGraph = null;
                }

                // Cleared so that a caller has to run InitIntf again after re-initialising.
                IntfAvailable = false;

                base.Clear(dllCache);
            }
            catch
            {
            }
        }

        /// <summary>
        /// In direct-capture mode filterGraph is ignored, and the filter goes into a freshly
        /// created private graph.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (DirectCapture)
            {
                return InitDirectCapture();
            }
            else
            {
                return InitStandard(filterGraph);
            }
        }

        private bool InitDirectCapture()
        {
            // Creates a new filter graph COM object; the media control comes from the same object
            // through an interface cast.
            localGraph = (IFilterGraph2)new FilterGraph();

            mediaControl = localGraph as IMediaControl;

            try
            {
                // An exception while creating the filter turns into false. localGraph and
                // mediaControl stay assigned, and Clear releases them.
                bool res = InitCLSID(localGraph, DSFilterInitInfoConsts.VFRTSPSourceFilterLive555);
                return res;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IntfAvailable ends up true only when the created filter exposes IFileSourceFilter; any
        /// exception yields false.
        /// </summary>
        public bool InitIntf()
        {
            try
            {
                IntfAvailable = false;

                srcFilter = Filter as IFileSourceFilter;

                if (srcFilter != null)
                {
                    IntfAvailable = true;
                    return true;
                }

                return false;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Loads the URL and, when IndependentGraph is set, wires the video bridge (and the audio
        /// bridge if requested) before running the bridge graph. InitIntf must have succeeded
        /// first, otherwise the method stops after tagging the bridge filters with the instance ID.
        /// </summary>
        public void Apply(bool firstTime, IFilterGraph2 filterGraph)
        {
            int hr;

            // A null URL becomes empty and a zero char instance ID becomes the digit '0', so the
            // Trim below cannot throw and the bridges always receive a printable ID.
            if (URL == null)
            {
                this.URL = string.Empty;
            }

            if (ForceFrameInstanceID == 0)
            {
                ForceFrameInstanceID = '0';
            }

            URL = URL.Trim();

            IVFRegisterInt regInt = this.Filter as IVFRegisterInt;

            if (regInt != null)
                regInt.SetRegistered();

            // The sink and source bridge filters are given the same instance ID.
            if (videoBridgeSink != null)
            {
                IVFVirtualCamera camera = videoBridgeSink.Filter as IVFVirtualCamera;

                if (camera != null)
                {
                    camera.set_instance(ForceFrameInstanceID);
                }
            }

            if (videoBridgeSource != null)
            {
                IVFVirtualCamera camera2 = videoBridgeSource.Filter as IVFVirtualCamera;

                if (camera2 != null)
                {
                    camera2.set_instance(ForceFrameInstanceID);
                }
            }

            if (srcFilter == null)
            {
                return;
            }

            // hr starts at -1, so an exception thrown inside Load counts as a failure and the
            // method returns at the check below.
            hr = -1;

            try
            {
                hr = srcFilter.Load(this.URL, null);

                if (hr != 0)
                {
                    if (Logger != null)
                        Logger.Error("Unable to set URL to network RTSP Source Live555 filter.");
                }
            }
            catch
            {
            }

            if (hr != 0)
            {
                return;
            }

            // Without an independent graph the source stays in the caller's graph and no bridge
            // wiring is done.
            if (!IndependentGraph)
            {
                return;
            }

            IPin duPin = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Video, Logger);

            PinHelper.GetPinVideoInfo(duPin, out int width, out int height, out double framerate);

            // The first media type listed on the source's video pin is used as the template for
            // the bridge source's output format.
            VFEnumMediaType l = new VFEnumMediaType(duPin);

            AMMediaType am = l.Items(0);

            // A failed connection is only logged; the format setup below still runs.
            hr = videoBridgeSink.ConnectIn(bridgeGraph, duPin, false, false, null);
            if (hr != 0)
            {
                if (Logger != null)
                    Logger.Error("Unable to connect video sink to network FFMPEG source filter");
            }

            Marshal.ReleaseComObject(duPin); duPin = null;

            duPin = FilterHelper.GetFreePinWithMediaType(videoBridgeSource.Filter, PinDirection.Output, MediaType.Video, Logger);

            IAMStreamConfig asc = duPin as IAMStreamConfig;
            // Copies the video header out of the format block, edits the copy, and writes it back
            // into the same memory with StructureToPtr.
            var vih2 = (VideoInfoHeader)Marshal.PtrToStructure(am.formatPtr, typeof(VideoInfoHeader));

            vih2.BmiHeader.BitCount = 16;
            vih2.BmiHeader.Compression = 844715353u; // YUY2 FOURCC
            // Two bytes per pixel to match BitCount 16; for example 640 x 480 gives 640 * 480 * 2
            // = 614,400 bytes, which also becomes sampleSize.
            vih2.BmiHeader.ImageSize = vih2.BmiHeader.Width * vih2.BmiHeader.Height * 2;

            am.sampleSize = vih2.BmiHeader.ImageSize;
            am.subType = MediaSubType.YUY2;

            if (ForcedFrameRate > 0)
            {
                // AvgTimePerFrame is in 100 ns units: 25 fps gives 10,000,000 / 25 = 400,000. A
                // ForcedFrameRate of zero or less keeps the source's own value.
                vih2.AvgTimePerFrame = (int)(10000000.0 / ForcedFrameRate);
            }

            Marshal.StructureToPtr(vih2, am.formatPtr, true);

            // The format is applied only when the bridge source pin exposes IAMStreamConfig.
            if (asc != null)
                hr = asc.SetFormat(am);

            // The enumerator is cleared only after SetFormat has used am, which came from it.
            l.Clear();

            // audio capture
            if (AudioCapture)
            {
                // Acts as a probe: a pin with no media types is released and no audio bridge is
                // built.
                IPin audioPin = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Audio, Logger);

                if (audioPin != null)
                {
                    VFEnumMediaType audioTypes = new VFEnumMediaType(audioPin);

                    if (audioTypes.Count == 0)
                    {
                        Marshal.ReleaseComObject(audioPin); audioPin = null;
                    }
                    else
                    {
                        // Failures to create either bridge filter are only logged, and the code
                        // carries on to connect.
                        audioBridgeSink = new DSBaseFilter(Logger);

                        if (!audioBridgeSink.InitCLSID(bridgeGraph, DSFilterInitInfoConsts.VFBridgeAudioSink))
                        {
                            if (Logger != null)
                                Logger.Error("Unable to create audio network sink");
                        }

                        audioBridgeSource = new DSBaseFilter(Logger);

                        if (!audioBridgeSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                        {
                            if (Logger != null)
                                Logger.Error("Unable to create audio network source");
                        }

                        if (audioBridgeSink != null)
                        {
                            IVFVirtualCamera camera2 = audioBridgeSink.Filter as IVFVirtualCamera;

                            if (camera2 != null)
                            {
                                camera2.set_instance(ForceFrameInstanceID);
                            }
                        }

                        if (audioBridgeSource != null)
                        {
                            IVFVirtualCamera camera3 = audioBridgeSource.Filter as IVFVirtualCamera;

                            if (camera3 != null)
                            {
                                camera3.set_instance(ForceFrameInstanceID);
                            }
                        }

                        // The pin is looked up again for the connection; both this reference and
                        // the probe pin are released afterwards.
                        IPin f = FilterHelper.GetFreePinWithMediaType(this.Filter, PinDirection.Output, MediaType.Audio, Logger);

                        hr = audioBridgeSink.ConnectIn(bridgeGraph, f, false, false, null);
                        if (hr != 0)
                        {
                            if (Logger != null)
                                Logger.Error("Unable to connect audio sink to network FFMPEG source filter");
                        }

                        Marshal.ReleaseComObject(f); f = null;

                        Marshal.ReleaseComObject(audioPin); audioPin = null;
                    }

                    audioTypes.Clear();
                }
            }

            // Writes the bridge graph's topology to the log.
            FilterGraphTools.SaveGraphAsText(bridgeGraph, null, Logger);

            // The bridge graph is run once, and its control interface is kept so Clear can stop it.
            if (bridgeMediaControl != null)
            {
                bridgeMediaControl.Run();
            }
        }

        /// <summary>
        /// Needs localGraph from InitDirectCapture. MP4 formats pair their muxer with a separate
        /// file writer, while MKV sets the file name on the muxer. Any creation failure returns
        /// early, leaving the partly built filters for Clear.
        /// </summary>
        public void DirectCaptureBuild(string filename, bool captureAudio)
        {
            directCaptureMuxer = new DSBaseFilter(Logger);

            switch (DirectCaptureFormat)
            {
                case VFDirectCaptureFormat.MP4:
                    directCaptureMuxer.Name = "MP4 GDCL mux";

                    if (!directCaptureMuxer.InitCLSID(localGraph, DSFilterInitInfoConsts.GDCLMP4Muxer))
                    {
                        if (Logger != null)
                            Logger.Error("Unable to create GDCL MP4 filter");

                        return;
                    }

                    writer = new DSFileWriter(Logger);

                    if (!writer.Init(localGraph, string.Empty))
                    {
                        if (Logger != null)
                            Logger.Error("Unable to init FileWriter.");

                        return;
                    }

                    if (!writer.InitIntf())
                    {
                        if (Logger != null)
                            Logger.Error("Unable to init FileWriter interface.");

                        return;
                    }

                    writer.FileName = filename;
                    break;
                case VFDirectCaptureFormat.MONOGRAM_MP4:
                    directCaptureMuxer.Name = "Monogram MP4 mux";

                    if (!directCaptureMuxer.InitCLSID(localGraph, DSFilterInitInfoConsts.MonogramMP4Muxer))
                    {
                        if (Logger != null)
                            Logger.Error("Unable to create GDCL MP4 filter");

                        return;
                    }

                    writer = new DSFileWriter(Logger);

                    if (!writer.Init(localGraph, string.Empty))
                    {
                        if (Logger != null)
                            Logger.Error("Unable to init FileWriter.");

                        return;
                    }

                    if (!writer.InitIntf())
                    {
                        if (Logger != null)
                            Logger.Error("Unable to init FileWriter interface.");

                        return;
                    }

                    writer.FileName = filename;
                    break;
                case VFDirectCaptureFormat.MKV:
                    directCaptureMuxer.Name = "MKV mux";

                    if (!directCaptureMuxer.InitCLSID(localGraph, DSFilterInitInfoConsts.VFMatroskaMuxer))
                    {
                        if (Logger != null)
                            Logger.Error("Unable to create Haali Matroska Muxer filter.");

                        return;
                    }

                    var fw2 = directCaptureMuxer.Filter as IFileSinkFilter;

                    if (fw2 != null)
                    {
                        fw2.SetFileName(filename, null);
                    }
                    break;
            }

            // Resolves to this class's override, which in direct-capture mode falls through to the
            // base lookup, so the pin comes from the source filter itself.
            IPin f = GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            int hr = directCaptureMuxer.ConnectIn(localGraph, f, false, false, null);

            if (f != null)
            {
                Marshal.ReleaseComObject(f);
            }

            // A failed video connection aborts before audio and the file writer are wired.
            if (hr != 0)
            {
                if (Logger != null)
                    Logger.Error("Unable to connect muxer to IP capture filter.");

                return;
            }

            if (captureAudio)
            {
                f = GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                hr = directCaptureMuxer.ConnectIn(localGraph, f, false, false, null);

                if (f != null)
                {
                    Marshal.ReleaseComObject(f);
                }

                // An audio connection failure is only logged, so the recording continues with
                // video only.
                if (hr != 0)
                {
                    if (Logger != null)
                        Logger.Error("Unable to connect Matroska muxer to audio pin.");
                }
            }

            // The writer is connected downstream of the muxer only for the MP4 formats, because
            // only those created one.
            if (DirectCaptureFormat == VFDirectCaptureFormat.MP4 || DirectCaptureFormat == VFDirectCaptureFormat.MONOGRAM_MP4)
            {
                if (writer.ConnectIn(localGraph, directCaptureMuxer, false, null) != 0)
                {
                    if (Logger != null)
                        Logger.Error("Unable to connect FileWriter to Matroska muxer.");
                }
            }
        }

        public int DirectCaptureStart()
        {
            if (mediaControl != null)
            {
                // Returns the HRESULT from Run; -1 means no private graph exists.
                return mediaControl.Run();
            }

            return -1;
        }

        public int DirectCaptureStop()
        {
            if (mediaControl != null)
            {
                FilterState state;
                // A timeout of 0 makes GetState return the current state at once instead of
                // waiting.
                mediaControl.GetState(0, out state);

                if (state != FilterState.Stopped)
                {
                    return mediaControl.Stop();
                }
            }

            // -1 is returned both when there is no graph and when it is already stopped.
            return -1;
        }

        /// <summary>
        /// With an independent graph and no direct capture, downstream filters must connect to the
        /// bridge sources. Audio returns null when no audio bridge was created, and any other media
        /// type always returns null.
        /// </summary>
        public IPin GetFreePinByMediaType(PinDirection pinDirection, Guid guid)
        {
            if (!IndependentGraph || DirectCapture)
            {
                return base.GetFreePinByMediaType(pinDirection, guid);
            }

            if (guid == MediaType.Video)
            {
                // Video pins come from the bridge source whose format Apply set to YUY2.
                return FilterHelper.GetFreePinWithMediaType(videoBridgeSource.Filter, pinDirection, guid, Logger);
            }

            if (guid == MediaType.Audio)
            {
                if (audioBridgeSource != null)
                {
                    return FilterHelper.GetFreePinWithMediaType(audioBridgeSource.Filter, pinDirection, guid, Logger);
                }

                return null;
            }

            return null;
        }
    }
}
