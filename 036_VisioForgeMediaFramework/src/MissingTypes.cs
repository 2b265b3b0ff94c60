// Own types of VisioForge.MediaFramework that its files use and no file held, written from their callers.

namespace VisioForge.MediaFramework.Classes
{
    using System;

    public class DSSampleGrabber : DSBaseFilter
    {
    
        public VisioForge.Types.VFFFMPEGSDKFrameRate FrameRate { get; set; }

        public string SampleRate { get; set; }

        public string Channels { get; set; }

        public VisioForge.Types.AudioFormat AudioFormat { get; set; }

        public void FillMediaType()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void ApplyParameters()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public bool MediaTypeFilled { get; set; }

        public int MethodToCall { get; set; }

        public void SetMediaType(object p0)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public bool BufferSamples { get; set; }

        public bool OneShot { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public VisioForge.Types.VFSampleGrabberMediaType GrabberMediaType { get; set; }

        public event System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> OnBufferCB;

        public System.Drawing.Imaging.PixelFormat PixelFormat { get; set; }

        public bool Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
        public void ApplyMediaType()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void SetCallback(int p0)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public VisioForge.Types.VFVideoStreamType SourceStream { get; set; }

}

    public class DSLameEncoder : DSSimpleBaseFilter
    {
    
        public bool Init(DirectShowLib.IFilterGraph2 sharedFilterGraph)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public int VBRQuality { get; set; }

        public int VBRMinBitrate { get; set; }

        public int VBRMaxBitrate { get; set; }

        public bool StrictIsoCompliance { get; set; }

        public bool StrictlyEnforceVBRMinBitrate { get; set; }

        public int SampleRate { get; set; }

        public bool Original { get; set; }

        public bool KeepAllFrequencies { get; set; }

        public bool ForceMono { get; set; }

        public int EncodingQuality { get; set; }

        public bool EnableXingVBRTag { get; set; }

        public bool DisableShortBlocks { get; set; }

        public bool CrcProtected { get; set; }

        public bool Copyright { get; set; }

        public VisioForge.Types.VFLameChannelsMode ChannelsMode { get; set; }

        public int CBRBitrate { get; set; }

        public bool AddDump { get; set; }
}

    public class DSFileWriter : DSSimpleBaseFilter
    {
    
        public int ChangeFilename(string filename)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string FileName { get; set; }

        public void InitIntf()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void Init(DirectShowLib.IFilterGraph2 filterGraph, string p1)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void Dispose()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
}

    public class DSResize : DSSimpleBaseFilter
    {
        public void Apply()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public VisioForge.Types.VFResizeFilterMode FilterMode { get; set; }

        public void UpdateSize()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public int SrcHeight { get; set; }

        public int SrcWidth { get; set; }

        public VisioForge.Types.VFResizeMode Mode { get; set; }

        public bool LetterBox { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public int CropTop { get; set; }

        public int CropRight { get; set; }

        public int CropLeft { get; set; }

        public int CropBottom { get; set; }

        public void Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

    }

    public interface IVFAVEncoder
    {
    }

    public class DSFilterInitInfo
    {
    
        public string Name { get; set; }

        public string FilenameX86 { get; set; }

        public string FilenameX64 { get; set; }

        public System.Guid CLSID { get; set; }
}

    public class VFMJPEGStream
    {
    
        public void Start()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string Password { get; set; }

        public string Login { get; set; }

        public void Stop()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public event global::AForge.Video.VideoSourceErrorEventHandler VideoSourceError;

        public event global::AForge.Video.PlayingFinishedEventHandler PlayingFinished;

        public event global::AForge.Video.NewFrameEventHandler NewFrame;
}

    public class FlacStreaminfo
    {
    
        public byte[] MD5 { get; set; }

        public int TotalSampleCount { get; set; }

        public int BitsPerSample { get; set; }

        public int ChannelsCount { get; set; }

        public int SampleRate { get; set; }

        public int MaxFrameSize { get; set; }

        public int MinFrameSize { get; set; }

        public int MaxBlockSize { get; set; }

        public int MinBlockSize { get; set; }
}

    public enum FlacMetadataBlockType
    {
        Invalid = 0,
        StreamInfo = 1,
    }

    public class FilterEventArgs : EventArgs
    {
    }

    public class FFMPEGWrapperArgs
    {
    
        public long sourceDuration { get; set; }

