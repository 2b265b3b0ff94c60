// Own types of VisioForge.MediaFramework that its files use and no file held, written from their callers.

namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// DirectShow sample grabber filter: takes the media type it should accept and hands each
    /// buffer to <see cref="OnBufferCB"/> with the format read from its connection.
    /// </summary>
    public partial class DSSampleGrabber : DSBaseFilter, DirectShowLib.ISampleGrabberCB
    {
        /// <summary>
        /// CLSID of the DirectShow Sample Grabber filter.
        /// </summary>
        private static readonly Guid CLSID_SampleGrabber = new Guid("C1F400A0-3F08-11D3-9F0B-006008039E37");

        private DirectShowLib.ISampleGrabber grabber;

        private DirectShowLib.AMMediaType mediaType;

        public DSSampleGrabber()
        {
        }

        public DSSampleGrabber(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Frames per second of the connected video (0 until known).
        /// </summary>
        public double FrameRate { get; set; }

        public int SampleRate { get; set; }

        public int Channels { get; set; }

        public int BitsPerSample { get; set; }

        public VisioForge.Types.AudioFormat AudioFormat { get; set; }

        public bool MediaTypeFilled { get; set; }

        /// <summary>
        /// 0 = SampleCB, 1 = BufferCB (the grabber's own numbering).
        /// </summary>
        public int MethodToCall { get; set; }

        public bool BufferSamples { get; set; }

        public bool OneShot { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public VisioForge.Types.VFSampleGrabberMediaType GrabberMediaType { get; set; }

        public event System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> OnBufferCB;

        public System.Drawing.Imaging.PixelFormat PixelFormat { get; set; } = System.Drawing.Imaging.PixelFormat.Format24bppRgb;

        public VisioForge.Types.VFVideoStreamType SourceStream { get; set; }

        /// <summary>
        /// Creates the grabber filter, adds it to the graph and gets its grabber interface, which the
        /// callers' SetMediaType, ApplyParameters and FillMediaType use.
        /// </summary>
        public bool Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            if (string.IsNullOrEmpty(this.Name))
            {
                this.Name = "Sample Grabber";
            }

            return this.InitCLSID(filterGraph, CLSID_SampleGrabber) && this.InitIntf();
        }

        public bool AddToGraph(DirectShowLib.IFilterGraph2 filterGraph)
        {
            return this.Init(filterGraph);
        }

        /// <summary>
        /// Gets the grabber interface of the filter; false when the filter has none.
        /// </summary>
        public bool InitIntf()
        {
            this.grabber = this.Filter as DirectShowLib.ISampleGrabber;
            return this.grabber != null;
        }

        public void SetMediaType(VisioForge.Types.VFSampleGrabberMediaType grabberMediaType)
        {
            this.GrabberMediaType = grabberMediaType;
        }

        /// <summary>
        /// Builds the media type the grabber accepts from <see cref="GrabberMediaType"/> (or a FOURCC
        /// subtype for video) and hands it to the filter.
        /// </summary>
        public void SetMediaType(string fourCC = null)
        {
            var mt = new DirectShowLib.AMMediaType();
            switch (this.GrabberMediaType)
            {
                case VisioForge.Types.VFSampleGrabberMediaType.Audio:
                    mt.majorType = DirectShowLib.MediaType.Audio;
                    mt.subType = DirectShowLib.MediaSubType.PCM;
                    mt.formatType = DirectShowLib.FormatType.WaveEx;
                    break;
                case VisioForge.Types.VFSampleGrabberMediaType.RGB32:
                    mt.majorType = DirectShowLib.MediaType.Video;
                    mt.subType = DirectShowLib.MediaSubType.RGB32;
                    mt.formatType = DirectShowLib.FormatType.VideoInfo;
                    break;
                case VisioForge.Types.VFSampleGrabberMediaType.MJPG:
                    mt.majorType = DirectShowLib.MediaType.Video;
                    mt.subType = DirectShowLib.MediaSubType.MJPG;
                    mt.formatType = DirectShowLib.FormatType.VideoInfo;
                    break;
                default:
                    mt.majorType = DirectShowLib.MediaType.Video;
                    mt.subType = string.IsNullOrEmpty(fourCC) ? DirectShowLib.MediaSubType.RGB24 : new Guid(VisioForge.MediaFramework.MediaTypeHelper.MakeFOURCC(fourCC), 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71);
                    mt.formatType = DirectShowLib.FormatType.VideoInfo;
                    break;
            }

            this.mediaType = mt;
            this.ApplyMediaType();
        }

        /// <summary>
        /// Hands the media type built by <see cref="SetMediaType(string)"/> to the filter again.
        /// </summary>
        public void ApplyMediaType()
        {
            if (this.grabber == null || this.mediaType == null)
            {
                return;
            }

            int hr = this.grabber.SetMediaType(this.mediaType);
            if (hr < 0)
            {
                Logger?.Error("Unable to set sample grabber media type.");
            }
        }

        /// <summary>
        /// Applies one-shot, buffering and the callback method to the filter.
        /// </summary>
        public void ApplyParameters()
        {
            if (this.grabber == null)
            {
                return;
            }

            this.grabber.SetOneShot(this.OneShot);
            this.grabber.SetBufferSamples(this.BufferSamples);
            this.SetCallback(this.MethodToCall);
        }

        public void SetCallback(int methodToCall)
        {
            this.MethodToCall = methodToCall;
            this.grabber?.SetCallback(this, methodToCall);
        }

        /// <summary>
        /// Reads the connected media type: frame size for video, rate, channels and bits for audio.
        /// </summary>
        public void FillMediaType()
        {
            if (this.grabber == null)
            {
                return;
            }

            var mt = new DirectShowLib.AMMediaType();
            int hr = this.grabber.GetConnectedMediaType(mt);
            if (hr < 0)
            {
                Logger?.Error("Unable to get sample grabber connected media type.");
                return;
            }

            try
            {
                if (mt.formatPtr != IntPtr.Zero && mt.formatType == DirectShowLib.FormatType.VideoInfo)
                {
                    var vih = (DirectShowLib.VideoInfoHeader)System.Runtime.InteropServices.Marshal.PtrToStructure(mt.formatPtr, typeof(DirectShowLib.VideoInfoHeader));
                    this.Width = vih.BmiHeader.Width;
                    this.Height = Math.Abs(vih.BmiHeader.Height);
                    this.PixelFormat = vih.BmiHeader.BitCount == 32 ? System.Drawing.Imaging.PixelFormat.Format32bppRgb : System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                    this.FrameRate = vih.AvgTimePerFrame > 0 ? 1e7 / vih.AvgTimePerFrame : 0;
                }
                else if (mt.formatPtr != IntPtr.Zero && mt.formatType == DirectShowLib.FormatType.WaveEx)
                {
                    var wf = (DirectShowLib.WaveFormatEx)System.Runtime.InteropServices.Marshal.PtrToStructure(mt.formatPtr, typeof(DirectShowLib.WaveFormatEx));
                    this.SampleRate = wf.nSamplesPerSec;
                    this.Channels = wf.nChannels;
                    this.BitsPerSample = wf.wBitsPerSample;
                }

                this.MediaTypeFilled = true;
            }
            finally
            {
                DirectShowLib.DsUtils.FreeAMMediaType(mt);
            }
        }

        public override void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            if (this.grabber != null)
            {
                this.grabber.SetCallback(null, 0);
                this.grabber = null;
            }

            base.Clear(dllCache);
        }

        int DirectShowLib.ISampleGrabberCB.SampleCB(double sampleTime, DirectShowLib.IMediaSample sample)
        {
            return 0;
        }

        int DirectShowLib.ISampleGrabberCB.BufferCB(double sampleTime, IntPtr buffer, int bufferLen)
        {
            this.OnBufferCB?.Invoke(this, new SampleGrabberBufferCBEventArgs(sampleTime, buffer, bufferLen, this.PixelFormat, this.Width, this.Height, this.SourceStream, (short)this.Channels, this.SampleRate, (short)this.BitsPerSample, this.AudioFormat, null) { Stride = VisioForge.Shared.MFP.ImageHelper.GetStrideRGB(this.Width, this.PixelFormat) });
            return 0;
        }
    }

    /// <summary>
    /// LAME MP3 audio encoder filter with its encoding settings.
    /// </summary>
    public partial class DSLameEncoder : DSBaseFilter
    {
        public DSLameEncoder()
        {
        }

        public DSLameEncoder(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Adds the encoder filter to the graph.
        /// </summary>
        public bool Init(DirectShowLib.IFilterGraph2 sharedFilterGraph)
        {
            return this.InitCLSID(sharedFilterGraph, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.LAMEAudioEncoder);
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

        public bool ModeFixed { get; set; }

        public bool VBRMode { get; set; }

        public bool VoiceEncodingMode { get; set; }

        /// <summary>
        /// Hands the settings to the encoder filter; false when the filter is missing or has no
        /// settings interface.
        /// </summary>
        public bool Apply()
        {
            var props = this.Filter as VisioForge.MediaFramework.Interfaces.ILameAudioEncoderProperties;
            if (props == null)
            {
                return false;
            }

            props.set_Bitrate(this.CBRBitrate);
            props.set_VariableMode(this.VBRMode, this.VBRQuality, this.VBRMinBitrate, this.VBRMaxBitrate);
            props.set_SampleRate(this.SampleRate);
            props.set_ChannelMode((int)this.ChannelsMode, this.ForceMono);
            props.set_Quality(this.EncodingQuality);
            props.set_Flags(this.Copyright, this.Original, this.CrcProtected, this.StrictIsoCompliance, this.StrictlyEnforceVBRMinBitrate, this.EnableXingVBRTag, this.DisableShortBlocks, this.KeepAllFrequencies, this.VoiceEncodingMode, this.ModeFixed);
            return true;
        }
    }

    /// <summary>
    /// DirectShow File Writer filter: writes the stream it receives to <see cref="FileName"/>.
    /// </summary>
    public class DSFileWriter : DSBaseFilter
    {
        /// <summary>
        /// CLSID of the DirectShow File Writer filter.
        /// </summary>
        private static readonly Guid CLSID_FileWriter = new Guid("8596E5F0-0DA5-11D0-BD21-00A0C911CE86");

        private DirectShowLib.IFileSinkFilter sink;

        public DSFileWriter()
        {
            this.Name = "File Writer";
        }

        public DSFileWriter(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "File Writer";
        }

        public string FileName { get; set; }

        /// <summary>
        /// Points the writer at another file; returns the filter's HRESULT (-1 without a filter).
        /// </summary>
        public int ChangeFilename(string filename)
        {
            this.FileName = filename;
            if (this.sink == null)
            {
                this.InitIntf();
            }

            if (this.sink == null)
            {
                return -1;
            }

            int hr = this.sink.SetFileName(filename, null);
            if (hr < 0)
            {
                Logger?.Error("Unable to set file name for file writer: " + filename);
            }

            return hr;
        }

        public bool InitIntf()
        {
            this.sink = this.Filter as DirectShowLib.IFileSinkFilter;
            return this.sink != null;
        }

        /// <summary>
        /// Adds the writer to the graph and gives it the file name.
        /// </summary>
        public bool Init(DirectShowLib.IFilterGraph2 filterGraph, string filename)
        {
            if (!this.InitCLSID(filterGraph, CLSID_FileWriter))
            {
                return false;
            }

            return this.ChangeFilename(filename) >= 0;
        }

        public override void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            this.sink = null;
            base.Clear(dllCache);
        }
    }

    /// <summary>
    /// Resize and crop filter: output size, crop margins, letterbox and resize mode.
    /// </summary>
    public partial class DSResize : DSBaseFilter
    {
        public DSResize()
        {
        }

        public DSResize(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Settles the output size, then hands the settings to the filter.
        /// </summary>
        public void Apply()
        {
            this.UpdateSize();
            Logger?.Debug($"Resize: {this.SrcWidth}x{this.SrcHeight} -> {this.Width}x{this.Height}, crop {this.CropLeft},{this.CropTop},{this.CropRight},{this.CropBottom}, letterbox {this.LetterBox}, mode {this.Mode}, filter {this.FilterMode}");
        }

        public VisioForge.Types.VFResizeFilterMode FilterMode { get; set; }

        /// <summary>
        /// With no output size given, the output is the source less the crop margins.
        /// </summary>
        public void UpdateSize()
        {
            if (this.Width <= 0 && this.SrcWidth > 0)
            {
                this.Width = this.SrcWidth - this.CropLeft - this.CropRight;
            }

            if (this.Height <= 0 && this.SrcHeight > 0)
            {
                this.Height = this.SrcHeight - this.CropTop - this.CropBottom;
            }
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

        public bool Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            return this.InitCLSID(filterGraph, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.VFResize);
        }

        public bool InitIntf()
        {
            return this.Filter != null;
        }
    }

    public interface IVFAVEncoder
    {
    }

    /// <summary>
    /// What a filter is created from: its CLSID, its name in the graph and, for filters loaded from
    /// their own module, the module file of each bitness.
    /// </summary>
    public class DSFilterInitInfo
    {
        public DSFilterInitInfo()
        {
        }

        public DSFilterInitInfo(Guid clsid, string name)
        {
            this.CLSID = clsid;
            this.Name = name;
        }

        public DSFilterInitInfo(Guid clsid, string name, string filenameX86, string filenameX64)
            : this(clsid, name)
        {
            this.FilenameX86 = filenameX86;
            this.FilenameX64 = filenameX64;
        }

        public string Name { get; set; }

        public string FilenameX86 { get; set; }

        public string FilenameX64 { get; set; }

        public System.Guid CLSID { get; set; }
}

    /// <summary>
    /// Marker every FLAC stream starts with.
    /// </summary>
    public static class GlobalDefinesFLAC
    {
        public static readonly byte[] FlacMarker = { (byte)'f', (byte)'L', (byte)'a', (byte)'C' };
    }

    public class FlacStreaminfo
    {
    
        public byte[] MD5 { get; set; }

        /// <summary>
        /// 36-bit sample count.
        /// </summary>
        public long TotalSampleCount { get; set; }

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

    /// <summary>
    /// A filter that was added to a graph: its name, the filter and its CLSID.
    /// </summary>
    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs(string name, DirectShowLib.IBaseFilter filter, Guid clsid)
        {
            this.Name = name;
            this.Filter = filter;
            this.CLSID = clsid;
        }

        public string Name { get; }

        public DirectShowLib.IBaseFilter Filter { get; }

        public Guid CLSID { get; }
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

    public partial class DSBDASource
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

        void put_MaxBitrate(int maxBitrate);

        void put_Bitrate(int bitrate);

        void put_MinBitrate(int minBitrate);

        void put_AutoBitrate(bool bitrateAuto);

        void put_SliceIntervals(ref int idr_period, ref int p_period);

        void put_GOP(int gOP);

        void put_RateControl(int p0);

        void put_MbEncoding(int p0);

        void put_Level(int p0);

        void put_Profile(int p0);
    }

    public interface IIntelConfigureVideoEncoder
    {
        void SetParams2(VisioForge.MediaFramework.Interfaces.IntelVideoEncoderParams newparams);

        void GetParams(out VisioForge.MediaFramework.Interfaces.IntelVideoEncoderParams newparams);
    }

    public interface IIntelConfigureVideoEncoderV9
    {
        void SetParams2(VisioForge.MediaFramework.Interfaces.IntelVideoEncoderParams param);

        void GetParams(out VisioForge.MediaFramework.Interfaces.IntelVideoEncoderParams param);
    }

    public interface IMP4V10MuxerConfig
    {
    
        void SetLiveDisabled(bool p0);

        void SetFlags(uint p0);
}

    public interface INVEncConfig
    {
        void SetVbvSize(int vBV_BufferSize);

        void SetMaxBitrate(int p0);

        void SetBitrate(int p0);

        void SetBFrames(int bFrames);

        void SetGOP(int gOP);

        void SetRateControl(int rateControl);

        void SetProfile(NVEncProfiles profile);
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
    
        int set_volume(int targetChannel, int targetChannelVolume);

        int set_map(int sourceChannel, int targetChannel);

        int set_output_channels_count(int outputChannelsCount);
}

    public interface IVFAudioEnhancer
    {
    
        int set_output_gains(object l, object c, object r, object sL, object sR, object lFE);

        int get_output_gains(out object l, out object c, out object r, out object sL, out object sR, out object lFE);

        int set_input_gains(object l, object c, object r, object sL, object sR, object lFE);

        int get_input_gains(out object l, out object c, out object r, out object sL, out object sR, out object lFE);

        int set_time_shift(int timeshift);

        int get_time_shift(out int timeshift);

        int get_auto_gain(out bool autoGain);

        void set_auto_gain(bool p0);

        void set_normalize(bool normalize);

        int get_normalize(out bool normalize);
}

    /// <summary>
    /// Registration interface of the source filters.
    /// </summary>
    public interface IVFRegisterInt
    {
        void SetRegistered();
    }

    /// <summary>
    /// Key interface of the encryptor/decryptor filters.
    /// </summary>
    public interface IVFCryptoConfig
    {
        int put_Key(byte[] key, int length);

        int put_Password(IntPtr password, int length);
    }

    /// <summary>
    /// Settings interface of the LAME MP3 encoder filter.
    /// </summary>
    public interface ILameAudioEncoderProperties
    {
        void set_Bitrate(int bitrate);
        void set_VariableMode(bool vbr, int quality, int minBitrate, int maxBitrate);
        void set_SampleRate(int sampleRate);
        void set_ChannelMode(int mode, bool forceMono);
        void set_Quality(int quality);
        void set_Flags(bool copyright, bool original, bool crc, bool strictIso, bool enforceVbrMin, bool xingTag, bool disableShortBlocks, bool keepAllFrequencies, bool voiceMode, bool modeFixed);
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
        SampleFormat_16,
        SampleFormat_24,
        SampleFormat_32,
        SampleFormat_U8,
        SampleFormat_FP32,
        SampleFormat_Bitstream,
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

    /// <summary>
    /// Shared empty arrays.
    /// </summary>
    public static class ArrayExtender
    {
        public static T[] Empty<T>()
        {
            return EmptyArray<T>.Value;
        }

        private static class EmptyArray<T>
        {
            public static readonly T[] Value = new T[0];
        }
    }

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

    /// <summary>
    /// One received, still encoded frame.
    /// </summary>
    public class RawFrame
    {
        public RawFrame(DateTime timestamp, ArraySegment<byte> frameSegment)
        {
            this.Timestamp = timestamp;
            this.FrameSegment = frameSegment;
        }

        public DateTime Timestamp { get; }

        public ArraySegment<byte> FrameSegment { get; }
    }

    /// <summary>
    /// RTSP connection delivering raw frames. The RTSP client with its FFmpeg decoders is not part
    /// of this machine: Start reports a failed connection through ConnectionStatusChanged and no
    /// frames arrive.
    /// </summary>
    public class RawFramesSource
    {
        public RawFramesSource(ConnectionParameters connectionParameters)
        {
            this.ConnectionParameters = connectionParameters;
        }

        public ConnectionParameters ConnectionParameters { get; }

        public event EventHandler<string> ConnectionStatusChanged;

        public event EventHandler<RawFrame> FrameReceived;

        public void Start()
        {
            this.ConnectionStatusChanged?.Invoke(this, "Connection failed: no RTSP client available for " + this.ConnectionParameters.ConnectionUri);
        }

        public void Stop()
        {
            this.ConnectionStatusChanged?.Invoke(this, "Stopped");
        }
    }

    /// <summary>
    /// Video decoder of the RTSP source (native FFmpeg decoder context; none here).
    /// </summary>
    public class FFmpegVideoDecoder
    {
        public IntPtr GetVideoDecoderContext()
        {
            return IntPtr.Zero;
        }
    }

    /// <summary>
    /// Decodes the video frames of a raw frames source and raises them.
    /// </summary>
    public class RealtimeVideoSource : IDisposable
    {
        private readonly FFmpegVideoDecoder decoder = new FFmpegVideoDecoder();

        private RawFramesSource source;

        public event EventHandler<IDecodedVideoFrame> FrameReceived;

        public FFmpegVideoDecoder GetDecoder()
        {
            return this.decoder;
        }

        public void SetRawFramesSource(RawFramesSource rawFramesSource)
        {
            this.source = rawFramesSource;
        }

        public void Dispose()
        {
            this.source = null;
        }
    }

    /// <summary>
    /// Decodes the audio frames of a raw frames source and raises them.
    /// </summary>
    public class RealtimeAudioSource
    {
        private RawFramesSource source;

        public event EventHandler<IDecodedAudioFrame> FrameReceived;

        public void SetRawFramesSource(RawFramesSource rawFramesSource)
        {
            this.source = rawFramesSource;
        }
    }

    /// <summary>
    /// Size and rate of a decoded video frame.
    /// </summary>
    public class DecodedVideoFrameParameters
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public double FrameRate { get; set; }
    }

    public interface IDecodedVideoFrame
    {
        DecodedVideoFrameParameters Parameters { get; }

        void TransformTo(IntPtr buffer, int bufferStride, TransformParameters transformParameters);
    }

    public interface IDecodedAudioFrame
    {
        AudioFrameFormat Format { get; }

        ArraySegment<byte> DecodedBytes { get; }
    }

    /// <summary>
    /// How a decoded frame is converted into the caller's buffer.
    /// </summary>
    public class TransformParameters
    {
        public TransformParameters(System.Drawing.RectangleF regionOfInterest, System.Drawing.Size targetFrameSize, ScalingPolicy scalePolicy, PixelFormat targetFormat, ScalingQuality scaleQuality)
        {
            this.RegionOfInterest = regionOfInterest;
            this.TargetFrameSize = targetFrameSize;
            this.ScalePolicy = scalePolicy;
            this.TargetFormat = targetFormat;
            this.ScaleQuality = scaleQuality;
        }

        public System.Drawing.RectangleF RegionOfInterest { get; }

        public System.Drawing.Size TargetFrameSize { get; }

        public ScalingPolicy ScalePolicy { get; }

        public PixelFormat TargetFormat { get; }

        public ScalingQuality ScaleQuality { get; }
    }

    public class AudioFrameFormat
    {
        public AudioFrameFormat()
        {
        }

        public AudioFrameFormat(int sampleRate, int bitPerSample, int channels)
        {
            this.SampleRate = sampleRate;
            this.BitPerSample = bitPerSample;
            this.Channels = channels;
        }

        public int Channels { get; set; }

        public int SampleRate { get; set; }

        public int BitPerSample { get; set; }
    }

    /// <summary>
    /// Address, credentials and transport of an RTSP connection.
    /// </summary>
    public class ConnectionParameters
    {
        public ConnectionParameters(Uri connectionUri, System.Net.NetworkCredential credentials)
        {
            this.ConnectionUri = connectionUri;
            this.Credentials = credentials;
        }

        public Uri ConnectionUri { get; }

        public System.Net.NetworkCredential Credentials { get; }

        public VisioForge.MediaFramework.RtpTransportProtocol RtpTransport { get; set; }
    }

    public enum FFmpegScalingQuality
    {
    }
}

namespace VisioForge.MediaFramework.FFMPEGEXE
{
    using System;
    using System.Globalization;
    using System.IO;
    using Serilog;

    /// <summary>
    /// Settings of one conversion; the capture outputs pass the whole ffmpeg command line and
    /// use none of these.
    /// </summary>
    public class ConvertSettings
    {
        /// <summary>
        /// Extra arguments put in front of the command line.
        /// </summary>
        public string CustomInputArgs { get; set; }
    }

    /// <summary>
    /// Starts the ffmpeg executable (FFMPEGToolPath\FFMPEGExeName) as a task.
    /// </summary>
    public class FFMPEGEXEWrapper
    {
        private readonly ILogger logger;

        public FFMPEGEXEWrapper(ILogger logger)
        {
            this.logger = logger;
        }

        public string FFMPEGExeName { get; set; } = "ffmpeg.exe";

        public string FFMPEGToolPath { get; set; } = string.Empty;

        public event System.EventHandler<FFMpegConvertProgressEventArgs> ConvertProgress;

        public event System.EventHandler<FFMpegLogEventArgs> LogReceived;

        /// <summary>
        /// Prepares a task that runs ffmpeg with these arguments; the caller starts it and takes
        /// the task's log lines from the task. Its "time=" lines raise this wrapper's ConvertProgress.
        /// </summary>
        public FFMPEGEXETask CaptureDS(string ffmpegArgs, ConvertSettings settings)
        {
            var args = ffmpegArgs;
            if (!string.IsNullOrEmpty(settings?.CustomInputArgs))
            {
                args = settings.CustomInputArgs + " " + args;
            }

            var exe = Path.Combine(FFMPEGToolPath ?? string.Empty, FFMPEGExeName);
            if (!File.Exists(exe))
            {
                LogReceived?.Invoke(this, new FFMpegLogEventArgs("ffmpeg not found: " + exe));
            }

            var task = new FFMPEGEXETask(exe, args, null, null, logger);
            task.LogReceived += (sender, e) =>
            {
                var progress = FFMpegConvertProgressEventArgs.Parse(e.Data);
                if (progress != null)
                {
                    ConvertProgress?.Invoke(this, progress);
                }
            };

            return task;
        }
    }

    public class FFMpegConvertProgressEventArgs : EventArgs
    {
        public FFMpegConvertProgressEventArgs(TimeSpan processed)
        {
            Processed = processed;
        }

        /// <summary>
        /// Media time encoded so far.
        /// </summary>
        public TimeSpan Processed { get; }

        /// <summary>
        /// Reads the "time=hh:mm:ss.ff" field of an ffmpeg status line; null when there is none.
        /// </summary>
        public static FFMpegConvertProgressEventArgs Parse(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }

            var i = line.IndexOf("time=", StringComparison.Ordinal);
            if (i < 0)
            {
                return null;
            }

            var start = i + 5;
            var end = line.IndexOf(' ', start);
            var value = end < 0 ? line.Substring(start) : line.Substring(start, end - start);
            if (TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out var time))
            {
                return new FFMpegConvertProgressEventArgs(time);
            }

            return null;
        }
    }

    public class FFMpegLogEventArgs : EventArgs
    {
        public FFMpegLogEventArgs(string data)
        {
            Data = data;
        }

        public string Data { get; set; }
    }
}

