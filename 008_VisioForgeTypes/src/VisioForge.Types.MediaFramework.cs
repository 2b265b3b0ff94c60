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
        // The short names (used by GetEffectType and the DX9 processor) are the same numbers as
        // the VFGPU_EFFECT_ names above (used by the DX11 processor).
        Denoise = VFGPU_EFFECT_DDENOISE,
        Invert = VFGPU_EFFECT_INVERT,
        Saturation = VFGPU_EFFECT_SATURATION,
        Contrast = VFGPU_EFFECT_CONTRAST,
        MonoChrome = VFGPU_EFFECT_MONOCHROME,
        Brightness = VFGPU_EFFECT_BRIGHTNESS,
        Darkness = VFGPU_EFFECT_DARKNESS,
        Greyscale = VFGPU_EFFECT_GREYSCALE,
        OldMovie = VFGPU_EFFECT_OLDMOVIE,
        Pixelate = VFGPU_EFFECT_PIXELATE,
        Blur = VFGPU_EFFECT_BLUR,
        DirectionalBlur = VFGPU_EFFECT_DIRECTIONALBLUR,
        Sharpen = VFGPU_EFFECT_SHARPEN,
        Emboss = VFGPU_EFFECT_EMBOSS,
        Contour = VFGPU_EFFECT_CONTOUR,
        DeinterlaceBlend = VFGPU_EFFECT_DEINTERLACEBLENDER,
        NightVision = VFGPU_EFFECT_NIGHTVISION,
        Equirectangular360 = VFGPU_EFFECT_EQUIRECTANGULAR360,
        EquiangularCubemap360 = VFGPU_EFFECT_EQUIANGULARCUBEMAP360,
        solarisation = 20,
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

        // The capture code's names for members above
        RGB = RGB24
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
        MPEG4 = 0,
        MPEG2 = 1,
        VFAACVersionMPEG4 = MPEG4,
        VFAACVersionMPEG2 = MPEG2,
    }

    /// <summary>
    /// AAC object type (the numbers are the MPEG-4 audio object types).
    /// </summary>
    public enum VFAACObject
    {
        Main = 1,
        Low = 2,
        SSR = 3,
        LTP = 4,
        HE = 5,
        LC = Low,
        VFAACObjectMain = Main,
        VFAACObjectLow = Low,
        VFAACObjectSSR = SSR,
        VFAACObjectLTP = LTP,
    }

    public enum VFAACOutput
    {
        RAW = 0,
        ADTS = 1,
        VFAACOutputRAW = RAW,
        VFAACOutputADTS = ADTS,
    }

    public enum VFCUDAVideoEncoder
    {
        H264Legacy = 0,
        H264_HP_MA = 1,

        // The capture code's names for members above
        H264 = H264Legacy
    }

    public enum VFCUDAH264FieldEncoding
    {
        Frame = 0,
        FieldInterleaved = 1,
        FieldSegmented = 2,
        FieldMBAFF = 3,
        Adaptive = 4,

        // The capture code's names for members above
        PAFF = Adaptive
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

        // Values only the capture code uses
        Edges
    }

    public enum AFMotionProcessorType
    {
        None = 0,
        MotionAreaCountingProcessor = 1,
        MotionBorderHighlightProcessor = 2,
        MotionAreaHightlightProcessor = 3,
        MotionGridProcessor = 4,

        // Values only the capture code uses
        RGB24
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

    public partial class VFMP4OutputH264Settings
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

        /// <summary>Codec level 031 sets for NVENC encoding.</summary>
        public VisioForge.Types.FFMPEGEXE.NVENCLevel Level { get; set; }

}

    public class VFM4AOutput : VisioForge.Types.OutputFormat.IVFVCBaseOutput
    {
    
        public VisioForge.Types.VFAACVersion Version { get; set; }

        public int Bitrate { get; set; }

        public VisioForge.Types.VFAACOutput Output { get; set; }

        public VisioForge.Types.VFAACObject Object { get; set; }
}

    public class VFMP3Output : VisioForge.Types.OutputFormat.IVFVCBaseOutput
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

        /// <summary>
        /// Source channel to output channel routes, applied in order.
        /// </summary>
        public AudioChannelMapperItem[] Routes { get; set; } = new AudioChannelMapperItem[0];
}

    /// <summary>
    /// One route of the audio channel mapper: a source channel played on a target channel at a volume.
    /// </summary>
    public class AudioChannelMapperItem
    {
        public int SourceChannel { get; set; }

        public int TargetChannel { get; set; }

        public int TargetChannelVolume { get; set; }
}

    public class TimeshiftSettings
    {
    
        public string TempFolder { get; set; }

        public int RecordingID { get; set; }

        /// <summary>
        /// Most and fewest backing files the time-shift buffer keeps.
        /// </summary>
        public int BackingFileCountMaximum { get; set; } = 6;

        public int BackingFileCountMinimum { get; set; } = 4;

        /// <summary>
        /// H264/AAC settings the buffer is encoded with; null keeps the encoders' own.
        /// </summary>
        public VFMP4Output EncodingSettings { get; set; }
}

    /// <summary>
    /// MP4 output: H264 video and AAC audio.
    /// </summary>
    public partial class VFMP4Output : VisioForge.Types.OutputFormat.IVFVCBaseOutput
    {
        public VFMP4OutputH264Settings Video { get; set; } = new VFMP4OutputH264Settings();

        public VFM4AOutput Audio_AAC { get; set; } = new VFM4AOutput();

        public bool Encryption { get; set; }

        public VFEncryptionFormat Encryption_Format { get; set; }

        /// <summary>
        /// The key (a password or string, a file name, or bytes), of the kind <see cref="Encryption_KeyType"/> names.
        /// </summary>
        public object Encryption_Key { get; set; }

        public VFEncryptionKeyType Encryption_KeyType { get; set; }

        public VFEncryptionMode Encryption_Mode { get; set; }

        public string Encryption_LicenseKey { get; set; }

        public VFMP4Mode MP4Mode { get; set; }

        public VisioForge.Types.OutputFormat.MP4V10Flags MP4V10Flags { get; set; }

        /// <summary>
        /// Writes with the muxer's special synchronisation mode (the capture core passes it to the MP4 muxer).
        /// </summary>
        public bool UseSpecialSyncMode { get; set; }

        public VideoResizeSettings Video_Resize { get; set; }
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

        public int DataSize { get; set; }

        public int Stride { get; set; }

        public RAWImageColorSpace ColorSpace { get; set; }
}

    public class VFVEFFMPEGStream
    {
    
        public string ID { get; set; }

        public string Filename { get; set; }
}

    /// <summary>
    /// Pixel layout of a raw video frame.
    /// </summary>
    public enum RAWImageColorSpace
    {
        None,

        RGB24,

        RGB32,

        // The capture code's names for members above
        RGB = RGB24,
        CS_RGB = RGB24
    }

    /// <summary>
    /// One decoded video frame handed to the application (the buffer belongs to the sender and
    /// is valid during the call only).
    /// </summary>
    public partial class VideoFrameBufferEventArgs : EventArgs
    {
        /// <summary>
        /// Frame with times in seconds (start, stop, then the time stamp, as the engines pass them).
        /// </summary>
        public VideoFrameBufferEventArgs(System.IntPtr buffer, int bufferLen, int width, int height, int stride, RAWImageColorSpace colorSpace, double frameRate, double startTime, double stopTime, double timestamp, ref bool updateData, VFVideoStreamType sourceStream)
        {
            Frame = new RAWImage { Data = buffer, DataSize = bufferLen, Width = width, Height = height, Stride = stride, ColorSpace = colorSpace };
            FrameRate = frameRate;
            Timestamp = System.TimeSpan.FromSeconds(timestamp);
            StartTime = System.TimeSpan.FromSeconds(startTime);
            StopTime = System.TimeSpan.FromSeconds(stopTime);
            UpdateData = updateData;
            SourceStream = sourceStream;
        }

        /// <summary>
        /// Frame with start and stop times in milliseconds.
        /// </summary>
        public VideoFrameBufferEventArgs(System.IntPtr buffer, int bufferLen, int width, int height, int stride, RAWImageColorSpace colorSpace, double frameRate, long startTimeMs, long stopTimeMs, ref bool updateData, VFVideoStreamType sourceStream)
            : this(buffer, bufferLen, width, height, stride, colorSpace, frameRate, startTimeMs / 1000.0, stopTimeMs / 1000.0, startTimeMs / 1000.0, ref updateData, sourceStream)
        {
        }

        /// <summary>
        /// Frame with its times given as time spans.
        /// </summary>
        public VideoFrameBufferEventArgs(System.IntPtr buffer, int bufferLen, int width, int height, int stride, RAWImageColorSpace colorSpace, double frameRate, System.TimeSpan startTime, System.TimeSpan stopTime, System.TimeSpan timestamp, ref bool updateData, VFVideoStreamType sourceStream)
            : this(buffer, bufferLen, width, height, stride, colorSpace, frameRate, startTime.TotalSeconds, stopTime.TotalSeconds, timestamp.TotalSeconds, ref updateData, sourceStream)
        {
        }

        public RAWImage Frame { get; }

        public string SourceName { get; set; }

        public System.TimeSpan Timestamp { get; set; }

        public System.TimeSpan StartTime { get; set; }

        public System.TimeSpan StopTime { get; set; }

        public double FrameRate { get; set; }

        public VFVideoStreamType SourceStream { get; set; }

        /// <summary>
        /// Set by a handler that changed the buffer, so the sender passes the change on.
        /// </summary>
        public bool UpdateData { get; set; }
        public int BitDepth { get; set; }

}

    /// <summary>
    /// One block of audio samples handed to the application.
    /// </summary>
    public class AudioFrameBufferEventArgs : EventArgs
    {
        public AudioFrameBufferEventArgs(System.IntPtr data, int dataSize, int sampleRate, int channels, int bitsPerSample, int sourceStream, double sampleTime, AudioFormat audioFormat)
        {
            Data = data;
            DataSize = dataSize;
            SampleRate = sampleRate;
            Channels = channels;
            BitsPerSample = bitsPerSample;
            SourceStream = sourceStream;
            Timestamp = System.TimeSpan.FromSeconds(sampleTime);
            AudioFormat = audioFormat;
        }

        public System.IntPtr Data { get; set; }

        public VisioForge.Types.AudioFormat AudioFormat { get; set; }

        public int Channels { get; set; }

        public int SampleRate { get; set; }

        public int BitsPerSample { get; set; }

        public int DataSize { get; set; }

        /// <summary>
        /// Which audio stream of the source the block came from (1 = first).
        /// </summary>
        public int SourceStream { get; set; }

        public System.TimeSpan Timestamp { get; set; }
}

    /// <summary>
    /// Level of a message the SDK reports.
    /// </summary>
    public enum DebugLevel
    {
        Error,
        Warning,
        Debug,
        Debug_Errors,
        Debug_Level_Error = Error,
        Debug_Level_Warn = Warning,
        Debug_Level_Info = Debug,
    }

    /// <summary>
    /// Kind of device that came or went.
    /// </summary>
    public enum DeviceRemovedAddedType
    {
        Video,
        Audio,
        AudioOutput,
    }

    /// <summary>
    /// Audio spectrum levels (dB, one value per band) for a VU meter.
    /// </summary>
    public class VUMeterEventArgs : EventArgs
    {
        public VUMeterEventArgs(int[] meterData)
        {
            MeterData = meterData;
        }

        public int[] MeterData { get; }
    }

    public partial class ErrorsEventArgs : EventArgs
    {
        public ErrorsEventArgs(DebugLevel level, string message)
        {
            Level = level;
            Message = message;
            Timestamp = DateTime.Now;
            StackTrace = Environment.StackTrace;
            var caller = new System.Diagnostics.StackFrame(1).GetMethod();
            CallSite = caller?.DeclaringType?.FullName + "." + caller?.Name;
            AssemblyVersion = System.Reflection.Assembly.GetCallingAssembly().GetName().Version?.ToString();
        }

        /// <summary>
        /// When the error was reported.
        /// </summary>
        public DateTime Timestamp { get; }

        /// <summary>
        /// The stack where the error was reported.
        /// </summary>
        public string StackTrace { get; }

        /// <summary>
        /// The method that reported the error (type and name).
        /// </summary>
        public string CallSite { get; }

        /// <summary>
        /// The version of the assembly that reported the error.
        /// </summary>
        public string AssemblyVersion { get; }

        public DebugLevel Level { get; }

        public string Message { get; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>
        /// Percent done, 0 to 100.
        /// </summary>
        public int Progress { get; }
    }

    public class FFMPEGInfoEventArgs : EventArgs
    {
        public FFMPEGInfoEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Information line, e.g. the command line an output starts ffmpeg with.
        /// </summary>
        public string Message { get; }
    }

    /// <summary>
    /// Gives the application the subtitle filter's settings interface (IDirectVobSub) to set up.
    /// </summary>
    public class SubtitlesSettingsEventArgs : EventArgs
    {
        public SubtitlesSettingsEventArgs(object settingsInterface)
        {
            SettingsInterface = settingsInterface;
        }

        public object SettingsInterface { get; }
    }

    public class DeviceRemovedAddedEventArgs : EventArgs
    {
        public DeviceRemovedAddedEventArgs(string name, DeviceRemovedAddedType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public DeviceRemovedAddedType Type { get; }
    }

    /// <summary>
    /// Motion found in a frame: the level (0..1 share of changed pixels), and, when the chosen
    /// processor gives them, the moving objects and the per-cell motion grid.
    /// </summary>
    public class AFMotionDetectionEventArgs : EventArgs
    {
        public AFMotionDetectionEventArgs(float level, int objectsCount, ref System.Drawing.Rectangle[] objectRectangles, ref float[,] motionGrid)
        {
            Level = level;
            ObjectsCount = objectsCount;
            ObjectRectangles = objectRectangles;
            MotionGrid = motionGrid;
        }

        public float Level { get; }

        public int ObjectsCount { get; }

        public System.Drawing.Rectangle[] ObjectRectangles { get; }

        public float[,] MotionGrid { get; }
    }
}

namespace VisioForge.Types.OutputFormat
{
    using System;

    public class VFFFMPEGEXEOutput : IVFVCBaseOutput, IVFNetworkStreamingOutput
    {
        public VisioForge.Types.FFMPEGEXE.OutputMuxer OutputMuxer { get; set; }

        /// <summary>
        /// The input part of the command line, used in place of the one built from the sources when set.
        /// </summary>
        public string Custom_InputString { get; set; }

        /// <summary>
        /// The whole FFMPEG command line, used in place of the built one when set.
        /// </summary>
        public string Custom_AllFFMPEGArgs { get; set; }

        public string Custom_AdditionalVideoArgs { get; set; }

        public string Custom_AdditionalAudioArgs { get; set; }

        public string Custom_AdditionalCommonArgs { get; set; }
    
        public int VideoBufferSize { get; set; }

        public string RtBufferSize { get; set; }

        public int ThreadsCount { get; set; }

        public string ExecutableFilename { get; set; }

        /// <summary>
        /// Video encoder settings: a BaseVideoSettings, or one of the encoder-specific classes.
        /// </summary>
        public VisioForge.Types.FFMPEGEXE.BaseVideoSettings Video { get; set; } = new VisioForge.Types.FFMPEGEXE.BaseVideoSettings();

        /// <summary>
        /// Audio encoder settings.
        /// </summary>
        public VisioForge.Types.FFMPEGEXE.BaseAudioSettings Audio { get; set; } = new VisioForge.Types.FFMPEGEXE.BaseAudioSettings();

        /// <summary>
        /// Feed ffmpeg through named pipes instead of its own DirectShow input.
        /// </summary>
        public bool UsePipe { get; set; }
}
}

namespace VisioForge.Types.FFMPEGEXE
{
    using System;

    /// <summary>
    /// Video settings of the ffmpeg executable output common to all encoders.
    /// </summary>
    public class BaseVideoSettings
    {
        public VideoEncoder Encoder { get; set; } = VideoEncoder.AUTO;

        public VideoMode BasicMode { get; set; } = VideoMode.Quality;

        /// <summary>
        /// Bitrate in bits per second.
        /// </summary>
        public int Bitrate { get; set; }

        /// <summary>
        /// Quantizer scale (1 best to 31 worst) in Quality mode; 0 leaves it to ffmpeg.
        /// </summary>
        public int Quality { get; set; }

        public TVSystem TVSystem { get; set; } = TVSystem.PAL;

        /// <summary>
        /// Output size; 0 keeps the input size.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Fit inside Width x Height keeping the aspect ratio, and pad the rest.
        /// </summary>
        public bool Letterbox { get; set; }

        public int AspectRatioW { get; set; }

        public int AspectRatioH { get; set; }
    }

    /// <summary>
    /// Audio settings of the ffmpeg executable output.
    /// </summary>
    public class BaseAudioSettings
    {
        public AudioEncoder Encoder { get; set; } = AudioEncoder.AUTO;

        public AudioMode Mode { get; set; } = AudioMode.CBR;

        /// <summary>
        /// Bitrate in bits per second.
        /// </summary>
        public int Bitrate { get; set; } = 128000;

        public int Quality { get; set; }

        /// <summary>
        /// Channels and sample rate; 0 keeps the input's.
        /// </summary>
        public int Channels { get; set; }

        public int SampleRate { get; set; }
    }

    /// <summary>
    /// MPEG-2 video (mpeg2video).
    /// </summary>
    public class MPEG2Settings : BaseVideoSettings
    {
        public int GOPSize { get; set; } = 15;

        public int BFrames { get; set; } = 2;

        public MPEG2Settings()
        {
            Encoder = VideoEncoder.mpeg2video;
        }
    }

    /// <summary>
    /// H264 through libx264.
    /// </summary>
    public class X264Settings : BaseVideoSettings
    {
        public X264Mode Mode { get; set; } = X264Mode.CRF;

        public X264Preset Preset { get; set; } = X264Preset.Default;

        /// <summary>
        /// Preset name passed as is when Preset is UserDefined.
        /// </summary>
        public string PresetCustom { get; set; }

        public H264Profile Profile { get; set; } = H264Profile.Default;

        public H264Level Level { get; set; } = H264Level.Default;

        /// <summary>
        /// Constant quantizer / rate factor, 0..63.
        /// </summary>
        public int Quantizer { get; set; } = 23;

        public int MinBitrate { get; set; }

        public int MaxBitrate { get; set; }

        public bool QuickTimeCompatibility { get; set; }

        public bool WebFastStart { get; set; }

        public bool ZeroTolerance { get; set; }

        public X264Settings()
        {
            Encoder = VideoEncoder.libx264;
        }
    }

    /// <summary>
    /// Rate control of the Media Foundation encoders (h264_mf, hevc_mf), as ffmpeg numbers it.
    /// </summary>
    public enum H264MFRateControl
    {
        CBR = 0,
        PC_VBR = 1,
        U_VBR = 2,
        Quality = 3,
        LD_VBR = 4,
        G_VBR = 5,
        GLD_VBR = 6,
    }

    /// <summary>
    /// Encoding scenario of the Media Foundation encoders, as ffmpeg numbers it.
    /// </summary>
    public enum H264MFScenario
    {
        Default = 0,
        DisplayRemoting = 1,
        VideoConference = 2,
        Archive = 3,
        LiveStreaming = 4,
        CameraRecord = 5,
        DisplayRemotingWithFeatureMap = 6,
    }

    /// <summary>
    /// Media Foundation H264 (h264_mf).
    /// </summary>
    public class H264MFSettings : BaseVideoSettings
    {
        public H264MFRateControl RateControl { get; set; } = H264MFRateControl.CBR;

        public H264MFScenario Scenario { get; set; } = H264MFScenario.Default;

        public bool ForceHWEncoding { get; set; }

        public H264MFSettings()
        {
            Encoder = VideoEncoder.h264_mf;
            Bitrate = 2000000;
        }
    }

    /// <summary>
    /// Media Foundation HEVC (hevc_mf).
    /// </summary>
    public class HEVCMFSettings : H264MFSettings
    {
        public HEVCMFSettings()
        {
            Encoder = VideoEncoder.hevc_mf;
        }
    }

    public enum NVENCPreset
    {
        Default = 0,
        Slow = 1,
        Medium = 2,
        Fast = 3,
        HP = 4,
        HQ = 5,
        BD = 6,
        LowLatency = 7,
        LowLatencyHQ = 8,
        LowLatencyHP = 9,
        Lossless = 10,
        LosslessHP = 11,
    }

    public enum NVENCRateControl
    {
        ConstQP = 0,
        VBR = 1,
        CBR = 2,
        CBR_LD_HQ = 8,
        CBR_HQ = 16,
        VBR_HQ = 32,
    }

    public enum NVENCH264Profile
    {
        Baseline = 0,
        Main = 1,
        High = 2,
        High444p = 3,
    }

    public enum NVENCHEVCProfile
    {
        Main = 0,
        Main10 = 1,
        Rext = 2,
    }

    /// <summary>
    /// Codec level; the number is the level times ten (41 = 4.1), 0 is automatic.
    /// </summary>
    public enum NVENCLevel
    {
        Auto = 0,
        Level1 = 10,
        Level11 = 11,
        Level12 = 12,
        Level13 = 13,
        Level2 = 20,
        Level21 = 21,
        Level22 = 22,
        Level3 = 30,
        Level31 = 31,
        Level32 = 32,
        Level4 = 40,
        Level41 = 41,
        Level42 = 42,
        Level5 = 50,
        Level51 = 51,
        Level52 = 52,
        Level6 = 60,
        Level61 = 61,
        Level62 = 62,
    }

    public enum NVENCTier
    {
        Main = 0,
        High = 1,
    }

    public enum NVENCCoder
    {
        Default = -1,
        Auto = 0,
        CABAC = 1,
        CAVLC = 2,
    }

    public enum NVENCBRefMode
    {
        Disabled = 0,
        Each = 1,
        Middle = 2,
    }

    /// <summary>
    /// Options the NVIDIA encoders (h264_nvenc, hevc_nvenc) share. -1 leaves a QP to the encoder.
    /// </summary>
    public abstract class NVENCBaseSettings : BaseVideoSettings
    {
        public NVENCPreset Preset { get; set; } = NVENCPreset.Default;

        public NVENCRateControl RateControl { get; set; } = NVENCRateControl.VBR;

        public NVENCLevel Level { get; set; } = NVENCLevel.Auto;

        public int RCLookahead { get; set; }

        public int Surfaces { get; set; }

        public int GPUIndex { get; set; }

        public bool NoSceneCut { get; set; }

        public bool ForcedIDR { get; set; }

        public bool BAdapt { get; set; } = true;

        public bool SpatialAQ { get; set; }

        public int SpatialAQStrength { get; set; } = 8;

        public bool TemporalAQ { get; set; }

        public bool ZeroLatency { get; set; }

        public bool NonRefP { get; set; }

        public bool StrictGOP { get; set; }

        public int ConstantQuality { get; set; }

        public bool AUD { get; set; }

        public bool BluRayCompatibility { get; set; }

        public int InitQP_P { get; set; } = -1;

        public int InitQP_B { get; set; } = -1;

        public int InitQP_I { get; set; } = -1;

        public int QP { get; set; } = -1;

        public bool WeightedPrediction { get; set; }

        public NVENCBRefMode BRefMode { get; set; } = NVENCBRefMode.Disabled;

        public int DPBSize { get; set; }
    }

    /// <summary>
    /// NVIDIA H264 (h264_nvenc).
    /// </summary>
    public class H264NVENCSettings : NVENCBaseSettings
    {
        public NVENCH264Profile Profile { get; set; } = NVENCH264Profile.Main;

        public NVENCCoder Coder { get; set; } = NVENCCoder.Default;

        /// <summary>
        /// Write ATSC A53 closed captions.
        /// </summary>
        public bool A53CC { get; set; }

        public H264NVENCSettings()
        {
            Encoder = VideoEncoder.avc_nvenc;
        }
    }

    /// <summary>
    /// NVIDIA HEVC (hevc_nvenc).
    /// </summary>
    public class HEVCNVENCSettings : NVENCBaseSettings
    {
        public NVENCHEVCProfile Profile { get; set; } = NVENCHEVCProfile.Main;

        public NVENCTier Tier { get; set; } = NVENCTier.Main;

        public HEVCNVENCSettings()
        {
            Encoder = VideoEncoder.hevc_nvenc;
        }
    }

    /// <summary>
    /// HEVC through libx265.
    /// </summary>
    public class X265Settings : BaseVideoSettings
    {
        public X264Mode Mode { get; set; } = X264Mode.CRF;

        public X264Preset Preset { get; set; } = X264Preset.Default;

        public string PresetCustom { get; set; }

        public H264Profile Profile { get; set; } = H264Profile.Default;

        public H264Level Level { get; set; } = H264Level.Default;

        public int Quantizer { get; set; } = 28;

        public int MinBitrate { get; set; }

        public int MaxBitrate { get; set; }

        public X265Settings()
        {
            Encoder = VideoEncoder.libx265;
        }
    }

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

    /// <summary>
    /// H.264 level; the value is the level in tenths (Level31 = 31 gives "-level 3.1"). Default and
    /// Undefined leave the level to the encoder.
    /// </summary>
    public enum H264Level
    {
        Default = 0,
        Undefined = Default,
        Level1 = 10,
        Level11 = 11,
        Level12 = 12,
        Level13 = 13,
        Level2 = 20,
        Level21 = 21,
        Level22 = 22,
        Level3 = 30,
        Level31 = 31,
        Level32 = 32,
        Level4 = 40,
        Level41 = 41,
        Level42 = 42,
        Level5 = 50,
        Level51 = 51,
        Level52 = 52,
    }

    /// <summary>
    /// H.264 profile; the lowercase name goes to the encoder's -profile:v. Default and Undefined
    /// leave the profile to the encoder.
    /// </summary>
    public enum H264Profile
    {
        Default = 0,
        Undefined = Default,
        Baseline = 1,
        Main = 2,
        High = 3,
        High10 = 4,
        High422 = 5,
        High444 = 6,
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

    /// <summary>
    /// x264 preset; the lowercase name goes to the encoder's -preset. Default and Undefined leave the
    /// preset to the encoder; UserDefined and Custom pass the custom preset string.
    /// </summary>
    public enum X264Preset
    {
        Default = 0,
        Undefined = Default,
        UserDefined = 1,
        Custom = UserDefined,
        Ultrafast = 2,
        Superfast = 3,
        Veryfast = 4,
        Faster = 5,
        Fast = 6,
        Medium = 7,
        Slow = 8,
        Slower = 9,
        Veryslow = 10,
        Placebo = 11,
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

        /// <summary>
        /// Colour keyed out.
        /// </summary>
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Green;

        /// <summary>
        /// Picture shown where the key colour was; null leaves those pixels transparent.
        /// </summary>
        public System.Drawing.Image BackgroundBitmap { get; set; }
}
}
