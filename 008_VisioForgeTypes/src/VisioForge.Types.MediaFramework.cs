// Names of the media SDK's types that 036 (VisioForge.MediaFramework) uses and 008 lacked: enums with the members their users name, settings, device infos and event arguments.

namespace VisioForge.Types
{
    using System;

    public enum VFEncryptionKeyType
    {
        Password = 0,
        vfektPassword = 1,
        String = 2,
        File = 3,
        Binary = 4,
    }

    public enum VFEncryptionMode
    {
        Version8 = 0,
        Legacy = 1,
        vfemFrame = 2,
    }

    public enum VFMP4Mode
    {
        v8 = 0,
        StreamFileMode = 1,
        MODERN = 2,
        MODERN_CUSTOM = 3,
        DEFAULT = 4,
        Default = 5,
        Legacy = 6,
        Automatically = 7,
        v10 = 8,
        vfmp4Nvenc = 9,
        vfmp4Sharpstream = 10,
    }

    public enum VFGPUVideoEffectType
    {
        VFGPU_EFFECT_NONE = 0,
        VFGPU_EFFECT_BLUR = 1,
        VFGPU_EFFECT_BRIGHTNESS = 2,
        VFGPU_EFFECT_CONTRAST = 3,
        VFGPU_EFFECT_DARKNESS = 4,
        VFGPU_EFFECT_DIRECTIONALBLUR = 5,
        VFGPU_EFFECT_EMBOSS = 6,
        VFGPU_EFFECT_EQUIANGULARCUBEMAP360 = 7,
        VFGPU_EFFECT_EQUIRECTANGULAR360 = 8,
        VFGPU_EFFECT_GREYSCALE = 9,
        VFGPU_EFFECT_INVERT = 10,
        VFGPU_EFFECT_MONOCHROME = 11,
        VFGPU_EFFECT_NIGHTVISION = 12,
        VFGPU_EFFECT_OLDMOVIE = 13,
        VFGPU_EFFECT_PIXELATE = 14,
        VFGPU_EFFECT_SATURATION = 15,
        VFGPU_EFFECT_SHARPEN = 16,
        VFGPU_EFFECT_CONTOUR = 17,
        VFGPU_EFFECT_DEINTERLACEBLENDER = 18,
        VFGPU_EFFECT_DDENOISE = 19,
        Denoise = 20,
        Invert = 21,
        Saturation = 22,
        Contrast = 23,
        MonoChrome = 24,
        Brightness = 25,
        Darkness = 26,
        Greyscale = 27,
        OldMovie = 28,
        Pixelate = 29,
        Blur = 30,
        DirectionalBlur = 31,
        Sharpen = 32,
        Emboss = 33,
        Contour = 34,
        DeinterlaceBlend = 35,
        NightVision = 36,
        solarisation = 37,
    }

    public enum VFFilterCategory
    {
        VideoInputDevice = 0,
        AudioInputDevice = 1,
        AudioRenderer = 2,
        LegacyAmFilter = 3,
    }

    public enum VFMediaCategory
    {
        Video = 0,
        Audio = 1,
    }

    public enum VFSampleGrabberMediaType
    {
        Video = 0,
        RGB24 = 1,
        Audio = 2,
        RGB32 = 3,
        MJPG = 4,
        H264 = 5,
        YUY2 = 6,
        YV12 = 7,
        PCM = 8,
        PCMFloat = 9,
        VideoSample0 = 10,
        Primary = 11,
        vfsgOther = 12,
    }

    public enum AudioFormat
    {
        Float = 0,
        Byte = 1,
        Short = 2,
        Int = 3,
        PCM_8 = 4,
        PCM_16 = 5,
        PCM_24 = 6,
        PCM_32 = 7,
        PCM_Float = 8,
        Unknown = 9,
    }

    public enum VFAACVersion
    {
        MPEG2 = 0,
        VFAACVersionMPEG2 = 1,
    }

    public enum VFAACObject
    {
        SSR = 0,
        LC = 1,
        Low = 2,
        VFAACObjectSSR = 3,
        VFAACObjectLow = 4,
    }

    public enum VFAACOutput
    {
        ADTS = 0,
        VFAACOutputADTS = 1,
    }