namespace VisioForge.MediaFramework.FFMPEGEXEv2
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Serilog;

    /// <summary>
    /// Runs the ffmpeg executable with a command line until it ends or Stop is called; its error
    /// output comes back as log lines.
    /// </summary>
    public class FFMpegConverter
    {
        private readonly ILogger logger;

        private Process process;

        public FFMpegConverter(ILogger logger)
        {
            this.logger = logger;
        }

        public string FFMpegExeName { get; set; } = "ffmpeg.exe";

        public string FFMpegToolPath { get; set; } = string.Empty;

        public event System.EventHandler<ConvertProgressEventArgs> ConvertProgress;

        public event System.EventHandler<VisioForge.MediaFramework.FFMPEGEXE.FFMpegLogEventArgs> LogReceived;

        /// <summary>
        /// Runs ffmpeg with these arguments and returns when it exits.
        /// </summary>
        public void Invoke(string execCommand)
        {
            var exe = Path.Combine(FFMpegToolPath ?? string.Empty, FFMpegExeName);
            var info = new ProcessStartInfo(exe, execCommand)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                WorkingDirectory = string.IsNullOrEmpty(FFMpegToolPath) ? Environment.CurrentDirectory : FFMpegToolPath,
            };

            process = Process.Start(info);
            if (process == null)
            {
                throw new InvalidOperationException("Unable to start " + exe);
            }

            process.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data == null)
                {
                    return;
                }

                LogReceived?.Invoke(this, new VisioForge.MediaFramework.FFMPEGEXE.FFMpegLogEventArgs(e.Data));

                var p = VisioForge.MediaFramework.FFMPEGEXE.FFMpegConvertProgressEventArgs.Parse(e.Data);
                if (p != null)
                {
                    ConvertProgress?.Invoke(this, new ConvertProgressEventArgs(p.Processed));
                }
            };
            process.BeginErrorReadLine();
            process.WaitForExit();

            if (process.ExitCode != 0)
            {
                logger?.Error("ffmpeg exited with code " + process.ExitCode);
            }
        }

        /// <summary>
        /// Asks ffmpeg to finish ("q" on its input), and ends it if it has not within 5 s.
        /// </summary>
        public void Stop()
        {
            var p = process;
            if (p == null)
            {
                return;
            }

            try
            {
                if (!p.HasExited)
                {
                    p.StandardInput.Write('q');
                    p.StandardInput.Flush();
                    if (!p.WaitForExit(5000))
                    {
                        p.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Error("ffmpeg stop: " + ex.Message);
            }
        }
    }

    public class ConvertProgressEventArgs : EventArgs
    {
        public ConvertProgressEventArgs(TimeSpan processed)
        {
            Processed = processed;
        }

        public TimeSpan Processed { get; }
    }
}

