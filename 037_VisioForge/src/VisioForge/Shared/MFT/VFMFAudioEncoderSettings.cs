using System.Runtime.InteropServices;

using VisioForge.Types;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMFAudioEncoderSettings
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFAudioEncoderSettings
    {
        /// <summary>
        /// Encoder type
        /// </summary>
        public VFMFAudioEncoder Encoder;

        /// <summary>
        /// Output average bitrate (kbps)
        /// </summary>
        public int Bitrate;

        /// <summary>
        /// Amplify (dB), -100 to disable
        /// </summary>
        public double AmplifyLevel;
    }
}
