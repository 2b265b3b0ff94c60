using System.Runtime.InteropServices;

using VisioForge.Types;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMFVideoEncoderSettings
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFVideoEncoderSettings
    {
        /// <summary>
        /// Video encoder
        /// </summary>
        public VFMFVideoEncoder Encoder;

        /// <summary>
        /// Average output bitrate (kbps)
        /// </summary>
        public int AvgBitrate;

        /// <summary>
        /// Maximum output bitrate for VBR (kbps)
        /// </summary>
        public int MaxBitrate;

        /// <summary>
        /// Output quality (Quality VBR mode)
        /// </summary>
        public int Quality;

        /// <summary>
        /// Context adaptive binary arithmetic coding (CABAC) entropy encoding
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool CABAC;

        /// <summary>
        /// H.264 specific profile for our H.264/AVC applicaitons
        /// </summary>
        public VFMFH264Profile H264Profile;

        /// <summary>
        /// H.264 level
        /// </summary>
        public VFMFH264Level H264Level;

        /// <summary>
        /// Bitrate mode
        /// </summary>
        public VFMFCommonRateControlMode RateControlMode;

        /// <summary>
        /// Interlace mode
        /// </summary>
        public VFMFVideoInterlaceMode InterlaceMode;

        /// <summary>
        /// Output custom pixel aspect ratio X
        /// </summary>
        public int CustomAspectRatioX;

        /// <summary>
        /// Output custom pixel aspect ratio Y
        /// </summary>
        public int CustomAspectRatioY;

        /// <summary>
        /// Adaptive mode
        /// </summary>
        public VFMFAdaptiveMode AdaptiveMode;

        /// <summary>
        /// Low latency mode
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool LowLatencyMode;

        /// <summary>
        /// The GOP size
        /// </summary>
        public int MaxKeyFrameSpacing;

        /// <summary>
        /// Balance between speed and encoding quality (0 - 100)
        /// </summary>
        public int QualityVsSpeed;

        /// <summary>
        /// Max internal GOP size (MPEG2 only)
        /// </summary>
        public int MPVGOPSize;

        /// <summary>
        /// QP used
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool QPUsed;

        /// <summary>
        /// QP
        /// </summary>
        public H264QP QP;

        /// <summary>
        /// Min QP
        /// </summary>
        public int MinQP;

        /// <summary>
        /// Max QP
        /// </summary>
        public int MaxQP;

        /// <summary>
        /// H.264 Frame type QP
        /// </summary>
        public H264QP FrameTypeQP;

        /// <summary>
        /// H.264 number of reference frames
        /// </summary>
        public int MaxNumRefFrame;

        /// <summary>
        /// H.264 default picture B count
        /// </summary>
        public int DefaultBPictureCount;
    }
}
