// Own types of VisioForge.MediaFramework that its files use and no file held, written from their callers.

namespace VisioForge.MediaFramework.Classes
{
    using System;

    public class DSSampleGrabber : DSSimpleBaseFilter
    {
    }

    public class DSLameEncoder : DSSimpleBaseFilter
    {
    }

    public class DSFileWriter : DSSimpleBaseFilter
    {
    }

    public class DSResize : DSSimpleBaseFilter
    {
    }

    public interface IVFAVEncoder
    {
    }

    public class DSFilterInitInfo
    {
    }

    public class VFMJPEGStream
    {
    }

    public class FlacStreaminfo
    {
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
    }

    public interface INVVESetting
    {
    }

    public interface ICUDAH264Encoder
    {
    }

    public interface IH264Encoder
    {
    }

    public interface IIntelConfigureVideoEncoder
    {
    }

    public interface IIntelConfigureVideoEncoderV9
    {
    }

    public interface IMP4V10MuxerConfig
    {
    }

    public interface INVEncConfig
    {
    }

    public interface IVFAACEncoder
    {
    }

    public interface IVFAudioChannelMapper
    {
    }

    public interface IVFAudioEnhancer
    {
    }

    public interface IVFCryptoConfig
    {
    }

    public interface IDirectVobSub
    {
    }

    public class AVFrameData
    {
    }

    public class LegacyFFMPEGOutputSettings
    {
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
    }

    public class RawFrame
    {
    }

    public class RawFramesSource
    {
    }

    public class RealtimeVideoSource
    {
    }

    public class RealtimeAudioSource
    {
    }

    public interface IDecodedVideoFrame
    {
    }

    public interface IDecodedAudioFrame
    {
    }

    public class TransformParameters
    {
    }

    public class AudioFrameFormat
    {
    }

    public class ConnectionParameters
    {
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
    }

    public class FFMpegConvertProgressEventArgs : EventArgs
    {
    }

    public class FFMpegLogEventArgs : EventArgs
    {
    }
}

namespace VisioForge.MediaFramework.FFMPEGEXEv2
{
    using System;

    public class FFMpegConverter
    {
    }

    public class ConvertProgressEventArgs : EventArgs
    {
    }

    public class FFMpegLogEventArgs : EventArgs
    {
    }
}

namespace VisioForge.MediaFramework.VLCEXE
{
    using System;

    public class VLCEXEWrapper
    {
    }

    public class VLCConvertProgressEventArgs : EventArgs
    {
    }

    public class VLCLogEventArgs : EventArgs
    {
    }
}

namespace VisioForge.MediaFramework.FFMPEGEXEPipes
{
    using System;

    public class FFMPEGEXEPipesEncoderFrame
    {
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
    }

    public class MediaFormat
    {
    }

    public class FFMpegArgumentOptions
    {
    }
}

namespace VisioForge.MediaFramework.FFMPEGCore.Pipes
{
    using System;

    public class SlidingStream
    {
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

namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    using System;

    public class EffectProcessor
    {
    }

    public class DXFrame
    {
    }
}

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    using System;

    public abstract class ShaderEffect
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
    }

    public struct CVPedestriansU
    {
    }
}

namespace VisioForge.MediaFramework.Decklink
{
    using System;

    public class DeckLinkDevice
    {
    }
}

namespace VisioForge.MediaFramework.OpenCL
{
    using System;

    public abstract class VFOpenCLEffectBase
    {
    }
}

namespace KsDeckLink
{
    using System;

    public interface IKsDeckLinkCapture
    {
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

namespace App.Streaming
{
    using System;

    public abstract class AudioFormatBase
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
