using System;
using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// MFT SDK 64-bit
    /// </summary>
    public static class MFT64
    {
        /// <summary>
        /// Initialize the class
        /// </summary>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr Init();

        /// <summary>
        /// Start capture (disable preview/playback)
        /// </summary>
        /// <param name="core">Instance</param>
        /// <param name="output_settings">Output settings</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void StartCapture(IntPtr core, VFMFOutputSettings output_settings);

        /// <summary>
        /// Start preview/playback (easy way)
        /// </summary>
        /// <param name="core">Instance</param>
        /// <param name="source_settings">Source settings</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void Start(IntPtr core, VFMFSourceSettings  source_settings);

        /// <summary>
        /// Stop capturing (preview/playback)
        /// </summary>
        /// <param name="core">Instance</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void Stop(IntPtr core);

        /// <summary>
        /// Stop capturing
        /// </summary>
        /// <param name="core">Instance</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void StopCapture(IntPtr core);

        /// <summary>
        /// Gets the video capture device count.
        /// </summary>
        /// <param name="core">The core.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetVideoCaptureDeviceCount(IntPtr core);

        /// <summary>
        /// Gets the video capture device name.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="index">The index.</param>
        /// <param name="name">The name.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetVideoCaptureDeviceName(IntPtr core, int index,
            [MarshalAs(UnmanagedType.LPWStr)] out string name);

        /// <summary>
        /// Gets the audio capture device count.
        /// </summary>
        /// <param name="core">The core.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetAudioCaptureDeviceCount(IntPtr core);

        /// <summary>
        /// Gets the audio capture device name.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="index">The index.</param>
        /// <param name="name">The name.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetAudioCaptureDeviceName(IntPtr core, int index,
            [MarshalAs(UnmanagedType.LPWStr)] out string name);

        /// <summary>
        /// Sets the video callback.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="handler">The handler.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetVideoCallback(IntPtr core, VideoFrameCallback handler);

        /// <summary>
        /// Sets the audio callback.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="handler">The handler.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetAudioCallback(IntPtr core, AudioFrameCallback handler);

        /// <summary>
        /// Sets the error callback.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="handler">The handler.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetErrorCallback(IntPtr core, ERRORCALLBACK handler);

        /// <summary>
        /// Sets the zoom.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="zoom">The zoom.</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetZoom(IntPtr core, int zoom);

        /// <summary>
        /// Create MP4 encoder instance
        /// </summary>
        /// <param name="videoInfo">Input video info</param>
        /// <param name="audioInfo">Input audio info</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4EncoderCreate(VFMFBaseVideoInfo videoInfo, VFMFBaseAudioInfo audioInfo);

        /// <summary>
        /// Destroy MP4 encoder instance
        /// </summary>
        /// <param name="core">Instance</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4EncoderDestroy(IntPtr core);

        /// <summary>
        /// Start MP4 encoding
        /// </summary>
        /// <param name="core">Instance</param>
        /// <param name="output_settings">Output settings</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int MP4EncoderStart(IntPtr core, VFMFOutputSettings output_settings);

        /// <summary>
        /// Stop MP4 encoding
        /// </summary>
        /// <param name="core">Instance</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int MP4EncoderStop(IntPtr core);

        /// <summary>
        /// Push video frame to the encoder
        /// </summary>
        /// <param name="core">Instance</param>
        /// <param name="frame">Video frame</param>
        /// <param name="flip">Flip frame</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int MP4EncoderPushVideoFrame(IntPtr core, ref RAWVideoFrame frame, [In, MarshalAs(UnmanagedType.Bool)] bool flip);

        /// <summary>
        /// Push audio frame to the encoder
        /// </summary>
        /// <param name="core">Instance</param>
        /// <param name="frame">Audio frame</param>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int MP4EncoderPushAudioFrame(IntPtr core, ref RAWAudioFrame frame);

        /// <summary>
        /// AudioGetLevel
        /// </summary>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void AudioGetLevel(ref RAWAudioFrame frame, out double levelPerc1, out double levelPerc2,
            out double levelDB1, out double levelDB2);

        /// <summary>
        /// GetEncodersAvailable
        /// </summary>
        [DllImport("VisioForge_MFT64.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetEncodersAvailable(ref VFMFEncodersAvailableInfo info);
    }
}
