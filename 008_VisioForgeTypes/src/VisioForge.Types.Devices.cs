namespace VisioForge.Types
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Whether a card entry captures (input) or plays out (output).
    /// </summary>
    public enum VFDecklinkDeviceMode
    {
        dmIn = 0,

        dmOut = 1
    }

    /// <summary>
    /// Display modes of the capture cards; the numbers are those of the card SDK's display mode list
    /// (VisioForge.Shared.Decklink.SDK._BMDDisplayMode), so the two convert by a cast.
    /// </summary>
    public enum DecklinkVideoMode
    {
        FormatNTSC = 0,
        FormatNTSCp = 1,
        FormatNTSC2398 = 2,
        FormatPAL = 3,
        FormatPALp = 4,
        Format1080p2398 = 5,
        Format1080psf2398 = 6,
        Format1080p2400 = 7,
        Format1080p25 = 8,
        Format1080i50 = 9,
        Format1080p2997 = 10,
        Format1080i5994 = 11,
        Format1080p30 = 12,
        Format1080i6000 = 13,
        Format1080p50 = 14,
        Format1080p5994 = 15,
        Format1080p6000 = 16,
        Format720p50 = 17,
        Format720p5994 = 18,
        Format720p60 = 19,
        Format2KDCI2398 = 20,
        Format2KDCI24 = 21,
        Format2KDCI25 = 22,
        Format4K2398 = 23,
        Format4K24 = 24,
        Format4K25 = 25,
        Format4K2997 = 26,
        Format4K30 = 27,
        Format4K50 = 28,
        Format4K5994 = 29,
        Format4K60 = 30,
        Format4KDCI2398 = 31,
        Format4KDCI24 = 32,
        Format4KDCI25 = 33,
        FormatUnknown = 34,
        Format2K2398 = 35,
        Format2K24 = 36,
        Format2K25 = 37,
        FormatRaw12 = 38,
        FormatRaw24 = 39,
        FormatCintelRaw = 40
    }

    /// <summary>
    /// One video format of a capture card. Formats are equal when name, mode, size and rate are;
    /// lists of them sort by name.
    /// </summary>
    public class DecklinkVideoFormat : ICloneable, IComparable<DecklinkVideoFormat>
    {
        public string Name { get; set; }

        public DecklinkVideoMode Mode { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public double FrameRate { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public int CompareTo(DecklinkVideoFormat other)
        {
            return other == null ? 1 : string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DecklinkVideoFormat;
            return other != null && Name == other.Name && Mode == other.Mode && Width == other.Width && Height == other.Height && FrameRate.Equals(other.FrameRate);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ (int)Mode;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Base of the device entries: the details are filled lazily, on the first read, by raising
    /// OnInitiateRequired (the device list's handler builds a graph for the device and calls Fill).
    /// </summary>
    public abstract class CaptureDeviceInfoBase
    {
        private bool initiated;

        protected CaptureDeviceInfoBase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string DevicePath { get; protected set; }

        public bool DialogDefault { get; protected set; }

        public bool DialogFormat { get; protected set; }

        public bool DialogDisplay { get; protected set; }

        public bool DialogTVTuner { get; protected set; }

        public bool DialogCapture { get; protected set; }

        public bool DialogCrossbar { get; protected set; }

        public event EventHandler<EventArgs> OnInitiateRequired;

        /// <summary>
        /// Asks once for the details to be filled.
        /// </summary>
        protected void Initiate()
        {
            if (initiated)
            {
                return;
            }

            initiated = true;
            OnInitiateRequired?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Which property pages the device's filter offers.
        /// </summary>
        public void FillDialogs(bool source, bool format, bool display, bool tvTuner, bool capture, bool crossbar)
        {
            DialogDefault = source;
            DialogFormat = format;
            DialogDisplay = display;
            DialogTVTuner = tvTuner;
            DialogCapture = capture;
            DialogCrossbar = crossbar;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class VideoCaptureDeviceInfo : CaptureDeviceInfoBase
    {
        private List<string> videoFormats = new List<string>();

        private List<string> frameRates = new List<string>();

        private List<string> audioFormats = new List<string>();

        public VideoCaptureDeviceInfo(string name) : base(name)
        {
        }

        public string DeviceID { get; private set; }

        public VFDeviceType DeviceType { get; private set; }

        public object TVTuner { get; private set; }

        public bool AudioOutput { get; private set; }

        public bool Crossbar { get; private set; }

        public List<string> VideoFormats
        {
            get { Initiate(); return videoFormats; }
        }

        public List<string> VideoFrameRates
        {
            get { Initiate(); return frameRates; }
        }

        public List<string> AudioFormats
        {
            get { Initiate(); return audioFormats; }
        }

        public void Fill(string deviceID, VFDeviceType deviceType, object tvTuner, bool haveAudioOutput, bool crossbar, List<string> videoList, List<string> allFrameRates, List<string> audioList)
        {
            DeviceID = deviceID;
            DeviceType = deviceType;
            TVTuner = tvTuner;
            AudioOutput = haveAudioOutput;
            Crossbar = crossbar;
            videoFormats = videoList;
            frameRates = allFrameRates;
            audioFormats = audioList;
        }
    }

    public class AudioCaptureDeviceInfo : CaptureDeviceInfoBase
    {
        private List<string> lines = new List<string>();

        private List<string> formats = new List<string>();

        public AudioCaptureDeviceInfo(string name) : base(name)
        {
        }

        public List<string> Lines
        {
            get { Initiate(); return lines; }
        }

        public List<string> Formats
        {
            get { Initiate(); return formats; }
        }

        public void Fill(List<string> lineList, List<string> formatList, string devicePath)
        {
            lines = lineList;
            formats = formatList;
            DevicePath = devicePath;
        }
    }

    public class DecklinkDeviceInfo : CaptureDeviceInfoBase
    {
        private List<DecklinkVideoFormat> videoFormats = new List<DecklinkVideoFormat>();

        private List<string> audioFormats = new List<string>();

        public DecklinkDeviceInfo(string name, VFDecklinkDeviceMode mode) : base(name)
        {
            Mode = mode;
        }

        public VFDecklinkDeviceMode Mode { get; private set; }

        public uint PersistentID { get; private set; }

        public uint TopologyID { get; private set; }

        public bool AudioCapture { get; private set; }

        public List<DecklinkVideoFormat> VideoFormats
        {
            get { Initiate(); return videoFormats; }
        }

        public List<string> AudioFormats
        {
            get { Initiate(); return audioFormats; }
        }

        public void FillIDs(uint persistentID, uint topologyID)
        {
            PersistentID = persistentID;
            TopologyID = topologyID;
        }

        public void Fill(string devicePath, VFDecklinkDeviceMode mode, bool audioCapture, List<DecklinkVideoFormat> videoList, List<string> audioList)
        {
            DevicePath = devicePath;
            Mode = mode;
            AudioCapture = audioCapture;
            videoFormats = videoList;
            audioFormats = audioList;
        }
    }
}