        public string args { get; set; }
}
}

namespace VisioForge.MediaFramework.BDA
{
    using System;

    public class DSBDASource
    {
    }

    public class Descriptor
    {
    }
}

namespace VisioForge.MediaFramework.Interfaces
{
    using System;

    public interface IMonogramAACEncoder
    {
    
        void SetConfig(ref VisioForge.MediaFramework.Interfaces.AACConfig mDSConfigStructure);
}

    public interface INVVESetting
    {
    
        void SetParamValue(uint nvveParamProfileLevel, System.IntPtr intptr_value);

        void SetDefaultParam();

        void SetCodecType(uint nvveCodecTypeH264);
}

    public interface ICUDAH264Encoder
    {
    
        void put_SliceIntervals(ref int idrPeriod, ref int pPeriod);

        void put_GOP(bool video_GOP);

        void put_Deblocking(bool video_Deblocking);

        void put_Bitrate(int p0);

        void put_AutoBitrate(bool video_BitrateAuto);

        void put_RateControl(VisioForge.MediaFramework.Interfaces.VFCUDAH264RateControlLegacy vBR);

        void put_MbEncoding(VisioForge.Types.VFCUDAH264MBEncoding video_MBEncoding);

        void put_Level(VisioForge.Types.VFCUDAH264LevelIDC video_Level);

        void put_Profile(VisioForge.Types.VFCUDAH264ProfileIDC video_Profile);
}

    public interface IH264Encoder
    {
    
        void put_SequentialTiming(int p0);

        void put_Usage(int p0);

        void put_MaxBitrate(object maxBitrate);

        void put_Bitrate(object bitrate);

        void put_MinBitrate(object minBitrate);

        void put_AutoBitrate(object bitrateAuto);

        void put_SliceIntervals(ref int idr_period, ref int p_period);

        void put_GOP(object gOP);

        void put_RateControl(int p0);

        void put_MbEncoding(int p0);

        void put_Level(int p0);

        void put_Profile(int p0);
}

    public interface IIntelConfigureVideoEncoder
    {
    
        void SetParams2(object newparams);

        void GetParams(out object newparams);
}

    public interface IIntelConfigureVideoEncoderV9
    {
    
        void SetParams2(object param);

        void GetParams(out object p0);
}

    public interface IMP4V10MuxerConfig
    {
    
        void SetLiveDisabled(bool p0);

        void SetFlags(uint p0);
}

    public interface INVEncConfig
    {
    
        void SetVbvSize(object vBV_BufferSize);

        void SetMaxBitrate(object p0);

        void SetBitrate(object p0);

        void SetBFrames(object bFrames);

        void SetGOP(object gOP);

        void SetRateControl(object rateControl);

        void SetProfile(object auto);
}

    public interface IVFAACEncoder
    {
    
        void SetVbrQuality(uint p0);

        void SetBitRate(uint p0);

        void SetProfile(uint p0);

        void SetOutputFormat(uint p0);
}

    public interface IVFAudioChannelMapper
    {
    
        void set_volume(object targetChannel, object targetChannelVolume);

        void set_map(object sourceChannel, object targetChannel);

        void set_output_channels_count(object outputChannelsCount);
}

    public interface IVFAudioEnhancer
    {
    
        object set_output_gains(object l, object c, object r, object sL, object sR, object lFE);

        object get_output_gains(out object l, out object c, out object r, out object sL, out object sR, out object lFE);

        object set_input_gains(object l, object c, object r, object sL, object sR, object lFE);

        object get_input_gains(out object l, out object c, out object r, out object sL, out object sR, out object lFE);

        object set_time_shift(int timeshift);

        object get_time_shift(out int timeshift);

        object get_auto_gain(out bool autoGain);

        void set_auto_gain(bool p0);

        void set_normalize(bool normalize);

        object get_normalize(out bool normalize);
}

    public interface IVFCryptoConfig
    {
    }

    public interface IDirectVobSub
    {
    
        void put_FileName(string filename);
}

    public class AVFrameData
    {
    
        public int StopTime { get; set; }

        public int StartTime { get; set; }

        public int Size { get; set; }

        public System.IntPtr Data { get; set; }
}

    public class LegacyFFMPEGOutputSettings
    {
    
        public VisioForge.Types.FFMPEGOutputFormat OutputFormat { get; set; }

        public VisioForge.Types.VFFFMPEGDLLTVSystem TVSystem { get; set; }

