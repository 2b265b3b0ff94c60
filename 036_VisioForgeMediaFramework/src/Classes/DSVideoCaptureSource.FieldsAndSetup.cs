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
        private static NLog.Logger SNvEqjCDNon;

        private bool disposed;

        // Device filter, its video and audio output pins, and the video size and rate read from it.
        private DSCatFilter eimEVPgc4vw;

        private IPin QfSEqiVk6ZD;

        private IPin S0eEqq0lL3a;

        private int iAsEVl44LkA;

        private int EfQEV6mJO9y;

        private double aCOEV238vSu;

        // Filters added around the device: TV tuner, TV audio, crossbar, hardware encoder,
        // video/audio decoders, MPEG-2 demultiplexer and a demultiplexer added by class id.
        private DSCatFilter EmxEVoTVItK;

        private DSCatFilter KcWEV94H4GI;

        private DSCatFilter TkbEVfHFTC0;

        private DSCatFilter HuCEVvHHjp5;

        private DSCatFilter HXCEV8YEonx;

        private DSCatFilter ybiEVuxQlZ7;

        private DSMPEGDemux W51EV31txAS;

        private DSBaseFilter HDLEVWVyyZe;

        private DSSampleGrabber clLEqdb69iU;

        private DSBaseFilter nu9EVZZAWXI;

        private EventHandler<ClosedCaptionsBufferEventArgs> PZfEq5ylRpG;

        private EventHandler<ClosedCaptionsTextEventArgs> mdtEqkNp2v9;

        private EventHandler<VideoFrameBufferEventArgs> aDLEqXpMOqf;

        /// <summary>
        /// Raised for each filter this source adds to the graph.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;

        /// <summary>
        /// Raised with each raw closed captions buffer.
        /// </summary>
        public event EventHandler<ClosedCaptionsBufferEventArgs> OnClosedCaptionsBuffer
        {
            add { this.PZfEq5ylRpG += value; }
            remove { this.PZfEq5ylRpG -= value; }
        }

        /// <summary>
        /// Raised with the text decoded from each closed captions pair.
        /// </summary>
        public event EventHandler<ClosedCaptionsTextEventArgs> OnClosedCaptionsText
        {
            add { this.mdtEqkNp2v9 += value; }
            remove { this.mdtEqkNp2v9 -= value; }
        }

        /// <summary>
        /// Raised with each raw video frame of the RAW sample grabber.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferRAW
        {
            add { this.aDLEqXpMOqf += value; }
            remove { this.aDLEqXpMOqf -= value; }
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

        public DSCatFilter dsVideoIn => this.eimEVPgc4vw;

        public IPin dsVideoOutputPin => this.QfSEqiVk6ZD;

        public IPin dsAudioOutputPin => this.S0eEqq0lL3a;

        public int VideoInWidth => this.iAsEVl44LkA;

        public int VideoInHeight => this.EfQEV6mJO9y;

        public double VideoInFrameRate => this.aCOEV238vSu;

        private void SXbEVQREKZR(object sender, FilterEventArgs e)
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
            PinHelper.GetPinVideoInfo(this.QfSEqiVk6ZD, out this.iAsEVl44LkA, out this.EfQEV6mJO9y, out this.aCOEV238vSu);
        }

        public void GetCrossbarIntf(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraphBuilder, out IAMCrossbar crossbar)
        {
            crossbar = null;
            if (captureGraphBuilder == null || this.eimEVPgc4vw?.Filter == null)
            {
                return;
            }

            // Searched upstream of the device, where a crossbar of an analog card sits.
            if (captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, this.eimEVPgc4vw.Filter, typeof(IAMCrossbar).GUID, out object found) == 0)
            {
                crossbar = found as IAMCrossbar;
            }
        }

        public void GetTVTunerInterfaces(ICaptureGraphBuilder2 captureGraphBuilder, out IAMTVTuner tvTuner)
        {
            tvTuner = null;
            this.TVTuner = false;
            if (captureGraphBuilder == null || this.eimEVPgc4vw?.Filter == null)
            {
                return;
            }

            if (captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, this.eimEVPgc4vw.Filter, typeof(IAMTVTuner).GUID, out object found) == 0)
            {
                tvTuner = found as IAMTVTuner;
            }

            this.TVTuner = tvTuner != null;
        }

        public bool HaveAudioOutput()
        {
            if (this.S0eEqq0lL3a != null)
            {
                return true;
            }

            IPin pin = GetAudioOutputPin(this.eimEVPgc4vw?.Filter);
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
            if (this.S0eEqq0lL3a == null)
            {
                this.S0eEqq0lL3a = GetAudioOutputPin(this.eimEVPgc4vw?.Filter);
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

            transport = this.eimEVPgc4vw?.Filter as IAMExtTransport;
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
            if (filterGraph == null || this.QfSEqiVk6ZD == null)
            {
                return;
            }

            if (filterGraph.Render(this.QfSEqiVk6ZD) != 0)
            {
                SNvEqjCDNon?.Error("Unable to render video capture device preview.");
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

            new MediaFormatsEnumerator().GetVideoFormatsAndFrameRates(this.QfSEqiVk6ZD, ref names, ref formats, ref rates);

            this.lAuEVAgI1Sm.Clear();
            this.lAuEVAgI1Sm.AddRange(names);
            this.r9VEqcQT6Xe.Clear();
            this.r9VEqcQT6Xe.AddRange(formats);
            this.GnxEVSuUS9o.Clear();
            this.GnxEVSuUS9o.AddRange(rates);
        }

        /// <summary>
        /// Reads the media types of the audio output pin as descriptions.
        /// </summary>
        public void GetAudioFormats()
        {
            if (this.S0eEqq0lL3a == null)
            {
                return;
            }

            var mediaTypes = new VFEnumMediaType(this.S0eEqq0lL3a);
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
            int index = this.lAuEVAgI1Sm.IndexOf(videoFormat);
            var streamConfig = this.QfSEqiVk6ZD as IAMStreamConfig;
            if (index >= 0 && index < this.r9VEqcQT6Xe.Count && streamConfig != null)
            {
                VFVideoCaptureFormat format = this.r9VEqcQT6Xe[index];
                if (streamConfig.GetFormat(out AMMediaType mediaType) == 0 && mediaType != null)
                {
                    mediaType.majorType = format.MajorType;
                    mediaType.subType = format.SubType;
                    if (streamConfig.SetFormat(mediaType) != 0)
                    {
                        SNvEqjCDNon?.Error("Unable to set video format: " + videoFormat);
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
            if (this.QfSEqiVk6ZD != null)
            {
                Marshal.ReleaseComObject(this.QfSEqiVk6ZD);
                this.QfSEqiVk6ZD = null;
            }

            if (this.S0eEqq0lL3a != null)
            {
                Marshal.ReleaseComObject(this.S0eEqq0lL3a);
                this.S0eEqq0lL3a = null;
            }

            if (this.clLEqdb69iU != null)
            {
                this.clLEqdb69iU.OnBufferCB -= this.VideoSampleGrabber_OnBufferCB;
                this.clLEqdb69iU.Clear();
                this.clLEqdb69iU.Dispose();
                this.clLEqdb69iU = null;
            }

            ClearFilter(ref this.EmxEVoTVItK);
            ClearFilter(ref this.KcWEV94H4GI);
            ClearFilter(ref this.TkbEVfHFTC0);
            ClearFilter(ref this.HuCEVvHHjp5);
            ClearFilter(ref this.HXCEV8YEonx);
            ClearFilter(ref this.ybiEVuxQlZ7);

            if (this.W51EV31txAS != null)
            {
                this.W51EV31txAS.Clear();
                this.W51EV31txAS.Dispose();
                this.W51EV31txAS = null;
            }

            foreach (DSBaseFilter filter in new DSBaseFilter[] { this.HDLEVWVyyZe, this.nu9EVZZAWXI, this.CL2EV5Ugxpm, this.xrqEVkaNUmi, this.nKBEVJvtO7F })
            {
                if (filter != null)
                {
                    filter.Clear();
                    filter.Dispose();
                }
            }

            this.HDLEVWVyyZe = null;
            this.nu9EVZZAWXI = null;
            this.CL2EV5Ugxpm = null;
            this.xrqEVkaNUmi = null;
            this.nKBEVJvtO7F = null;

            if (this.eimEVPgc4vw != null)
            {
                this.eimEVPgc4vw.OnFilterAdded -= this.SXbEVQREKZR;
            }

            ClearFilter(ref this.eimEVPgc4vw);

            this.lAuEVAgI1Sm.Clear();
            this.r9VEqcQT6Xe.Clear();
            this.GnxEVSuUS9o.Clear();
            this.audioFormats.Clear();
            this.ConfiguredUsingProfile = false;
        }

        private void ClearFilter(ref DSCatFilter filter)
        {
            if (filter == null)
            {
                return;
            }

            filter.OnFilterAdded -= this.SXbEVQREKZR;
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
