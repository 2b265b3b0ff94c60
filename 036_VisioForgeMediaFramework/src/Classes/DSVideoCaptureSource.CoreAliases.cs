namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the capture core (VideoCaptureCore's PIP, source and call-proxy pieces) sets and calls on the video capture source under
    /// its own names: the video output pin, the device path, the settings of a picture-in-picture device, the
    /// Decklink timecode source, and the format and decoder steps (forwards to the members that do them).
    /// </summary>
    public partial class DSVideoCaptureSource
    {
        /// <summary>The device's video output pin (null before the device is in a graph).</summary>
        public IPin VideoOutputPin => this.dsVideoOutputPin;

        /// <summary>The device's path (a name starting with \\?\), as <see cref="DevicePath"/>.</summary>
        public string MonikerName
        {
            get => this.DevicePath;
            set => this.DevicePath = value;
        }

        /// <summary>Whether the device's own audio is captured too (off for picture-in-picture devices).</summary>
        public bool CaptureAudio { get; set; }

        /// <summary>The audio device that goes with the video device (empty: none).</summary>
        public string AudioDeviceName { get; set; }

        /// <summary>Whether the closed captions the device gives are read.</summary>
        public bool UseClosedCaptions { get; set; }

        /// <summary>Where the Decklink card takes the captured timecode from (the core's name of it).</summary>
        public DecklinkCaptureTimecodeSource DecklinkInputCaptureTimecode
        {
            get => this.DecklinkCaptureTimecodeSource;
            set => this.DecklinkCaptureTimecodeSource = value;
        }

        /// <summary>Whether raw frames are grabbed from the device (the core's call form of <see cref="VideoRAWSampleGrabber"/>).</summary>
        public void UseRAWSampleGrabber(bool use) => this.VideoRAWSampleGrabber = use;

        /// <summary>The format step of the core's start, as <see cref="ApplyVideoFormat(string, bool, double)"/>.</summary>
        public bool ApplyDeviceFormat(IFilterGraph2 filterGraph, string format, bool useBest, double frameRate, MediaDevices mediaDevices) => this.ApplyVideoFormat(format, useBest, frameRate);

        public bool ApplyVideoFormat(IFilterGraph2 filterGraph, string format, bool useBest, double frameRate, MediaDevices mediaDevices) => this.ApplyVideoFormat(format, useBest, frameRate);

        /// <summary>The format step of a picture-in-picture device, as <see cref="ApplyVideoFormat(string, bool, double)"/>.</summary>
        public void SetVideoFormat(IFilterGraph2 filterGraph, string format, double frameRate, bool useBest, MediaDevices mediaDevices) => this.ApplyVideoFormat(format, useBest, frameRate);

        /// <summary>After the format step: the video output pin is looked up again.</summary>
        public bool InitVideoOutput(IFilterGraph2 filterGraph) => this.FindVideoOutputPin();

        /// <summary>
        /// A device without a plain video output: its MPEG-2 stream goes through the demultiplexer and decoders of
        /// the graph the device is in; true when a video output pin comes out.
        /// </summary>
        public bool InitVideoDecoder()
        {
            IBaseFilter device = this.videoInFilter?.Filter;
            if (device == null || device.QueryFilterInfo(out FilterInfo info) != 0 || info.pGraph == null)
            {
                return false;
            }

            try
            {
                return this.ConnectRemainingStreams(info.pGraph as IFilterGraph2) && this.dsVideoOutputPin != null;
            }
            finally
            {
                Marshal.ReleaseComObject(info.pGraph);
            }
        }
    }
}
