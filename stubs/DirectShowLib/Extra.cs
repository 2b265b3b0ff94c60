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
        int SetFiltergraph(IGraphBuilder pfg);

        int GetFiltergraph(out IGraphBuilder ppfg);

        int FindInterface(DsGuid pCategory, DsGuid pType, IBaseFilter pbf, System.Guid riid, out object ppint);

        int RenderStream(DsGuid pinCategory, DsGuid mediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
    }

    /// <summary>
    /// Capture graph builder over the stand-in graph: renders a stream by connecting free pins in order
    /// (source, compressor, renderer) and finds interfaces on the filters it is given.
    /// </summary>
    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        private IGraphBuilder graph;

        public int SetFiltergraph(IGraphBuilder pfg)
        {
            graph = pfg;
            return 0;
        }

        public int GetFiltergraph(out IGraphBuilder ppfg)
        {
            ppfg = graph;
            return graph == null ? E_FAIL : 0;
        }

        public int FindInterface(DsGuid pCategory, DsGuid pType, IBaseFilter pbf, System.Guid riid, out object ppint)
        {
            ppint = null;
            if (pbf == null)
            {
                return E_FAIL;
            }

            foreach (var itf in pbf.GetType().GetInterfaces())
            {
                if (itf.GUID == riid)
                {
                    ppint = pbf;
                    return 0;
                }
            }

            return E_NOINTERFACE;
        }

        /// <summary>
        /// Connects the source's first free output pin (of the media type given, when its pins say their type)
        /// to the first free input of the compressor, if any, and on to the renderer's.
        /// </summary>
        public int RenderStream(DsGuid pinCategory, DsGuid mediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
        {
            if (graph == null || pSource == null)
            {
                return E_FAIL;
            }

            IPin outPin = pSource as IPin ?? FreePin((IBaseFilter)pSource, PinDirection.Output, mediaType);
            foreach (var next in new[] { pfCompressor, pfRenderer })
            {
                if (next == null)
                {
                    continue;
                }

                var inPin = FreePin(next, PinDirection.Input, null);
                if (outPin == null || inPin == null)
                {
                    return E_FAIL;
                }

                int hr = graph.Connect(outPin, inPin);
                if (hr < 0)
                {
                    return hr;
                }

                outPin = DsFindPin.ByDirection(next, PinDirection.Output, 0);
            }

            return 0;
        }

        /// <summary>
        /// The filter's first unconnected pin of the direction, whose type is of the major type given (a pin
        /// that offers no type is taken for any).
        /// </summary>
        private static IPin FreePin(IBaseFilter filter, PinDirection direction, DsGuid majorType)
        {
            for (int i = 0; DsFindPin.ByDirection(filter, direction, i) is IPin pin; i++)
            {
                if (pin.ConnectedTo(out IPin peer) == 0 && peer != null)
                {
                    continue;
                }

                var type = (pin as StandInPin)?.PreferredType;
                if (majorType == null || type == null || type.majorType == majorType.ToGuid())
                {
                    return pin;
                }
            }

            return null;
        }
    }

    public interface IAMStreamConfig
    {
    
        int SetFormat(DirectShowLib.AMMediaType type);

        int GetFormat(out DirectShowLib.AMMediaType pmt);

        int GetStreamCaps(int iIndex, out DirectShowLib.AMMediaType ppmt, System.IntPtr pSCC);

        int GetNumberOfCapabilities(out int piCount, out int piSize);
    }

    public interface IAMDroppedFrames
    {
        int GetNumDropped(out int plDropped);

        int GetNumNotDropped(out int plNotDropped);
    }

    public interface IAMExtTransport
    {
    
        int GetTransportBasicParameters(ExtTransportParameters Param, out int pValue, out string ppszData);

        int get_Mode(out ExtTransportModes pMode);

        int put_Mode(ExtTransportModes Mode);
}

    [Flags]
    public enum WindowStyle
    {
        ClipSiblings = 0x04000000,
        Child = 0x40000000
    }

    public interface IVideoWindow
    {
        int put_Caption(string caption);

        int put_WindowStyle(WindowStyle windowStyle);

        int put_Visible(OABool visible);

        int SetWindowPosition(int left, int top, int width, int height);

        int put_Owner(System.IntPtr owner);

        int get_Owner(out System.IntPtr owner);

        int put_MessageDrain(System.IntPtr drain);

        int put_BorderColor(int color);

        int put_BackgroundPalette(OABool backgroundPalette);

        int put_FullScreenMode(OABool fullScreenMode);

        int SetWindowForeground(OABool focus);

        int HideCursor(OABool hideCursor);

        int NotifyOwnerMessage(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam);
    }

    public interface IFileSourceFilter
    {
    
        int Load(string filename, AMMediaType pmt);
}

    public interface IVMRWindowlessControl9
    {
        int DisplayModeChanged();

        int RepaintVideo(System.IntPtr hwnd, System.IntPtr hdc);

        int GetCurrentImage(out System.IntPtr lpDib);

        int GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight);

        int SetVideoPosition(DirectShowLib.DsRect lpSRCRect, DirectShowLib.DsRect lpDSTRect);

        int SetAspectRatioMode(VMR9AspectRatioMode mode);

        int SetBorderColor(int clr);

        int SetVideoClippingWindow(System.IntPtr hwnd);
    }

    public interface IVMRMixerBitmap9
    {
        int SetAlphaBitmap(ref VMR9AlphaBitmap pBmpParms);
    }

    public interface IVMRMixerControl9
    {
        int SetAlpha(int dwStreamID, float alpha);

        int SetZOrder(int dwStreamID, int dwZ);

        int SetProcAmpControl(int dwStreamID, ref VMR9ProcAmpControl lpClrControl);

        int GetProcAmpControl(int dwStreamID, ref VMR9ProcAmpControl lpClrControl);

        int GetProcAmpControlRange(int dwStreamID, ref VMR9ProcAmpControlRange lpClrControl);

        int SetOutputRect(int dwStreamID, ref NormalizedRect pRect);

        int GetOutputRect(int dwStreamID, out NormalizedRect pRect);
    }

    public interface IVMRFilterConfig9
    {
        int SetNumberOfStreams(int dwMaxStreams);

        int SetRenderingMode(VMR9Mode mode);
    }

    public interface IVMRDeinterlaceControl9
    {
        int SetDeinterlaceMode(uint dwStreamID, System.Guid lpDeinterlaceMode);

        int GetDeinterlaceModeCaps(System.Guid lpDeinterlaceMode, ref VMR9VideoDesc lpVideoDescription, ref VMR9DeinterlaceCaps lpDeinterlaceCaps);

        int GetNumberOfDeinterlaceModes(ref VMR9VideoDesc lpVideoDescription, ref int lpdwNumDeinterlaceModes, System.Guid[] lpDeinterlaceModes);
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
        MPEG2 = 2,
        Mpeg1 = MPEG1,
        Mpeg2 = MPEG2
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
        Other = 2,
        RunLength = RLE
    }

    [Flags]
    public enum DvdAudioCaps
    {
        None = 0
    }

    // Classes where the DVD navigator fills an object handed in; structs where it hands one back.
    public class DvdDecoderCaps
    {
        public int dwSize;
        public DvdAudioCaps dwAudioCaps;
        public double dFwdMaxRateVideo;
        public double dFwdMaxRateAudio;
        public double dFwdMaxRateSP;
        public double dBwdMaxRateVideo;
        public double dBwdMaxRateAudio;
        public double dBwdMaxRateSP;
    }

    public struct DvdAudioAttributes
    {
        public DvdAudioAppMode AppMode;
        public byte AppModeData;
        public DvdAudioFormat AudioFormat;
        public int Language;
        public DvdAudioLangExt LanguageExtension;
        public bool fHasMultichannelInfo;
        public int dwFrequency;
        public byte bQuantization;
        public byte bNumberOfChannels;
    }

    public struct DvdKaraokeAttributes
    {
    }

    public struct DvdMultichannelAudioAttributes
    {
    }

    public struct DvdSubpictureAttributes
    {
        public DvdSubPictureType Type;
        public DvdSubPictureCoding CodingMode;
        public int Language;
        public DvdSubPictureLangExt LanguageExtension;
    }

    public struct DvdVideoAttributes
    {
        public bool panscanPermitted;
        public bool letterboxPermitted;
        public int aspectX;
        public int aspectY;
        public int frameRate;
        public int frameHeight;
        public DvdVideoCompression compression;
        public bool line21Field1InGOP;
        public bool line21Field2InGOP;
        public int sourceResolutionX;
        public int sourceResolutionY;
        public bool isSourceLetterboxed;
        public bool isFilmMode;
    }

    public struct DvdMenuAttributes
    {
        public bool[] fCompatibleRegion;
        public DvdVideoAttributes VideoAttributes;
        public bool fAudioPresent;
        public DvdAudioAttributes AudioAttributes;
        public bool fSubpicturePresent;
    }

    public class DvdTitleAttributes
    {
        public DvdVideoAttributes VideoAttributes;
        public int ulNumberOfAudioStreams;
        public DvdAudioAttributes[] AudioAttributes = new DvdAudioAttributes[8];
        public DvdMultichannelAudioAttributes[] MultichannelAudioAttributes = new DvdMultichannelAudioAttributes[8];
        public int ulNumberOfSubpictureStreams;
        public DvdSubpictureAttributes[] SubpictureAttributes = new DvdSubpictureAttributes[32];
    }

    public struct GPRMArray
    {
        public short[] registers;
    }

    public struct SPRMArray
    {
        public short[] registers;
    }
}

