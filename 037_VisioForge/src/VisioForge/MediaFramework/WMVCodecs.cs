namespace VisioForge.MediaFramework
{
    using System.Collections.Generic;
    using DirectShowLib;
    using VisioForge.Types;

    /// <summary>
    /// A Windows Media audio codec and the formats it offers.
    /// </summary>
    public class WMVAudioCodec
    {
        public string Name { get; set; }

        public List<WMVAudioCodecFormat> Formats { get; } = new List<WMVAudioCodecFormat>();
    }

    /// <summary>
    /// One format of a Windows Media audio codec.
    /// </summary>
    public class WMVAudioCodecFormat
    {
        public string Name { get; set; }

        public VFWMVStreamMode Mode { get; set; }

        public int Bitrate { get; set; }

        public byte Quality { get; set; }

        public int SampleRate { get; set; }

        public byte Channels { get; set; }

        public byte BPS { get; set; }

        public AMMediaType WMMT { get; set; }
    }

    /// <summary>
    /// A Windows Media video codec and the formats it offers.
    /// </summary>
    public class WMVVideoCodec
    {
        public string Name { get; set; }

        public List<WMVVideoCodecFormat> Formats { get; } = new List<WMVVideoCodecFormat>();
    }

    /// <summary>
    /// One format of a Windows Media video codec.
    /// </summary>
    public class WMVVideoCodecFormat
    {
        public string Name { get; set; }

        public VFWMVStreamMode Mode { get; set; }

        public AMMediaType WMMT { get; set; }
    }
}
