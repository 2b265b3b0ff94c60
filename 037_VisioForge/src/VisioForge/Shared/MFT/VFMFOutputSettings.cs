using System.Runtime.InteropServices;

using VisioForge.Types;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMFOutputSettings
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFOutputSettings
    {
        /// <summary>
        /// Video settings
        /// </summary>
        public VFMFVideoEncoderSettings Video;

        /// <summary>
        /// Audio settings
        /// </summary>
        public VFMFAudioEncoderSettings Audio;

        /// <summary>
        /// Output filename
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Filename;

        /// <summary>
        /// Muxer type
        /// </summary>
        public VFMFMuxer Muxer;

        /// <summary>
        /// Live HLS-related settings
        /// </summary>
        public VFHLSSettings HLSSettings;
    }
}
