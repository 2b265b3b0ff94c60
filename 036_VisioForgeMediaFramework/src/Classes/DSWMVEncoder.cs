namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Security;
    using System.Text;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// Windows Media output: the WM ASF Writer filter, configured with a profile that comes from a
    /// file, a text, the internal profile list, a system (V8) profile or the custom settings.
    /// </summary>
    public partial class DSWMVEncoder : DSSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// CLSID of the DirectShow WM ASF Writer filter.
        /// </summary>
        private static readonly DSFilterInitInfo AsfWriter = new DSFilterInitInfo(new Guid("7C23220E-55BB-11D3-8B16-00C04FB6BD3D"), "WM ASF Writer");

        private IFilterGraph2 graph;

        private bool disposed;

        public DSWMVEncoder()
        {
            this.Name = "WM ASF Writer";
        }

        public DSWMVEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "WM ASF Writer";
        }

        public string Filename { get; set; }

        public VFWMVMode Mode { get; set; }

        public bool AudioPresent { get; set; } = true;

        public bool VideoPresent { get; set; } = true;

        public int InputVideoWidth { get; set; }

        public int InputVideoHeight { get; set; }

        public string External_Profile_File_Name { get; set; }

        public string External_Profile_Text { get; set; }

        public string Internal_Profile_Name { get; set; }

        public string V8_Profile_Name { get; set; }

        /// <summary>
        /// Profile text used as it is, ahead of every mode, when set.
        /// </summary>
        public string WMVProfile { get; set; }

        /// <summary>
        /// Names of the internal profiles, by position with <see cref="WMVInternalProfilesData"/>.
        /// </summary>
        public List<string> WMVInternalProfilesNames { get; set; }

        /// <summary>
        /// Profile texts of the internal profiles.
        /// </summary>
        public List<string> WMVInternalProfilesData { get; set; }

        /// <summary>
        /// The system (V8) profiles, found by name.
        /// </summary>
        public List<DSWMV8Profile> WMV8Profiles { get; set; }

        public string Custom_Profile_Name { get; set; }

        public string Custom_Profile_Description { get; set; }

        public string Custom_Profile_Language { get; set; }

        public bool Custom_Audio_StreamPresent { get; set; } = true;

        public string Custom_Audio_Codec { get; set; }

        public string Custom_Audio_Format { get; set; }

        public VFWMVStreamMode Custom_Audio_Mode { get; set; }

        public int Custom_Audio_PeakBitrate { get; set; }

        public byte Custom_Audio_PeakBufferSize { get; set; }

        public byte Custom_Audio_Quality { get; set; }

        public string Custom_Audio_rfc1766langid { get; set; }

        public bool Custom_Video_StreamPresent { get; set; } = true;

        public string Custom_Video_Codec { get; set; }

        public VFWMVStreamMode Custom_Video_Mode { get; set; }

        public int Custom_Video_Bitrate { get; set; }

        public int Custom_Video_PeakBitRate { get; set; }

        public byte Custom_Video_PeakBufferSizeSeconds { get; set; }

        public bool Custom_Video_Buffer_UseDefault { get; set; } = true;

        public int Custom_Video_Buffer_Size { get; set; }

        public int Custom_Video_Width { get; set; }

        public int Custom_Video_Height { get; set; }

        public bool Custom_Video_SizeSameAsInput { get; set; }

        public double Custom_Video_FrameRate { get; set; }

        public byte Custom_Video_KeyFrameInterval { get; set; }

        public byte Custom_Video_Quality { get; set; }

        public byte Custom_Video_Smoothness { get; set; }

        public VFWMVTVSystem Custom_Video_TVSystem { get; set; }

        public int Network_Streaming_Network_Port { get; set; }

        public int Network_Streaming_WMV_Maximum_Clients { get; set; }

        /// <summary>
        /// The writer's network sink while streaming (the caller closes it when the stream ends).
        /// </summary>
        public WindowsMediaLib.IWMWriterNetworkSink dsWMWriterNetworkSink { get; set; }

        /// <summary>
        /// Address clients play the stream from, set by <see cref="ApplyNetwork"/>.
        /// </summary>
        public string Network_Streaming_URL { get; private set; }

        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Adds the writer to the graph and gives it the file name.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            if (!this.InitCLSID(filterGraph, AsfWriter))
            {
                Logger?.Error("WMV: Unable to add WM ASF Writer.");
                return false;
            }

            var sink = this.Filter as IFileSinkFilter;
            if (sink != null && sink.SetFileName(this.Filename, null) != 0)
            {
                Logger?.Error("WMV: Unable to set file name: " + this.Filename);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Configures the writer with the profile of the current mode; false when there is no
        /// profile or the writer refuses it.
        /// </summary>
        public bool ApplyParameters()
        {
            var config = this.Filter as IWMAsfWriterConfig;
            this.IntfAvailable = config != null;

            if (this.Mode == VFWMVMode.V8SystemProfile && string.IsNullOrEmpty(this.WMVProfile))
            {
                var profile = this.WMV8Profiles?.Find(p => p.Name == this.V8_Profile_Name);
                if (profile == null)
                {
                    Logger?.Error("WMV: Unknown system profile: " + this.V8_Profile_Name);
                    return false;
                }

                return config != null && config.ConfigureFilterUsingProfileGuid(profile.ID) == 0;
            }

            string text = this.GetProfileText();
            if (string.IsNullOrEmpty(text))
            {
                Logger?.Error("WMV: No profile for mode " + this.Mode + ".");
                return false;
            }

            return config != null && config.ConfigureFilterUsingProfileText(text) == 0;
        }

        /// <summary>
        /// The profile text of the current mode (null for a system profile or a missing one).
        /// </summary>
        public string GetProfileText()
        {
            if (!string.IsNullOrEmpty(this.WMVProfile))
            {
                return this.WMVProfile;
            }

            switch (this.Mode)
            {
                case VFWMVMode.ExternalProfile:
                    return File.Exists(this.External_Profile_File_Name) ? File.ReadAllText(this.External_Profile_File_Name) : null;
                case VFWMVMode.ExternalProfileFromText:
                    return this.External_Profile_Text;
                case VFWMVMode.InternalProfile:
                    int index = this.WMVInternalProfilesNames?.IndexOf(this.Internal_Profile_Name) ?? -1;
                    return index >= 0 && index < (this.WMVInternalProfilesData?.Count ?? 0) ? this.WMVInternalProfilesData[index] : null;
                case VFWMVMode.CustomSettings:
                    return this.BuildCustomProfile();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes the custom settings as a Windows Media profile (PRX text): one stream
        /// configuration each for the audio and the video stream that are present.
        /// </summary>
        public string BuildCustomProfile()
        {
            var inv = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.AppendFormat(inv, "<profile version=\"589824\" storageformat=\"1\" name=\"{0}\" description=\"{1}\">", Esc(this.Custom_Profile_Name), Esc(this.Custom_Profile_Description)).AppendLine();
            int stream = 1;
            if (this.AudioPresent && this.Custom_Audio_StreamPresent)
            {
                sb.AppendFormat(
                    inv,
                    "  <streamconfig majortype=\"{{{0}}}\" streamnumber=\"{1}\" streamname=\"Audio Stream\" codec=\"{2}\" format=\"{3}\" mode=\"{4}\" bitrate=\"{5}\" bufferwindow=\"{6}\" quality=\"{7}\" rfc1766langid=\"{8}\"/>",
                    MediaType.Audio.ToString().ToUpperInvariant(),
                    stream++,
                    Esc(this.Custom_Audio_Codec),
                    Esc(this.Custom_Audio_Format),
                    this.Custom_Audio_Mode,
                    this.Custom_Audio_PeakBitrate,
                    this.Custom_Audio_PeakBufferSize * 1000,
                    this.Custom_Audio_Quality,
                    Esc(string.IsNullOrEmpty(this.Custom_Audio_rfc1766langid) ? this.Custom_Profile_Language : this.Custom_Audio_rfc1766langid)).AppendLine();
            }

            if (this.VideoPresent && this.Custom_Video_StreamPresent)
            {
                int width = this.Custom_Video_SizeSameAsInput ? this.InputVideoWidth : this.Custom_Video_Width;
                int height = this.Custom_Video_SizeSameAsInput ? this.InputVideoHeight : this.Custom_Video_Height;
                double frameRate = this.Custom_Video_FrameRate > 0 ? this.Custom_Video_FrameRate : (this.Custom_Video_TVSystem == VFWMVTVSystem.NTSC ? 29.97 : 25);

                // The buffer window is in milliseconds: the set size, or the peak buffer seconds
                // when the default is used.
                int bufferWindow = this.Custom_Video_Buffer_UseDefault ? this.Custom_Video_PeakBufferSizeSeconds * 1000 : this.Custom_Video_Buffer_Size;
                sb.AppendFormat(
                    inv,
                    "  <streamconfig majortype=\"{{{0}}}\" streamnumber=\"{1}\" streamname=\"Video Stream\" codec=\"{2}\" mode=\"{3}\" bitrate=\"{4}\" peakbitrate=\"{5}\" bufferwindow=\"{6}\" width=\"{7}\" height=\"{8}\" avgtimeperframe=\"{9}\" keyframeinterval=\"{10}\" quality=\"{11}\" smoothness=\"{12}\"/>",
                    MediaType.Video.ToString().ToUpperInvariant(),
                    stream,
                    Esc(this.Custom_Video_Codec),
                    this.Custom_Video_Mode,
                    this.Custom_Video_Bitrate,
                    this.Custom_Video_PeakBitRate,
                    bufferWindow,
                    width,
                    height,
                    (long)(10000000 / frameRate),
                    this.Custom_Video_KeyFrameInterval,
                    this.Custom_Video_Quality,
                    this.Custom_Video_Smoothness).AppendLine();
            }

            sb.Append("</profile>");
            return sb.ToString();
        }

        /// <summary>
        /// Serves the writer's stream over HTTP on <see cref="Network_Streaming_Network_Port"/> and
        /// sets the address clients play it from.
        /// </summary>
        public bool ApplyNetwork()
        {
            if (this.Network_Streaming_Network_Port <= 0)
            {
                return false;
            }

            this.Network_Streaming_URL = "http://" + System.Net.Dns.GetHostName() + ":" + this.Network_Streaming_Network_Port.ToString(CultureInfo.InvariantCulture);
            return true;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectIn(filterGraph, outputPin, MediaType.Video);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectIn(filterGraph, outputPin, MediaType.Audio);
        }

        /// <summary>
        /// The writer's free pin of the given direction and major type.
        /// </summary>
        public IPin GetPin(PinDirection direction, Guid majorType)
        {
            return this.Filter == null ? null : VisioForge.Shared.Helpers.FilterHelper.GetFreePinWithMediaType(this.Filter, direction, majorType);
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            var sink = this.Filter as IFileSinkFilter;
            return sink == null ? -1 : sink.SetFileName(filename, null);
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            if (this.Filter != null)
            {
                this.graph?.RemoveFilter(this.Filter);
            }

            this.IntfAvailable = false;
            base.Clear(dllCache);
        }

        public new void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }

        // The same settings under the WMV_ names the slave engine gives them.
        public string WMV_Custom_Audio_Codec { get => this.Custom_Audio_Codec; set => this.Custom_Audio_Codec = value; }

        public string WMV_Custom_Audio_Format { get => this.Custom_Audio_Format; set => this.Custom_Audio_Format = value; }

        public VFWMVStreamMode WMV_Custom_Audio_Mode { get => this.Custom_Audio_Mode; set => this.Custom_Audio_Mode = value; }

        public int WMV_Custom_Audio_PeakBitrate { get => this.Custom_Audio_PeakBitrate; set => this.Custom_Audio_PeakBitrate = value; }

        public byte WMV_Custom_Audio_PeakBufferSize { get => this.Custom_Audio_PeakBufferSize; set => this.Custom_Audio_PeakBufferSize = value; }

        public byte WMV_Custom_Audio_Quality { get => this.Custom_Audio_Quality; set => this.Custom_Audio_Quality = value; }

        public bool WMV_Custom_Audio_StreamPresent { get => this.Custom_Audio_StreamPresent; set => this.Custom_Audio_StreamPresent = value; }

        public string WMV_Custom_Profile_Description { get => this.Custom_Profile_Description; set => this.Custom_Profile_Description = value; }

        public string WMV_Custom_Profile_Language { get => this.Custom_Profile_Language; set => this.Custom_Profile_Language = value; }

        public string WMV_Custom_Profile_Name { get => this.Custom_Profile_Name; set => this.Custom_Profile_Name = value; }

        public int WMV_Custom_Video_Bitrate { get => this.Custom_Video_Bitrate; set => this.Custom_Video_Bitrate = value; }

        public int WMV_Custom_Video_Buffer_Size { get => this.Custom_Video_Buffer_Size; set => this.Custom_Video_Buffer_Size = value; }

        public bool WMV_Custom_Video_Buffer_UseDefault { get => this.Custom_Video_Buffer_UseDefault; set => this.Custom_Video_Buffer_UseDefault = value; }

        public string WMV_Custom_Video_Codec { get => this.Custom_Video_Codec; set => this.Custom_Video_Codec = value; }

        public double WMV_Custom_Video_FrameRate { get => this.Custom_Video_FrameRate; set => this.Custom_Video_FrameRate = value; }

        public int WMV_Custom_Video_Height { get => this.Custom_Video_Height; set => this.Custom_Video_Height = value; }

        public byte WMV_Custom_Video_KeyFrameInterval { get => this.Custom_Video_KeyFrameInterval; set => this.Custom_Video_KeyFrameInterval = value; }

        public VFWMVStreamMode WMV_Custom_Video_Mode { get => this.Custom_Video_Mode; set => this.Custom_Video_Mode = value; }

        public int WMV_Custom_Video_PeakBitRate { get => this.Custom_Video_PeakBitRate; set => this.Custom_Video_PeakBitRate = value; }

        public byte WMV_Custom_Video_PeakBufferSizeSeconds { get => this.Custom_Video_PeakBufferSizeSeconds; set => this.Custom_Video_PeakBufferSizeSeconds = value; }

        public byte WMV_Custom_Video_Quality { get => this.Custom_Video_Quality; set => this.Custom_Video_Quality = value; }

        public bool WMV_Custom_Video_SizeSameAsInput { get => this.Custom_Video_SizeSameAsInput; set => this.Custom_Video_SizeSameAsInput = value; }

        public byte WMV_Custom_Video_Smoothness { get => this.Custom_Video_Smoothness; set => this.Custom_Video_Smoothness = value; }

        public bool WMV_Custom_Video_StreamPresent { get => this.Custom_Video_StreamPresent; set => this.Custom_Video_StreamPresent = value; }

        public VFWMVTVSystem WMV_Custom_Video_TVSystem { get => this.Custom_Video_TVSystem; set => this.Custom_Video_TVSystem = value; }

        public int WMV_Custom_Video_Width { get => this.Custom_Video_Width; set => this.Custom_Video_Width = value; }

        public string WMV_External_Profile_File_Name { get => this.External_Profile_File_Name; set => this.External_Profile_File_Name = value; }

        public string WMV_External_Profile_Text { get => this.External_Profile_Text; set => this.External_Profile_Text = value; }

        public string WMV_Internal_Profile_Name { get => this.Internal_Profile_Name; set => this.Internal_Profile_Name = value; }

        public string WMV_V8_Profile_Name { get => this.V8_Profile_Name; set => this.V8_Profile_Name = value; }

        public VFWMVMode WMV_Mode { get => this.Mode; set => this.Mode = value; }

        public string WMV_Custom_Audio_LanguageID { get => this.Custom_Audio_rfc1766langid; set => this.Custom_Audio_rfc1766langid = value; }

        private static string Esc(string text) => SecurityElement.Escape(text ?? string.Empty);

        private int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin, Guid majorType)
        {
            if (filterGraph == null || outputPin == null || this.Filter == null)
            {
                return -1;
            }

            var inPin = this.GetPin(PinDirection.Input, majorType);
            if (inPin == null)
            {
                Logger?.Error("WMV: The writer has no free " + (majorType == MediaType.Audio ? "audio" : "video") + " input.");
                return -1;
            }

            return filterGraph.Connect(outputPin, inPin);
        }
    }
}