        public bool Interlace { get; set; }

        public int VideoBufferSize { get; set; }

        public int AspectRatioW { get; set; }

        public int AspectRatioH { get; set; }

        public int VideoBitrate { get; set; }

        public int VideoMinRate { get; set; }

        public int VideoMaxRate { get; set; }

        public int VideoHeight { get; set; }

        public int VideoWidth { get; set; }

        public int AudioSamplerate { get; set; }

        public int AudioBitrate { get; set; }

        public int AudioChannels { get; set; }

        public bool AudioAvailable { get; set; }

        public string Filename { get; set; }
}
}

namespace VisioForge.MediaFramework.Interfaces.LAV
{
    using System;

    public enum LAVAudioCodec
    {
    }

    public enum LAVAudioMixingMode
    {
    }

    public enum LAVAudioSampleFormat
    {
    }

    public enum LAVBitstreamCodec
    {
    }

    [Flags]
    public enum LAVMixingFlags
    {
    }
}

namespace VisioForge.MediaFramework.RTSPSource
{
    using System;

    public enum FFmpegVideoCodecId
    {
    }

    public enum FFmpegPixelFormat
    {
    }

    public enum PixelFormat
    {
        Format32bppArgb = 0,
        Format24bppRgb = 1,
        Format32bppRgb = 2,
        Format48bppRgb = 3,
    
        Bgra32,

        Bgr24,

        Grayscale,
}

    public class RawFrame
    {
    }

    public class RawFramesSource
    {
    
        public void Stop()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void Start()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public event System.EventHandler<string> ConnectionStatusChanged;
}

    public class RealtimeVideoSource
    {
    
        public object GetDecoder()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public event System.EventHandler<VisioForge.MediaFramework.RTSPSource.IDecodedVideoFrame> FrameReceived;

        public void SetRawFramesSource(VisioForge.MediaFramework.RTSPSource.RawFramesSource _rawFramesSource)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void Dispose()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
}

    public class RealtimeAudioSource
    {
    
        public event System.EventHandler<VisioForge.MediaFramework.RTSPSource.IDecodedAudioFrame> FrameReceived;

        public void SetRawFramesSource(VisioForge.MediaFramework.RTSPSource.RawFramesSource _rawFramesSource)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
}

    public interface IDecodedVideoFrame
    {
    
        void TransformTo(System.IntPtr _buffer, int _copyStride, VisioForge.MediaFramework.RTSPSource.TransformParameters _transformParameters);

        VisioForge.Types.VFBDATuningParameters Parameters { get; set; }
}

    public interface IDecodedAudioFrame
    {
    
        VisioForge.MediaFramework.RTSPSource.AudioFrameFormat Format { get; set; }
}

    public class TransformParameters
    {
    }

    public class AudioFrameFormat
    {
    
        public int Channels { get; set; }

        public int SampleRate { get; set; }
        public int BitPerSample { get; set; }

}

    public class ConnectionParameters
    {
        public VisioForge.MediaFramework.RtpTransportProtocol RtpTransport { get; set; }

    }

    public enum FFmpegScalingQuality
    {
    }
}

namespace VisioForge.MediaFramework.FFMPEGEXE
{
    using System;

    public class FFMPEGEXEWrapper
    {
    
        public VisioForge.MediaFramework.FFMPEGEXE.FFMPEGEXETask CaptureDS(string cmd, object p1)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string FFMPEGExeName { get; set; }

        public string FFMPEGToolPath { get; set; }

        public event System.EventHandler<VisioForge.MediaFramework.FFMPEGEXE.FFMpegConvertProgressEventArgs> ConvertProgress;

        public event System.EventHandler<VisioForge.MediaFramework.FFMPEGEXE.FFMpegLogEventArgs> LogReceived;
}

    public class FFMpegConvertProgressEventArgs : EventArgs
    {
    }

    public class FFMpegLogEventArgs : EventArgs
    {
    
        public string Data { get; set; }
}
}

namespace VisioForge.MediaFramework.FFMPEGEXEv2
{
    using System;

    public class FFMpegConverter
    {
    
        public void Stop()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public void Invoke(string execCommand)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string FFMpegExeName { get; set; }

        public string FFMpegToolPath { get; set; }

        public event System.EventHandler<VisioForge.MediaFramework.FFMPEGEXEv2.ConvertProgressEventArgs> ConvertProgress;

