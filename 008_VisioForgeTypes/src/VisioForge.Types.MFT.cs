using System.Runtime.InteropServices;

namespace VisioForge.Types
{
    /// <summary>
    /// Container written by the Media Foundation muxer.
    /// </summary>
    public enum VFMFMuxer
    {
        MP4 = 0,
        MKV = 1,
        MOV = 2,
        MPEGTS = 3,
        FFMPEG = 4,

        // Values only the capture code uses
        HLS
    }

    /// <summary>
    /// Media Foundation video encoder.
    /// </summary>
    public enum VFMFVideoEncoder
    {
        MSH264 = 0,
        QSVH264 = 1,
        QSVH265 = 2,
        NVENCH264 = 3,
        NVENCH265 = 4,
        AMDH264 = 5,
        AMDH265 = 6
    }

    /// <summary>
    /// Media Foundation audio encoder.
    /// </summary>
    public enum VFMFAudioEncoder
    {
        MSAAC = 0
    }

    /// <summary>
    /// H264 profile (eAVEncH264VProfile values).
    /// </summary>
    public enum VFMFH264Profile
    {
        Unknown = 0,
        Simple = 66,
        Base = 66,
        Main = 77,
        High = 100,
        High10 = 110,
        High422 = 122,
        High444 = 144,
        Extended = 88
    }

    /// <summary>
    /// H264 level (eAVEncH264VLevel values).
    /// </summary>
    public enum VFMFH264Level
    {
        Level1 = 10,
        Level1_b = 11,
        Level1_1 = 11,
        Level1_2 = 12,
        Level1_3 = 13,
        Level2 = 20,
        Level2_1 = 21,
        Level2_2 = 22,
        Level3 = 30,
        Level3_1 = 31,
        Level3_2 = 32,
        Level4 = 40,
        Level4_1 = 41,
        Level4_2 = 42,
        Level5 = 50,
        Level5_1 = 51,
        Level5_2 = 52
    }

    /// <summary>
    /// Rate control mode (eAVEncCommonRateControlMode values).
    /// </summary>
    public enum VFMFCommonRateControlMode
    {
        CBR = 0,
        PeakConstrainedVBR = 1,
        UnconstrainedVBR = 2,
        Quality = 3,
        LowDelayVBR = 4,
        GlobalVBR = 5,
        GlobalLowDelayVBR = 6
    }

    /// <summary>
    /// Interlace mode of the encoded video.
    /// </summary>
    public enum VFMFVideoInterlaceMode
    {
        Progressive = 2,
        FieldInterleavedUpperFirst = 3,
        FieldInterleavedLowerFirst = 4,
        FieldSingleUpper = 5,
        FieldSingleLower = 6,
        MixedInterlaceOrProgressive = 7
    }

    /// <summary>
    /// Adaptive encoding mode (eAVEncAdaptiveMode values).
    /// </summary>
    public enum VFMFAdaptiveMode
    {
        None = 0,
        Resolution = 1,
        FrameRate = 2
    }

    /// <summary>
    /// Quantization parameters per frame type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct H264QP
    {
        public ushort QpI;

        public ushort QpP;

        public ushort QpB;
    }

    /// <summary>
    /// HLS muxer settings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class VFHLSSettings
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string OutputFolder;

        public int SegmentDuration = 10;

        public int NumSegments = 5;

        [MarshalAs(UnmanagedType.Bool)]
        public bool Custom_HTTP_Server_Enabled;

        public int Custom_HTTP_Server_Port = 80;
    }
}

namespace VisioForge.Types
{
    /// <summary>
    /// Complex value of an FFT bin.
    /// </summary>
    public struct DSPComplex
    {
        public float X;

        public float Y;
    }
}