namespace DirectShowLib.DES
{
    /// <summary>
    /// Error codes the editing services report to their error log.
    /// </summary>
    public enum DESErrorCode
    {
        BadSourceName = 1400,
        BadSourceName2 = 1401,
        MissingSourceName = 1402,
        UnknownSource = 1403,
        InstallProblem = 1404,
        NoSourceNames = 1405,
        BadMediaType = 1406,
        StreamNumber = 1407,
        OutOfMemory = 1408,
        DIBSeqNotAllSame = 1409,
        ClipTooShort = 1410,
        InvalidDXT = 1411,
        InvalidDefaultDXT = 1412,
        No3D = 1413,
        BrokenDXT = 1414,
        NoSuchProperty = 1415,
        IllegalPropertyVal = 1416,
        InvalidXml = 1417,
        CantFindFilter = 1418,
        DiskWriteError = 1419,
        InvalidAudioFX = 1420,
        CantFindCompressor = 1421,
        TimelineParse = 1426,
        GraphError = 1427,
        GridError = 1428,
        InterfaceError = 1429,
    }

    public interface IAMErrorLog
    {
    }

    public interface IMediaDet
    {
    
        int get_FrameRate(out double frameRate);

        int GetBitmapBits(double streamTime, out int bufferSize, System.IntPtr buffer, int width, int height);

