namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// What the capture core (032) calls on the video capture source besides its device graph: the
    /// logger, its audio and closed captions pins, the dropped frames counter and the DV timecode.
    /// </summary>
    public partial class DSVideoCaptureSource
    {
        /// <summary>
        /// Property set of the pin properties (AMPROPSETID_Pin) and its category property.
        /// </summary>
        private static readonly Guid PinPropertySet = new Guid("9B00F101-1567-11d1-B3F1-00AA003761C5");

        private const int PinCategoryProperty = 0;

        public DSVideoCaptureSource()
        {
        }

        public DSVideoCaptureSource(ILogger logger)
        {
            this.Logger = logger;
        }

        protected ILogger Logger { get; }

        /// <summary>
        /// The device's audio output pin, as <see cref="dsAudioOutputPin"/>.
        /// </summary>
        public IPin AudioOutputPin => this.dsAudioOutputPin;

        /// <summary>
        /// Name of the device's internal MPEG encoder to use.
        /// </summary>
        public string InternalMPEGEncoder { get; set; }

        /// <summary>
        /// The internal MPEG encoder's name, as <see cref="InternalMPEGEncoder"/>.
        /// </summary>
        public string MPEGEncName
        {
            get => this.InternalMPEGEncoder;
            set => this.InternalMPEGEncoder = value;
        }

        /// <summary>
        /// The output file, as <see cref="Filename"/>.
        /// </summary>
        public string FileName
        {
            get => this.Filename;
            set => this.Filename = value;
        }

        /// <summary>
        /// Resolution the DV decoder gives.
        /// </summary>
        public VFDVVideoResolution DVDecVideoRes { get; set; }

        /// <summary>
        /// The device's closed captions output pin (category CC, or VBI); null when it has none.
        /// </summary>
        public IPin dsCCOutputPin => FindOutputPinOfCategory(this.dsVideoIn?.Filter, PinCategory.CC) ?? FindOutputPinOfCategory(this.dsVideoIn?.Filter, PinCategory.VBI);

        /// <summary>
        /// The device's dropped frames counter, found through the capture graph builder on its capture
        /// pin, or on the filter itself.
        /// </summary>
        public void FindDroppedFramesIntf(ICaptureGraphBuilder2 captureGraphBuilder, out IAMDroppedFrames droppedFrames)
        {
            droppedFrames = null;
            var filter = this.dsVideoIn?.Filter;
            if (filter == null)
            {
                this.Logger?.Error("Unable to find dropped frames interface: no device filter.");
                return;
            }

            object found = null;
            if (captureGraphBuilder != null
                && captureGraphBuilder.FindInterface(PinCategory.Capture, MediaType.Video, filter, typeof(IAMDroppedFrames).GUID, out found) == 0)
            {
                droppedFrames = found as IAMDroppedFrames;
            }

            if (droppedFrames == null)
            {
                droppedFrames = filter as IAMDroppedFrames;
            }
        }

        /// <summary>
        /// The DV device's current timecode (as time) and frame number; null when the device reads
        /// no timecode.
        /// </summary>
        public Tuple<TimeSpan, uint> DVGetTimecode()
        {
            if (!(this.dsVideoIn?.Filter is IAMTimecodeReader reader))
            {
                return null;
            }

            var sample = new TimecodeSample { timecode = new Timecode() };
            if (reader.GetTimecode(ref sample) != 0)
            {
                return null;
            }

            // The packed BCD timecode holds hours, minutes, seconds and frames, two digits each.
            uint bcd = (uint)sample.timecode.dwFrames;
            int frames = FromBCD(bcd & 0xFF);
            int seconds = FromBCD((bcd >> 8) & 0xFF);
            int minutes = FromBCD((bcd >> 16) & 0xFF);
            int hours = FromBCD((bcd >> 24) & 0xFF);
            return new Tuple<TimeSpan, uint>(new TimeSpan(hours, minutes, seconds), (uint)frames);
        }

        /// <summary>
        /// The tuner, its TV audio (as found, null when the device has none) and the analog video
        /// decoder of the device, all found upstream of it.
        /// </summary>
        public void GetTVTunerInterfaces(ICaptureGraphBuilder2 captureGraphBuilder, out IAMTVTuner tvTuner, out object tvAudio, out IAMAnalogVideoDecoder videoDecoder)
        {
            this.GetTVTunerInterfaces(captureGraphBuilder, out tvTuner);
            tvAudio = null;
            videoDecoder = null;
            var filter = this.dsVideoIn?.Filter;
            if (captureGraphBuilder == null || filter == null)
            {
                return;
            }

            // The TV audio interface is identified by its IID (IAMTVAudio).
            if (captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, filter, new Guid("83EC1C30-23D1-11d1-99E6-00A0C9560266"), out object audio) == 0)
            {
                tvAudio = audio;
            }

            videoDecoder = filter as IAMAnalogVideoDecoder;
            if (videoDecoder == null && captureGraphBuilder.FindInterface(FindDirection.UpstreamOnly, null, filter, typeof(IAMAnalogVideoDecoder).GUID, out object decoder) == 0)
            {
                videoDecoder = decoder as IAMAnalogVideoDecoder;
            }
        }

        /// <summary>
        /// Writes the device's H264 stream from <paramref name="pin"/> straight into an MP4 file:
        /// muxer (named, or the GDCL / Monogram one) and file writer, with the device's audio when
        /// <paramref name="audio"/> is set.
        /// </summary>
        public bool H264DirectCapture(IFilterGraph2 filterGraph, IPin pin, string filename, bool audio, string muxerName, bool monogramMuxer)
        {
            var muxer = new DSBaseFilter(this.Logger) { Name = string.IsNullOrEmpty(muxerName) ? "MP4 mux" : muxerName };
            if (!muxer.InitCLSID(filterGraph, monogramMuxer ? Interfaces.DSFilterInitInfoConsts.MonogramMP4Muxer : Interfaces.DSFilterInitInfoConsts.GDCLMP4Muxer))
            {
                this.Logger?.Error("Unable to create MP4 muxer for H264 direct capture.");
                return false;
            }

            if (muxer.ConnectIn(filterGraph, pin, true, false, null) != 0)
            {
                this.Logger?.Error("Unable to connect H264 stream to MP4 muxer.");
                return false;
            }

            if (audio && this.dsAudioOutputPin != null && muxer.ConnectIn(filterGraph, this.dsAudioOutputPin, true, false, null) != 0)
            {
                this.Logger?.Error("Unable to connect audio to MP4 muxer.");
            }

            var writer = new DSFileWriter(this.Logger);
            if (!writer.Init(filterGraph, filename) || writer.ConnectIn(filterGraph, muxer) != 0)
            {
                this.Logger?.Error("Unable to write H264 direct capture to " + filename);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Direct capture of a Sensoray card: its H264 video pin (and audio) into the output file.
        /// </summary>
        public bool H264Sensoray(IFilterGraph2 filterGraph, bool audio)
        {
            var pin = this.dsVideoIn?.GetPinWithMediaTypeAndSubtype(PinDirection.Output, MediaType.Video, MediaSubType.H264, true) ?? this.dsVideoOutputPin;
            return pin != null && this.H264DirectCapture(filterGraph, pin, this.Filename, audio, null, false);
        }

        private static int FromBCD(uint value) => (int)(((value >> 4) * 10) + (value & 0x0F));

        private static IPin FindOutputPinOfCategory(IBaseFilter filter, Guid category)
        {
            if (filter == null || filter.EnumPins(out IEnumPins pins) != 0)
            {
                return null;
            }

            var pin = new IPin[1];
            IntPtr buffer = Marshal.AllocCoTaskMem(16);
            try
            {
                while (pins.Next(1, pin, IntPtr.Zero) == 0)
                {
                    if (pin[0].QueryDirection(out PinDirection direction) == 0 && direction == PinDirection.Output
                        && pin[0] is IKsPropertySet properties
                        && properties.Get(PinPropertySet, PinCategoryProperty, IntPtr.Zero, 0, buffer, 16, out int returned) == 0
                        && returned == 16
                        && (Guid)Marshal.PtrToStructure(buffer, typeof(Guid)) == category)
                    {
                        return pin[0];
                    }
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
            }

            return null;
        }
    }
}
