// Members of the MP4 output settings that the editor's core sets and reads (VideoEditCore 24, 26, 32, 33) and the
// capture code never used: only those, typed as the encoder settings they are handed to.
namespace VisioForge.Types
{
    public partial class VFMP4OutputH264Settings
    {
        /// <summary>Average bitrate; the editor derives an unset Bitrate (twice it) and MinBitrate from it.</summary>
        public int AvgBitrate { get; set; }
    }

    public partial class VFMP4Output
    {
        public VFMP4AudioEncoder AudioFormat { get; set; }

        public VFMP3Output Audio_LAME { get; set; }

        public bool Audio_Use_keyframes { get; set; }

        public VideoCropSettings Video_Crop { get; set; }

        public VFMP4OutputNVENCSettings Video_NVENC { get; set; } = new VFMP4OutputNVENCSettings();

        /// <summary>The encoder's profile mode, handed to the MP4 encoder as it is.</summary>
        public int ProfileMode { get; set; }
    }
}
