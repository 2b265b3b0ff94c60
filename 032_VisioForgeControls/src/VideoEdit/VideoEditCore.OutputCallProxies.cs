/*
 * Gives the video editor static adapter methods that take loosely typed object arguments, cast
 * each one to a concrete output-settings, encoder, renderer, grabber or event-args type, and
 * forward a single property read, property write or method call. Read methods mostly pull values
 * from the user-facing output and settings objects. Write and call methods act on the
 * DirectShow-side encoder, renderer, mapper, enhancer and grabber objects, so a caller can move a
 * value from one side to the other through a pair of them. Graph and pin arguments are cast to the
 * DirectShowLib IFilterGraph2 and IPin interfaces before they are handed to the Init, Connect and
 * Build calls. No method here keeps state or checks its arguments, and nothing here enforces an
 * order between property writes and the Init, Connect or Apply calls.
 */
using System;
using VisioForge.MediaFramework.DSP;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Shared.MFT;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video editor engine
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Replaces the output's whole Settings object in one assignment. A wrong type for either
        /// argument throws InvalidCastException before anything is written, and a null output
        /// throws NullReferenceException at the assignment.
        /// </summary>
        internal static void SetFFMPEGEXEOutputSettings(object output, object settings)
        {
            ((VisioForge.MediaFramework.Classes.DSFFMPEGEXEOutputBase)output).Settings = (VFFFMPEGEXEOutput)settings;
        }

        /// <summary>
        /// Returns the pipe output's int result unchanged and passes directCopy through without
        /// reading it. Casting graph and pin to the DirectShowLib interfaces goes through COM
        /// QueryInterface when they are COM objects, so an object lacking the interface throws
        /// InvalidCastException.
        /// </summary>
        internal static int FFMPEGEXEPipeOutputConnectAudioIn(object output, object graph, object pin, bool directCopy)
        {
            return ((VisioForge.MediaFramework.Classes.DSFFMPEGEXEPipeOutput)output).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin, directCopy);
        }

        /// <summary>
        /// The (string) cast lets null through as a null string, while any other non-string value
        /// throws InvalidCastException. The other string setters in this class follow the same
        /// rule.
        /// </summary>
        internal static void SetFFMPEGEXECustomInputString(object output, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSFFMPEGEXEOutputBase)output).Custom_InputString = (string)value;
        }

        internal static void SetFFMPEGEXEDebugMode(object output, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSFFMPEGEXEOutputBase)output).DebugMode = value;
        }

        /// <summary>
        /// Stores the extra common arguments exactly as given; this proxy does no trimming, joining
        /// or validation.
        /// </summary>
        internal static void SetFFMPEGEXECustomAdditionalCommonArgs(object output, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSFFMPEGEXEOutputBase)output).CustomAdditionalCommonArgs = (string)value;
        }

        /// <summary>
        /// Connects one audio pin into the WebM encoder within the given graph and returns the
        /// encoder's int result as is. The video pin is connected separately through
        /// WebMConnectVideoIn.
        /// </summary>
        internal static int WebMConnectAudioIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        internal static void SetWebMFilename(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// WebM settings move in pairs: a getter reads from the VFWebMOutput and, for some values,
        /// a setter writes onto the DSWebMEncoder. For example, ARNR max frames goes from
        /// GetWebMVideoARNRMaxFrames on the output into SetWebMVideoARNRMaxFrames on the encoder.
        /// </summary>
        internal static int GetWebMAudioQuality(object output)
        {
            return ((VFWebMOutput)output).Audio_Quality;
        }

        /// <summary>
        /// Stores the thread count on the encoder with no range check; zero or negative values
        /// reach the encoder unchanged.
        /// </summary>
        internal static void SetWebMVideoThreadCount(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoThreadCount = value;
        }

        internal static int GetWebMVideoARNRMaxFrames(object output)
        {
            return ((VFWebMOutput)output).Video_ARNR_MaxFrames;
        }

        internal static void SetWebMVideoARNRMaxFrames(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoARNRMaxFrames = value;
        }

        /// <summary>
        /// ARNR strength has a setter but no matching getter in this class, so its value has to
        /// come from the caller.
        /// </summary>
        internal static void SetWebMVideoARNRStrength(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoARNRStrength = value;
        }

        /// <summary>
        /// Returns the output's auto alt-ref flag as a plain bool; this class has no encoder-side
        /// setter for it.
        /// </summary>
        internal static bool GetWebMVideoAutoAltRef(object output)
        {
            return ((VFWebMOutput)output).Video_AutoAltRef;
        }

        internal static int GetWebMVideoCPUUsed(object output)
        {
            return ((VFWebMOutput)output).Video_CPUUsed;
        }

        internal static int GetWebMVideoDecimate(object output)
        {
            return ((VFWebMOutput)output).Video_Decimate;
        }

        /// <summary>
        /// Paired with SetWebMVideoDecoderBufferInitialSize just below, so the initial buffer size
        /// can be copied from the output to the encoder.
        /// </summary>
        internal static int GetWebMVideoDecoderBufferInitialSize(object output)
        {
            return ((VFWebMOutput)output).Video_Decoder_Buffer_InitialSize;
        }

        internal static void SetWebMVideoDecoderBufferInitialSize(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoDecoderBufferInitialSize = value;
        }

        /// <summary>
        /// The optimal and total decoder buffer sizes are only read here; this class has no encoder
        /// setters for either.
        /// </summary>
        internal static int GetWebMVideoDecoderBufferOptimalSize(object output)
        {
            return ((VFWebMOutput)output).Video_Decoder_Buffer_Optimal_Size;
        }

        internal static int GetWebMVideoDecoderBufferSize(object output)
        {
            return ((VFWebMOutput)output).Video_Decoder_Buffer_Size;
        }

        internal static int GetWebMVideoDropframeThreshold(object output)
        {
            return ((VFWebMOutput)output).Video_Dropframe_Threshold;
        }

        /// <summary>
        /// Returns the encoder choice stored in the output settings. This class has no matching
        /// setter on the DSWebMEncoder.
        /// </summary>
        internal static WebMVideoEncoder GetWebMVideoEncoder(object output)
        {
            return ((VFWebMOutput)output).Video_Encoder;
        }

        internal static int GetWebMVideoFixedKeyframeInterval(object output)
        {
            return ((VFWebMOutput)output).Video_Fixed_Keyframe_Interval;
        }

        internal static int GetWebMVideoLagInFrames(object output)
        {
            return ((VFWebMOutput)output).Video_LagInFrames;
        }

        /// <summary>
        /// The minimum quantizer, spatial resampling threshold and token partition are write-only
        /// here: each is set on the encoder with no matching getter in this class.
        /// </summary>
        internal static void SetWebMVideoMinQuantizer(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoMinQuantizer = value;
        }

        internal static void SetWebMVideoSpatialResamplingUpThreshold(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoSpatialResamplingUpThreshold = value;
        }

        internal static void SetWebMVideoTokenPartition(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).VideoTokenPartition = value;
        }

        /// <summary>
        /// The video counterpart of WebMConnectAudioIn. Each pin is connected through its own call,
        /// and the encoder's int result is returned unchanged.
        /// </summary>
        internal static int WebMConnectVideoIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSWebMEncoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Switches the MP4 encoder's audio on or off through a single flag; this class has no
        /// getter for it on the output side.
        /// </summary>
        internal static void SetMP4AudioEnabled(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).AudioEnabled = value;
        }

        /// <summary>
        /// Casts or unboxes settings to VFMFVideoEncoderSettings. A null or wrong-typed argument
        /// throws instead of returning a default.
        /// </summary>
        internal static int GetMFVideoMaxBitrate(object settings)
        {
            return ((VFMFVideoEncoderSettings)settings).MaxBitrate;
        }

        /// <summary>
        /// Takes the settings by ref, so when VFMFVideoEncoderSettings is a value type the new
        /// MaxBitrate lands in the caller's variable and not in a copy.
        /// </summary>
        internal static void SetMFVideoMaxBitrate(ref VFMFVideoEncoderSettings settings, int value)
        {
            settings.MaxBitrate = value;
        }

        /// <summary>
        /// Assigns the full video settings to the MF encoder. If VFMFVideoEncoderSettings is a
        /// value type, the encoder receives a copy, and later edits to the caller's variable are
        /// not seen unless this is called again.
        /// </summary>
        internal static void SetMFEncoderVideoSettings(object encoder, object settings)
        {
            ((VisioForge.MediaFramework.Classes.DSMFEncoder)encoder).VideoSettings = (VFMFVideoEncoderSettings)settings;
        }

        /// <summary>
        /// Takes the muxer value already typed, so no cast is needed for it; only the encoder
        /// argument is cast.
        /// </summary>
        internal static void SetMFEncoderCustomMuxer(object encoder, VFMFMuxer value)
        {
            ((VisioForge.MediaFramework.Classes.DSMFEncoder)encoder).CustomMuxer = value;
        }

        internal static VFMFVideoEncoder GetMFVideoCodec(object settings)
        {
            return ((VFMFVideoEncoderSettings)settings).Encoder;
        }

        /// <summary>
        /// Formats with exactly two arguments and returns the result typed as object. For example,
        /// format "{0}-{1}" with 3 and "a" yields "3-a". A null format throws
        /// ArgumentNullException, and a null argument renders as an empty string.
        /// </summary>
        internal static object FormatString(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }

        /// <summary>
        /// Both pins are cast even when videoOnly is true. A null audio pin passes the cast as
        /// null, but an object that is not a pin still throws InvalidCastException. The encoder's
        /// bool result is returned unchanged.
        /// </summary>
        internal static bool MFEncoderInit(object encoder, object graph, object audioPin, object videoPin, bool videoOnly, bool directCopy)
        {
            return ((VisioForge.MediaFramework.Classes.DSMFEncoder)encoder).Init((IFilterGraph2)graph, (IPin)audioPin, (IPin)videoPin, videoOnly, directCopy);
        }

        /// <summary>
        /// The H264 settings expose both Bitrate and MaxBitrate, and the three methods here read
        /// and write them on the same object. A caller can therefore read Bitrate, for example
        /// 5000, and write it into MaxBitrate.
        /// </summary>
        internal static int GetMP4H264MaxBitrate(object settings)
        {
            return ((VFMP4OutputH264Settings)settings).MaxBitrate;
        }

        internal static int GetMP4H264Bitrate(object settings)
        {
            return ((VFMP4OutputH264Settings)settings).Bitrate;
        }

        /// <summary>
        /// Writes into the settings object, not into the encoder; SetMP4EncoderH264 is the call
        /// that hands that object to the encoder.
        /// </summary>
        internal static void SetMP4H264MaxBitrate(object settings, int value)
        {
            ((VFMP4OutputH264Settings)settings).MaxBitrate = value;
        }

        /// <summary>
        /// Returns the output's Video value typed as object, so callers must cast it before they
        /// use it.
        /// </summary>
        internal static object GetMP4Video(object output)
        {
            return ((VFMP4Output)output).Video;
        }

        internal static void SetMP4AudioLAME(object output, object value)
        {
            ((VFMP4Output)output).Audio_LAME = (VFMP3Output)value;
        }

        internal static void SetMP4EncoderH264(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).H264 = (VFMP4OutputH264Settings)value;
        }

        internal static object GetMP4VideoResize(object output)
        {
            return ((VFMP4Output)output).Video_Resize;
        }

        /// <summary>
        /// Casts the value to VideoCropSettings; a value of any other type throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetMP4EncoderVideoCrop(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).Video_Crop = (VideoCropSettings)value;
        }

        /// <summary>
        /// Returned as object; SetMP4EncoderEncryptionLicenseKey casts it back to string when the
        /// key is passed on to the encoder.
        /// </summary>
        internal static object GetMP4EncryptionLicenseKey(object output)
        {
            return ((VFMP4Output)output).Encryption_LicenseKey;
        }

        internal static void SetMP4EncoderEncryptionLicenseKey(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).Encryption_LicenseKey = (string)value;
        }

        /// <summary>
        /// The encryption key, mode and enabled flag are set independently, and none of these
        /// setters checks the others.
        /// </summary>
        internal static void SetMP4EncoderEncryptionMode(object encoder, VFEncryptionMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).Encryption_Mode = value;
        }

        internal static void SetMP4EncoderEncryptionEnabled(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSMP4Encoder)encoder).Encryption_Enabled = value;
        }

        internal static void SetLameFileName(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).FileName = (string)value;
        }

        /// <summary>
        /// The MP3 getters read from VFMP3Output, and the LAME setters write to DSLameEncoder.
        /// </summary>
        internal static int GetMP3CBRBitrate(object output)
        {
            return ((VFMP3Output)output).CBR_Bitrate;
        }

        internal static void SetLameChannelsMode(object encoder, VFLameChannelsMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).ChannelsMode = value;
        }

        internal static void SetLameCopyright(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).Copyright = value;
        }

        internal static void SetLameEnableXingVBRTag(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).EnableXingVBRTag = value;
        }

        internal static int GetMP3EncodingQuality(object output)
        {
            return ((VFMP3Output)output).EncodingQuality;
        }

        internal static void SetLameForceMono(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).ForceMono = value;
        }

        internal static bool GetMP3ModeFixed(object output)
        {
            return ((VFMP3Output)output).ModeFixed;
        }

        internal static void SetLameStrictlyEnforceVBRMinBitrate(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).StrictlyEnforceVBRMinBitrate = value;
        }

        internal static void SetLameStrictIsoCompliance(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).StrictIsoCompliance = value;
        }

        /// <summary>
        /// The MP3 getters and LAME setters do not pair one to one: VBR max bitrate is only read
        /// here and VBR min bitrate is only written, so each needs its own source.
        /// </summary>
        internal static int GetMP3VBRMaxBitrate(object output)
        {
            return ((VFMP3Output)output).VBR_MaxBitrate;
        }

        internal static void SetLameVBRMinBitrate(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSLameEncoder)encoder).VBRMinBitrate = value;
        }

        /// <summary>
        /// Returns the localized resource text typed as object, for callers that pass messages
        /// around as object.
        /// </summary>
        internal static object GetUnableToInitLAMEEncoderMessage()
        {
            return Properties.Resources.Unable_to_init_LAME_encoder;
        }

        internal static void SetOggVorbisFileName(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).FileName = (string)value;
        }

        /// <summary>
        /// Paired with SetOggVorbisAvgBitRate, so the average bitrate can be carried from the
        /// output to the encoder. Max bitrate is only set and min bitrate only read here.
        /// </summary>
        internal static int GetOggVorbisAvgBitRate(object output)
        {
            return ((VFOGGVorbisOutput)output).AvgBitRate;
        }

        internal static void SetOggVorbisAvgBitRate(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).AvgBitRate = value;
        }

        internal static void SetOggVorbisMaxBitRate(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).MaxBitRate = value;
        }

        internal static int GetOggVorbisMinBitRate(object output)
        {
            return ((VFOGGVorbisOutput)output).MinBitRate;
        }

        /// <summary>
        /// Mode moves as the VFVorbisMode type on both sides, so passing the result to
        /// SetOggVorbisMode needs no conversion.
        /// </summary>
        internal static VFVorbisMode GetOggVorbisMode(object output)
        {
            return ((VFOGGVorbisOutput)output).Mode;
        }

        internal static void SetOggVorbisMode(object encoder, VFVorbisMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).Mode = value;
        }

        internal static void SetOggVorbisQuality(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).Quality = value;
        }

        /// <summary>
        /// Connects the single input pin of the Ogg Vorbis encoder and returns its int result
        /// unchanged.
        /// </summary>
        internal static int OggVorbisConnectIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)encoder).ConnectIn((IFilterGraph2)graph, (IPin)pin);
        }

        internal static void SetSpeexFileName(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSSpeexEncoder)encoder).FileName = (string)value;
        }

        /// <summary>
        /// Returns the bitrate control choice from the Speex output; this class has no encoder
        /// setter for it.
        /// </summary>
        internal static SpeexBitrateControl GetSpeexBitrateControl(object output)
        {
            return ((VFSpeexOutput)output).BitrateControl;
        }

        internal static int GetSpeexMaxBitRate(object output)
        {
            return ((VFSpeexOutput)output).MaxBitRate;
        }

        internal static void SetSpeexMaxBitRate(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSSpeexEncoder)encoder).MaxBitRate = value;
        }

        /// <summary>
        /// Speex mode is only written here; its value comes from the caller and not from a getter
        /// in this class.
        /// </summary>
        internal static void SetSpeexMode(object encoder, SpeexEncodeMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSSpeexEncoder)encoder).Mode = value;
        }

        internal static bool GetSpeexUseVAD(object output)
        {
            return ((VFSpeexOutput)output).UseVAD;
        }

        internal static void SetSpeexUseVAD(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSSpeexEncoder)encoder).UseVAD = value;
        }

        /// <summary>
        /// Unlike the connect methods, this takes only the graph and no pin, and it returns the
        /// encoder's bool result.
        /// </summary>
        internal static bool SpeexInit(object encoder, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSSpeexEncoder)encoder).Init((IFilterGraph2)graph);
        }

        internal static void SetFLACFilename(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSFLACEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// The FLAC level and adaptive mid-side flag are only read here. Block size has both a
        /// getter and a setter, and exhaustive model search has only a setter.
        /// </summary>
        internal static int GetFLACLevel(object output)
        {
            return ((VFFLACOutput)output).Level;
        }

        internal static bool GetFLACAdaptiveMidSideCoding(object output)
        {
            return ((VFFLACOutput)output).AdaptiveMidSideCoding;
        }

        internal static int GetFLACBlockSize(object output)
        {
            return ((VFFLACOutput)output).BlockSize;
        }

        internal static void SetFLACBlockSize(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSFLACEncoder)encoder).BlockSize = value;
        }

        internal static void SetFLACExhaustiveModelSearch(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSFLACEncoder)encoder).ExhaustiveModelSearch = value;
        }

        /// <summary>
        /// Returns the encoder's bool result after Init on the graph; a null graph still passes the
        /// interface cast as null.
        /// </summary>
        internal static bool FLACInit(object encoder, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSFLACEncoder)encoder).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Paired with SetACMBPS, so the BPS value can be carried from the output to the ACM
        /// encoder unchanged.
        /// </summary>
        internal static int GetACMBPS(object output)
        {
            return ((VFACMOutput)output).BPS;
        }

        internal static void SetACMBPS(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSACMEncoder)encoder).BPS = value;
        }

        internal static void SetACMFileName(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSACMEncoder)encoder).FileName = (string)value;
        }

        /// <summary>
        /// The ACM encoder has both an Init that takes the graph alone and a ConnectIn that takes
        /// the graph plus a pin. The first returns bool and the second returns int.
        /// </summary>
        internal static bool ACMInit(object encoder, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSACMEncoder)encoder).Init((IFilterGraph2)graph);
        }

        internal static int ACMConnectIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSACMEncoder)encoder).ConnectIn((IFilterGraph2)graph, (IPin)pin);
        }

        internal static object GetUnableToInitACMEncoderMessage()
        {
            return Properties.Resources.Unable_to_init_ACM_Encoder;
        }

        internal static void SetWMVCustomAudioCodec(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_Codec = (string)value;
        }

        internal static void SetWMVCustomAudioMode(object encoder, VFWMVStreamMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_Mode = value;
        }

        /// <summary>
        /// The peak bitrate is an int, but the peak buffer size below is a byte, so a caller with a
        /// wider value must narrow it to 0 through 255 before calling.
        /// </summary>
        internal static void SetWMVCustomAudioPeakBitrate(object encoder, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_PeakBitrate = value;
        }

        internal static void SetWMVCustomAudioPeakBufferSize(object encoder, byte value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_PeakBufferSize = value;
        }

        internal static void SetWMVCustomAudioStreamPresent(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_StreamPresent = value;
        }

        internal static void SetWMVCustomProfileDescription(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Profile_Description = (string)value;
        }

        internal static void SetWMVCustomProfileLanguage(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Profile_Language = (string)value;
        }

        /// <summary>
        /// The WMA external profile file name and internal profile name are returned typed as
        /// object, so callers cast them to string themselves.
        /// </summary>
        internal static object GetWMAExternalProfileFileName(object output)
        {
            return ((VFWMAOutput)output).External_Profile_FileName;
        }

        internal static object GetWMAInternalProfileName(object output)
        {
            return ((VFWMAOutput)output).Internal_Profile_Name;
        }

        internal static void SetWMVMode(object encoder, VFWMVMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Mode = value;
        }

        /// <summary>
        /// Calls the encoder's ApplyParameters with no arguments. It returns nothing, so this proxy
        /// reports no success or failure value.
        /// </summary>
        internal static void WMVApplyParameters(object encoder)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).ApplyParameters();
        }

        /// <summary>
        /// Connects the audio pin into the WMV encoder within the graph and returns the encoder's
        /// int result as is.
        /// </summary>
        internal static int WMVConnectAudioIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Stores the language identifier string as given; null passes through the cast.
        /// </summary>
        internal static void SetWMVCustomAudioLangId(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_rfc1766langid = (string)value;
        }

        internal static object GetWMVCustomProfileName(object output)
        {
            return ((VFWMVOutput)output).Custom_Profile_Name;
        }

        /// <summary>
        /// The custom video buffer size and its use-default flag are read as two separate values,
        /// and neither getter checks the other.
        /// </summary>
        internal static int GetWMVCustomVideoBufferSize(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_Buffer_Size;
        }

        internal static bool GetWMVCustomVideoBufferUseDefault(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_Buffer_UseDefault;
        }

        /// <summary>
        /// Returns the custom video codec typed as object, unlike the WMV audio codec, which is
        /// written directly as a string.
        /// </summary>
        internal static object GetWMVCustomVideoCodec(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_Codec;
        }

        /// <summary>
        /// The frame rate is a double, so fractional rates can be given.
        /// </summary>
        internal static void SetWMVCustomVideoFrameRate(object encoder, double value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Video_FrameRate = value;
        }

        /// <summary>
        /// Returned as a byte, which limits the key frame interval to 0 through 255.
        /// </summary>
        internal static byte GetWMVCustomVideoKeyFrameInterval(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_KeyFrameInterval;
        }

        internal static int GetWMVCustomVideoPeakBitRate(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_Peak_BitRate;
        }

        /// <summary>
        /// Also a byte, so the peak buffer size in seconds ranges from 0 to 255.
        /// </summary>
        internal static byte GetWMVCustomVideoPeakBufferSizeSeconds(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_Peak_BufferSizeSeconds;
        }

        internal static void SetWMVCustomVideoStreamPresent(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Video_StreamPresent = value;
        }

        /// <summary>
        /// Paired with SetWMVCustomVideoSizeSameAsInput, so this flag can be copied from the output
        /// to the encoder.
        /// </summary>
        internal static bool GetWMVCustomVideoSizeSameAsInput(object output)
        {
            return ((VFWMVOutput)output).Custom_Video_SizeSameAsInput;
        }

        internal static void SetWMVCustomVideoSizeSameAsInput(object encoder, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Video_SizeSameAsInput = value;
        }

        internal static void SetWMVCustomVideoTVSystem(object encoder, VFWMVTVSystem value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Video_TVSystem = value;
        }

        /// <summary>
        /// Paired with SetWMVInternalProfileName: the getter returns object, and the setter casts
        /// it back to string, so the value can be passed straight across.
        /// </summary>
        internal static object GetWMVInternalProfileName(object output)
        {
            return ((VFWMVOutput)output).Internal_Profile_Name;
        }

        internal static void SetWMVInternalProfileName(object encoder, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).Internal_Profile_Name = (string)value;
        }

        /// <summary>
        /// Unlike the other WMV getters, this one reads from the DSWMVEncoder and not from the
        /// VFWMVOutput, so it reports the encoder's own VideoPresent value.
        /// </summary>
        internal static bool GetWMVVideoPresent(object encoder)
        {
            return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).VideoPresent;
        }

        /// <summary>
        /// The video counterpart of WMVConnectAudioIn. Its int result is returned unchanged for the
        /// caller to interpret.
        /// </summary>
        internal static int WMVConnectVideoIn(object encoder, object graph, object pin)
        {
            return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Returns the resource text typed as object for the video source connection failure.
        /// </summary>
        internal static object GetUnableToConnectWMVEncoderToVideoSourceMessage()
        {
            return Properties.Resources.Unable_to_connect_WMV_Encoder_to_video_source;
        }

        internal static object GetUnableToInitWindowsMediaEncoderMessage()
        {
            return Properties.Resources.Unable_to_init_Windows_Media_encoder;
        }

        /// <summary>
        /// Decklink values move from DecklinkOutputSettings getters to DSDecklinkRenderer setters.
        /// For example, the analog output goes from GetDecklinkAnalogOutput into
        /// SetDecklinkAnalogOutput.
        /// </summary>
        internal static void SetDecklinkAudioEnabled(object renderer, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).AudioEnabled = value;
        }

        internal static DecklinkAnalogOutput GetDecklinkAnalogOutput(object settings)
        {
            return ((DecklinkOutputSettings)settings).AnalogOutput;
        }

        internal static void SetDecklinkAnalogOutput(object renderer, DecklinkAnalogOutput value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).AnalogOutput = value;
        }

        internal static void SetDecklinkAnalogOutputIREUSA(object renderer, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).AnalogOutputIREUSA = value;
        }

        /// <summary>
        /// The black-to-deck and dual link modes are only written here, with no matching getters in
        /// this class.
        /// </summary>
        internal static void SetDecklinkBlackToDeckInCapture(object renderer, DecklinkBlackToDeckInCapture value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).BlackToDeckInCapture = value;
        }

        internal static void SetDecklinkDualLinkOutputMode(object renderer, DecklinkDualLinkMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).DualLinkOutputMode = value;
        }

        internal static DecklinkVideoOutputDownConversionMode GetDecklinkVideoOutputDownConversionMode(object settings)
        {
            return ((DecklinkOutputSettings)settings).VideoOutputDownConversionMode;
        }

        internal static void SetDecklinkVideoOutputDownConversionMode(object renderer, DecklinkVideoOutputDownConversionMode value)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).VideoOutputDownConversionMode = value;
        }

        /// <summary>
        /// The renderer exposes separate Init, Apply and Build calls. Init and Build take the graph
        /// and return bool, and Apply takes nothing and returns nothing.
        /// </summary>
        internal static bool DecklinkInit(object renderer, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Hands the output settings to the card (the renderer's Apply returns nothing).
        /// </summary>
        internal static void DecklinkApply(object renderer)
        {
            ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).Apply();
        }

        /// <summary>
        /// Returns the renderer's bool result from Build on the graph without interpreting it.
        /// </summary>
        internal static bool DecklinkBuild(object renderer, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)renderer).Build((IFilterGraph2)graph);
        }

        /// <summary>
        /// Takes the GIF frame rate as a double, so fractional rates reach the encoder unchanged.
        /// </summary>
        internal static void SetGIFVideoFrameRate(object encoder, double value)
        {
            ((VisioForge.MediaFramework.Classes.DSGIFEncoder)encoder).VideoFrameRate = value;
        }

        /// <summary>
        /// The forced width and height are only read here; this class has no matching encoder
        /// setters for them.
        /// </summary>
        internal static int GetGIFForcedVideoWidth(object output)
        {
            return ((VFAnimatedGIFOutput)output).ForcedVideoWidth;
        }

        internal static int GetGIFForcedVideoHeight(object output)
        {
            return ((VFAnimatedGIFOutput)output).ForcedVideoHeight;
        }

        /// <summary>
        /// Writes onto the channel mapper settings object, not onto the mapper filter itself.
        /// </summary>
        internal static void SetChannelMapperOutputChannelsCount(object settings, int value)
        {
            ((AudioChannelMapperSettings)settings).OutputChannelsCount = value;
        }

        /// <summary>
        /// The mapper has an Init that takes the graph and returns bool, and an Apply that takes
        /// nothing and returns nothing.
        /// </summary>
        internal static bool ChannelMapperInit(object mapper, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSAudioChannelMapper)mapper).Init((IFilterGraph2)graph);
        }

        internal static void ChannelMapperApply(object mapper)
        {
            ((VisioForge.MediaFramework.Classes.DSAudioChannelMapper)mapper).Apply();
        }

        /// <summary>
        /// Takes no graph, unlike AudioEnhancerInit just below, and returns the enhancer's bool
        /// result.
        /// </summary>
        internal static bool AudioEnhancerInitIntf(object enhancer)
        {
            return ((VisioForge.MediaFramework.Classes.DSAudioEnhancer)enhancer).InitIntf();
        }

        internal static bool AudioEnhancerInit(object enhancer, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSAudioEnhancer)enhancer).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// The motion detection values are only read here, from MotionDetectionExSettings, and none
        /// has a setter in this class.
        /// </summary>
        internal static int GetMotionDetectionExMinObjectsHeight(object settings)
        {
            return ((MotionDetectionExSettings)settings).MinObjectsHeight;
        }

        internal static int GetMotionDetectionExMinObjectsWidth(object settings)
        {
            return ((MotionDetectionExSettings)settings).MinObjectsWidth;
        }

        internal static bool GetMotionDetectionExSuppressNoise(object settings)
        {
            return ((MotionDetectionExSettings)settings).SuppressNoise;
        }

        /// <summary>
        /// The one-shot and buffer-samples flags are written straight onto the grabber with no
        /// checks here.
        /// </summary>
        internal static void SetSampleGrabberOneShot(object grabber, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).OneShot = value;
        }

        internal static void SetSampleGrabberBufferSamples(object grabber, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).BufferSamples = value;
        }

        /// <summary>
        /// The media type is passed as a string; a non-string value throws InvalidCastException
        /// before SetMediaType runs.
        /// </summary>
        internal static void SampleGrabberSetMediaType(object grabber, object mediaType)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).SetMediaType((string)mediaType);
        }

        internal static object GetUnableToConnectAudioSampleGrabberMessage()
        {
            return Properties.Resources.Unable_to_connect_audio_sample_grabber;
        }

        internal static void SampleGrabberApplyParameters(object grabber)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).ApplyParameters();
        }

        internal static bool SampleGrabberInit(object grabber, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Stores an int selector on the grabber; this proxy does not check its range.
        /// </summary>
        internal static void SetSampleGrabberMethodToCall(object grabber, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).MethodToCall = value;
        }

        /// <summary>
        /// MediaTypeFilled is a flag on the grabber that is set directly, while FillMediaType just
        /// below is a call with no arguments; neither depends on the other here.
        /// </summary>
        internal static void SetSampleGrabberMediaTypeFilled(object grabber, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).MediaTypeFilled = value;
        }

        internal static void SampleGrabberFillMediaType(object grabber)
        {
            ((VisioForge.MediaFramework.Classes.DSSampleGrabber)grabber).FillMediaType();
        }

        /// <summary>
        /// The grabber event-args getters all cast to SampleGrabberBufferCBEventArgs, so passing
        /// any other args object throws InvalidCastException.
        /// </summary>
        internal static AudioFormat GetSampleGrabberArgsAudioFormat(object args)
        {
            return ((VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)args).AudioFormat;
        }

        internal static short GetSampleGrabberArgsChannels(object args)
        {
            return ((VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)args).Channels;
        }

        /// <summary>
        /// Returns the pointer itself and not a copy of the buffer's data.
        /// </summary>
        internal static IntPtr GetSampleGrabberArgsBuffer(object args)
        {
            return ((VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)args).Buffer;
        }

        /// <summary>
        /// Passes the raw pointer, size and sample time to the processor's Process without copying,
        /// and returns its bool result unchanged.
        /// </summary>
        internal static bool AudioProcessorProcess(object processor, IntPtr buffer, int size, TimeSpan sampleTime)
        {
            return ((AudioProcessor)processor).Process(buffer, size, sampleTime);
        }
    }
}
