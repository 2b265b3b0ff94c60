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
            Equirectangular360,
        EquiangularCubemap360,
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
    
        public int Bottom { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Left { get; set; }
}

    public class VFAudioEnhancerGains
    {
        public object LFE;

        public object SR;

        public object SL;

        public object R;

        public object C;

        public object L;

    }

    public struct VFBDATuningParameters
    {
        public int FrameRate { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

    }

    public class VFMP4OutputH264Settings
    {
    
        public int MaxBitrate { get; set; }

        public int MinBitrate { get; set; }

        public int RateControl { get; set; }

        public int IDR_Period { get; set; }

        public int Level { get; set; }

        public VisioForge.Types.VFH264PictureType PictureType { get; set; }

        public int VBV_BufferSize { get; set; }

        public int P_Period { get; set; }

        public int GOP_Size { get; set; }

        public VisioForge.Types.VFH264TargetUsage TargetUsage { get; set; }

        public int Bitrate { get; set; }

        public bool BitrateAuto { get; set; }

        public int Preset { get; set; }

        public int EncoderLevel { get; set; }

        public int GOP { get; set; }

        public VisioForge.Types.VFH264Profile Profile { get; set; }

        public VisioForge.Types.VFH264Profile EncoderProfile { get; set; }

        public VisioForge.Types.VFH264MBEncoding MBEncoding { get; set; }

        public VisioForge.Types.VFH264TimeType SequentialTiming { get; set; }

        public VisioForge.Types.VFH264BitrateRateControl Bitrate_RateControl { get; set; }

}

    public class VFMP4OutputNVENCSettings
    {
    
        public int VBV_BufferSize { get; set; }

        public int MaxBitrate { get; set; }

        public int Bitrate { get; set; }

        public int BFrames { get; set; }

        public int GOP { get; set; }

        public int RateControl { get; set; }

        public VisioForge.Types.VFNVENCVideoEncoderProfile Profile { get; set; }

}

    public class VFM4AOutput
    {
    
        public VisioForge.Types.VFAACVersion Version { get; set; }

        public int Bitrate { get; set; }

        public VisioForge.Types.VFAACOutput Output { get; set; }

        public VisioForge.Types.VFAACObject Object { get; set; }
}

    public class VFMP3Output
    {
    
        public int VBR_Quality { get; set; }

        public int VBR_MinBitrate { get; set; }

        public int VBR_MaxBitrate { get; set; }

        public bool StrictISOCompliance { get; set; }

        public bool StrictlyEnforceVBRMinBitrate { get; set; }

        public int SampleRate { get; set; }

        public bool Original { get; set; }

        public bool KeepAllFrequencies { get; set; }

        public bool ForceMono { get; set; }

        public int EncodingQuality { get; set; }

        public bool EnableXingVBRTag { get; set; }

        public bool DisableShortBlocks { get; set; }

        public bool CRCProtected { get; set; }

        public bool Copyright { get; set; }

        public VisioForge.Types.VFLameChannelsMode ChannelsMode { get; set; }

        public int CBR_Bitrate { get; set; }

        public bool ModeFixed { get; set; }

        public bool VBR_Mode { get; set; }

        public bool VoiceEncodingMode { get; set; }
}

    public class VideoResizeSettings
    {
    
        public int Height { get; set; }

        public int Width { get; set; }
        public VisioForge.Types.VFResizeMode Mode { get; set; }

        public bool LetterBox { get; set; }

}

    public class VideoCropSettings
    {
    
        public int Top { get; set; }

        public int Right { get; set; }

        public int Left { get; set; }

        public int Bottom { get; set; }
}

    public class AudioChannelMapperSettings
    {
    
        public int OutputChannelsCount { get; set; }
}

    public class TimeshiftSettings
    {
    
        public string TempFolder { get; set; }

        public int RecordingID { get; set; }
        public object BackingFileCountMaximum { get; set; }

        public object BackingFileCountMinimum { get; set; }

}

    public class RAWImage
    {
    
        public int Height { get; set; }

        public int Width { get; set; }

        /// <summary>
        /// Frees the pixel buffer (allocated with AllocCoTaskMem).
        /// </summary>
        public void Free()
        {
            if (Data != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(Data);
                Data = System.IntPtr.Zero;
            }
        }

        public System.IntPtr Data { get; set; }
}

    public class VFVEFFMPEGStream
    {
    
        public string ID { get; set; }

        public string Filename { get; set; }
}

    public class VideoFrameBufferEventArgs : EventArgs
    {
    
        public string SourceName { get; set; }

        public System.TimeSpan Timestamp { get; set; }

        public int FrameRate { get; set; }
        public object BitDepth { get; set; }

}

    public class AudioFrameBufferEventArgs : EventArgs
    {
    
        public int[] Data { get; set; }

        public VisioForge.Types.AudioFormat AudioFormat { get; set; }

        public int Channels { get; set; }

        public int SampleRate { get; set; }

        public int DataSize { get; set; }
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
    
        public int VideoBufferSize { get; set; }

        public string RtBufferSize { get; set; }

        public int ThreadsCount { get; set; }

        public string ExecutableFilename { get; set; }
}
}

namespace VisioForge.Types.FFMPEGEXE
{
    using System;

    public class OutputMuxer
    {
    
        public static VisioForge.Types.FFMPEGEXE.OutputMuxer ISMV { get; set; }

        public static VisioForge.Types.FFMPEGEXE.OutputMuxer smooth_streaming { get; set; }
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
    
        bool Enabled { get; set; }

        VFGPUVideoEffectType GetEffectType();

        bool UpdateRequired { get; set; }

        string Name { get; set; }
}

    public class ChromaKeySettings
    {
    
        public float Smoothing { get; set; }

        public float ThresholdSensitivity { get; set; }
}
}