    public enum VFCUDAVideoEncoder
    {
        H264Legacy = 0,
        H264_HP_MA = 1,
    }

    public enum VFCUDAH264FieldEncoding
    {
        Frame = 0,
        FieldInterleaved = 1,
        FieldSegmented = 2,
        FieldMBAFF = 3,
        Adaptive = 4,
    }

    public enum VFFFMPEGDLLTVSystem
    {
    }

    public enum VFMediaPlayerSourceGPUDecoder
    {
        nVidiaCUDA = 0,
        IntelQuickSync = 1,
        MicrosoftDXVA2 = 2,
        MicrosoftDXVA2Native = 3,
        MicrosoftDirect3D11 = 4,
        LAV_CUVID = 5,
        LAV_QuickSync = 6,
        LAV_DXVA2CopyBack = 7,
        LAV_DXVA2 = 8,
        LAV_D3D11 = 9,
    }

    public enum EVRDeinterlaceMode
    {
        Progressive = 0,
        FrameLinearInterpolation = 1,
        FrameMedianFiltering = 2,
        Field = 3,
        Bob = 4,
        Auto = 5,
        ForceHalfInterlace = 6,
        ForceBob = 7,
        AllowDropToHalfInterlace = 8,
        AllowDropToBob = 9,
    }

    public enum DecklinkInput
    {
    }

    public enum DecklinkVANCLines
    {
    }

    public enum DecklinkCaptureTimecodeSource
    {
    }

    public enum FFMPEGOutputFormat
    {
        MPEG1 = 0,
    }

    public enum SpeexEncodeMode
    {
    }

    public enum SpeexBitrateControl
    {
        VBR_QUALITY = 0,
        VBR_BITRATE = 1,
        CBR_QUALITY = 2,
        CBR_BITRATE = 3,
        ABR_BITRATE = 4,
    }

    public enum AFMotionDetectorType
    {
        CustomFrameDifferenceDetector = 0,
        TwoFramesDifferenceDetector = 1,
        SimpleBackgroundModelingDetector = 2,
    }

    public enum AFMotionProcessorType
    {
        None = 0,
        MotionAreaCountingProcessor = 1,
        MotionBorderHighlightProcessor = 2,
        MotionAreaHightlightProcessor = 3,
        MotionGridProcessor = 4,
    }

    public struct VFRect
    {
    }

    public class VFAudioEnhancerGains
    {
    }

    public struct VFBDATuningParameters
    {
    }

    public class VFMP4OutputH264Settings
    {
    }

    public class VFMP4OutputNVENCSettings
    {
    }

    public class VFM4AOutput
    {
    }

    public class VFMP3Output
    {
    }

    public class VideoResizeSettings
    {
    }

    public class VideoCropSettings
    {
    }

    public class AudioChannelMapperSettings
    {
    }

    public class TimeshiftSettings
    {
    }

    public class RAWImage
    {
    }

    public class VFVEFFMPEGStream
    {
    }

    public class DecklinkVideoFormat
    {
    }

    public class VideoCaptureDeviceInfo
    {
    }

    public class AudioCaptureDeviceInfo
    {
    }

    public class DecklinkDeviceInfo
    {
    }

    public class VideoFrameBufferEventArgs : EventArgs
    {
    }

    public class AudioFrameBufferEventArgs : EventArgs
    {
    }

    public class VUMeterEventArgs : EventArgs
    {
    }

    public class ErrorsEventArgs : EventArgs
    {
    }

    public class ProgressEventArgs : EventArgs
    {
    }

    public class FFMPEGInfoEventArgs : EventArgs
    {
    }

    public class SubtitlesSettingsEventArgs : EventArgs
    {
    }

    public class DeviceRemovedAddedEventArgs : EventArgs
    {
    }

    public class AFMotionDetectionEventArgs : EventArgs
    {
    }
}

namespace VisioForge.Types.OutputFormat
{
    using System;

    public class VFFFMPEGEXEOutput
    {
    }
}

namespace VisioForge.Types.FFMPEGEXE
{
    using System;

    public class OutputMuxer
    {
    }