        int get_StreamLength(out double duration);

        int get_StreamType(out System.Guid majorType);

        int get_StreamMediaType(DirectShowLib.AMMediaType mT);

        int put_CurrentStream(int i);

        int get_OutputStreams(out int nStreams);

        int put_Filename(string fileName);
}
}

namespace DirectShowLib.SBE
{
    public interface IStreamBufferSink
    {
    
        int LockProfile(string _timeshiftFilename);

        int CreateRecorder(string recordingFilename, object content, out object p2);
}

    public interface IStreamBufferSink2 : IStreamBufferSink
    {
    
        int LockProfile(string _timeshiftFilename);
}

    public interface IStreamBufferRecordControl
    {
        int Start(ref long rtStart);

        int Stop(long rtStop);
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

    /// <summary>
    /// In-place processing of a DMO (mediaobj.h): Process changes ulSize bytes at pData.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("651b9ad0-0fc7-4aa9-9538-d89931010741")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMediaObjectInPlace
    {
        [System.Runtime.InteropServices.PreserveSig]
        int Process(int ulSize, IntPtr pData, long refTimeStart, int dwFlags);
    }

    [System.Runtime.InteropServices.Guid("52d6f586-9f0f-4824-8fc8-e32ca04930c2")]
    public interface IDMOWrapperFilter
    {
        int Init(Guid clsidDMO, Guid catDMO);
    }
}

namespace DirectShowLib
{
    [System.Flags]
    public enum VMR9Mode
    {
        None = 0,
        Windowed = 0x1,
        Windowless = 0x2,
        Renderless = 0x4,
        Mask = 0x7
    }

    [System.Flags]
    public enum VMR9ProcAmpControlFlags
    {
        None = 0,
        Brightness = 0x1,
        Contrast = 0x2,
        Hue = 0x4,
        Saturation = 0x8,
        Mask = 0xf
    }

    public enum VMR9AspectRatioMode
    {
        None = 0,
        LetterBox = 1
    }

    public enum VMR9SampleFormat
    {
        None = 0,
        ProgressiveFrame = 2,
        FieldInterleavedEvenFirst = 3,
        FieldInterleavedOddFirst = 4,
        FieldSingleEven = 5,
        FieldSingleOdd = 6
    }

    /// <summary>
    /// Basic transport parameters of an external device (only the input signal is read).
    /// </summary>
    public enum ExtTransportParameters
    {
        InputSignal = 4123,
    }
}