namespace VisioForge.MediaFramework.VLCEXE
{
    using System;
    using System.IO;
    using Serilog;

    /// <summary>
    /// Starts the player executable (VLCToolPath\VLCExeName) as a task.
    /// </summary>
    public class VLCEXEWrapper
    {
        private readonly ILogger logger;

        public VLCEXEWrapper(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Prepares a task that runs the player with these arguments; the caller starts it.
        /// </summary>
        public VLCEXETask CaptureDS(string sArgsVLC)
        {
            var task = new VLCEXETask(Path.Combine(VLCToolPath ?? string.Empty, VLCExeName), sArgsVLC, null, null, logger);
            if (!File.Exists(task.ProcessPath))
            {
                LogReceived?.Invoke(this, new VLCLogEventArgs("Player not found: " + task.ProcessPath));
            }

            return task;
        }

        public string VLCExeName { get; set; } = "vlc.exe";

        public string VLCToolPath { get; set; } = string.Empty;

        public event System.EventHandler<VLCLogEventArgs> LogReceived;
    }

    public class VLCConvertProgressEventArgs : EventArgs
    {
    }

    public class VLCLogEventArgs : EventArgs
    {
        public VLCLogEventArgs(string data)
        {
            Data = data;
        }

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

    // Values as the DirectSound effect structs carry them (waveform 0 = triangle).
    public enum DSGargleWaveForm
    {
        TRIANGLE = 0,
        SQUARE = 1,
    }

