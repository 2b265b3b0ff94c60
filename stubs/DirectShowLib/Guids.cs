// Stands in for DirectShowLib's id tables (MediaType, MediaSubType, FormatType, FilterCategory, PinCategory):
// the DirectShow ids of the kinds the media SDK names. FOURCC subtypes follow the FOURCC id rule.
using System;

namespace DirectShowLib
{
    public static class FourCC
    {
        /// <summary>The packed 4:2:2 YUY2 format's code, as a VMR-9 deinterlace description names it.</summary>
        public const int YUY2 = 'Y' | ('U' << 8) | ('Y' << 16) | ('2' << 24);

        public static Guid Of(string code)
        {
            int v = code[0] | (code[1] << 8) | (code[2] << 16) | (code[3] << 24);
            return new Guid(v, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71);
        }

        public static Guid Of(int value)
        {
            return new Guid(value, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xaa, 0x00, 0x38, 0x9b, 0x71);
        }
    }

    public static class MediaType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid Video = FourCC.Of("vids");
        public static readonly Guid Audio = FourCC.Of("auds");
        public static readonly Guid Texts = FourCC.Of("txts");
        public static readonly Guid Midi = FourCC.Of("mids");
        public static readonly Guid Stream = new Guid("e436eb83-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid Interleaved = FourCC.Of("iavs");
        public static readonly Guid File = FourCC.Of("file");
        public static readonly Guid ScriptCommand = FourCC.Of("scmd");
        public static readonly Guid AuxLine21Data = new Guid("670aea80-3a82-11d0-b79b-00aa003767a7");
        public static readonly Guid VBI = new Guid("f72a76e1-eb0a-11d0-ace4-0000c0cc16ba");
        public static readonly Guid Timecode = new Guid("0482dee3-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid LMRT = FourCC.Of("lmrt");
        public static readonly Guid URLStream = FourCC.Of("urls");
        public static readonly Guid AnalogVideo = new Guid("0482dde1-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogAudio = new Guid("0482dee1-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid Mpeg2Sections = new Guid("455f176c-4b06-47ce-9aef-8caef73df7b5");
        public static readonly Guid Subtitle = new Guid("e487eb08-6b26-4be9-9dd3-993434d313fd");
    }

    public static partial class MediaSubType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid CLPL = FourCC.Of("CLPL");
        public static readonly Guid YUYV = FourCC.Of("YUYV");
        public static readonly Guid IYUV = FourCC.Of("IYUV");
        public static readonly Guid YVU9 = FourCC.Of("YVU9");
        public static readonly Guid Y411 = FourCC.Of("Y411");
        public static readonly Guid ARGB1555 = new Guid("297c55af-e209-4cb3-b757-c76d6b9c88a8");
        public static readonly Guid ARGB4444 = new Guid("6e6415e6-5c24-425f-93cd-80102b3d1cca");
        public static readonly Guid Y41P = FourCC.Of("Y41P");
        public static readonly Guid YUY2 = FourCC.Of("YUY2");
        public static readonly Guid YVYU = FourCC.Of("YVYU");
        public static readonly Guid UYVY = FourCC.Of("UYVY");
        public static readonly Guid Y211 = FourCC.Of("Y211");
        public static readonly Guid CLJR = FourCC.Of("CLJR");
        public static readonly Guid IF09 = FourCC.Of("IF09");
        public static readonly Guid CPLA = FourCC.Of("CPLA");
        public static readonly Guid MJPG = FourCC.Of("MJPG");
        public static readonly Guid TVMJ = FourCC.Of("TVMJ");
        public static readonly Guid WAKE = FourCC.Of("WAKE");
        public static readonly Guid CFCC = FourCC.Of("CFCC");
        public static readonly Guid IJPG = FourCC.Of("IJPG");
        public static readonly Guid PLUM = FourCC.Of("Plum");
        public static readonly Guid DVCS = FourCC.Of("dvcs");
        public static readonly Guid DVSD = FourCC.Of("dvsd");
        public static readonly Guid MDVF = FourCC.Of("MDVF");
        public static readonly Guid dvhd = FourCC.Of("dvhd");
        public static readonly Guid dvsl = FourCC.Of("dvsl");
        public static readonly Guid YV12 = FourCC.Of("YV12");
        public static readonly Guid NV12 = FourCC.Of("NV12");
        public static readonly Guid I420 = FourCC.Of("I420");
        public static readonly Guid HDYC = FourCC.Of("HDYC");
        public static readonly Guid V210 = FourCC.Of("v210");
        public static readonly Guid R210 = FourCC.Of("r210");
        public static readonly Guid H264 = FourCC.Of("H264");
        public static readonly Guid RGB1 = new Guid("e436eb78-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB4 = new Guid("e436eb79-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB8 = new Guid("e436eb7a-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB565 = new Guid("e436eb7b-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB555 = new Guid("e436eb7c-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid RGB32 = new Guid("e436eb7e-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid ARGB32 = new Guid("773c9ac0-3274-11d0-b724-00aa006c1a01");
        public static readonly Guid Overlay = new Guid("e436eb7f-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1Packet = new Guid("e436eb80-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1Payload = new Guid("e436eb81-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1AudioPayload = FourCC.Of(0x50);
        public static readonly Guid MPEG1System = new Guid("e436eb84-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1VideoCD = new Guid("e436eb85-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1Video = new Guid("e436eb86-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MPEG1Audio = new Guid("e436eb87-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid Avi = new Guid("e436eb88-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid Asf = new Guid("3db80f90-9412-11d1-aded-0000f8754b99");
        public static readonly Guid QTMovie = new Guid("e436eb89-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid QTRpza = FourCC.Of("rpza");
        public static readonly Guid QTSmc = FourCC.Of("smc ");
        public static readonly Guid QTRle = FourCC.Of("rle ");
        public static readonly Guid QTJpeg = FourCC.Of("jpeg");
        public static readonly Guid PCMAudio_Obsolete = new Guid("e436eb8a-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid PCM = FourCC.Of(0x0001);
        public static readonly Guid IEEE_FLOAT = FourCC.Of(0x0003);
        public static readonly Guid WAVE = new Guid("e436eb8b-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid AU = new Guid("e436eb8c-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid AIFF = new Guid("e436eb8d-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid DssVideo = new Guid("a0af4f81-e163-11d0-bad9-00609744111a");
        public static readonly Guid DssAudio = new Guid("a0af4f82-e163-11d0-bad9-00609744111a");
        public static readonly Guid VPVideo = new Guid("5a9b6a40-1a22-11d1-bad9-00609744111a");
        public static readonly Guid VPVBI = new Guid("5a9b6a41-1a22-11d1-bad9-00609744111a");
        public static readonly Guid Line21_BytePair = new Guid("6e8d4a22-310c-11d0-b79a-00aa003767a7");
        public static readonly Guid Line21_GOPPacket = new Guid("6e8d4a23-310c-11d0-b79a-00aa003767a7");
        public static readonly Guid Line21_VBIRawData = new Guid("35250563-b4b9-11d1-9c9a-00c04fb6bd8c");
        public static readonly Guid DRM_Audio = FourCC.Of(0x0009);
        public static readonly Guid DolbyAC3 = new Guid("e06d802c-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid DOLBY_AC3_SPDIF = FourCC.Of(0x0092);
        public static readonly Guid SPDIF_TAG_241h = FourCC.Of(0x0241);
        public static readonly Guid RAW_SPORT = FourCC.Of(0x0240);
        public static readonly Guid Mpeg2Video = new Guid("e06d8026-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid Mpeg2Audio = new Guid("e06d802b-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid Mpeg2Program = new Guid("e06d8022-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid Mpeg2Transport = new Guid("e06d8023-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid Mpeg2TransportStride = new Guid("138aa9a4-1ee2-4c5b-988e-19abfdbc8a11");
        public static readonly Guid Mpeg2Data = new Guid("c892e55b-252d-42b5-a316-d997e7a5d995");
        public static readonly Guid AnalogVideo_NTSC_M = new Guid("0482dde2-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_B = new Guid("0482dde5-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_D = new Guid("0482dde6-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_G = new Guid("0482dde7-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_H = new Guid("0482dde8-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_I = new Guid("0482dde9-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_M = new Guid("0482ddea-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_N = new Guid("0482ddeb-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_PAL_N_COMBO = new Guid("0482ddec-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_B = new Guid("0482ddf0-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_D = new Guid("0482ddf1-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_G = new Guid("0482ddf2-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_H = new Guid("0482ddf3-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_K = new Guid("0482ddf4-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_K1 = new Guid("0482ddf5-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid AnalogVideo_SECAM_L = new Guid("0482ddf6-7817-11cf-8a03-00aa006ecb65");
    }

    public static class FormatType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid None = new Guid("0F6417D6-c318-11d0-a43f-00a0c9223196");
        public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid VideoInfo2 = new Guid("f72a76A0-eb0a-11d0-ace4-0000c0cc16ba");
        public static readonly Guid WaveEx = new Guid("05589f81-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid MpegVideo = new Guid("05589f82-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid MpegStreams = new Guid("05589f83-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid DvInfo = new Guid("05589f84-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid AnalogVideo = new Guid("0482dde0-7817-11cf-8a03-00aa006ecb65");
        public static readonly Guid Mpeg2Video = new Guid("e06d80e3-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid DolbyAC3 = new Guid("e06d80e4-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid Mpeg2Audio = new Guid("e06d80e5-db46-11cf-b4d1-00805f6cbbea");
        public static readonly Guid DVDLPCMAudio = new Guid("e06d80e6-db46-11cf-b4d1-00805f6cbbea");
    }

    public static class FilterCategory
    {
        public static readonly Guid AudioInputDevice = new Guid("33d9a762-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
        public static readonly Guid VideoCompressorCategory = new Guid("33d9a760-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid AudioCompressorCategory = new Guid("33d9a761-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid LegacyAmFilterCategory = new Guid("083863F1-70DE-11d0-BD40-00A0C911CE86");
        public static readonly Guid AudioRendererCategory = new Guid("e0f158e1-cb04-11d0-bd4e-00a0c911ce86");
        public static readonly Guid MidiRendererCategory = new Guid("4EFE2452-168A-11d1-BC76-00C04FB9453B");
        public static readonly Guid AMKSCrossbar = new Guid("a799a801-a46d-11d0-a18c-00a02401dcd4");
        public static readonly Guid AMKSTVTuner = new Guid("a799a800-a46d-11d0-a18c-00a02401dcd4");
        public static readonly Guid AMKSTVAudio = new Guid("a799a802-a46d-11d0-a18c-00a02401dcd4");
        public static readonly Guid AMKSCapture = new Guid("65E8773D-8F56-11D0-A3B9-00A0C9223196");
        public static readonly Guid BDASourceFiltersCategory = new Guid("71985f48-1ca1-11d3-9cc8-00c04f7971e0");
        public static readonly Guid BDAReceiverComponentsCategory = new Guid("fd0a5af4-b41d-11d2-9c95-00c04f7971e0");
        public static readonly Guid BDANetworkTuningDevice = new Guid("71985f48-1ca1-11d3-9cc8-00c04f7971e0");
        public static readonly Guid DMOFilterCategory = new Guid("bcd5796c-bd52-4d30-ab76-70f975b89199");
        public static readonly Guid WDMStreamingEncoderDevices = new Guid("19689bf6-c384-48fd-ad51-90e58c79f70b");
        public static readonly Guid WDMStreamingMultiplexerDevices = new Guid("7a5de1d3-01a1-452c-b481-4fa2b96271e8");
        public static readonly Guid ActiveMovieCategories = new Guid("da4e3da0-d07d-11d0-bd50-00a0c911ce86");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid AnalogVideoIn = new Guid("fb6c4283-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid VBI = new Guid("fb6c4284-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid VideoPort = new Guid("fb6c4285-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid NABTS = new Guid("fb6c4286-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid EDS = new Guid("fb6c4287-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid TeleText = new Guid("fb6c4288-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid CC = new Guid("fb6c4289-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Still = new Guid("fb6c428a-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid TimeCode = new Guid("fb6c428b-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid VideoPortVBI = new Guid("fb6c428c-0353-11d1-905f-0000c0cc16ba");
    }

    public static class FindDirection
    {
        public static readonly Guid UpstreamOnly = new Guid("ac798be0-98e3-11d1-b3f1-00aa003761c5");
        public static readonly Guid DownstreamOnly = new Guid("ac798be1-98e3-11d1-b3f1-00aa003761c5");
    }
}
