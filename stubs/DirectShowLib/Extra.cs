// Stands in for the parts of the DirectShow .NET wrapper (DirectShowLib) beyond the core: capture graph
// builder, stream config, video window and VMR-9 interfaces, crossbar connector types, DV/MPEG-1 formats,
// and the DVD, DES, SBE, BDA and DMO namespaces. Only the members the media SDK calls; DirectShow itself
// is a Windows host this machine lacks.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public enum PhysicalConnectorType
    {
        Video_Tuner = 1,
        Video_Composite,
        Video_SVideo,
        Video_RGB,
        Video_YRYBY,
        Video_SerialDigital,
        Video_ParallelDigital,
        Video_SCSI,
        Video_AUX,
        Video_1394,
        Video_USB,
        Video_VideoDecoder,
        Video_VideoEncoder,
        Video_SCART,
        Video_Black,
        Audio_Tuner = 0x1000,
        Audio_Line,
        Audio_Mic,
        Audio_AESDigital,
        Audio_SPDIFDigital,
        Audio_SCSI,
        Audio_AUX,
        Audio_1394,
        Audio_USB,
        Audio_AudioDecoder
    }

    public enum VfwCaptureDialogs
    {
        Format = 1,
        Source = 2,
        Display = 4
    }

    [Flags]
    public enum VMR9DeinterlacePrefs
    {
        None = 0,
        NextBest = 0x01,
        BOB = 0x02,
        Weave = 0x04,
        Mask = 0x07
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DVInfo
    {
        public int dwDVAAuxSrc;
        public int dwDVAAuxCtl;
        public int dwDVAAuxSrc1;
        public int dwDVAAuxCtl1;
        public int dwDVVAuxSrc;
        public int dwDVVAuxCtl;
        public int dwDVReserved1;
        public int dwDVReserved2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MPEG1VideoInfo
    {
        public VideoInfoHeader hdr;
        public int dwStartTimeCode;
        public int cbSequenceHeader;
        public byte bSequenceHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoStreamConfigCaps
    {
        public Guid guid;
        public int VideoStandard;
        public System.Drawing.Size InputSize;
        public System.Drawing.Size MinCroppingSize;
        public System.Drawing.Size MaxCroppingSize;
        public int CropGranularityX;
        public int CropGranularityY;
        public int CropAlignX;
        public int CropAlignY;
        public System.Drawing.Size MinOutputSize;
        public System.Drawing.Size MaxOutputSize;
        public int OutputGranularityX;
        public int OutputGranularityY;
        public int StretchTapsX;
        public int StretchTapsY;
        public int ShrinkTapsX;
        public int ShrinkTapsY;
        public long MinFrameInterval;
        public long MaxFrameInterval;
        public int MinBitsPerSecond;
        public int MaxBitsPerSecond;
    }

    public interface ICaptureGraphBuilder2
    {
    }

    public interface IAMStreamConfig
    {
    }

    public interface IAMDroppedFrames
    {
    }

    public interface IAMExtTransport
    {
    }

    public interface IVideoWindow
    {
    }

    public interface IFileSourceFilter
    {
    }

    public interface IVMRWindowlessControl9
    {
    }

    public interface IVMRMixerBitmap9
    {
    }

    public interface IVMRMixerControl9
    {
    }

    public interface IVMRFilterConfig9
    {
    }

    public interface IVMRDeinterlaceControl9
    {
    }
}

namespace DirectShowLib.Dvd
{
    public enum DvdDiscSide
    {
        SideA = 1,
        SideB = 2
    }

    [Flags]
    public enum DvdParentalLevel
    {
        None = 0,
        Level8 = 0x8000,
        Level7 = 0x4000,
        Level6 = 0x2000,
        Level5 = 0x1000,
        Level4 = 0x0800,
        Level3 = 0x0400,
        Level2 = 0x0200,
        Level1 = 0x0100
    }

    [Flags]
    public enum ValidUOPFlag
    {
        None = 0
    }

    public enum DvdAudioLangExt
    {
        NotSpecified = 0,
        Captions = 1,
        VisuallyImpaired = 2,
        DirectorComments1 = 3,
        DirectorComments2 = 4
    }

    public enum DvdSubPictureLangExt
    {
        NotSpecified = 0,
        CaptionNormal = 1,
        CaptionBig = 2,
        CaptionChildren = 3,
        CCNormal = 5,
        CCBig = 6,
        CCChildren = 7,
        Forced = 9,
        DirectorCommentsNormal = 13,
        DirectorCommentsBig = 14,
        DirectorCommentsChildren = 15
    }

    public enum DvdAudioAppMode
    {
        None = 0,
        Karaoke = 1,
        Surround = 2,
        Other = 3,
        Undefined = 4
    }

    public enum DvdAudioFormat
    {
        AC3 = 0,
        MPEG1 = 1,
        MPEG1_DRC = 2,
        MPEG2 = 3,
        MPEG2_DRC = 4,
        LPCM = 5,
        DTS = 6,
        SDDS = 7,
        Other = 8
    }

    public enum DvdVideoCompression
    {
        Other = 0,
        MPEG1 = 1,
        MPEG2 = 2
    }

    public enum DvdSubPictureType
    {
        NotSpecified = 0,
        Language = 1,
        Other = 2
    }

    public enum DvdSubPictureCoding
    {
        RLE = 0,
        Extended = 1,
        Other = 2
    }

    [Flags]
    public enum DvdAudioCaps
    {
        None = 0
    }

    public struct DvdDecoderCaps
    {
    }

    public struct DvdAudioAttributes
    {
    }

    public struct DvdKaraokeAttributes
    {
    }

    public struct DvdMultichannelAudioAttributes
    {
    }

    public struct DvdSubpictureAttributes
    {
    }

    public struct DvdVideoAttributes
    {
    }

    public struct DvdMenuAttributes
    {
    }

    public struct DvdTitleAttributes
    {
    }

    public struct GPRMArray
    {
    }

    public struct SPRMArray
    {
    }
}

namespace DirectShowLib.DES
{
    public interface IAMErrorLog
    {
    }

    public interface IMediaDet
    {
    }
}

namespace DirectShowLib.SBE
{
    public interface IStreamBufferSink
    {
    }

    public interface IStreamBufferSink2 : IStreamBufferSink
    {
    }

    public interface IStreamBufferRecordControl
    {
    }
}

namespace DirectShowLib.BDA
{
    public interface ITuningSpace
    {
    }

    public interface ITuneRequest
    {
    }
}

namespace DirectShowLib.DMO
{
    public interface IMediaObject
    {
    }
}