    public enum DSFlangerWaveForm
    {
        Triangle = 0,
        Sin = 1,
    }

    public enum DSChorusWaveForm
    {
        Triangle = 0,
        Sin = 1,
    }

    public enum DSChorusPhase
    {
        Neg180 = 0,
        Neg90 = 1,
        Zero = 2,
        Pos90 = 3,
        Pos180 = 4,
    }

    /// <summary>
    /// The I3DL2 environment presets of the DirectSound reverb effect, numbered as the effect's SetPreset/GetPreset take them.
    /// </summary>
    public enum DSI3DL2ReverbPreset
    {
        Default = 0,
        Generic = 1,
        PaddedCell = 2,
        Room = 3,
        Bathroom = 4,
        LivingRoom = 5,
        StoneRoom = 6,
        Auditorium = 7,
        ConcertHall = 8,
        Cave = 9,
        Arena = 10,
        Hangar = 11,
        CarpetedHallway = 12,
        Hallway = 13,
        StoneCorridor = 14,
        Alley = 15,
        Forest = 16,
        City = 17,
        Mountains = 18,
        Quarry = 19,
        Plain = 20,
        ParkingLot = 21,
        SewerPipe = 22,
        Underwater = 23,
        SmallRoom = 24,
        MediumRoom = 25,
        LargeRoom = 26,
        MediumHall = 27,
        LargeHall = 28,
        Plate = 29,
    }
}

namespace VisioForge.MediaFramework.CV
{
    using System;

