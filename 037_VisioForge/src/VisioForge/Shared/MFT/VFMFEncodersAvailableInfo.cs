using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// MFEncodersAvailableInfo
    /// </summary>
    public struct VFMFEncodersAvailableInfo
    {
        /// <summary>
        /// H.264 WIN encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool WIN_H264;

        /// <summary>
        /// H.264 QSV encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool QSV_H264;

        /// <summary>
        /// H.265 QSV encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool QSV_H265;

        /// <summary>
        /// H.264 NVENC encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool NVENC_H264;

        /// <summary>
        /// H.265 NVENC encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool NVENC_H265;

        /// <summary>
        /// AAC encoder available
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool WIN_AAC;

        /// <summary>
        /// H.264 AMD
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AMD_H264;

        /// <summary>
        /// H.265 AMD
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AMD_H265;
    }
}
