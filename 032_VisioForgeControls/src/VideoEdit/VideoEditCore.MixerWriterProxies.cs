/*
 * Static pass-through helpers that take loosely typed object arguments, cast each one to a
 * concrete type (mixer stream, encoder wrapper, output-settings class, string, hash algorithm, COM
 * interface), and call a single member on it. The only return values are the forwarded results,
 * some boxed back to object, so callers must cast them again. Most Get helpers read values from
 * output-settings objects and most Set helpers write to DirectShow encoder or mixer wrappers.
 * Pairs such as GetCUDAPeakBitrate and SetCUDAPeakBitrate let a setting be read and then applied
 * to an encoder. No helper checks its arguments: a wrong runtime type throws InvalidCastException,
 * and a null target throws NullReferenceException on the member call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Newtonsoft.Json;
using WindowsMediaLib;
using VisioForge.Types;
using VisioForge.Types.FFMPEGEXE;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Reads the Messages member and returns it typed as object, so the caller must cast it
        /// back to use it as text.
        /// </summary>
        internal static object GetUnregisteredVersionText()
        {
            return Messages.VideoEditCore_Start_Unregistered_version;
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent. It does throw for a null or
        /// malformed path, a file in use, or a read-only file.
        /// </summary>
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        /// <summary>
        /// Directory.CreateDirectory creates every missing parent level. If the directory already
        /// exists it returns its DirectoryInfo without error. The DirectoryInfo comes back as
        /// object.
        /// </summary>
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// Same shape as the other message getters: the Messages member is returned as object with
        /// no formatting applied.
        /// </summary>
        internal static object GetSampleText()
        {
            return Messages.sample_text;
        }

        /// <summary>
        /// Returned as object; any placeholders in the text are left for the caller to fill.
        /// </summary>
        internal static object GetUnableToCreateOutputFileText()
        {
            return Messages.Unable_to_create_output_file;
        }

        /// <summary>
        /// Returned unchanged as object, like the other Messages getters in this class.
        /// </summary>
        internal static object GetExceptionText()
        {
            return Messages.ExceptionText;
        }

        /// <summary>
        /// Shares the DSFFMPEGEXEPipeOutput type with BuildFFMPEGEXEPipeOutput, so the same object
        /// that was built can be passed here to stop it. The bool comes straight from Stop.
        /// </summary>
        internal static bool StopPipeOutput(object output)
        {
            return ((DSFFMPEGEXEPipeOutput)output).Stop();
        }

        /// <summary>
        /// How the characters are packed into the int is decided entirely by
        /// MediaTypeHelper.MakeFOURCC. A non-string argument fails at the cast before that call.
        /// </summary>
        internal static int MakeFourCC(object value)
        {
            return MediaTypeHelper.MakeFOURCC((string)value);
        }

        /// <summary>
        /// The enum is passed by value with no cast, so only the string conversion in DSHelper can
        /// fail here. The result is boxed as object.
        /// </summary>
        internal static object DeinterlaceModeToString(VMR9DeinterlaceTech mode)
        {
            return DSHelper.VMR9DeinterlaceModeToStr(mode);
        }

        /// <summary>
        /// Some stream helpers use Set methods (input index, width, height, background, start,
        /// stop, visible) and others assign properties directly. Whatever the Set methods do beyond
        /// storing the value applies only to those fields.
        /// </summary>
        internal static void SetStreamInputIndex(object stream, int value)
        {
            ((MixerStream)stream).SetInputIndex(value);
        }

        /// <summary>
        /// Assigned through the BorderColor property, unlike the background colour, which goes
        /// through SetBackgroundColor.
        /// </summary>
        internal static void SetStreamBorderColor(object stream, Color value)
        {
            ((MixerStream)stream).BorderColor = value;
        }

        /// <summary>
        /// Horizontal offset, paired with SetStreamOffsetY. Both are plain int property assignments
        /// with no range check here.
        /// </summary>
        internal static void SetStreamOffsetX(object stream, int value)
        {
            ((MixerStream)stream).OffsetX = value;
        }

        /// <summary>
        /// A double scale factor, paired with SetStreamScaleX. Any value, including zero or
        /// negative, is passed through unchanged.
        /// </summary>
        internal static void SetStreamScaleY(object stream, double value)
        {
            ((MixerStream)stream).ScaleY = value;
        }

        /// <summary>
        /// Goes through SetWidth rather than a property. Its counterpart for height is
        /// SetStreamHeight.
        /// </summary>
        internal static void SetStreamWidth(object stream, int value)
        {
            ((MixerStream)stream).SetWidth(value);
        }

        /// <summary>
        /// Goes through SetHeight. No relation to the width is enforced here, so the aspect ratio
        /// is whatever the caller supplies.
        /// </summary>
        internal static void SetStreamHeight(object stream, int value)
        {
            ((MixerStream)stream).SetHeight(value);
        }

        /// <summary>
        /// Uses SetBackgroundColor, whereas the border colour is a direct property write.
        /// </summary>
        internal static void SetStreamBackgroundColor(object stream, Color value)
        {
            ((MixerStream)stream).SetBackgroundColor(value);
        }

        /// <summary>
        /// Direct property write; the int is passed through unchanged.
        /// </summary>
        internal static void SetStreamBorderSoftness(object stream, int value)
        {
            ((MixerStream)stream).BorderSoftness = value;
        }

        /// <summary>
        /// Horizontal replicate count, paired with SetStreamReplicateY. Zero or negative values are
        /// not filtered here.
        /// </summary>
        internal static void SetStreamReplicateX(object stream, int value)
        {
            ((MixerStream)stream).ReplicateX = value;
        }

        /// <summary>
        /// Horizontal counterpart of SetStreamScaleY, again a plain double assignment.
        /// </summary>
        internal static void SetStreamScaleX(object stream, double value)
        {
            ((MixerStream)stream).ScaleX = value;
        }

        /// <summary>
        /// Color.Black is the named colour with A=255 and R=G=B=0. Because it is a named colour,
        /// Color.Equals treats it as different from Color.FromArgb(255, 0, 0, 0).
        /// </summary>
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Start and stop times are set through separate calls. Nothing here checks that the start
        /// precedes the stop.
        /// </summary>
        internal static void SetStreamStartTime(object stream, TimeSpan value)
        {
            ((MixerStream)stream).SetStartTime(value);
        }

        /// <summary>
        /// Direct BorderWidth assignment. Together with BorderColor and BorderSoftness it makes up
        /// the border settings of a stream.
        /// </summary>
        internal static void SetStreamBorderWidth(object stream, int value)
        {
            ((MixerStream)stream).BorderWidth = value;
        }

        /// <summary>
        /// Vertical counterpart of SetStreamOffsetX.
        /// </summary>
        internal static void SetStreamOffsetY(object stream, int value)
        {
            ((MixerStream)stream).OffsetY = value;
        }

        /// <summary>
        /// Vertical counterpart of SetStreamReplicateX.
        /// </summary>
        internal static void SetStreamReplicateY(object stream, int value)
        {
            ((MixerStream)stream).ReplicateY = value;
        }

        /// <summary>
        /// See SetStreamStartTime; the two TimeSpans are independent calls with no ordering check
        /// here.
        /// </summary>
        internal static void SetStreamStopTime(object stream, TimeSpan value)
        {
            ((MixerStream)stream).SetStopTime(value);
        }

        /// <summary>
        /// Visibility goes through SetVisible, like the other method-based stream setters.
        /// </summary>
        internal static void SetStreamVisible(object stream, bool value)
        {
            ((MixerStream)stream).SetVisible(value);
        }

        /// <summary>
        /// Clears the list in place, so every holder of the same list reference sees it empty. The
        /// MixerStream objects are only removed, not disposed.
        /// </summary>
        internal static void ClearStreams(object streams)
        {
            ((List<MixerStream>)streams).Clear();
        }

        /// <summary>
        /// Calls Dispose on the AudioProcessor; the object must not be used afterwards.
        /// </summary>
        internal static void DisposeAudioProcessor(object processor)
        {
            ((AudioProcessor)processor).Dispose();
        }

        /// <summary>
        /// Disposes the MixerGraph; the caller still holds the reference and must drop it.
        /// </summary>
        internal static void DisposeMixerGraph(object graph)
        {
            ((MixerGraph)graph).Dispose();
        }

        /// <summary>
        /// The cast requires exactly DXVideoEffectsProcessor11 or a subclass.
        /// </summary>
        internal static void DisposeDXVideoEffectsProcessor(object processor)
        {
            ((DXVideoEffectsProcessor11)processor).Dispose();
        }

        /// <summary>
        /// For a System.ComponentModel.Component, Dispose also removes the component from its
        /// site's container and raises the Disposed event.
        /// </summary>
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        /// <summary>
        /// A null string throws NullReferenceException on Length, not InvalidCastException, because
        /// casting null to string succeeds.
        /// </summary>
        internal static int GetStringLength(object value)
        {
            return ((string)value).Length;
        }

        /// <summary>
        /// ToUpperInvariant ignores the current culture, so results are stable across machines.
        /// ToUpperCulture is the culture-dependent alternative.
        /// </summary>
        internal static object ToUpperInvariant(object value)
        {
            return ((string)value).ToUpperInvariant();
        }

        /// <summary>
        /// The byte count depends on the encoding supplied. For example, "é" is 2 bytes in UTF-8,
        /// and ASCII encoding turns it into '?'. A null string throws ArgumentNullException.
        /// </summary>
        internal static object GetBytes(object encoding, object value)
        {
            return ((System.Text.Encoding)encoding).GetBytes((string)value);
        }

        /// <summary>
        /// ComputeHash returns a new array whose length depends on the algorithm, such as 16 bytes
        /// for MD5 or 32 for SHA-256. The algorithm instance is left ready for the next call.
        /// </summary>
        internal static object ComputeHash(object algorithm, object data)
        {
            return ((HashAlgorithm)algorithm).ComputeHash((byte[])data);
        }

        /// <summary>
        /// StringBuilder.Append returns the same builder instance, so the object returned can be
        /// used for chained appends. Appending a null string adds nothing.
        /// </summary>
        internal static object AppendString(object builder, object value)
        {
            return ((StringBuilder)builder).Append((string)value);
        }

        /// <summary>
        /// Replaces every ordinal occurrence; for example "a-b-c" with "-" → "" gives "abc". An
        /// empty oldValue throws ArgumentException, and a null newValue removes the matches.
        /// </summary>
        internal static object ReplaceString(object value, object oldValue, object newValue)
        {
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Returns a new string without count characters starting at startIndex; for example,
        /// "ABCDEF" with (1, 2) gives "ADEF". Out-of-range arguments throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static object RemoveString(object value, int startIndex, int count)
        {
            return ((string)value).Remove(startIndex, count);
        }

        /// <summary>
        /// Casts to string and forwards to CalculateMD5Hash, returning its result as object.
        /// </summary>
        internal static object GetMD5Hash(object value)
        {
            return CalculateMD5Hash((string)value);
        }

        /// <summary>
        /// The DateTime is passed straight to GetDateByte, and its byte result is returned
        /// unchanged.
        /// </summary>
        internal static byte ComputeDateByte(DateTime usedDate)
        {
            return GetDateByte(usedDate);
        }

        /// <summary>
        /// Unlike ToUpperInvariant, the result follows the given culture. Under tr-TR, for example,
        /// "i" becomes "İ". A null culture throws ArgumentNullException.
        /// </summary>
        internal static object ToUpperCulture(object value, object culture)
        {
            return ((string)value).ToUpper((CultureInfo)culture);
        }

        /// <summary>
        /// fromBase must be 2, 8, 10 or 16, or ArgumentException is thrown. "1A" in base 16 gives
        /// 26. A null string gives 0. In base 16, "FFFFFFFF" gives -1 rather than overflowing,
        /// because non-decimal input is read as two's complement.
        /// </summary>
        internal static int ConvertToInt32(object value, int fromBase)
        {
            return Convert.ToInt32((string)value, fromBase);
        }

        /// <summary>
        /// For example, "ABCDEF" with (2, 3) gives "CDE". startIndex + length beyond the string
        /// length throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object Substring(object value, int startIndex, int length)
        {
            return ((string)value).Substring(startIndex, length);
        }

        /// <summary>
        /// The seed and the three bytes are forwarded to GetSDByte in the same order, with no cast
        /// or conversion.
        /// </summary>
        internal static byte ComputeSDByte(long seed, byte a, byte b, byte c)
        {
            return GetSDByte(seed, a, b, c);
        }

        /// <summary>
        /// Casts the key to string and returns the bool from Chk unchanged.
        /// </summary>
        internal static bool CheckKey(object key)
        {
            return Chk((string)key);
        }

        /// <summary>
        /// Returns the dsWMAddressAccess2 field as it is, typed as object, with no check that it is
        /// set. AddAccessEntry expects exactly this object cast to IWMAddressAccess2.
        /// </summary>
        internal static object GetWMAddressAccess(object encoder)
        {
            return ((DSWMVEncoder)encoder).dsWMAddressAccess2;
        }

        /// <summary>
        /// The address and mask are passed as strings, with the AEType giving the kind of entry.
        /// The int result of AddAccessEntryEx is returned unchanged for the caller to interpret.
        /// </summary>
        internal static int AddAccessEntry(object addressAccess, AEType type, object address, object mask)
        {
            return ((IWMAddressAccess2)addressAccess).AddAccessEntryEx(type, (string)address, (string)mask);
        }

        /// <summary>
        /// Returns the dsWMWriterNetworkSink field as object, unchecked, like GetWMAddressAccess.
        /// </summary>
        internal static object GetWMWriterNetworkSink(object encoder)
        {
            return ((DSWMVEncoder)encoder).dsWMWriterNetworkSink;
        }

        /// <summary>
        /// For "C:\out\a.mp4" this gives "C:\out". For a root such as "C:\" or a null path it gives
        /// null. DirectoryExists accepts that null and returns false.
        /// </summary>
        internal static object GetDirectoryName(object path)
        {
            return Path.GetDirectoryName((string)path);
        }

        /// <summary>
        /// Returns SDK_State typed as object; callers must cast it to use it.
        /// </summary>
        internal static object GetSDKState()
        {
            return SDK_State;
        }

        /// <summary>
        /// Another Messages getter, returned as object.
        /// </summary>
        internal static object GetUnableToSaveSettingsText()
        {
            return Messages.Unable_to_save_SDK_control_settings;
        }

        /// <summary>
        /// Directory.Exists returns false, rather than throwing, for null, empty or invalid paths
        /// and when access is denied.
        /// </summary>
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Formatting.Indented adds line breaks and indentation, and Formatting.None produces a
        /// single line. A null value serializes to the text "null".
        /// </summary>
        internal static object SerializeToJson(object value, Formatting formatting)
        {
            return JsonConvert.SerializeObject(value, formatting);
        }

        /// <summary>
        /// The cast needs the concrete List&lt;IVFVideoEffect&gt;; any other collection type fails
        /// even if it holds the same items.
        /// </summary>
        internal static int GetVideoEffectsCount(object effects)
        {
            return ((List<IVFVideoEffect>)effects).Count;
        }

        /// <summary>
        /// Only the last extension is removed, so "C:\v\clip.final.mp4" gives "clip.final".
        /// </summary>
        internal static object GetFileNameWithoutExtension(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        /// <summary>
        /// The renderer's audio property object is returned as object without being queried
        /// further.
        /// </summary>
        internal static object GetDecklinkAudioQualProps(object renderer)
        {
            return ((DSDecklinkRenderer)renderer).GetAudioQualProps();
        }

        /// <summary>
        /// Normalize and AutoGain are independent bool flags on the enhancer, each set by its own
        /// call.
        /// </summary>
        internal static void SetAudioEnhancerNormalize(object enhancer, bool value)
        {
            ((DSAudioEnhancer)enhancer).Normalize = value;
        }

        internal static void SetAudioEnhancerAutoGain(object enhancer, bool value)
        {
            ((DSAudioEnhancer)enhancer).AutoGain = value;
        }

        /// <summary>
        /// Input and output gains are set separately with the same VFAudioEnhancerGains type.
        /// </summary>
        internal static void SetAudioEnhancerInputGains(object enhancer, VFAudioEnhancerGains value)
        {
            ((DSAudioEnhancer)enhancer).InputGains = value;
        }

        internal static void SetAudioEnhancerOutputGains(object enhancer, VFAudioEnhancerGains value)
        {
            ((DSAudioEnhancer)enhancer).OutputGains = value;
        }

        /// <summary>
        /// The Timeshift int is passed through without range checking.
        /// </summary>
        internal static void SetAudioEnhancerTimeshift(object enhancer, int value)
        {
            ((DSAudioEnhancer)enhancer).Timeshift = value;
        }

        /// <summary>
        /// With NumberStyles.HexNumber, "FF" gives 255 and "100" throws OverflowException. A null
        /// provider falls back to the current culture.
        /// </summary>
        internal static byte ParseByte(object value, NumberStyles style, object provider)
        {
            return byte.Parse((string)value, style, (IFormatProvider)provider);
        }

        /// <summary>
        /// Video and audio extra arguments are stored as separate strings on DSFFMPEGEXEOutputBase.
        /// </summary>
        internal static void SetFFMPEGEXECustomVideoArgs(object output, object value)
        {
            ((DSFFMPEGEXEOutputBase)output).CustomAdditionalVideoArgs = (string)value;
        }

        internal static void SetFFMPEGEXECustomAudioArgs(object output, object value)
        {
            ((DSFFMPEGEXEOutputBase)output).CustomAdditionalAudioArgs = (string)value;
        }

        /// <summary>
        /// Getters such as this one read from the VFFFMPEGEXEOutput settings object, while setters
        /// such as SetFFMPEGEXECustomVideoArgs write to DSFFMPEGEXEOutputBase.
        /// </summary>
        internal static object GetFFMPEGEXECommonArgs(object settings)
        {
            return ((VFFFMPEGEXEOutput)settings).Custom_AdditionalCommonArgs;
        }

        /// <summary>
        /// Returns Custom_AllFFMPEGArgs as object; any use of it happens in the caller.
        /// </summary>
        internal static object GetFFMPEGEXEAllArgs(object settings)
        {
            return ((VFFFMPEGEXEOutput)settings).Custom_AllFFMPEGArgs;
        }

        /// <summary>
        /// Both this flag and VideoInWidth live on DSFFMPEGEXEOutputBase, so they work on either
        /// FFMPEG EXE output class derived from it.
        /// </summary>
        internal static void SetFFMPEGEXEVideoAvailable(object output, bool value)
        {
            ((DSFFMPEGEXEOutputBase)output).VideoAvailable = value;
        }

        internal static void SetFFMPEGEXEVideoInWidth(object output, int value)
        {
            ((DSFFMPEGEXEOutputBase)output).VideoInWidth = value;
        }

        /// <summary>
        /// The OutputMuxer value is returned by value, with no cast beyond the settings object.
        /// </summary>
        internal static OutputMuxer GetFFMPEGEXEOutputMuxer(object settings)
        {
            return ((VFFFMPEGEXEOutput)settings).OutputMuxer;
        }

        /// <summary>
        /// The graph must be an IFilterGraph2 and the pin an IPin. The int returned by
        /// ConnectVideoIn is passed back unchanged.
        /// </summary>
        internal static int ConnectFFMPEGEXEVideoIn(object output, object graph, object pin)
        {
            return ((DSFFMPEGEXEOutput)output).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Build takes only the filter graph, unlike BuildCUDAEncoder, which also needs a capture
        /// graph builder.
        /// </summary>
        internal static void BuildFFMPEGEXEOutput(object output, object graph)
        {
            ((DSFFMPEGEXEOutput)output).Build((IFilterGraph2)graph);
        }

        /// <summary>
        /// The setting is named Video_H264_Bitrate_Auto on the settings class but Video_BitrateAuto
        /// on the encoder; SetCUDABitrateAuto writes the encoder side.
        /// </summary>
        internal static bool GetCUDABitrateAuto(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_Bitrate_Auto;
        }

        internal static void SetCUDADeblocking(object encoder, bool value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_Deblocking = value;
        }

        /// <summary>
        /// Returns the Video_H264_GOP bool from the settings object.
        /// </summary>
        internal static bool GetCUDAGOP(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_GOP;
        }

        internal static VFCUDAH264MBEncoding GetCUDAMBEncoding(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_MBEncoding;
        }

        /// <summary>
        /// Writes Video_P_Period on the encoder; no value check is done here.
        /// </summary>
        internal static void SetCUDAPPeriod(object encoder, int value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_P_Period = value;
        }

        internal static VFCUDAH264RateControl GetCUDARateControl(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_RateControl;
        }

        /// <summary>
        /// Read as VFAACObject and written with SetCUDAAACObject using the same enum type, so no
        /// conversion is needed.
        /// </summary>
        internal static VFAACObject GetCUDAAACObject(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Audio_AAC_Object;
        }

        internal static void SetCUDAAACObject(object encoder, VFAACObject value)
        {
            ((DSMP4CUDAEncoder)encoder).Audio_AAC_Object = value;
        }

        internal static void SetCUDAAACOutput(object encoder, VFAACOutput value)
        {
            ((DSMP4CUDAEncoder)encoder).Audio_AAC_Output = value;
        }

        internal static void SetCUDAAACVersion(object encoder, VFAACVersion value)
        {
            ((DSMP4CUDAEncoder)encoder).Audio_AAC_Version = value;
        }

        /// <summary>
        /// The URL string is assigned as given; the cast fails for non-string values.
        /// </summary>
        internal static void SetCUDANetworkStreamingURL(object encoder, object value)
        {
            ((DSMP4CUDAEncoder)encoder).NetworkStreaming_URL = (string)value;
        }

        /// <summary>
        /// DSMP4Encoder is a separate type from DSMP4CUDAEncoder, so the MP4 and CUDA helpers
        /// cannot be used on each other's objects.
        /// </summary>
        internal static void SetMP4VideoEnabled(object encoder, bool value)
        {
            ((DSMP4Encoder)encoder).VideoEnabled = value;
        }

        internal static void SetMP4AudioStreamEnabled1(object encoder, bool value)
        {
            ((DSMP4Encoder)encoder).AudioStreamEnabled1 = value;
        }

        /// <summary>
        /// Returns the NVENC settings as object. SetMP4NVENC casts the object back to
        /// VFMP4OutputNVENCSettings, so this result can be passed straight through.
        /// </summary>
        internal static object GetMP4NVENC(object settings)
        {
            return ((VFMP4Output)settings).Video_NVENC;
        }

        internal static void SetMP4NVENC(object encoder, object value)
        {
            ((DSMP4Encoder)encoder).NVENC = (VFMP4OutputNVENCSettings)value;
        }

        internal static object GetMP4AAC(object settings)
        {
            return ((VFMP4Output)settings).Audio_AAC;
        }

        /// <summary>
        /// The LAME settings are typed VFMP3Output, the same type read by the GetMP3* helpers.
        /// </summary>
        internal static object GetMP4LAME(object settings)
        {
            return ((VFMP4Output)settings).Audio_LAME;
        }

        internal static void SetMP4LAME(object encoder, object value)
        {
            ((DSMP4Encoder)encoder).LAME = (VFMP3Output)value;
        }

        internal static void SetMP4NetworkStreamingFormat(object encoder, VFNetworkStreamingFormat value)
        {
            ((DSMP4Encoder)encoder).NetworkStreaming_Format = value;
        }

        /// <summary>
        /// index picks which audio input to connect. The int result of ConnectAudioInX is returned
        /// unchanged.
        /// </summary>
        internal static int ConnectAVIAudioInX(object encoder, object graph, int index, object pin)
        {
            return ((DSAVIEncoder)encoder).ConnectAudioInX((IFilterGraph2)graph, index, (IPin)pin);
        }

        internal static bool GetAVIVideoUseCompression(object settings)
        {
            return ((VFAVIOutput)settings).Video_UseCompression;
        }

        internal static void SetAVIVideoUseCompression(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).VideoUseCompression = value;
        }

        /// <summary>
        /// A Matroska flag on the AVI encoder, set independently of the codec choice.
        /// </summary>
        internal static void SetAVIMatroska(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).Matroska = value;
        }

        internal static void SetAVIVideoCodec(object encoder, object value)
        {
            ((DSAVIEncoder)encoder).VideoCodec = (string)value;
        }

        /// <summary>
        /// Channels and SampleRate are read from VFACMOutput, and SetAVIAudioChannels and
        /// SetAVIAudioSampleRate write the same ints to the AVI encoder.
        /// </summary>
        internal static int GetACMChannels(object settings)
        {
            return ((VFACMOutput)settings).Channels;
        }

        internal static void SetAVIAudioChannels(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioChannels = value;
        }

        internal static int GetACMSampleRate(object settings)
        {
            return ((VFACMOutput)settings).SampleRate;
        }

        internal static void SetAVIAudioSampleRate(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioSampleRate = value;
        }

        internal static void SetAVIAudioCodec(object encoder, object value)
        {
            ((DSAVIEncoder)encoder).AudioCodec = (string)value;
        }

        internal static void SetAVIAudioStreamEnabled1(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled1 = value;
        }

        /// <summary>
        /// Returns the MP3 member as object without casting it to any type.
        /// </summary>
        internal static object GetAVIMP3(object settings)
        {
            return ((VFAVIOutput)settings).MP3;
        }

        internal static bool GetMP3DisableShortBlocks(object settings)
        {
            return ((VFMP3Output)settings).DisableShortBlocks;
        }

        internal static bool GetMP3EnableXingVBRTag(object settings)
        {
            return ((VFMP3Output)settings).EnableXingVBRTag;
        }

        /// <summary>
        /// ForceMono and StrictlyEnforceVbrMinBitrate are set by separate calls; nothing here
        /// checks that they fit the other MP3 flags.
        /// </summary>
        internal static void SetAVILameForceMono(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameForceMono = value;
        }

        internal static void SetAVILameStrictlyEnforceVbrMinBitrate(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameStrictlyEnforceVbrMinBitrate = value;
        }

        internal static bool GetMP3StrictISOCompliance(object settings)
        {
            return ((VFMP3Output)settings).StrictISOCompliance;
        }

        /// <summary>
        /// Init needs the filter graph, while InitAVIEncoderInterfaces takes only the encoder. Both
        /// return the encoder's bool unchanged.
        /// </summary>
        internal static bool InitAVIEncoder(object encoder, object graph)
        {
            return ((DSAVIEncoder)encoder).Init((IFilterGraph2)graph);
        }

        internal static bool InitAVIEncoderInterfaces(object encoder)
        {
            return ((DSAVIEncoder)encoder).InitIntf();
        }

        internal static object GetUnableToInitAVIOutputText()
        {
            return Messages.Unable_to_init_AVI_output;
        }

        /// <summary>
        /// Same shape as ConnectAVIAudioInX, but the cast requires DSMP4CUDAEncoder.
        /// </summary>
        internal static int ConnectCUDAAudioInX(object encoder, object graph, int index, object pin)
        {
            return ((DSMP4CUDAEncoder)encoder).ConnectAudioInX((IFilterGraph2)graph, index, (IPin)pin);
        }

        /// <summary>
        /// Needs both an IFilterGraph2 and an ICaptureGraphBuilder2. The bool result is returned
        /// for the caller to check.
        /// </summary>
        internal static bool BuildCUDAEncoder(object encoder, object graph, object captureGraph)
        {
            return ((DSMP4CUDAEncoder)encoder).Build((IFilterGraph2)graph, (ICaptureGraphBuilder2)captureGraph);
        }

        internal static void SetCUDAFilename(object encoder, object value)
        {
            ((DSMP4CUDAEncoder)encoder).Filename = (string)value;
        }

        internal static void SetCUDABitrateAuto(object encoder, bool value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_BitrateAuto = value;
        }

        internal static void SetCUDARateControl(object encoder, VFCUDAH264RateControl value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_RateControl = value;
        }

        internal static VFCUDAVideoEncoder GetCUDAVideoEncoder(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_Encoder;
        }

        /// <summary>
        /// ForceGPUID is read as a plain int from the settings object.
        /// </summary>
        internal static int GetCUDAForceGPUID(object settings)
        {
            return ((VFMP4CUDAOutput)settings).ForceGPUID;
        }

        internal static bool GetCUDAForceIDR(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_ForceIDR;
        }

        /// <summary>
        /// Read from Video_H264_PeakBitrate and written to Video_Peak_Bitrate by
        /// SetCUDAPeakBitrate.
        /// </summary>
        internal static int GetCUDAPeakBitrate(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_PeakBitrate;
        }

        internal static void SetCUDAPeakBitrate(object encoder, int value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_Peak_Bitrate = value;
        }

        internal static int GetCUDAQPLevelInterB(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Video_H264_QPLevel_InterB;
        }

        internal static void SetCUDAQPLevelInterB(object encoder, int value)
        {
            ((DSMP4CUDAEncoder)encoder).Video_QPLevel_InterB = value;
        }

        internal static int GetCUDAAACBitrate(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Audio_AAC_Bitrate;
        }

        internal static VFAACOutput GetCUDAAACOutput(object settings)
        {
            return ((VFMP4CUDAOutput)settings).Audio_AAC_Output;
        }

        internal static void SetCUDAAudioStreamEnabled2(object encoder, bool value)
        {
            ((DSMP4CUDAEncoder)encoder).AudioStreamEnabled2 = value;
        }

        /// <summary>
        /// Assigned without a cast, so Encryption_Key accepts any object.
        /// SetCUDAEncryptionLicenseKey, by contrast, requires a string.
        /// </summary>
        internal static void SetCUDAEncryptionKey(object encoder, object value)
        {
            ((DSMP4CUDAEncoder)encoder).Encryption_Key = value;
        }

        internal static void SetCUDAEncryptionKeyType(object encoder, VFEncryptionKeyType value)
        {
            ((DSMP4CUDAEncoder)encoder).Encryption_KeyType = value;
        }

        internal static void SetCUDAEncryptionLicenseKey(object encoder, object value)
        {
            ((DSMP4CUDAEncoder)encoder).Encryption_LicenseKey = (string)value;
        }

        internal static bool InitCUDAEncoderInterfaces(object encoder)
        {
            return ((DSMP4CUDAEncoder)encoder).InitIntf();
        }

        /// <summary>
        /// The custom encoder's audio connection takes no capture graph builder, unlike
        /// ConnectCustomVideoIn.
        /// </summary>
        internal static int ConnectCustomAudioIn(object encoder, object graph, object pin)
        {
            return ((DSCustomEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Build here takes only the capture graph builder, not the filter graph.
        /// </summary>
        internal static void BuildCustomEncoder(object encoder, object captureGraph)
        {
            ((DSCustomEncoder)encoder).Build((ICaptureGraphBuilder2)captureGraph);
        }

        internal static void SetCustomAudioEnabled(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).AudioEnabled = value;
        }

        internal static void SetCustomAudioBPS(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioBPS = value;
        }

        /// <summary>
        /// The settings field is Audio_SampleRate, and SetCustomAudioSampleRate writes it to the
        /// encoder's AudioSampleRate.
        /// </summary>
        internal static int GetCustomAudioSampleRate(object settings)
        {
            return ((VFCustomOutput)settings).Audio_SampleRate;
        }

        internal static void SetCustomAudioSampleRate(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioSampleRate = value;
        }

        internal static object GetCustomVideoCodec(object settings)
        {
            return ((VFCustomOutput)settings).Video_Codec;
        }

        internal static object GetCustomMuxFilterName(object settings)
        {
            return ((VFCustomOutput)settings).MuxFilter_Name;
        }

        internal static void SetCustomAudioUseCompression(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).AudioUseCompression = value;
        }

        internal static void SetCustomVideoUseCompression(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).VideoUseCompression = value;
        }

        /// <summary>
        /// The preview flag and the capture graph builder are passed through with the graph and
        /// pin. The int result comes straight from ConnectVideoIn.
        /// </summary>
        internal static int ConnectCustomVideoIn(object encoder, object graph, object pin, bool preview, object captureGraph)
        {
            return ((DSCustomEncoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin, preview, (ICaptureGraphBuilder2)captureGraph);
        }

        internal static object GetUnableToInitCustomOutputText()
        {
            return Messages.Unable_to_init_Custom_Output_Encoder;
        }

        internal static void SetDVFilename(object encoder, object value)
        {
            ((DSDVEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// Legacy FFMPEG helpers cast to DSFFMPEGLegacyEncoder, not to the EXE output classes.
        /// </summary>
        internal static void SetFFMPEGOutputFormat(object encoder, FFMPEGOutputFormat value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).OutputFormat = value;
        }

        internal static void SetFFMPEGAudioAvailable(object encoder, bool value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).AudioAvailable = value;
        }

        internal static void SetFFMPEGVideoBitrate(object encoder, int value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).VideoBitrate = value;
        }

        internal static void SetFFMPEGVideoMaxRate(object encoder, int value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).VideoMaxRate = value;
        }

        /// <summary>
        /// Read from Video_MinBitrate, while SetFFMPEGVideoMinRate writes VideoMinRate on the
        /// encoder.
        /// </summary>
        internal static int GetFFMPEGVideoMinBitrate(object settings)
        {
            return ((VFFFMPEGOutput)settings).Video_MinBitrate;
        }

        internal static void SetFFMPEGVideoMinRate(object encoder, int value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).VideoMinRate = value;
        }

        internal static int GetFFMPEGVideoWidth(object settings)
        {
            return ((VFFFMPEGOutput)settings).Video_Width;
        }

        internal static int GetFFMPEGAudioBitrate(object settings)
        {
            return ((VFFFMPEGOutput)settings).Audio_Bitrate;
        }

        /// <summary>
        /// Only the AspectRatioH component is set by this helper.
        /// </summary>
        internal static void SetFFMPEGAspectRatioH(object encoder, int value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).AspectRatioH = value;
        }

        internal static void SetFFMPEGInterlace(object encoder, bool value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).Interlace = value;
        }

        /// <summary>
        /// The VFFFMPEGDLLTVSystem enum value is assigned unchanged.
        /// </summary>
        internal static void SetFFMPEGTVSystem(object encoder, VFFFMPEGDLLTVSystem value)
        {
            ((DSFFMPEGLegacyEncoder)encoder).TVSystem = value;
        }

        /// <summary>
        /// Returns the encoder's InitIntf result unchanged.
        /// </summary>
        internal static bool InitFFMPEGEncoderInterfaces(object encoder)
        {
            return ((DSFFMPEGLegacyEncoder)encoder).InitIntf();
        }

        /// <summary>
        /// Builds the pipe variant, whose Stop is reached through StopPipeOutput.
        /// </summary>
        internal static void BuildFFMPEGEXEPipeOutput(object output, object graph)
        {
            ((DSFFMPEGEXEPipeOutput)output).Build((IFilterGraph2)graph);
        }

        internal static object GetFFMPEGEXECustomVideoArgs(object settings)
        {
            return ((VFFFMPEGEXEOutput)settings).Custom_AdditionalVideoArgs;
        }

        /// <summary>
        /// Returns Custom_InputString as object.
        /// </summary>
        internal static object GetFFMPEGEXECustomInputString(object settings)
        {
            return ((VFFFMPEGEXEOutput)settings).Custom_InputString;
        }

        /// <summary>
        /// Audio counterpart of ConnectFFMPEGEXEVideoIn, with the same graph and pin casts and the
        /// int returned unchanged.
        /// </summary>
        internal static int ConnectFFMPEGEXEAudioIn(object output, object graph, object pin)
        {
            return ((DSFFMPEGEXEOutput)output).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }
    }
}
