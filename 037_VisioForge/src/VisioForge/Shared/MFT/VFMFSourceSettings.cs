using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMF_SourceSettings
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFSourceSettings
    {
        /// <summary>
        /// DirectShow capture device name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string videoCaptureDevice;

        /// <summary>
        /// Video frame info
        /// </summary>
        public VFMFBaseVideoInfo videoInfo;

        /// <summary>
        /// Audio capture device
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string audioCaptureDevice;

        /// <summary>
        /// Audio frame info
        /// </summary>
        public VFMFBaseAudioInfo audioInfo;

        /// <summary>
        /// Audio volume level
        /// </summary>
        public double audioVolume;
    }
}
