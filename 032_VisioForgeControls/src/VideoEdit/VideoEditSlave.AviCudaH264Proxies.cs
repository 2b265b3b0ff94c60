/*
 * Adds to VideoEditSlave internal static forwarders for three encoder classes, DSAVIEncoder,
 * DSH264CUDAEncoder and DSH264Encoder, plus one message-box helper. Each forwarder takes the
 * encoder, and any DirectShow graph, capture graph builder or pin, typed as object. It casts them
 * to their concrete types and then does exactly one thing: assigns one property, reads one
 * property, or calls one method. Callers can therefore hold encoders and graph parts as plain
 * object and touch the concrete types only inside these bodies, which NoInlining keeps as separate
 * JIT-compiled methods. Nothing here holds state or checks the order of calls, so any setup
 * sequence rests with the callers and the encoder classes.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DirectShowLib;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

#endregion

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VideoEdit slave mode
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Casts the encoder to DSAVIEncoder, the graph to IFilterGraph2 and the pin to IPin, then
        /// returns the int from ConnectAudioInX unchanged, with no interpretation of that code
        /// here. A wrong runtime type for any argument throws InvalidCastException before the call.
        /// A null graph or pin is passed on as null, because casting null to a reference or
        /// interface type succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AviEncoderConnectAudioInX(object encoder, object graph, int index, object pin)
        {
            // The index goes through untouched, so this forwarder does no range checking on it.
            return ((DSAVIEncoder)encoder).ConnectAudioInX((IFilterGraph2)graph, index, (IPin)pin);
        }

        /// <summary>
        /// Returns the bool from DSAVIEncoder.Build as is; exceptions thrown by Build propagate
        /// straight to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AviEncoderBuild(object encoder, object graph)
        {
            return ((DSAVIEncoder)encoder).Build((IFilterGraph2)graph);
        }

        /// <summary>
        /// A null encoder survives the cast and then throws NullReferenceException at the Clear
        /// call; the same holds for every forwarder in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderClear(object encoder)
        {
            ((DSAVIEncoder)encoder).Clear();
        }

        /// <summary>
        /// Disposes the encoder object passed in, but the caller's reference is not cleared, so it
        /// still points at the disposed DSAVIEncoder afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderDispose(object encoder)
        {
            ((DSAVIEncoder)encoder).Dispose();
        }

        /// <summary>
        /// This is the only property getter in the file; every other forwarder either writes a
        /// property or calls a method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AviEncoderGetVideoUseCompression(object encoder)
        {
            return ((DSAVIEncoder)encoder).VideoUseCompression;
        }

        /// <summary>
        /// The codec arrives as object and is cast to string, so a non-string value throws
        /// InvalidCastException and a null is stored as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetVideoCodec(object encoder, object value)
        {
            ((DSAVIEncoder)encoder).VideoCodec = (string)value;
        }

        /// <summary>
        /// Each AudioStreamEnabledN forwarder sets one numbered flag; for DSAVIEncoder this file
        /// has forwarders for streams 1, 3, 4, 5, 7 and 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled1(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled1 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled3(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled3 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled4(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled4 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled5(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled5 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled7(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled7 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioStreamEnabled8(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled8 = value;
        }

        /// <summary>
        /// The bitrate is stored with no range check here, so any int, including zero or a negative
        /// value, reaches the encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameCbrBitrate(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameCbrBitrate = value;
        }

        /// <summary>
        /// C# enums accept any value of their underlying type, so an integer cast to
        /// VFLameChannelsMode outside its named members is passed to the encoder unvalidated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameChannelsMode(object encoder, VFLameChannelsMode value)
        {
            ((DSAVIEncoder)encoder).AudioLameChannelsMode = value;
        }

        /// <summary>
        /// Like the other bool LAME setters, this only writes the flag; nothing here rebuilds or
        /// re-initialises the encoder after the change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameDisableShortBlocks(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameDisableShortBlocks = value;
        }

        /// <summary>
        /// The quality value is forwarded without clamping to any range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameEncodingQuality(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameEncodingQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameKeepAllFrequencies(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameKeepAllFrequencies = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameStrictIsoCompliance(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameStrictIsoCompliance = value;
        }

        /// <summary>
        /// The VBR minimum and maximum are set by separate forwarders, and neither compares the two
        /// values with each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameVbrMaxBitrate(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrMaxBitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameVbrMinBitrate(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrMinBitrate = value;
        }

        /// <summary>
        /// Selects VBR via a bool; the CBR bitrate and the VBR settings are all set independently,
        /// and this code does not switch one off when the other is chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameVbrMode(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrMode = value;
        }

        /// <summary>
        /// The VBR quality is forwarded as a raw int, with no limits applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameVbrQuality(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AviEncoderSetAudioLameVoiceEncodingMode(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameVoiceEncodingMode = value;
        }

        /// <summary>
        /// Returns the bool from DSAVIEncoder.InitIntf unchanged; unlike AviEncoderBuild, it takes
        /// no graph argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AviEncoderInitIntf(object encoder)
        {
            return ((DSAVIEncoder)encoder).InitIntf();
        }

        /// <summary>
        /// Disposes the CUDA H.264 encoder; as with the AVI forwarder, the caller's reference stays
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderDispose(object encoder)
        {
            ((DSH264CUDAEncoder)encoder).Dispose();
        }

        /// <summary>
        /// Sets the single audio switch on the CUDA encoder, which has no numbered per-stream flags
        /// among these forwarders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetAudioEnabled(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).AudioEnabled = value;
        }

        /// <summary>
        /// Only stores the auto-bitrate flag; it does not clear or override the value set through
        /// CudaEncoderSetVideoBitrate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoBitrateAuto(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_BitrateAuto = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoDeblocking(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Deblocking = value;
        }

        /// <summary>
        /// Video_GOP is set from a bool here, as in the H264 forwarder, while the period values go
        /// through separate int setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoGOP(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_GOP = value;
        }

        /// <summary>
        /// The P period is forwarded as a raw int with no range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoPPeriod(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_P_Period = value;
        }

        /// <summary>
        /// The profile uses the CUDA-specific VFCUDAH264ProfileIDC enum, not the VFH264Profile enum
        /// used by the software H264 forwarder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoProfile(object encoder, VFCUDAH264ProfileIDC value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Profile = value;
        }

        /// <summary>
        /// Rate control is likewise a CUDA-specific enum, VFCUDAH264RateControl, separate from
        /// VFH264RateControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoRateControl(object encoder, VFCUDAH264RateControl value)
        {
            ((DSH264CUDAEncoder)encoder).Video_RateControl = value;
        }

        /// <summary>
        /// The AAC bitrate is stored as given, with no check against the chosen AAC object or
        /// output type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetAudioAacBitrate(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetAudioAacObject(object encoder, VFAACObject value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Object = value;
        }

        /// <summary>
        /// Sets the AAC output form; only the CUDA forwarders in this file expose this setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetAudioAacOutput(object encoder, VFAACOutput value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Output = value;
        }

        /// <summary>
        /// Init receives only the graph. CudaEncoderBuild, further down, also takes an
        /// ICaptureGraphBuilder2, whereas AviEncoderBuild and H264EncoderBuild take the graph
        /// alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CudaEncoderInit(object encoder, object graph)
        {
            // The bool from Init is returned unchanged, so a false result must be handled by the
            // caller.
            return ((DSH264CUDAEncoder)encoder).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// In addition to the graph and pin, this casts the builder to ICaptureGraphBuilder2; a
        /// builder of another type throws InvalidCastException before ConnectVideoIn runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CudaEncoderConnectVideoIn(object encoder, object graph, object builder, object pin)
        {
            // The int from ConnectVideoIn is returned as is, with no mapping to success or failure
            // here.
            return ((DSH264CUDAEncoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (ICaptureGraphBuilder2)builder, (IPin)pin);
        }

        /// <summary>
        /// Calls Clear on the software H.264 encoder without touching any graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderClear(object encoder)
        {
            ((DSH264Encoder)encoder).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderDispose(object encoder)
        {
            ((DSH264Encoder)encoder).Dispose();
        }

        /// <summary>
        /// The DSH264Encoder forwarders in this file set AudioStreamEnabled for streams 1, 2, 3, 4,
        /// 5, 6 and 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled1(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled1 = value;
        }

        /// <summary>
        /// The video bitrate is a raw int; zero or negative values are not rejected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_Bitrate = value;
        }

        /// <summary>
        /// Like the CUDA version, GOP is a bool flag, and the P and IDR periods are set separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoGOP(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).Video_GOP = value;
        }

        /// <summary>
        /// The IDR period and the P period are independent forwarders, and this code does not
        /// relate the two values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoIdrPeriod(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_IDR_Period = value;
        }

        /// <summary>
        /// The level enum is passed unvalidated, like every enum setter in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoLevel(object encoder, VFH264Level value)
        {
            ((DSH264Encoder)encoder).Video_Level = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoMBEncoding(object encoder, VFH264MBEncoding value)
        {
            ((DSH264Encoder)encoder).Video_MBEncoding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoPPeriod(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_P_Period = value;
        }

        /// <summary>
        /// Rate control and bitrate are separate setters, so the values are stored in whatever
        /// order the caller uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoRateControl(object encoder, VFH264RateControl value)
        {
            ((DSH264Encoder)encoder).Video_RateControl = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioAacBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Audio_AAC_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioAacObject(object encoder, VFAACObject value)
        {
            ((DSH264Encoder)encoder).Audio_AAC_Object = value;
        }

        /// <summary>
        /// The target-usage enum is forwarded without validation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoTargetUsage(object encoder, VFH264TargetUsage value)
        {
            ((DSH264Encoder)encoder).Video_Target_Usage = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoSequentialTiming(object encoder, VFH264TimeType value)
        {
            ((DSH264Encoder)encoder).Video_Sequential_Timing = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoPictureType(object encoder, VFH264PictureType value)
        {
            ((DSH264Encoder)encoder).Video_Picture_Type = value;
        }

        /// <summary>
        /// Returns the bool from DSH264Encoder.Init for the given graph; a null graph is passed on
        /// as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool H264EncoderInit(object encoder, object graph)
        {
            return ((DSH264Encoder)encoder).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Build takes the graph alone, unlike CudaEncoderBuild, which also takes a capture graph
        /// builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool H264EncoderBuild(object encoder, object graph)
        {
            return ((DSH264Encoder)encoder).Build((IFilterGraph2)graph);
        }

        /// <summary>
        /// Forwards the audio input index and pin to ConnectAudioInX and returns its int result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int H264EncoderConnectAudioInX(object encoder, object graph, int index, object pin)
        {
            return ((DSH264Encoder)encoder).ConnectAudioInX((IFilterGraph2)graph, index, (IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetVideoProfile(object encoder, VFH264Profile value)
        {
            ((DSH264Encoder)encoder).Video_Profile = value;
        }

        /// <summary>
        /// Only stores the LegacyCodecs flag; nothing here reacts to the change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLegacyCodecs(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LegacyCodecs = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled2(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled2 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled3(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled3 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled4(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled4 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled5(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled5 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled6(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled6 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetAudioStreamEnabled8(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled8 = value;
        }

        /// <summary>
        /// The password is cast from object to string, so null is stored as null. These forwarders
        /// impose no order between setting the password and setting Encryption_Enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetEncryptionPassword(object encoder, object value)
        {
            ((DSH264Encoder)encoder).Encryption_Password = (string)value;
        }

        /// <summary>
        /// Writes only the enable flag; the password set separately is neither read nor checked
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetEncryptionEnabled(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).Encryption_Enabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameCopyright(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_Copyright = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameCrcProtected(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_CRC_Protected = value;
        }

        /// <summary>
        /// The LAME quality for the H.264 encoder goes to LAME_EncodingQuality, a differently named
        /// property from the AVI encoder's AudioLameEncodingQuality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameEncodingQuality(object encoder, int value)
        {
            ((DSH264Encoder)encoder).LAME_EncodingQuality = value;
        }

        /// <summary>
        /// Forcing mono is a separate flag from the fixed-mode flag below, and the two are not
        /// reconciled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameForceMono(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_ForceMono = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameKeepAllFrequencies(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_KeepAllFrequencies = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameModeFixed(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_ModeFixed = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameOriginal(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_Original = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameStrictIsoCompliance(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_StrictISOCompliance = value;
        }

        /// <summary>
        /// Only a VBR maximum setter exists among the H264 forwarders; the value is stored without
        /// comparison to any minimum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameVbrMaxBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).LAME_VBR_Max_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameVbrMode(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LAME_VBR_Mode = value;
        }

        /// <summary>
        /// The VBR quality int is forwarded without clamping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderSetLameVbrQuality(object encoder, int value)
        {
            ((DSH264Encoder)encoder).LAME_VBR_Quality = value;
        }

        /// <summary>
        /// Casts text to string and calls the text-only MessageBox.Show overload. That shows a
        /// modal box with an OK button and no caption, and it blocks the calling thread until the
        /// user closes it; the resulting DialogResult is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// Returns the bool from DSH264Encoder.InitIntf unchanged, with no graph involved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool H264EncoderInitIntf(object encoder)
        {
            return ((DSH264Encoder)encoder).InitIntf();
        }

        /// <summary>
        /// Apply returns nothing, so this forwarder reports no result to its caller; any exception
        /// from Apply propagates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void H264EncoderApply(object encoder)
        {
            ((DSH264Encoder)encoder).Apply();
        }

        /// <summary>
        /// Casts graph, builder and pin to IFilterGraph2, ICaptureGraphBuilder2 and IPin, then
        /// returns the int from ConnectVideoIn unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int H264EncoderConnectVideoIn(object encoder, object graph, object builder, object pin)
        {
            return ((DSH264Encoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (ICaptureGraphBuilder2)builder, (IPin)pin);
        }

        /// <summary>
        /// The CUDA encoder's audio connection uses the same argument shape as the AVI and H264
        /// versions: a graph, an int index and a pin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CudaEncoderConnectAudioInX(object encoder, object graph, int index, object pin)
        {
            return ((DSH264CUDAEncoder)encoder).ConnectAudioInX((IFilterGraph2)graph, index, (IPin)pin);
        }

        /// <summary>
        /// Build needs both the graph and the capture graph builder here; either of the wrong type
        /// throws InvalidCastException before Build runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CudaEncoderBuild(object encoder, object graph, object builder)
        {
            return ((DSH264CUDAEncoder)encoder).Build((IFilterGraph2)graph, (ICaptureGraphBuilder2)builder);
        }

        /// <summary>
        /// Calls Clear on the CUDA encoder; unlike Dispose, the object is not disposed by this
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderClear(object encoder)
        {
            ((DSH264CUDAEncoder)encoder).Clear();
        }

        /// <summary>
        /// Only the CUDA forwarders set a file name. The value is cast from object to string, and
        /// null passes through as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetFilename(object encoder, object value)
        {
            ((DSH264CUDAEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// Stores the target bitrate. The separate peak-bitrate setter below is not compared
        /// against it here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoBitrate(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoMBEncoding(object encoder, VFCUDAH264MBEncoding value)
        {
            ((DSH264CUDAEncoder)encoder).Video_MBEncoding = value;
        }

        /// <summary>
        /// Field encoding uses its own CUDA enum and is passed unvalidated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoFieldEncoding(object encoder, VFCUDAH264FieldEncoding value)
        {
            ((DSH264CUDAEncoder)encoder).Video_FieldEncoding = value;
        }

        /// <summary>
        /// The GPU index is forwarded as a raw int, so this code checks neither negative values nor
        /// indexes beyond the installed GPUs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoForceGpuId(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_ForceGPU_ID = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoForceIDR(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_ForceIDR = value;
        }

        /// <summary>
        /// Force-intra and force-IDR are separate flags, each written independently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoForceIntra(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_ForceIntra = value;
        }

        /// <summary>
        /// Multi-GPU is a bool stored independently of the forced GPU index set above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoMultiGpu(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_MultiGPU = value;
        }

        /// <summary>
        /// The peak bitrate is stored as given, with no check that it is at least the value passed
        /// to CudaEncoderSetVideoBitrate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CudaEncoderSetVideoPeakBitrate(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Peak_Bitrate = value;
        }
    }
}