    public enum VideoEncoder
    {
        AUTO = 0,
        apng = 1,
        avrp = 2,
        avui = 3,
        ayuv = 4,
        cavs = 5,
        cljr = 6,
        h261 = 7,
        h263p = 8,
        msmpeg4v2 = 9,
        msmpeg4v3 = 10,
        msvideo1 = 11,
        roq = 12,
        snow = 13,
        dirac = 14,
        dvvideo = 15,
        ffvhuff = 16,
        flashsv = 17,
        flashsv2 = 18,
        flv1 = 19,
        gif = 20,
        h263 = 21,
        h264_amf = 22,
        h264_mf = 23,
        libx264 = 24,
        h264_qsv = 25,
        avc_nvenc = 26,
        hevc_amf = 27,
        hevc_mf = 28,
        hevc = 29,
        hevc_qsv = 30,
        hevc_nvenc = 31,
        huffyuv = 32,
        libopenjpeg = 33,
        jpegls = 34,
        ljpeg = 35,
        mjpeg = 36,
        mpeg1video = 37,
        mpeg2video = 38,
        mpeg4 = 39,
        png = 40,
        prores = 41,
        rawvideo = 42,
        libtheora = 43,
        v210 = 44,
        v308 = 45,
        v408 = 46,
        v410 = 47,
        libvpx = 48,
        libvpx_vp9 = 49,
        libwebp = 50,
        y41p = 51,
        yuv4 = 52,
        None = 53,
        libdirac = 54,
        libx265 = 55,
        jpeg2000 = 56,
        webp = 57,
        cinepak = 58,
        rv10 = 59,
        rv20 = 60,
    }

    public enum AudioEncoder
    {
        AUTO = 0,
        AAC = 1,
        ac3 = 2,
        adpcm_g722 = 3,
        adpcm_g726 = 4,
        adpcm_ms = 5,
        ALAC = 6,
        AMRNB = 7,
        AMRWB = 8,
        eac3 = 9,
        flac = 10,
        g723_1 = 11,
        mp2 = 12,
        LAME = 13,
        opus = 14,
        pcm_alaw = 15,
        pcm_f32be = 16,
        pcm_f32le = 17,
        pcm_f64be = 18,
        pcm_f64le = 19,
        pcm_mulaw = 20,
        pcm_s16be = 21,
        pcm_s16be_planar = 22,
        pcm_s16le = 23,
        pcm_s16le_planar = 24,
        pcm_s24be = 25,
        pcm_s24daud = 26,
        pcm_s24le = 27,
        pcm_s24le_planar = 28,
        pcm_s32be = 29,
        pcm_s32le = 30,
        pcm_s32le_planar = 31,
        pcm_s8 = 32,
        pcm_s8_planar = 33,
        pcm_u16be = 34,
        pcm_u16le = 35,
        pcm_u24be = 36,
        pcm_u24le = 37,
        pcm_u32be = 38,
        pcm_u32le = 39,
        pcm_u8 = 40,
        speex = 41,
        vorbis = 42,
        wavpack = 43,
        None = 44,
        aac = 45,
        alac = 46,
        amr_nb = 47,
        amr_wb = 48,
        mp3 = 49,
    }

    public enum AudioMode
    {
        Quality = 0,
        ABR = 1,
        CBR = 2,
        Lossless = 3,
    }

    public enum VideoMode
    {
        Quality = 0,
        ABR = 1,
        CBR = 2,
        Lossless = 3,
    }

    public enum TVSystem
    {
        PAL = 0,
        NTSC = 1,
    }

    public enum H264Level
    {
        Default = 0,
        Undefined = 1,
    }

    public enum H264Profile
    {
        Default = 0,
        Undefined = 1,
    }

    public enum X264Mode
    {
        CQ = 0,
        CRF = 1,
        CBR = 2,
        VBR = 3,
        Lossless = 4,
        Undefined = 5,
        Quality = 6,
        ABR = 7,
    }

    public enum X264Preset
    {
        UserDefined = 0,
        Default = 1,
        Undefined = 2,
        Custom = 3,
    }
}

namespace VisioForge.Types.GPUVideoEffects
{
    using System;

    public interface IVFGPUVideoEffect
    {
    }

    public class ChromaKeySettings
    {
    }
}
