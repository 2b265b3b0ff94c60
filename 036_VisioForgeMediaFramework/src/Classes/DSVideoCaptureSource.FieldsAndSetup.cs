namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework.Helpers;
    using VisioForge.Types;

    /// <summary>
    /// Fields, settings, events and the device set-up steps of the video capture source, as the
    /// other pieces of this class use them.
    /// </summary>
    public partial class DSVideoCaptureSource : IDisposable
    {
        private static NLog.Logger classLogger;

        private bool disposed;

        // Device filter, its video and audio output pins, and the video size and rate read from it.
        private DSCatFilter videoInFilter;

        private IPin outputVideoPin;

        private IPin outputAudioPin;

        private int videoInputWidth;

        private int videoInputHeight;

        private double videoInputFrameRate;

        // Filters added around the device: TV tuner, TV audio, crossbar, hardware encoder,
        // video/audio decoders, MPEG-2 demultiplexer and a demultiplexer added by class id.
        private DSCatFilter tvTunerFilter;

        private DSCatFilter tvAudioFilter;

        private DSCatFilter crossbarFilter;

        private DSCatFilter muxFilter;

        private DSCatFilter videoDecoderFilter;

        private DSCatFilter audioDecoderFilter;

        private DSMPEGDemux mpegDemux;

        private DSBaseFilter classIdDemuxFilter;

        private DSSampleGrabber videoSampleGrabber;

        private DSBaseFilter yuv2rgbFilter;

        private EventHandler<ClosedCaptionsBufferEventArgs> onClosedCaptionsBuffer;

        private EventHandler<ClosedCaptionsTextEventArgs> onClosedCaptionsText;

        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBufferRAW;

        /// <summary>
        /// Raised for each filter this source adds to the graph.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;

        /// <summary>
        /// Raised with each raw closed captions buffer.
        /// </summary>
        public event EventHandler<ClosedCaptionsBufferEventArgs> OnClosedCaptionsBuffer
        {
            add { this.onClosedCaptionsBuffer += value; }
            remove { this.onClosedCaptionsBuffer -= value; }
        }

        /// <summary>
        /// Raised with the text decoded from each closed captions pair.
        /// </summary>
        public event EventHandler<ClosedCaptionsTextEventArgs> OnClosedCaptionsText
        {
            add { this.onClosedCaptionsText += value; }
            remove { this.onClosedCaptionsText -= value; }
        }

        /// <summary>
        /// Raised with each raw video frame of the RAW sample grabber.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferRAW
        {
            add { this.onVideoFrameBufferRAW += value; }
            remove { this.onVideoFrameBufferRAW -= value; }
        }

        /// <summary>Device name.</summary>
        public string Name { get; set; }

        /// <summary>Device path found for <see cref="Name"/> (empty when none matched).</summary>
        public string DeviceID { get; set; }

        /// <summary>Device path to open instead of looking the device up by name.</summary>
        public string DevicePath { get; set; }

        public VFDeviceType DeviceType { get; set; }

        public VFDeviceSubtype DeviceSubtype { get; set; }

        public bool VideoCaptureMode { get; set; }

        public bool DirectCapture { get; set; }

        public VFDirectCaptureFormat DirectCaptureFormat { get; set; }

        /// <summary>Short-lived probe (device lists): no encoder chains are built.</summary>
        public bool TempMode { get; set; }

        public bool ConfiguredUsingProfile { get; set; }

        public bool DVAvailable { get; set; }

        public bool VideoRAWSampleGrabber { get; set; }

        public List<DSDeviceProfile> DevicesProfiles { get; set; }

        /// <summary>True when a TV tuner was found upstream of the device.</summary>
        public bool TVTuner { get; set; }

        public string MPEGDemuxer { get; set; }

        public string MPEGVideoDecoder { get; set; }

        public string MPEGAudioDecoder { get; set; }

        /// <summary>File written by the dump filter in direct MPEG capture.</summary>
        public string Filename { get; set; }

        public bool DebugMode { get; set; }

        public string DebugDir { get; set; }

        public DSCatFilter dsVideoIn => this.videoInFilter;

        public IPin dsVideoOutputPin => this.outputVideoPin;

        public IPin dsAudioOutputPin => this.outputAudioPin;

        public int VideoInWidth => this.videoInputWidth;

        public int VideoInHeight => this.videoInputHeight;

        public double VideoInFrameRate => this.videoInputFrameRate;

        private void Filter_OnFilterAdded(object sender, FilterEventArgs e)
        {
            this.OnFilterAdded?.Invoke(sender, e);
        }

        /// <summary>
        /// Adds the device filter, applies the first matching device profile and looks up the
        /// crossbar.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        /// <param name="captureGraphBuilder">Capture graph builder set to the same graph.</param>
        /// <param name="crossbar">Crossbar of the device, or null.</param>
        /// <param name="mediaDevices">Media devices (DeckLink modes).</param>
        /// <param name="skipProfiles">True to leave device profiles out.</param>
        /// <param name="skipCrossbar">True to leave the crossbar lookup out.</param>
        /// <returns>True if the device filter was added.</returns>
        public bool Init(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraphBuilder, out IAMCrossbar crossbar, MediaDevices mediaDevices, bool skipProfiles, bool skipCrossbar)
        {
            crossbar = null;

            if (!this.InitSimple(filterGraph, mediaDevices))
            {
                return false;
            }

            if (!skipProfiles)
            {
                this.ConfigureProfilesGraph(filterGraph, captureGraphBuilder);
            }

            if (!skipCrossbar)
            {
                this.GetCrossbarIntf(filterGraph, captureGraphBuilder, out crossbar);
            }

            return true;
        }

        public bool Init(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraphBuilder, out IAMCrossbar crossbar, bool skipProfiles, bool skipCrossbar)
        {
            return this.Init(filterGraph, captureGraphBuilder, out crossbar, null, skipProfiles, skipCrossbar);
        }

        private bool InitDevice(IFilterGraph2 filterGraph, bool stopGraph, out IAMExtTransport transport)
        {
            this.GetDVTransport(filterGraph, stopGraph, out transport);
            return transport != null;
        }

        private bool AddFilter(DSCatFilter filter, IFilterGraph2 graph)
        {
            return filter.Init(graph) && filter.Filter != null;
        }

        private bool ConnectFilters(IFilterGraph2 graph, ICaptureGraphBuilder2 captureGraph, DSConnection connection, DSDeviceProfile deviceProfile)
        {
            return this.ConfigureDevice(graph, captureGraph, connection, deviceProfile);
        }

        private static int ConnectDXFilters(IFilterGraph2 graph, IPin outPin, IPin inPin, AMMediaType mediaType)
        {
            if (graph == null || outPin == null || inPin == null)
            {
                return -1;
            }

            return graph.ConnectDirect(outPin, inPin, mediaType);
        }

        private static bool CheckSplitter(DSMPEGDemux demux)
        {
            return demux != null && demux.Filter != null && demux.IntfAvailable;
        }

        /// <summary>
        /// True when the LAV video decoder is registered.
        /// </summary>
        private bool Software_DecodersEx_GetStatusLAV()
        {
            return VisioForge.MediaFramework.Helpers.DSHelper.FilterExists(DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory), "LAV Video Decoder");
        }

        private static IPin GetVideoOutputPin(IBaseFilter filter)
        {
            if (filter == null)
            {
                return null;
            }

            IPin pin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(filter, PinDirection.Output, MediaType.Video);
            return pin ?? GetSupportedVideoPin(filter);
        }

        private static IPin GetAudioOutputPin(IBaseFilter filter)
        {
            if (filter == null)
            {
                return null;
            }

            IPin pin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(filter, PinDirection.Output, MediaType.Audio);
            return pin ?? GetPcmAudioPin(filter);
        }

        private void ReadVideoPinInfo()
        {
            PinHelper.GetPinVideoInfo(this.outputVideoPin, out this.videoInputWidth, out this.videoInputHeight, out this.videoInputFrameRate);
        }

        public void GetCrossbarIntf(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraphBuilder, out IAMCrossbar crossbar)
        {
            crossbar = null;
            if (captureGraphBuilder == null || this.videoInFilter?.Filter == null)
            {
                return;
            }

            // Searched upstream of the device, where a crossbar of an analog card sits.
            if (captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, this.videoInFilter.Filter, typeof(IAMCrossbar).GUID, out object found) == 0)
            {
                crossbar = found as IAMCrossbar;
            }
        }

        public void GetTVTunerInterfaces(ICaptureGraphBuilder2 captureGraphBuilder, out IAMTVTuner tvTuner)
        {
            tvTuner = null;
            this.TVTuner = false;
            if (captureGraphBuilder == null || this.videoInFilter?.Filter == null)
            {
                return;
            }

            if (captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, this.videoInFilter.Filter, typeof(IAMTVTuner).GUID, out object found) == 0)
            {
                tvTuner = found as IAMTVTuner;
            }

            this.TVTuner = tvTuner != null;
        }

        public bool HaveAudioOutput()
        {
            if (this.outputAudioPin != null)
            {
                return true;
            }

            IPin pin = GetAudioOutputPin(this.videoInFilter?.Filter);
            if (pin == null)
            {
                return false;
            }

            Marshal.ReleaseComObject(pin);
            return true;
        }

        /// <summary>
        /// Keeps the device's audio output pin, if it has one.
        /// </summary>
        public void FindAudioOutput()
        {
            if (this.outputAudioPin == null)
            {
                this.outputAudioPin = GetAudioOutputPin(this.videoInFilter?.Filter);
            }
        }

        /// <summary>
        /// Reads the transport control of a DV device; optionally stops the graph first.
        /// </summary>
        public void GetDVTransport(IFilterGraph2 filterGraph, bool stopGraph, out IAMExtTransport transport)
        {
            if (stopGraph)
            {
                (filterGraph as IMediaControl)?.Stop();
            }

            transport = this.videoInFilter?.Filter as IAMExtTransport;
            this.DVAvailable = transport != null;
        }

        public void StopGraph(IFilterGraph2 filterGraph, IMediaControl mediaControl)
        {
            (mediaControl ?? filterGraph as IMediaControl)?.Stop();
        }

        /// <summary>
        /// Renders the video output pin into the graph's default preview chain.
        /// </summary>
        public void RenderPreview(IFilterGraph2 filterGraph, IMediaControl mediaControl)
        {
            if (filterGraph == null || this.outputVideoPin == null)
            {
                return;
            }

            if (filterGraph.Render(this.outputVideoPin) != 0)
            {
                classLogger?.Error("Unable to render video capture device preview.");
            }
        }

        /// <summary>
        /// Reads the video formats and frame rates of the video output pin.
        /// </summary>
        public void GetVideoFormatsAll()
        {
            var names = new List<string>();
            var formats = new List<VFVideoCaptureFormat>();
            var rates = new List<string>();

            new MediaFormatsEnumerator().GetVideoFormatsAndFrameRates(this.outputVideoPin, ref names, ref formats, ref rates);

            this.videoFormatNameList.Clear();
            this.videoFormatNameList.AddRange(names);
            this.videoFormatList.Clear();
            this.videoFormatList.AddRange(formats);
            this.videoFrameRateList.Clear();
            this.videoFrameRateList.AddRange(rates);
        }

        /// <summary>
        /// Reads the media types of the audio output pin as descriptions.
        /// </summary>
        public void GetAudioFormats()
        {
            if (this.outputAudioPin == null)
            {
                return;
            }

            var mediaTypes = new VFEnumMediaType(this.outputAudioPin);
            this.audioFormats.Clear();
            for (int i = 0; i < mediaTypes.Count; i++)
            {
                this.audioFormats.Add(mediaTypes.MediaDescription(i));
            }
        }

        /// <summary>
        /// Applies the named video format to the video output pin and puts the RAW sample grabber
        /// behind it.
        /// </summary>
        public void SetVideoFormats(IFilterGraph2 filterGraph, string videoFormat)
        {
            int index = this.videoFormatNameList.IndexOf(videoFormat);
            var streamConfig = this.outputVideoPin as IAMStreamConfig;
            if (index >= 0 && index < this.videoFormatList.Count && streamConfig != null)
            {
                VFVideoCaptureFormat format = this.videoFormatList[index];
                if (streamConfig.GetFormat(out AMMediaType mediaType) == 0 && mediaType != null)
                {
                    mediaType.majorType = format.MajorType;
                    mediaType.subType = format.SubType;
                    if (streamConfig.SetFormat(mediaType) != 0)
                    {
                        classLogger?.Error("Unable to set video format: " + videoFormat);
                    }
                }
            }

            if (this.VideoRAWSampleGrabber)
            {
                this.FillGrabber(filterGraph, "RGB32");
            }
        }

        /// <summary>
        /// Device type from the device name and path.
        /// </summary>
        private VFDeviceType DetectVideoCaptureDeviceType()
        {
            string name = this.Name ?? string.Empty;
            string id = this.DeviceID ?? string.Empty;

            if (name.IndexOf("Decklink", StringComparison.OrdinalIgnoreCase) != -1 || name.IndexOf("Blackmagic", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceType.Decklink;
            }

            if (name.IndexOf("HDV", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceType.HDV;
            }

            if (name.IndexOf("DV", StringComparison.Ordinal) != -1 || id.IndexOf("avc", StringComparison.OrdinalIgnoreCase) != -1 && id.IndexOf("dv", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceType.DV;
            }

            if (name.IndexOf("Screen Capture", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceType.Screen;
            }

            return VFDeviceType.Video;
        }

        /// <summary>
        /// Device subtype from the device name and path.
        /// </summary>
        private VFDeviceSubtype DetectVideoCaptureDeviceSubtype()
        {
            if (this.DeviceType == VFDeviceType.Decklink)
            {
                return VFDeviceSubtype.Decklink;
            }

            string name = this.Name ?? string.Empty;
            if (name.IndexOf("FR1802", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceSubtype.FacevisionFR1802;
            }

            if (name.IndexOf("Samsung PCTV", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return VFDeviceSubtype.SamsungPCTV1;
            }

            return this.GetDeviceSubtype();
        }

        /// <summary>
        /// Removes this source's filters and pins; the instance can be initialised again with a
        /// new name.
        /// </summary>
        public void Clear()
        {
            if (this.outputVideoPin != null)
            {
                Marshal.ReleaseComObject(this.outputVideoPin);
                this.outputVideoPin = null;
            }

            if (this.outputAudioPin != null)
            {
                Marshal.ReleaseComObject(this.outputAudioPin);
                this.outputAudioPin = null;
            }

            if (this.videoSampleGrabber != null)
            {
                this.videoSampleGrabber.OnBufferCB -= this.VideoSampleGrabber_OnBufferCB;
                this.videoSampleGrabber.Clear();
                this.videoSampleGrabber.Dispose();
                this.videoSampleGrabber = null;
            }

            ClearFilter(ref this.tvTunerFilter);
            ClearFilter(ref this.tvAudioFilter);
            ClearFilter(ref this.crossbarFilter);
            ClearFilter(ref this.muxFilter);
            ClearFilter(ref this.videoDecoderFilter);
            ClearFilter(ref this.audioDecoderFilter);

            if (this.mpegDemux != null)
            {
                this.mpegDemux.Clear();
                this.mpegDemux.Dispose();
                this.mpegDemux = null;
            }

            foreach (DSBaseFilter filter in new DSBaseFilter[] { this.classIdDemuxFilter, this.yuv2rgbFilter, this.videoTee, this.audioTee, this.dumpFilter })
            {
                if (filter != null)
                {
                    filter.Clear();
                    filter.Dispose();
                }
            }

            this.classIdDemuxFilter = null;
            this.yuv2rgbFilter = null;
            this.videoTee = null;
            this.audioTee = null;
            this.dumpFilter = null;

            if (this.videoInFilter != null)
            {
                this.videoInFilter.OnFilterAdded -= this.Filter_OnFilterAdded;
            }

            ClearFilter(ref this.videoInFilter);

            this.videoFormatNameList.Clear();
            this.videoFormatList.Clear();
            this.videoFrameRateList.Clear();
            this.audioFormats.Clear();
            this.ConfiguredUsingProfile = false;
        }

        private void ClearFilter(ref DSCatFilter filter)
        {
            if (filter == null)
            {
                return;
            }

            filter.OnFilterAdded -= this.Filter_OnFilterAdded;
            filter.Clear();
            filter.Dispose();
            filter = null;
        }

        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.Clear();
            this.disposed = true;
        }
    }
}

namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One line-21 closed captions pair as the captions pin delivers it: first character in the
    /// low byte, second in the high byte, each with its parity bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CCdata
    {
        public ushort data;
    }
}