        public event System.EventHandler<VisioForge.MediaFramework.FFMPEGEXEv2.FFMpegLogEventArgs> LogReceived;
}

    public class ConvertProgressEventArgs : EventArgs
    {
    }

    public class FFMpegLogEventArgs : EventArgs
    {
    
        public string Data { get; set; }
}
}

namespace VisioForge.MediaFramework.VLCEXE
{
    using System;

    public class VLCEXEWrapper
    {
    
        public VisioForge.MediaFramework.VLCEXE.VLCEXETask CaptureDS(string sArgsVLC)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string VLCExeName { get; set; }

        public string VLCToolPath { get; set; }

        public event System.EventHandler<VisioForge.MediaFramework.VLCEXE.VLCLogEventArgs> LogReceived;
}

    public class VLCConvertProgressEventArgs : EventArgs
    {
    }

    public class VLCLogEventArgs : EventArgs
    {
    
        public string Data { get; set; }
}
}

namespace VisioForge.MediaFramework.FFMPEGEXEPipes
{
    using System;

    public class FFMPEGEXEPipesEncoderFrame
    {
    
        public int DataSize { get; set; }

        public int Offset { get; set; }

        public byte[] Data { get; set; }

        public bool IsAudio { get; set; }
}
}

namespace VisioForge.MediaFramework.FFMPEGCore
{
    using System;

    public class AudioStream
    {
    }

    public class VideoStream
    {
    
        public int Height { get; set; }

        public int Width { get; set; }
}

    public class MediaFormat
    {
    }

    public class FFMpegArgumentOptions
    {
    
        public object WithCustomArgument(string p0)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
}
}

namespace VisioForge.MediaFramework.FFMPEGCore.Pipes
{
    using System;

    public class SlidingStream
    {
    
        public int Read(byte[] buffer, int p1, int length)
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public object Dispose()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }
}

    public class StreamPipeSink
    {
    }
}

namespace VisioForge.MediaFramework.DSP.AudioDSPUtils
{
    using System;

    public static class AudioDSPExtensions
    {
    }
}

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    using System;

    public enum DSGargleWaveForm
    {
        SQUARE = 0,
    }

    public enum DSFlangerWaveForm
    {
        Sin = 0,
        Triangle = 1,
    }

    public enum DSI3DL2ReverbPreset
    {
    }
}

namespace VisioForge.MediaFramework.CV
{
    using System;

    public struct CVFace
    {
    }

    public struct CVFacesU
    {
    
        public int Count { get; set; }
}

    public struct CVPedestriansU
    {
    
        public int ItemsCount { get; set; }
}
}

namespace VisioForge.MediaFramework.Decklink
{
    using System;

    public class DeckLinkDevice
    {
    
        public bool SupportsFormatDetection { get; set; }

        public SharpDX.Direct3D9.Device Device { get; set; }

        public void Dispose()
        {
            throw new NotImplementedException(); // GENERATED: write from callers
        }

        public string Name { get; set; }
}
}

namespace VisioForge.MediaFramework.OpenCL
{
    using System;

    public abstract class VFOpenCLEffectBase
    {
    
        public VisioForge.Types.VFBDATuningParameters Parameters { get; set; }

        public VisioForge.Types.VFOpenCLEffectType EffectType { get; set; }

        public bool Enabled { get; set; }
}
}

namespace KsDeckLink
{
    using System;

    public interface IKsDeckLinkCapture
    {
    
        void GetTopologicalID(out uint topology_id);

        void GetPersistentID(out uint persistent_id);
}
}

namespace IQTQFsnmu94XBTueYRk
{
    using System;

    public class wAJvRonPZSWcI8O4GfH
    {
    }
}

namespace VisioForge.MediaFramework
{
    using System;

    public class AudioOutputJackNotifierChangedEventArgs : EventArgs
    {
    }
}

namespace VisioForge.MediaFramework.Interfaces
{
    /// <summary>
    /// Log callback a filter calls with its messages.
    /// </summary>
    public delegate void VFFilterLogProc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string message);
}

namespace VisioForge.MediaFramework.Properties
{
    /// <summary>
    /// Strings of the assembly's resources (plain form).
    /// </summary>
    internal static class Resources
    {
        internal static string ErrorGetFrameRates => "Unable to get frame rates.";

        internal static string ErrorComputeFormatInfoAndCheckResolution => "Unable to compute format info and check resolution.";
    }
}