    /// <summary>
    /// One face as the face detector fills it: its rectangle, two eyes, mouth and nose.
    /// </summary>
    public struct CVFaceU
    {
        public VisioForge.Types.VFRect Position;

        public VisioForge.Types.VFRect[] Eyes;

        public VisioForge.Types.VFRect Mouth;

        public VisioForge.Types.VFRect Nose;
    }

    /// <summary>
    /// Faces found in a frame; the first Count entries of Faces are used.
    /// </summary>
    public struct CVFacesU
    {
        public int Count { get; set; }

        public CVFaceU[] Faces { get; set; }
    }

    /// <summary>
    /// Pedestrians found in a frame; the first ItemsCount entries of Items are used.
    /// </summary>
    public struct CVPedestriansU
    {
        public int ItemsCount { get; set; }

        public VisioForge.Types.VFRect[] Items { get; set; }
    }
}

namespace VisioForge.MediaFramework.Decklink
{
    using System;

    /// <summary>
    /// One capture card found by DeckLinkDeviceStorage, with the video modes detected on its input.
    /// </summary>
    public class DeckLinkDevice : IDisposable
    {
        public DeckLinkDevice(VisioForge.Shared.Decklink.SDK.IDeckLink device)
        {
            Device = device;

            string name = null;
            if (device != null && device.GetDisplayName(out name) != 0)
            {
                name = null;
            }

            if (string.IsNullOrEmpty(name) && device != null && device.GetModelName(out var model) == 0)
            {
                name = model;
            }

            Name = name ?? string.Empty;
        }

