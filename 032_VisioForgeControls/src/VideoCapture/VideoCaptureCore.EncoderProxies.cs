/*
 * Gives the rest of VideoCaptureCore static, object-typed access to encoder, output-settings,
 * source and filter objects. Most methods cast an object argument to one concrete type, then read
 * one property, write one property, or call one method, passing any other arguments through
 * unchanged. Most getters read from output-settings types and most setters write to encoder types,
 * so a caller moves a setting by feeding a getter's result into a setter. Graph, builder and pin
 * arguments are cast to DirectShowLib interfaces before being forwarded. The methods keep no state
 * of their own, and an argument of the wrong type fails at the cast with InvalidCastException.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// The cast throws InvalidCastException when encoder is not a DSMP4CUDAEncoder, before
        /// anything is assigned. A null encoder passes the cast and then fails with
        /// NullReferenceException on the assignment; the other accessors here behave the same way.
        /// </summary>
        internal static void SetCudaEncoderAACVersion(object encoder, VFAACVersion version) => ((DSMP4CUDAEncoder)encoder).Audio_AAC_Version = version;

        /// <summary>
        /// Unlike the license key below, key is assigned without a cast, which compiles only
        /// because Encryption_Key accepts an object; any value, including null, reaches the encoder
        /// unchecked here.
        /// </summary>
        internal static void SetCudaEncoderEncryptionKey(object encoder, object key) => ((DSMP4CUDAEncoder)encoder).Encryption_Key = key;

        internal static VFEncryptionKeyType GetCudaOutputEncryptionKeyType(object output) => ((VFMP4CUDAOutput)output).Encryption_KeyType;

        /// <summary>
        /// Casting null to string yields null, so a null license key is stored as null. A
        /// non-string value throws InvalidCastException before the assignment, leaving the
        /// encoder's current key unchanged.
        /// </summary>
        internal static void SetCudaEncoderEncryptionLicenseKey(object encoder, object licenseKey) => ((DSMP4CUDAEncoder)encoder).Encryption_LicenseKey = (string)licenseKey;

        internal static VFEncryptionMode GetCudaOutputEncryptionMode(object output) => ((VFMP4CUDAOutput)output).Encryption_Mode;

        internal static void SetCudaEncoderEncryptionEnabled(object encoder, bool enabled) => ((DSMP4CUDAEncoder)encoder).Encryption_Enabled = enabled;

        internal static void SetCudaEncoderNetworkStreamingURL(object encoder, object url) => ((DSMP4CUDAEncoder)encoder).NetworkStreaming_URL = (string)url;

        internal static void SetCudaEncoderInputWidth(object encoder, int width) => ((DSMP4CUDAEncoder)encoder).Video_InputWidth = width;

        internal static void SetCudaEncoderInputHeight(object encoder, int height) => ((DSMP4CUDAEncoder)encoder).Video_InputHeight = height;

        /// <summary>
        /// The bool from InitIntf is returned as is, so the caller decides what a false result
        /// means.
        /// </summary>
        internal static bool InitCudaEncoderInterface(object encoder) => ((DSMP4CUDAEncoder)encoder).InitIntf();

        /// <summary>
        /// C# evaluates the receiver and arguments left to right, so the encoder cast runs first
        /// and then the graph, builder and pin casts. If any cast fails, ConnectVideoIn is never
        /// called and nothing is connected. The int result is passed back unchanged.
        /// </summary>
        internal static int ConnectCudaEncoderVideoIn(object encoder, object filterGraph, object captureGraph, object pin) => ((DSMP4CUDAEncoder)encoder).ConnectVideoIn((IFilterGraph2)filterGraph, (ICaptureGraphBuilder2)captureGraph, (IPin)pin);

        internal static void SetMP4EncoderFilename(object encoder, object filename) => ((DSMP4Encoder)encoder).Filename = (string)filename;

        internal static void SetMP4EncoderAudioStreamEnabled(object encoder, bool enabled) => ((DSMP4Encoder)encoder).AudioStreamEnabled1 = enabled;

        /// <summary>
        /// The Video value comes back typed as object, so the caller must cast it before use. The
        /// settings helpers below accept an object and cast it to VFMP4OutputH264Settings.
        /// </summary>
        internal static object GetMP4OutputVideo(object output) => ((VFMP4Output)output).Video;

        /// <summary>
        /// Only MaxBitrate is written here and only Bitrate is read by the next helper, so these
        /// two members are reached through separate calls.
        /// </summary>
        internal static void SetH264SettingsMaxBitrate(object settings, int bitrate) => ((VFMP4OutputH264Settings)settings).MaxBitrate = bitrate;

        internal static int GetH264SettingsBitrate(object settings) => ((VFMP4OutputH264Settings)settings).Bitrate;

        /// <summary>
        /// Returned as object, this value can be passed to SetMP4EncoderVideoResize. That call
        /// succeeds only if the value is a VideoResizeSettings (null also passes the cast);
        /// anything else throws there.
        /// </summary>
        internal static object GetMP4OutputVideoResize(object output) => ((VFMP4Output)output).Video_Resize;

        internal static void SetMP4EncoderVideoResize(object encoder, object resize) => ((DSMP4Encoder)encoder).Video_Resize = (VideoResizeSettings)resize;

        /// <summary>
        /// The settings object must be a VFMP4OutputNVENCSettings or null, otherwise the cast
        /// throws and NVENC is left as it was.
        /// </summary>
        internal static void SetMP4EncoderNVENC(object encoder, object settings) => ((DSMP4Encoder)encoder).NVENC = (VFMP4OutputNVENCSettings)settings;

        /// <summary>
        /// Returned as object so it can be handed straight to SetCudaEncoderEncryptionLicenseKey,
        /// which casts it to string. For example, a key read from a VFMP4Output ends up in
        /// DSMP4CUDAEncoder.Encryption_LicenseKey.
        /// </summary>
        internal static object GetMP4OutputEncryptionLicenseKey(object output) => ((VFMP4Output)output).Encryption_LicenseKey;

        internal static VFMP4Mode GetMP4OutputMode(object output) => ((VFMP4Output)output).MP4Mode;

        /// <summary>
        /// Mode is an enum parameter, so no cast is needed on it. Only the encoder argument can
        /// fail.
        /// </summary>
        internal static void SetMP4EncoderMode(object encoder, VFMP4Mode mode) => ((DSMP4Encoder)encoder).MP4Mode = mode;

        internal static MP4V10Flags GetMP4OutputV10Flags(object output) => ((VFMP4Output)output).MP4V10Flags;

        internal static bool GetMP4OutputUseSpecialSyncMode(object output) => ((VFMP4Output)output).UseSpecialSyncMode;

        /// <summary>
        /// Unlike most helpers here, this one calls a method, GetSourceType, rather than reading a
        /// property of the nested SourceEntry type.
        /// </summary>
        internal static VFPIPSource GetPIPSource(object entry) => ((PIPSources.SourceEntry)entry).GetSourceType();

        /// <summary>
        /// Direction and media type are forwarded as given, and the pin comes back as object. The
        /// pin-taking helpers here cast their pin argument to IPin, so a pin found here can be
        /// passed to them only if it is an IPin.
        /// </summary>
        internal static object GetFilterFreePinByMediaType(object filter, PinDirection direction, Guid mediaType) => ((DSSimpleBaseFilter)filter).GetFreePinByMediaType(direction, mediaType);

        internal static void SetMFEncoderCustomMuxer(object encoder, VFMFMuxer muxer) => ((DSMFEncoder)encoder).CustomMuxer = muxer;

        /// <summary>
        /// The getter reads Audio_BPS and the setter below writes AudioBPS. Both are int, so a
        /// value moves between them without conversion.
        /// </summary>
        internal static int GetCustomOutputAudioBPS(object output) => ((VFCustomOutput)output).Audio_BPS;

        internal static void SetCustomEncoderAudioBPS(object encoder, int bps) => ((DSCustomEncoder)encoder).AudioBPS = bps;

        internal static void SetCustomEncoderAudioChannels(object encoder, int channels) => ((DSCustomEncoder)encoder).AudioChannels = channels;

        internal static void SetCustomEncoderAudioSampleRate(object encoder, int sampleRate) => ((DSCustomEncoder)encoder).AudioSampleRate = sampleRate;

        /// <summary>
        /// A null name passes the cast and is stored as null. A non-string name throws before the
        /// assignment.
        /// </summary>
        internal static void SetCustomEncoderMuxFilterName(object encoder, object name) => ((DSCustomEncoder)encoder).MuxFilterName = (string)name;

        internal static object GetCustomOutputSpecialFileWriterName(object output) => ((VFCustomOutput)output).SpecialFileWriter_FilterName;

        internal static bool GetCustomOutputMuxFilterIsEncoder(object output) => ((VFCustomOutput)output).MuxFilter_IsEncoder;

        internal static void SetCustomEncoderMuxFilterIsEncoder(object encoder, bool isEncoder) => ((DSCustomEncoder)encoder).MuxFilterIsEncoder = isEncoder;

        internal static bool GetCustomOutputSpecialFileWriterNeeded(object output) => ((VFCustomOutput)output).SpecialFileWriter_Needed;

        /// <summary>
        /// Trim removes leading and trailing white space, so "  name " becomes "name". A null text
        /// passes the cast and then throws NullReferenceException inside Trim.
        /// </summary>
        internal static object TrimString(object text) => ((string)text).Trim();

        internal static bool GetCustomOutputAudioCodecUseFiltersCategory(object output) => ((VFCustomOutput)output).Audio_Codec_UseFiltersCategory;

        internal static object GetCustomOutputAudioCodec(object output) => ((VFCustomOutput)output).Audio_Codec;

        /// <summary>
        /// The arguments reach H264DirectCapture in the same order they are given here. Each string
        /// argument may be null, since casting null to string succeeds.
        /// </summary>
        internal static void StartSourceH264DirectCapture(object source, object filterGraph, object pin, object firstText, bool firstFlag, object secondText, bool secondFlag) => ((DSVideoCaptureSource)source).H264DirectCapture((IFilterGraph2)filterGraph, (IPin)pin, (string)firstText, firstFlag, (string)secondText, secondFlag);

        /// <summary>
        /// The MP3 getters below cast their argument to VFMP3Output, so this value can feed them
        /// only if it is a VFMP3Output.
        /// </summary>
        internal static object GetDirectCaptureAVIOutputMP3(object output) => ((VFDirectCaptureAVIOutput)output).MP3;

        internal static int GetMP3OutputCBRBitrate(object output) => ((VFMP3Output)output).CBR_Bitrate;

        internal static void SetLameEncoderDisableShortBlocks(object encoder, bool disable) => ((DSLameEncoder)encoder).DisableShortBlocks = disable;

        internal static bool GetMP3OutputEnableXingVBRTag(object output) => ((VFMP3Output)output).EnableXingVBRTag;

        internal static void SetLameEncoderEnableXingVBRTag(object encoder, bool enable) => ((DSLameEncoder)encoder).EnableXingVBRTag = enable;

        internal static int GetMP3OutputEncodingQuality(object output) => ((VFMP3Output)output).EncodingQuality;

        internal static bool GetMP3OutputKeepAllFrequencies(object output) => ((VFMP3Output)output).KeepAllFrequencies;

        internal static bool GetMP3OutputOriginal(object output) => ((VFMP3Output)output).Original;

        internal static int GetMP3OutputSampleRate(object output) => ((VFMP3Output)output).SampleRate;

        internal static void SetLameEncoderSampleRate(object encoder, int sampleRate) => ((DSLameEncoder)encoder).SampleRate = sampleRate;

        internal static void SetLameEncoderStrictlyEnforceVBRMinBitrate(object encoder, bool enforce) => ((DSLameEncoder)encoder).StrictlyEnforceVBRMinBitrate = enforce;

        internal static bool GetMP3OutputStrictISOCompliance(object output) => ((VFMP3Output)output).StrictISOCompliance;

        internal static void SetLameEncoderStrictIsoCompliance(object encoder, bool strict) => ((DSLameEncoder)encoder).StrictIsoCompliance = strict;

        internal static int GetMP3OutputVBRMinBitrate(object output) => ((VFMP3Output)output).VBR_MinBitrate;

        internal static void SetLameEncoderVBRQuality(object encoder, int quality) => ((DSLameEncoder)encoder).VBRQuality = quality;

        internal static void SetLameEncoderVoiceEncodingMode(object encoder, bool voiceMode) => ((DSLameEncoder)encoder).VoiceEncodingMode = voiceMode;

        /// <summary>
        /// The graph is cast to IFilterGraph2 and the flag is passed unchanged to H264Sensoray on
        /// the source.
        /// </summary>
        internal static void SetupSourceH264Sensoray(object source, object filterGraph, bool enabled) => ((DSVideoCaptureSource)source).H264Sensoray((IFilterGraph2)filterGraph, enabled);

        internal static object GetCustomOutputVideoCodec(object output) => ((VFCustomOutput)output).Video_Codec;

        internal static void SetCustomEncoderSpecialFileWriterNeeded(object encoder, bool needed) => ((DSCustomEncoder)encoder).SpecialFileWriterNeeded = needed;

        internal static void SetCustomEncoderFilename(object encoder, object filename) => ((DSCustomEncoder)encoder).Filename = (string)filename;

        internal static bool GetCustomOutputVideoCodecUseFiltersCategory(object output) => ((VFCustomOutput)output).Video_Codec_UseFiltersCategory;

        internal static void SetCustomEncoderVideoDS(object encoder, bool videoDS) => ((DSCustomEncoder)encoder).VideoDS = videoDS;

        /// <summary>
        /// Init takes the filter graph and returns a bool, while Build below takes the capture
        /// graph builder and returns nothing. A caller therefore holds both graph objects when
        /// setting up a custom encoder.
        /// </summary>
        internal static bool InitCustomEncoder(object encoder, object filterGraph) => ((DSCustomEncoder)encoder).Init((IFilterGraph2)filterGraph);

        internal static void BuildCustomEncoder(object encoder, object captureGraph) => ((DSCustomEncoder)encoder).Build((ICaptureGraphBuilder2)captureGraph);

        internal static void SetDVEncoderFilename(object encoder, object filename) => ((DSDVEncoder)encoder).Filename = (string)filename;

        /// <summary>
        /// The flag is written straight to Type2 on the encoder with no further check here.
        /// </summary>
        internal static void SetDVEncoderType2(object encoder, bool type2) => ((DSDVEncoder)encoder).Type2 = type2;

        internal static VFDVVideoFormat GetDVOutputVideoFormat(object output) => ((VFDVOutput)output).Video_Format;

        internal static void SetDVEncoderAudioChannels(object encoder, int channels) => ((DSDVEncoder)encoder).AudioChannels = channels;

        internal static int GetDVOutputAudioSampleRate(object output) => ((VFDVOutput)output).Audio_SampleRate;

        /// <summary>
        /// ForceVideoFormat and the forced frame rate are set separately. The getters further down
        /// read the forced width, height and frame rate back from the encoder itself rather than
        /// from the output settings.
        /// </summary>
        internal static void SetDVEncoderForceVideoFormat(object encoder, bool force) => ((DSDVEncoder)encoder).ForceVideoFormat = force;

        internal static void SetDVEncoderForcedVideoFrameRate(object encoder, double frameRate) => ((DSDVEncoder)encoder).ForcedVideoFrameRate = frameRate;

        /// <summary>
        /// Unlike the CUDA version, this connect call takes only the filter graph and the pin, with
        /// no capture graph builder.
        /// </summary>
        internal static int ConnectDVEncoderVideoIn(object encoder, object filterGraph, object pin) => ((DSDVEncoder)encoder).ConnectVideoIn((IFilterGraph2)filterGraph, (IPin)pin);

        /// <summary>
        /// Build returns a bool here, which is passed back unchanged.
        /// </summary>
        internal static bool BuildDVEncoder(object encoder, object filterGraph) => ((DSDVEncoder)encoder).Build((IFilterGraph2)filterGraph);

        /// <summary>
        /// This getter reads from the DSDVEncoder object, so it reports the encoder's current
        /// forced value, not a value from VFDVOutput.
        /// </summary>
        internal static int GetDVEncoderForcedVideoWidth(object encoder) => ((DSDVEncoder)encoder).ForcedVideoWidth;

        internal static int GetDVEncoderForcedVideoHeight(object encoder) => ((DSDVEncoder)encoder).ForcedVideoHeight;

        internal static double GetDVEncoderForcedVideoFrameRate(object encoder) => ((DSDVEncoder)encoder).ForcedVideoFrameRate;

        internal static void SetLameEncoderCBRBitrate(object encoder, int bitrate) => ((DSLameEncoder)encoder).CBRBitrate = bitrate;

        internal static VFLameChannelsMode GetMP3OutputChannelsMode(object output) => ((VFMP3Output)output).ChannelsMode;

        internal static bool GetMP3OutputCopyright(object output) => ((VFMP3Output)output).Copyright;

        internal static void SetLameEncoderEncodingQuality(object encoder, int quality) => ((DSLameEncoder)encoder).EncodingQuality = quality;

        internal static void SetLameEncoderKeepAllFrequencies(object encoder, bool keep) => ((DSLameEncoder)encoder).KeepAllFrequencies = keep;

        internal static bool GetMP3OutputModeFixed(object output) => ((VFMP3Output)output).ModeFixed;

        internal static void SetLameEncoderOriginal(object encoder, bool original) => ((DSLameEncoder)encoder).Original = original;

        internal static int GetMP3OutputVBRMaxBitrate(object output) => ((VFMP3Output)output).VBR_MaxBitrate;

        /// <summary>
        /// The bool from Init is returned unchanged. The graph must be an IFilterGraph2 or the cast
        /// throws before Init runs.
        /// </summary>
        internal static bool InitLameEncoder(object encoder, object filterGraph) => ((DSLameEncoder)encoder).Init((IFilterGraph2)filterGraph);

        /// <summary>
        /// The ACM setters write to DSACMEncoder, while the channel count below is read from
        /// VFACMOutput.
        /// </summary>
        internal static void SetACMEncoderBPS(object encoder, int bps) => ((DSACMEncoder)encoder).BPS = bps;

        internal static int GetACMOutputChannels(object output) => ((VFACMOutput)output).Channels;

        internal static void SetACMEncoderSampleRate(object encoder, int sampleRate) => ((DSACMEncoder)encoder).SampleRate = sampleRate;

        internal static void SetFLACEncoderFilename(object encoder, object filename) => ((DSFLACEncoder)encoder).Filename = (string)filename;

        internal static bool GetFLACOutputAdaptiveMidSideCoding(object output) => ((VFFLACOutput)output).AdaptiveMidSideCoding;

        internal static void SetFLACEncoderExhaustiveModelSearch(object encoder, bool exhaustive) => ((DSFLACEncoder)encoder).ExhaustiveModelSearch = exhaustive;

        internal static int GetFLACOutputLPCOrder(object output) => ((VFFLACOutput)output).LPCOrder;

        internal static void SetFLACEncoderLPCOrder(object encoder, int order) => ((DSFLACEncoder)encoder).LPCOrder = order;

        internal static bool GetFLACOutputMidSideCoding(object output) => ((VFFLACOutput)output).MidSideCoding;

        internal static int GetFLACOutputRiceMin(object output) => ((VFFLACOutput)output).RiceMin;

        internal static int GetFLACOutputRiceMax(object output) => ((VFFLACOutput)output).RiceMax;

        internal static void SetFLACEncoderRiceMax(object encoder, int riceMax) => ((DSFLACEncoder)encoder).RiceMax = riceMax;

        /// <summary>
        /// Both Init and Build on the FLAC encoder return bool and take the same filter graph
        /// argument.
        /// </summary>
        internal static bool InitFLACEncoder(object encoder, object filterGraph) => ((DSFLACEncoder)encoder).Init((IFilterGraph2)filterGraph);

        internal static bool BuildFLACEncoder(object encoder, object filterGraph) => ((DSFLACEncoder)encoder).Build((IFilterGraph2)filterGraph);

        internal static int GetSpeexOutputBitRate(object output) => ((VFSpeexOutput)output).BitRate;

        /// <summary>
        /// The value read from VFSpeexOutput.BitRate is stored in MaxBitRate on the encoder when a
        /// caller pairs these two helpers.
        /// </summary>
        internal static void SetSpeexEncoderMaxBitRate(object encoder, int bitRate) => ((DSSpeexEncoder)encoder).MaxBitRate = bitRate;

        /// <summary>
        /// SpeexEncodeMode is an enum parameter, so only the encoder cast can fail here.
        /// </summary>
        internal static void SetSpeexEncoderMode(object encoder, SpeexEncodeMode mode) => ((DSSpeexEncoder)encoder).Mode = mode;

        internal static bool GetSpeexOutputUseAGC(object output) => ((VFSpeexOutput)output).UseAGC;

        internal static void SetSpeexEncoderUseDTX(object encoder, bool useDTX) => ((DSSpeexEncoder)encoder).UseDTX = useDTX;

        internal static void SetSpeexEncoderUseVAD(object encoder, bool useVAD) => ((DSSpeexEncoder)encoder).UseVAD = useVAD;

        internal static bool GetSpeexOutputUseDenoise(object output) => ((VFSpeexOutput)output).UseDenoise;

        internal static void SetSpeexEncoderUseDenoise(object encoder, bool useDenoise) => ((DSSpeexEncoder)encoder).UseDenoise = useDenoise;

        internal static bool BuildSpeexEncoder(object encoder, object filterGraph) => ((DSSpeexEncoder)encoder).Build((IFilterGraph2)filterGraph);

        /// <summary>
        /// The Vorbis encoder's property is spelled FileName, unlike the Filename used by the other
        /// encoders here.
        /// </summary>
        internal static void SetVorbisEncoderFileName(object encoder, object filename) => ((DSOggVorbisEncoder)encoder).FileName = (string)filename;

        internal static void SetVorbisEncoderAvgBitRate(object encoder, int bitRate) => ((DSOggVorbisEncoder)encoder).AvgBitRate = bitRate;

        /// <summary>
        /// The int result of ConnectIn is returned unchanged, and the pin must be an IPin for the
        /// cast to succeed.
        /// </summary>
        internal static int ConnectVorbisEncoderIn(object encoder, object filterGraph, object pin) => ((DSOggVorbisEncoder)encoder).ConnectIn((IFilterGraph2)filterGraph, (IPin)pin);

        internal static bool BuildVorbisEncoder(object encoder, object filterGraph) => ((DSOggVorbisEncoder)encoder).Build((IFilterGraph2)filterGraph);

        /// <summary>
        /// Takes no encoder argument. It returns the resource string each time as object, ready to
        /// be reported when the Vorbis encoder fails to start.
        /// </summary>
        internal static object GetVorbisEncoderInitErrorText() => Resources.Resources.Unable_to_init_OGG_Vorbis_encoder;

        internal static void SetWMVEncoderFilename(object encoder, object filename) => ((DSWMVEncoder)encoder).Filename = (string)filename;

        internal static object GetWMAOutputCustomAudioFormat(object output) => ((VFWMAOutput)output).Custom_Audio_Format;

        internal static int GetWMAOutputCustomAudioPeakBitrate(object output) => ((VFWMAOutput)output).Custom_Audio_PeakBitrate;

        internal static void SetWMVEncoderCustomAudioPeakBitrate(object encoder, int bitrate) => ((DSWMVEncoder)encoder).Custom_Audio_PeakBitrate = bitrate;

        internal static object GetWMAOutputCustomAudioLanguageID(object output) => ((VFWMAOutput)output).Custom_Audio_LanguageID;

        /// <summary>
        /// The language value read from Custom_Audio_LanguageID is stored in
        /// Custom_Audio_rfc1766langid after a string cast; null passes through as null.
        /// </summary>
        internal static void SetWMVEncoderCustomAudioLanguageID(object encoder, object languageID) => ((DSWMVEncoder)encoder).Custom_Audio_rfc1766langid = (string)languageID;

        internal static bool GetWMAOutputCustomAudioStreamPresent(object output) => ((VFWMAOutput)output).Custom_Audio_StreamPresent;

        internal static object GetWMAOutputCustomProfileLanguage(object output) => ((VFWMAOutput)output).Custom_Profile_Language;

        internal static void SetWMVEncoderCustomProfileLanguage(object encoder, object language) => ((DSWMVEncoder)encoder).Custom_Profile_Language = (string)language;

        internal static object GetWMAOutputCustomProfileName(object output) => ((VFWMAOutput)output).Custom_Profile_Name;

        internal static object GetWMAOutputExternalProfileFileName(object output) => ((VFWMAOutput)output).External_Profile_FileName;

        internal static void SetWMVEncoderExternalProfileFileName(object encoder, object filename) => ((DSWMVEncoder)encoder).External_Profile_File_Name = (string)filename;

        internal static object GetWMAOutputInternalProfileName(object output) => ((VFWMAOutput)output).Internal_Profile_Name;

        /// <summary>
        /// WMA and WMV output settings both expose a Mode of type VFWMVMode, so the same enum is
        /// read for either.
        /// </summary>
        internal static VFWMVMode GetWMAOutputMode(object output) => ((VFWMAOutput)output).Mode;

        internal static void SetWMVEncoderAudioPresent(object encoder, bool present) => ((DSWMVEncoder)encoder).AudioPresent = present;

        /// <summary>
        /// Like the Vorbis helper, this takes no arguments and returns a resource string as object.
        /// </summary>
        internal static object GetWMVAdditionalAudioErrorText() => Resources.Resources.Unable_to_connect_additional_audio_source_to_WMV_encoder;

        /// <summary>
        /// The cast targets DSMostSimpleBaseFilter, so any object of that type or a type derived
        /// from it is accepted.
        /// </summary>
        internal static object GetFilterName(object filter) => ((DSMostSimpleBaseFilter)filter).Name;

        internal static bool GetWMVOutputCustomVideoSizeSameAsInput(object output) => ((VFWMVOutput)output).Custom_Video_SizeSameAsInput;

        /// <summary>
        /// Unlike the other setters, this one writes to the output settings object, not to an
        /// encoder, so it changes the VFWMVOutput that the matching getters later read.
        /// </summary>
        internal static void SetWMVOutputCustomVideoHeight(object output, int height) => ((VFWMVOutput)output).Custom_Video_Height = height;

        internal static int GetWMVOutputCustomAudioPeakBitrate(object output) => ((VFWMVOutput)output).Custom_Audio_PeakBitrate;

        /// <summary>
        /// Peak buffer size and video quality are byte-typed on the output and are returned as
        /// byte, not widened to int.
        /// </summary>
        internal static byte GetWMVOutputCustomAudioPeakBufferSize(object output) => ((VFWMVOutput)output).Custom_Audio_PeakBufferSize;

        internal static bool GetWMVOutputCustomAudioStreamPresent(object output) => ((VFWMVOutput)output).Custom_Audio_StreamPresent;

        internal static void SetWMVEncoderCustomAudioStreamPresent(object encoder, bool present) => ((DSWMVEncoder)encoder).Custom_Audio_StreamPresent = present;

        internal static void SetWMVEncoderCustomVideoCodec(object encoder, object codec) => ((DSWMVEncoder)encoder).Custom_Video_Codec = (string)codec;

        internal static int GetWMVOutputCustomVideoBitrate(object output) => ((VFWMVOutput)output).Custom_Video_Bitrate;

        /// <summary>
        /// Seconds is a byte, so the value is limited to 0 through 255 at this call.
        /// </summary>
        internal static void SetWMVEncoderCustomVideoPeakBufferSizeSeconds(object encoder, byte seconds) => ((DSWMVEncoder)encoder).Custom_Video_PeakBufferSizeSeconds = seconds;

        internal static byte GetWMVOutputCustomVideoQuality(object output) => ((VFWMVOutput)output).Custom_Video_Quality;

        internal static void SetWMVEncoderCustomVideoSizeSameAsInput(object encoder, bool sameAsInput) => ((DSWMVEncoder)encoder).Custom_Video_SizeSameAsInput = sameAsInput;

        internal static VFWMVTVSystem GetWMVOutputCustomVideoTVSystem(object output) => ((VFWMVOutput)output).Custom_Video_TVSystem;

        internal static void SetWMVEncoderCustomVideoTVSystem(object encoder, VFWMVTVSystem tvSystem) => ((DSWMVEncoder)encoder).Custom_Video_TVSystem = tvSystem;

        internal static int GetWMVOutputCustomVideoWidth(object output) => ((VFWMVOutput)output).Custom_Video_Width;

        internal static object GetWMVOutputExternalProfileText(object output) => ((VFWMVOutput)output).External_Profile_Text;

        internal static void SetWMVEncoderExternalProfileText(object encoder, object text) => ((DSWMVEncoder)encoder).External_Profile_Text = (string)text;

        internal static VFWMVMode GetWMVOutputMode(object output) => ((VFWMVOutput)output).Mode;

        /// <summary>
        /// Only the input height has a setter here, and it is written directly to InputVideoHeight
        /// on the encoder.
        /// </summary>
        internal static void SetWMVEncoderInputVideoHeight(object encoder, int height) => ((DSWMVEncoder)encoder).InputVideoHeight = height;

        internal static object GetWMVVideoConnectErrorText() => Resources.Resources.Unable_to_connect_WMV_Encoder_to_video_source;

        internal static void SetFFMPEGEncoderFilename(object encoder, object filename) => ((DSFFMPEGEncoder)encoder).Filename = (string)filename;

        /// <summary>
        /// The whole VFFFMPEGOutput is handed to the encoder as Settings, rather than individual
        /// properties as the other encoders receive.
        /// </summary>
        internal static void SetFFMPEGEncoderSettings(object encoder, object settings) => ((DSFFMPEGEncoder)encoder).Settings = (VFFFMPEGOutput)settings;

        /// <summary>
        /// Init takes the filter graph while InitIntf below takes none. Each returns its bool
        /// unchanged.
        /// </summary>
        internal static bool InitFFMPEGEncoder(object encoder, object filterGraph) => ((DSFFMPEGEncoder)encoder).Init((IFilterGraph2)filterGraph);

        internal static bool InitFFMPEGEncoderInterface(object encoder) => ((DSFFMPEGEncoder)encoder).InitIntf();

        internal static int ConnectFFMPEGEXEOutputAudioIn(object output, object filterGraph, object pin) => ((DSFFMPEGEXEOutput)output).ConnectAudioIn((IFilterGraph2)filterGraph, (IPin)pin);

        internal static void BuildFFMPEGEXEOutput(object output, object filterGraph) => ((DSFFMPEGEXEOutput)output).Build((IFilterGraph2)filterGraph);

        /// <summary>
        /// The pipe output's ConnectAudioIn takes an extra flag, forwarded as given; the plain EXE
        /// output above has no such argument.
        /// </summary>
        internal static int ConnectFFMPEGEXEPipeOutputAudioIn(object output, object filterGraph, object pin, bool flag) => ((DSFFMPEGEXEPipeOutput)output).ConnectAudioIn((IFilterGraph2)filterGraph, (IPin)pin, flag);

        /// <summary>
        /// The cast targets DSFFMPEGEXEOutputBase, so any object of that type or a type derived
        /// from it is accepted.
        /// </summary>
        internal static void SetFFMPEGEXEOutputDebugMode(object output, bool debugMode) => ((DSFFMPEGEXEOutputBase)output).DebugMode = debugMode;

        /// <summary>
        /// The additional video arguments are returned as object; a caller needing a string must
        /// cast them.
        /// </summary>
        internal static object GetFFMPEGEXEOutputAdditionalVideoArgs(object output) => ((VFFFMPEGEXEOutput)output).Custom_AdditionalVideoArgs;
    }
}
