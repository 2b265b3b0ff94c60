/*
 * Static pass-through helpers let the rest of VideoCaptureSlave configure and drive DirectShow
 * encoder wrappers through parameters typed as object. Each method casts its object argument to
 * one concrete wrapper type (AVI, CUDA H.264, H.264, custom, LAME or cat filter), then sets one
 * property or makes one call on it, and returns that call's bool or int result unchanged when
 * there is one. The helpers keep no state of their own. Every setting lands on the encoder
 * instance the caller passes, so the caller owns that instance and decides when to initialize,
 * build, connect, apply or dispose it. Graph, builder and pin arguments are cast to DirectShowLib
 * interfaces in the same step, and every method is marked so the JIT keeps it as a separate call
 * instead of inlining it.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DirectShowLib;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

#endregion

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    ///     VideoCaptureSlave
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// NoInlining keeps this a real call frame, so a failed cast or setter shows up under this
        /// method's name in a stack trace. The cast throws InvalidCastException if the argument is
        /// not a DSAVIEncoder. A null encoder passes the cast as null and then throws
        /// NullReferenceException on the property set. Every setter in this file behaves the same
        /// way for its own wrapper type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameCopyright(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameCopyright = value;
        }

        /// <summary>
        /// These AudioLame options go onto the DSAVIEncoder instance. The setters near the end of
        /// the file write similar options onto a DSLameEncoder instance instead, so each group
        /// needs its matching object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameCrcProtected(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameCrcProtected = value;
        }

        /// <summary>
        /// The int goes through with no range check here; any bound is up to the DSAVIEncoder
        /// setter. The VBR bitrate and VBR quality helpers below work the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameEncodingQuality(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameEncodingQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameForceMono(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameForceMono = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameModeFixed(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameModeFixed = value;
        }

        /// <summary>
        /// Each of these flags is written by its own helper, and this helper writes only this one.
        /// Combining them, for example VBR mode together with the strict minimum, is left to the
        /// wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameStrictlyEnforceVbrMinBitrate(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameStrictlyEnforceVbrMinBitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameStrictIsoCompliance(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameStrictIsoCompliance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameVbrMaxBitrate(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrMaxBitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameVbrMode(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameVbrQuality(object encoder, int value)
        {
            ((DSAVIEncoder)encoder).AudioLameVbrQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioLameVoiceEncodingMode(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioLameVoiceEncodingMode = value;
        }

        /// <summary>
        /// This writes the numbered stream flag 4 on its own. The helper for flag 7 below is
        /// separate, so setting one does not touch the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioStreamEnabled4(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled4 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAVIEncoderAudioStreamEnabled7(object encoder, bool value)
        {
            ((DSAVIEncoder)encoder).AudioStreamEnabled7 = value;
        }

        /// <summary>
        /// Returns the wrapper's InitIntf result as is, so a false from the wrapper reaches the
        /// caller unchanged. Nothing here retries or logs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitAVIEncoderIntf(object encoder)
        {
            return ((DSAVIEncoder)encoder).InitIntf();
        }

        /// <summary>
        /// The graph and pin arrive as object and are cast to IFilterGraph2 and IPin. For COM
        /// objects such a cast queries the interface, and an object that lacks it throws
        /// InvalidCastException before ConnectVideoIn runs. The int result is returned untouched
        /// for the caller to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectAVIEncoderVideoIn(object encoder, object graph, object pin)
        {
            return ((DSAVIEncoder)encoder).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Clear is called with null as its single argument, and what that argument means is left
        /// to DSH264CUDAEncoder. ClearH264Encoder and ClearCustomEncoder further down call a
        /// parameterless Clear instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCUDAEncoder(object encoder)
        {
            ((DSH264CUDAEncoder)encoder).Clear(null);
        }

        /// <summary>
        /// The value is cast to string, so a null value becomes a null filename and any non-string
        /// object throws InvalidCastException. The password, URL and video codec setters handle
        /// their values the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderFilename(object encoder, object value)
        {
            ((DSH264CUDAEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// Video_Bitrate and Video_Peak_Bitrate are set by separate helpers. Nothing here checks
        /// that the peak is at least the bitrate: a bitrate of 4000 with a peak of 2000 still goes
        /// through both setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoBitrate(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Bitrate = value;
        }

        /// <summary>
        /// Enum-typed helpers take the enum directly, so the compiler enforces the type. An
        /// out-of-range int cast to the enum still reaches the property unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoLevel(object encoder, VFCUDAH264LevelIDC value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Level = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoPPeriod(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_P_Period = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoProfile(object encoder, VFCUDAH264ProfileIDC value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Profile = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoRateControl(object encoder, VFCUDAH264RateControl value)
        {
            ((DSH264CUDAEncoder)encoder).Video_RateControl = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoDeinterlace(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Deinterlace = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoFieldEncoding(object encoder, VFCUDAH264FieldEncoding value)
        {
            ((DSH264CUDAEncoder)encoder).Video_FieldEncoding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoForceGPUID(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_ForceGPU_ID = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoForceIntra(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_ForceIntra = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoMultiGPU(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_MultiGPU = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoPeakBitrate(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_Peak_Bitrate = value;
        }

        /// <summary>
        /// The intra and inter-P QP levels are set one at a time, and neither value is
        /// range-checked or compared with the other here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoQPLevelInterP(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_QPLevel_InterP = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoQPLevelIntra(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_QPLevel_Intra = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderAudioAACObject(object encoder, VFAACObject value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Object = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderEncryptionPassword(object encoder, object value)
        {
            ((DSH264CUDAEncoder)encoder).Encryption_Password = (string)value;
        }

        /// <summary>
        /// Turning streaming on does not set the URL or the format. Each has its own helper below,
        /// and the caller has to set each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderNetworkStreamingEnabled(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).NetworkStreaming_Enabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderNetworkStreamingFormat(object encoder, VFNetworkStreamingFormat value)
        {
            ((DSH264CUDAEncoder)encoder).NetworkStreaming_Format = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderNetworkStreamingURL(object encoder, object value)
        {
            ((DSH264CUDAEncoder)encoder).NetworkStreaming_URL = (string)value;
        }

        /// <summary>
        /// Input width is the only input dimension that has a setter in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoInputWidth(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_InputWidth = value;
        }

        /// <summary>
        /// InitCUDAEncoder needs the graph, while InitCUDAEncoderIntf takes only the encoder. Both
        /// return the wrapper's bool as is, and neither calls the other, so a caller that needs
        /// both must call both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitCUDAEncoder(object encoder, object graph)
        {
            return ((DSH264CUDAEncoder)encoder).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitCUDAEncoderIntf(object encoder)
        {
            return ((DSH264CUDAEncoder)encoder).InitIntf();
        }

        /// <summary>
        /// Build is the only CUDA call here that takes both the filter graph and an
        /// ICaptureGraphBuilder2. Either cast throws InvalidCastException if the object lacks that
        /// interface, and the wrapper's bool comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BuildCUDAEncoder(object encoder, object graph, object builder)
        {
            return ((DSH264CUDAEncoder)encoder).Build((IFilterGraph2)graph, (ICaptureGraphBuilder2)builder);
        }

        /// <summary>
        /// AudioEnabled and AudioStreamEnabled1 are separate properties, and this helper writes
        /// only the first one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderAudioEnabled(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).AudioEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderAudioStreamEnabled1(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).AudioStreamEnabled1 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoBitrateAuto(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).Video_BitrateAuto = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderVideoMBEncoding(object encoder, VFCUDAH264MBEncoding value)
        {
            ((DSH264CUDAEncoder)encoder).Video_MBEncoding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderAudioAACOutput(object encoder, VFAACOutput value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Output = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCUDAEncoderAudioAACVersion(object encoder, VFAACVersion value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Version = value;
        }

        /// <summary>
        /// This helper is void, so it reports no result from Apply. A caller learns of a failure
        /// only through an exception or through state on the encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyCUDAEncoder(object encoder)
        {
            ((DSH264CUDAEncoder)encoder).Apply();
        }

        /// <summary>
        /// Audio counterpart of the video connect helpers; it returns the int from ConnectAudioIn
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectCUDAEncoderAudioIn(object encoder, object graph, object pin)
        {
            return ((DSH264CUDAEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearH264Encoder(object encoder)
        {
            ((DSH264Encoder)encoder).Clear();
        }

        /// <summary>
        /// This helper and DisposeCatFilter are the only ones here that end an object's lifetime.
        /// The caller holds the reference and decides when to call them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeH264Encoder(object encoder)
        {
            ((DSH264Encoder)encoder).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderFilename(object encoder, object value)
        {
            ((DSH264Encoder)encoder).Filename = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderAudioEnabled(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderAudioStreamEnabled1(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).AudioStreamEnabled1 = value;
        }

        /// <summary>
        /// Video_GOP takes a bool in this helper, while Video_IDR_Period below takes an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoGOP(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).Video_GOP = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoMBEncoding(object encoder, VFH264MBEncoding value)
        {
            ((DSH264Encoder)encoder).Video_MBEncoding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoRateControl(object encoder, VFH264RateControl value)
        {
            ((DSH264Encoder)encoder).Video_RateControl = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderAudioAACVersion(object encoder, VFAACVersion value)
        {
            ((DSH264Encoder)encoder).Audio_AAC_Version = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoSequentialTiming(object encoder, VFH264TimeType value)
        {
            ((DSH264Encoder)encoder).Video_Sequential_Timing = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoPictureType(object encoder, VFH264PictureType value)
        {
            ((DSH264Encoder)encoder).Video_Picture_Type = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderNetworkStreamingURL(object encoder, object value)
        {
            ((DSH264Encoder)encoder).NetworkStreaming_URL = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitH264Encoder(object encoder, object graph)
        {
            return ((DSH264Encoder)encoder).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitH264EncoderIntf(object encoder)
        {
            return ((DSH264Encoder)encoder).InitIntf();
        }

        /// <summary>
        /// H.264 Build takes only the graph, while BuildCUDAEncoder also takes a capture graph
        /// builder. Like Init and InitIntf above, it returns the wrapper's bool untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BuildH264Encoder(object encoder, object graph)
        {
            return ((DSH264Encoder)encoder).Build((IFilterGraph2)graph);
        }

        /// <summary>
        /// Bitrate, max bitrate and the auto flag have independent setters. This file does not
        /// reconcile them, so how they interact is up to DSH264Encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoMaxBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_MaxBitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoBitrateAuto(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).Video_BitrateAuto = value;
        }

        /// <summary>
        /// The IDR period is passed as a plain int; zero or negative values are not rejected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoIDRPeriod(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Video_IDR_Period = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderVideoProfile(object encoder, VFH264Profile value)
        {
            ((DSH264Encoder)encoder).Video_Profile = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderAudioAACBitrate(object encoder, int value)
        {
            ((DSH264Encoder)encoder).Audio_AAC_Bitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderEncryptionPassword(object encoder, object value)
        {
            ((DSH264Encoder)encoder).Encryption_Password = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetH264EncoderLegacyCodecs(object encoder, bool value)
        {
            ((DSH264Encoder)encoder).LegacyCodecs = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyH264Encoder(object encoder)
        {
            ((DSH264Encoder)encoder).Apply();
        }

        /// <summary>
        /// ConnectVideoInX passes an extra int index along with the graph, builder and pin. The
        /// index is forwarded as is, and the int result comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectH264EncoderVideoInX(object encoder, object graph, object builder, object pin, int index)
        {
            return ((DSH264Encoder)encoder).ConnectVideoInX((IFilterGraph2)graph, (ICaptureGraphBuilder2)builder, (IPin)pin, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCustomEncoder(object encoder)
        {
            ((DSCustomEncoder)encoder).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderAudioEnabled(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).AudioEnabled = value;
        }

        /// <summary>
        /// AudioChannels, AudioBPS and AudioSampleRate are plain ints with no check here. Passing
        /// 2, 16 and 44100 sets each property to exactly that number, and a zero or negative value
        /// goes straight through as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderAudioChannels(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioChannels = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderSpecialFileWriterNeeded(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).SpecialFileWriterNeeded = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderFilename(object encoder, object value)
        {
            ((DSCustomEncoder)encoder).Filename = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectCustomEncoderAudioIn(object encoder, object graph, object pin)
        {
            return ((DSCustomEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Build receives only the capture graph builder, and this helper returns nothing to its
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BuildCustomEncoder(object encoder, object builder)
        {
            ((DSCustomEncoder)encoder).Build((ICaptureGraphBuilder2)builder);
        }

        /// <summary>
        /// Returns the trimmed string typed as object; for example "  clip.mp4 " comes back as
        /// "clip.mp4". A null argument throws NullReferenceException from Trim, and a non-string
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// Follows the same ownership rule as DisposeH264Encoder: the caller passes in the filter
        /// it holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeCatFilter(object filter)
        {
            ((DSCatFilter)filter).Dispose();
        }

        /// <summary>
        /// ChannelsMode and ForceMono are set by separate calls, and nothing here keeps them
        /// consistent. The LAME wrapper decides how the two combine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderChannelsMode(object encoder, VFLameChannelsMode value)
        {
            ((DSLameEncoder)encoder).ChannelsMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderDisableShortBlocks(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).DisableShortBlocks = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderForceMono(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).ForceMono = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderKeepAllFrequencies(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).KeepAllFrequencies = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderOriginal(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).Original = value;
        }

        /// <summary>
        /// The int is passed straight through: 44100 becomes the SampleRate value, and no rate is
        /// checked or rounded here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderSampleRate(object encoder, int value)
        {
            ((DSLameEncoder)encoder).SampleRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderStrictIsoCompliance(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).StrictIsoCompliance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderVBRMode(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).VBRMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameEncoderVoiceEncodingMode(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).VoiceEncodingMode = value;
        }

        /// <summary>
        /// These custom encoder audio format setters sit apart from the other DSCustomEncoder
        /// helpers. They still need a DSCustomEncoder, not the DSLameEncoder that the helpers just
        /// above cast to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderAudioBPS(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioBPS = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderAudioSampleRate(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioSampleRate = value;
        }

        /// <summary>
        /// The codec arrives as object and is cast to string. Null reaches VideoCodec as null, and
        /// a non-string throws InvalidCastException before the setter runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomEncoderVideoCodec(object encoder, object value)
        {
            ((DSCustomEncoder)encoder).VideoCodec = (string)value;
        }
    }
}
