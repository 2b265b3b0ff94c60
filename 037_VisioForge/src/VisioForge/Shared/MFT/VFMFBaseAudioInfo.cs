using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMF_BaseAudioInfo
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFBaseAudioInfo
    {
        /// <summary>
        /// BPS
        /// </summary>
        public int BPS;

        /// <summary>
        /// Channels
        /// </summary>
        public int Channels;

        /// <summary>
        /// Sample rate
        /// </summary>
        public int SampleRate;

        /// <summary>
        /// Format
        /// </summary>
        public VFMFAudioFormat Format;
    }
}
