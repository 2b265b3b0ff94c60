// Stands in for more of the DirectShow .NET wrapper (DirectShowLib): interfaces, structures and COM classes the media SDK
// names; members are added from their callers. DirectShow itself is not on this machine.

using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9ProcAmpControl
    {
        public int dwSize;
        public VMR9ProcAmpControlFlags dwFlags;
        public float Brightness;
        public float Contrast;
        public float Hue;
        public float Saturation;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9Frequency
    {
        public int dwNumerator;
        public int dwDenominator;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9VideoDesc
    {
        public int dwSize;
        public int dwSampleWidth;
        public int dwSampleHeight;
        public VMR9SampleFormat SampleFormat;
        public int dwFourCC;
        public VMR9Frequency InputSampleFreq;
        public VMR9Frequency OutputFrameFreq;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9ProcAmpControlRange
    {
        public int dwSize;
        public VMR9ProcAmpControlFlags dwProperty;
        public float MinValue;
        public float MaxValue;
        public float DefaultValue;
        public float StepSize;
    }

    [System.Flags]
    public enum VMR9DeinterlaceTech
    {
        Unknown = 0,
        BOBLineReplicate = 0x01,
        BOBVerticalStretch = 0x02,
        MedianFiltering = 0x04,
        EdgeFiltering = 0x10,
        FieldAdaptive = 0x20,
        PixelAdaptive = 0x40,
        MotionVectorSteered = 0x80
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9DeinterlaceCaps
    {
        public int dwSize;
        public int dwNumPreviousOutputFrames;
        public int dwNumForwardRefSamples;
        public int dwNumBackwardRefSamples;
        public VMR9DeinterlaceTech DeinterlaceTechnology;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NormalizedRect
    {
        public float left;
        public float top;
        public float right;
        public float bottom;

        public NormalizedRect(float l, float t, float r, float b)
        {
            left = l;
            top = t;
            right = r;
            bottom = b;
        }
    }

    /// <summary>
    /// Counted array of GUIDs (CAUUID), as property pages are listed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public interface IFileSinkFilter
    {
        int SetFileName(string filename, object p1);

    }

    public interface IBasicVideo
    {
        void SetDefaultDestinationPosition();

        void put_SourceTop(int top);

        void put_SourceLeft(int left);

        void put_SourceHeight(int p0);

        void put_SourceWidth(int p0);

        void SetDefaultSourcePosition();

        void GetVideoSize(out int width, out int height);

        void get_VideoHeight(out int height);

        void get_VideoWidth(out int width);

    }

    public interface IAMVfwCompressDialogs
    {
        int ShowDialog(object queryConfig, System.IntPtr zero);

    }

    public interface IAMVfwCaptureDialogs
    {
        void ShowDialog(DirectShowLib.VfwCaptureDialogs vfwCaptureDialog, System.IntPtr parent);

        int HasDialog(DirectShowLib.VfwCaptureDialogs display);

    }

    public interface ISpecifyPropertyPages
    {
        int GetPages(out DirectShowLib.DsCAUUID pPages);

    }

    public interface IMPEG2StreamIdMap
    {
        int MapStreamId(int ulStreamId, MPEG2Program MediaSampleContent, int ulSubstreamFilterValue, int iDataOffset);
    }

    /// <summary>
    /// Content a demultiplexer output pin receives for a mapped stream id.
    /// </summary>
    public enum MPEG2Program
    {
        ElementaryStream = 0,
        ProgramStreamMap = 1,
        ProgramElementaryStream = 2,
        ProgramDirectoryPesPacket = 3,
        ProgramPackHeader = 4,
        ProgramPesStream = 5,
        SystemHeader = 6,
        SubstreamFilterValNone = 0x10000,
    }

    /// <summary>
    /// Content a demultiplexer output pin receives for a mapped transport packet id.
    /// </summary>
    public enum MediaSampleContent
    {
        TransportPacket = 0,
        ElementaryStream = 1,
        Mpeg2PSI = 2,
        TransportPayload = 3,
    }

    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0,

        AbsolutePositioning = 1,
        ReturnTime = 8
    }

    public interface IMediaSeeking
    {
        int GetPositions(out long p0, out long end);

        void GetDuration(out long streamDuration);

        int SetPositions(long current, AMSeekingSeekingFlags currentFlags, long stop, AMSeekingSeekingFlags stopFlags);

        int GetCurrentPosition(out long pCurrent);

        int SetTimeFormat(System.Guid pFormat);

        int SetRate(double dRate);
    }

    public interface IAMStreamSelect
    {
        void Info(int i, out DirectShowLib.AMMediaType mType, out DirectShowLib.AMStreamSelectInfoFlags pdwFlags, out int plcid, out int pdwGroup, out string ppszName, out object ppObject, out object ppUnk);

        void Count(out int count);

        int Enable(int lIndex, AMStreamSelectEnableFlags dwFlags);
    }

    public interface IMPEG2PIDMap
    {
        int MapPID(int culPID, int[] pulPID, MediaSampleContent MediaSampleContent);

    }

    public interface IFileSinkFilter2
    {
        int SetFileName(string filename, object p1);

    }

    public interface IAMTVTuner
    {
        int ChannelMinMax(out int lChannelMin, out int lChannelMax);

        int put_Channel(int lChannel, AMTunerSubChannel lVideoSubChannel, AMTunerSubChannel lAudioSubChannel);

        int get_Channel(out int plChannel, out AMTunerSubChannel plVideoSubChannel, out AMTunerSubChannel plAudioSubChannel);

        int put_CountryCode(int lCountryCode);

        int get_CountryCode(out int plCountryCode);

        int get_TVFormat(out AnalogVideoStandard plAnalogVideoStandard);

        int GetAvailableModes(out AMTunerModeType plModes);

        int put_Mode(AMTunerModeType lMode);

        int get_Mode(out AMTunerModeType plMode);

        int SignalPresent(out AMTunerSignalStrength plSignalStrength);

        int get_NumInputConnections(out int plNumInputConnections);

        int put_InputType(int lIndex, TunerInputType InputType);

        int get_InputType(int lIndex, out TunerInputType pInputType);

        int get_ConnectInput(out int plIndex);

        int get_VideoFrequency(out int lFreq);

        int get_AudioFrequency(out int lFreq);
    }

    public interface IAMCrossbar
    {
        int get_PinCounts(out int OutputPinCount, out int InputPinCount);

        int CanRoute(int OutputPinIndex, int InputPinIndex);

        int Route(int OutputPinIndex, int InputPinIndex);

        int get_IsRoutedTo(int OutputPinIndex, out int InputPinIndex);

        int get_CrossbarPinInfo(bool IsInputPin, int PinIndex, out int PinIndexRelated, out PhysicalConnectorType PhysicalType);
    }

    public interface IAMBufferNegotiation
    {
        void SuggestAllocatorProperties(DirectShowLib.AllocatorProperties allocatorProperties);

    }

    public interface IAMAnalogVideoDecoder
    {
        void get_HorizontalLocked(out bool locked);

        int put_TVFormat(AnalogVideoStandard lAnalogVideoStandard);

    }

    public interface ISampleGrabber
    {
        int SetOneShot(bool oneShot);

        int SetMediaType(DirectShowLib.AMMediaType mediaType);

        int GetConnectedMediaType(DirectShowLib.AMMediaType mediaType);

        int SetBufferSamples(bool bufferThem);

        int GetCurrentBuffer(ref int bufferSize, System.IntPtr buffer);

        int SetCallback(ISampleGrabberCB callback, int whichMethodToCallback);
    }

    public interface ISampleGrabberCB
    {
        int SampleCB(double sampleTime, IMediaSample sample);

        int BufferCB(double sampleTime, System.IntPtr buffer, int bufferLen);
    }


    /// <summary>
    /// MPEG-1 audio format block (MPEG1WAVEFORMAT): the wave header and the MPEG header fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class MPEG1WaveFormat
    {
        public WaveFormatEx wfx;
        public AcmMpegHeadLayer fwHeadLayer;
        public int dwHeadBitrate;
        public AcmMpegHeadMode fwHeadMode;
        public short fwHeadModeExt;
        public short wHeadEmphasis;
        public AcmMpegHeadFlags fwHeadFlags;
        public int dwPTSLow;
        public int dwPTSHigh;
    }

    [Flags]
    public enum AcmMpegHeadLayer : short
    {
        Layer1 = 1,
        Layer2 = 2,
        Layer3 = 4,
    }

    [Flags]
    public enum AcmMpegHeadMode : short
    {
        Stereo = 1,
        JointStereo = 2,
        DualChannel = 4,
        SingleChannel = 8,
    }

    [Flags]
    public enum AcmMpegHeadFlags : short
    {
        None = 0,
        PrivateBit = 1,
        Copyright = 2,
        OriginalHome = 4,
        ProtectionBit = 8,
        IDMpeg1 = 0x10,
    }

    public class AllocatorProperties
    {
        public int cbPrefix { get; set; }

        public int cbAlign { get; set; }

        public int cbBuffer { get; set; }

        public int cBuffers { get; set; }

    }

    /// <summary>
    /// The Sample Grabber filter (Filters.cs has the pins): every buffer its input pin receives goes to the
    /// callback's BufferCB (when that is the method chosen), then on through the output pin, of the input's
    /// type, if it is connected.
    /// </summary>
    [Guid("C1F400A0-3F08-11D3-9F0B-006008039E37")]
    public class SampleGrabber : StandInFilter, ISampleGrabber
    {
        private readonly StandInPin input;

        private readonly StandInPin output;

        public SampleGrabber()
        {
            input = new StandInPin(this, "Input", PinDirection.Input, null, Receive);
            output = new StandInPin(this, "Output", PinDirection.Output);
            input.Connected = type => output.PreferredType = type;
            Pins.Add(input);
            Pins.Add(output);
        }

        public bool OneShot { get; private set; }

        public bool BufferSamples { get; private set; }

        public AMMediaType MediaType { get; private set; }

        public ISampleGrabberCB Callback { get; private set; }

        public int WhichMethodToCallback { get; private set; }

        public int SetOneShot(bool oneShot)
        {
            OneShot = oneShot;
            return 0;
        }

        public int SetMediaType(AMMediaType mediaType)
        {
            MediaType = mediaType;
            return 0;
        }

        public int GetConnectedMediaType(AMMediaType mediaType)
        {
            return input.ConnectionMediaType(mediaType);
        }

        public int SetBufferSamples(bool bufferThem)
        {
            BufferSamples = bufferThem;
            return 0;
        }

        public int GetCurrentBuffer(ref int bufferSize, System.IntPtr buffer)
        {
            // Buffers are not kept.
            return unchecked((int)0x80004001);
        }

        public int SetCallback(ISampleGrabberCB callback, int whichMethodToCallback)
        {
            Callback = callback;
            WhichMethodToCallback = whichMethodToCallback;
            return 0;
        }

        private int Receive(System.IntPtr buffer, int length, long startTime)
        {
            if (WhichMethodToCallback == 1)
            {
                Callback?.BufferCB(startTime / 10000000.0, buffer, length);
            }

            output.Deliver(buffer, length, startTime);
            return 0;
        }
    }

    [System.Flags]
    public enum AMStreamSelectInfoFlags
    {
    }
}

namespace DirectShowLib.Dvd
{
    public interface IDvdInfo2
    {
        void GetNumberOfChapters(int i, out int numberOfChapters);

        void GetTitleParentalLevels(int i, out DvdParentalLevel parentalLevel);

        void GetTitleAttributes(int i, out DvdMenuAttributes menuAttributes, DvdTitleAttributes titleAttributes);

        void GetPlayerParentalLevel(out int parentalLevel, byte[] countryCode);

        void GetDefaultSubpictureLanguage(out int defaultSubpictureLanguage, out DirectShowLib.Dvd.DvdSubPictureLangExt defaultSubpictureLanguageExt);

        void GetCurrentSubpicture(out int subpictureStreamsCount, out int currentSubpictureStream, out bool isDisabled);

        void GetDefaultAudioLanguage(out int defaultAudioLanguage, out DirectShowLib.Dvd.DvdAudioLangExt defaultAudioLanguageExt);

        void GetCurrentAudio(out int audioStreamsCount, out int currentAudioStream);

        void GetDecoderCaps(ref DirectShowLib.Dvd.DvdDecoderCaps decoderCaps_);

        void GetDiscID(string filename, out long discID);

        void GetCurrentUOPS(out DirectShowLib.Dvd.ValidUOPFlag currentUOPS);

        void GetAllGPRMs(out GPRMArray gPRMs);

        void GetAllSPRMs(out SPRMArray sPRMs);

        void GetVMGAttributes(out DvdMenuAttributes vMGAttributes);

        void GetDefaultMenuLanguage(out int defaultMenuLanguage);

        void GetDVDVolumeInfo(out int numOfVolumes, out int volume, out DirectShowLib.Dvd.DvdDiscSide discSide, out int numOfTitles);

        int GetTotalTitleTime(DvdHMSFTimeCode pTotalTime, out DvdTimeCodeFlags ulTimeCodeFlags);
    }

    public interface IDvdControl2
    {
        int PlayTitle(int ulTitle, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayChapter(int ulChapter, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayAtTime(DvdHMSFTimeCode pTime, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayNextChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayPrevChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int ReplayChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayForwards(double dSpeed, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int PlayBackwards(double dSpeed, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int ShowMenu(DvdMenuId menuId, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int Resume(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int SelectAudioStream(int ulAudio, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int SelectSubpictureStream(int ulSubPicture, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int SetSubpictureState(bool bState, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);

        int SelectVideoModePreference(DvdPreferredDisplayMode ulPreferredDisplayMode);

        int SetDVDDirectory(string pszwPath);

        int SetOption(DvdOptionFlag flag, bool fState);

        int AcceptParentalLevelChange(bool bAccept);

        int SelectAtPosition(System.Drawing.Point point);

        int ActivateAtPosition(System.Drawing.Point point);
    }

    public interface IDvdGraphBuilder
    {
        void GetDvdInterface(System.Guid guid2, out object obj);

        void RenderDvdVideoVolume(string filename, object p1, out AMDvdRenderStatus p2);

    }

    public class DvdGraphBuilder
    {
    }

    public struct AMDvdRenderStatus
    {
    }
}

namespace DirectShowLib.SBE
{
    public interface IStreamBufferInitialize
    {
        int SetHKEY(System.IntPtr _key);

    }

    public interface IStreamBufferConfigure3
    {
        int SetBackingFileCount(int dwMin, int dwMax);

        int SetNamespace(string pszNamespace);

        int SetDirectory(string tempFolder);

    }

    public class StreamBufferSink
    {
    }

    public class StreamBufferSink2
    {
    }

    public class StreamBufferConfig
    {
    }
}

namespace DirectShowLib
{
    public interface IMpeg2Demultiplexer
    {
        int CreateOutputPin(AMMediaType pMediaType, string pszPinName, out IPin ppIPin);
    }
}