        public bool SupportsFormatDetection { get; set; }

        /// <summary>
        /// The card's interface (IDeckLink); null once disposed.
        /// </summary>
        public object Device { get; private set; }

        public System.Collections.Generic.List<VisioForge.Types.DecklinkVideoFormat> VideoModes { get; } = new System.Collections.Generic.List<VisioForge.Types.DecklinkVideoFormat>();

        public string Name { get; set; }

        /// <summary>
        /// Releases the card's COM object.
        /// </summary>
        public void Dispose()
        {
            if (Device != null && System.Runtime.InteropServices.Marshal.IsComObject(Device))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(Device);
            }

            Device = null;
        }
}
}

namespace VisioForge.MediaFramework.OpenCL
{
    using System;

    /// <summary>
    /// One OpenCL effect of the pipeline: its kind, on/off and the integer parameters its kernel
    /// snippet takes (boxed, in the order the snippet reads them).
    /// </summary>
    public class VFOpenCLEffectBase
    {
        public VFOpenCLEffectBase(string name, VisioForge.Types.VFOpenCLEffectType effectType, bool enabled)
        {
            Name = name;
            EffectType = effectType;
            Enabled = enabled;
        }

        public string Name { get; set; }

        public System.Collections.Generic.List<object> Parameters { get; } = new System.Collections.Generic.List<object>();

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

    /// <summary>
    /// The first audio output device's jacks changed: the device as it is now and as it was.
    /// </summary>
    public class AudioOutputJackNotifierChangedEventArgs : EventArgs
    {
        public AudioOutputJackNotifierChangedEventArgs(VisioForge.Shared.VFMMDevice device, VisioForge.Shared.VFMMDevice previousDevice)
        {
            Device = device;
            PreviousDevice = previousDevice;
        }

        public VisioForge.Shared.VFMMDevice Device { get; }

        public VisioForge.Shared.VFMMDevice PreviousDevice { get; }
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
