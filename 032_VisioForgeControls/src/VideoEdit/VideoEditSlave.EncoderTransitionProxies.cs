/*
 * Static proxies that receive encoders, the pro video effects, transitions, timeline tracks and
 * DirectShow editing interfaces as plain object, cast each to its concrete type or interface, and
 * forward a single property write, init, connect, build, clear, dispose or read. Nothing is stored
 * here, so callers keep ownership of every object they pass in. Each method is marked NoInlining,
 * so the JIT compiles it as a separate method and the cast and the member access stay in this
 * method's body rather than in the caller's. An object of the wrong type throws
 * InvalidCastException at the cast, and a null one passes the cast and then fails with
 * NullReferenceException at the member access. Results from the init, build and connect calls are
 * returned unchanged and never turned into exceptions, so the caller must check them.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Object for the slave video editing (multiple streams editing).
    /// </summary>  
    public sealed partial class VideoEditSlave : IDisposable
    {
        // H.264 CUDA Encoder.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCudaInterBQPLevel(object encoder, int value)
        {
            ((DSH264CUDAEncoder)encoder).Video_QPLevel_InterB = value;
        }

        /// <summary>
        /// The version value is stored on the encoder as the same type with no cast, so any value
        /// of the type passes through unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCudaAACVersion(object encoder, VFAACVersion value)
        {
            ((DSH264CUDAEncoder)encoder).Audio_AAC_Version = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCudaAudioStreamEnabled(object encoder, bool value)
        {
            ((DSH264CUDAEncoder)encoder).AudioStreamEnabled2 = value;
        }

        /// <summary>
        /// The password arrives as object and is cast to string. A non-string value throws
        /// InvalidCastException here, while null passes the cast and is stored as a null password.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCudaEncryptionPassword(object encoder, object password)
        {
            ((DSH264CUDAEncoder)encoder).Encryption_Password = (string)password;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitCudaInterface(object encoder)
        {
            // The bool from InitIntf is passed back as is. A false result is not turned into an
            // exception, so the caller must test it before using the encoder further.
            return ((DSH264CUDAEncoder)encoder).InitIntf();
        }

        // Custom Encoder.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectCustomAudioIn(object encoder, object graph, object pin)
        {
            // Both graph and pin are cast to DirectShowLib interfaces. For COM objects such a cast
            // asks the object for that interface, so an object that lacks it throws
            // InvalidCastException. The encoder's int result is returned without inspection.
            return ((DSCustomEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        /// <summary>
        /// Forwards Clear to the custom encoder and returns nothing, so the caller gets no signal
        /// about what was cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCustomEncoder(object encoder)
        {
            ((DSCustomEncoder)encoder).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomAudioEnabled(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).AudioEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomAudioBPS(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioBPS = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomAudioChannels(object encoder, int value)
        {
            ((DSCustomEncoder)encoder).AudioChannels = value;
        }

        /// <summary>
        /// The mux filter name is cast from object to string. Null is stored as null, and any other
        /// type throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomMuxFilterName(object encoder, object name)
        {
            ((DSCustomEncoder)encoder).MuxFilterName = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomVideoUseCompression(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).VideoUseCompression = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomSpecialFileWriterNeeded(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).SpecialFileWriterNeeded = value;
        }

        /// <summary>
        /// The output filename is cast from object to string. A null reference is stored as a null
        /// filename rather than rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomFilename(object encoder, object filename)
        {
            ((DSCustomEncoder)encoder).Filename = (string)filename;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomVideoDS(object encoder, bool value)
        {
            ((DSCustomEncoder)encoder).VideoDS = value;
        }

        // DV Encoder.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeDVEncoder(object encoder)
        {
            ((DSDVEncoder)encoder).Dispose();
        }

        /// <summary>
        /// Sets the encoder's Type2 flag, which the caller decides. Nothing here relates it to
        /// VideoFormat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDVType2(object encoder, bool value)
        {
            ((DSDVEncoder)encoder).Type2 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDVVideoFormat(object encoder, VFDVVideoFormat value)
        {
            ((DSDVEncoder)encoder).VideoFormat = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDVAudioChannels(object encoder, int value)
        {
            ((DSDVEncoder)encoder).AudioChannels = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDVAudioSampleRate(object encoder, int value)
        {
            ((DSDVEncoder)encoder).AudioSampleRate = value;
        }

        /// <summary>
        /// The graph is cast to IFilterGraph2 before Init gets it. Init's bool result is returned
        /// unchanged, with no retry or exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitDVEncoder(object encoder, object graph)
        {
            return ((DSDVEncoder)encoder).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Build uses the same IFilterGraph2 cast as Init and passes back its bool result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BuildDVEncoder(object encoder, object graph)
        {
            return ((DSDVEncoder)encoder).Build((IFilterGraph2)graph);
        }

        // FFMPEG Encoders

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGFilename(object encoder, object filename)
        {
            ((DSFFMPEGEncoder)encoder).Filename = (string)filename;
        }

        /// <summary>
        /// The output format comes in as VFFFMPEGOutputFormat and goes through an explicit cast to
        /// FFMPEGOutputFormat. When both are enums the cast keeps the numeric value, so the two
        /// types must keep their members in step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGOutputFormat(object encoder, VFFFMPEGOutputFormat value)
        {
            ((DSFFMPEGEncoder)encoder).OutputFormat = (FFMPEGOutputFormat)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGVideoMaxRate(object encoder, int value)
        {
            ((DSFFMPEGEncoder)encoder).VideoMaxRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGAudioSampleRate(object encoder, int value)
        {
            ((DSFFMPEGEncoder)encoder).AudioSampleRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGAspectRatioH(object encoder, int value)
        {
            ((DSFFMPEGEncoder)encoder).AspectRatioH = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGInterlace(object encoder, bool value)
        {
            ((DSFFMPEGEncoder)encoder).Interlace = value;
        }

        /// <summary>
        /// The TV system is cast from VFFFMPEGTVSystem to VFFFMPEGDLLTVSystem, the same kind of
        /// explicit cast the output format gets above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGTVSystem(object encoder, VFFFMPEGTVSystem value)
        {
            ((DSFFMPEGEncoder)encoder).TVSystem = (VFFFMPEGDLLTVSystem)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGVideoBufferSize(object encoder, int value)
        {
            ((DSFFMPEGEncoder)encoder).VideoBufferSize = value;
        }

        /// <summary>
        /// Returns the bool from InitIntf on the FFMPEG encoder without acting on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitFFMPEGInterface(object encoder)
        {
            return ((DSFFMPEGEncoder)encoder).InitIntf();
        }

        // Webm encoder.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectWebMAudioIn(object encoder, object graph, object pin)
        {
            // The WebM encoder gets the same graph and pin casts as the custom encoder above. Its
            // int result is handed back to the caller unchanged.
            return ((DSWebMEncoder)encoder).ConnectAudioIn((IFilterGraph2)graph, (IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearWebMEncoder(object encoder)
        {
            ((DSWebMEncoder)encoder).Clear();
        }

        /// <summary>
        /// Forwards Dispose to the WebM encoder. The caller still holds the reference, since
        /// nothing here drops or nulls it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeWebMEncoder(object encoder)
        {
            ((DSWebMEncoder)encoder).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMFilename(object encoder, object filename)
        {
            ((DSWebMEncoder)encoder).Filename = (string)filename;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMAudioEnabled(object encoder, bool value)
        {
            ((DSWebMEncoder)encoder).AudioEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMVideoBitrate(object encoder, int value)
        {
            ((DSWebMEncoder)encoder).VideoBitrate = value;
        }

        /// <summary>
        /// The VP8 end-usage mode is stored with no cast, unlike the FFMPEG enum values above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMVideoEndUsage(object encoder, VP8EndUsageMode value)
        {
            ((DSWebMEncoder)encoder).VideoEndUsage = value;
        }

        /// <summary>
        /// VFVorbisMode is the same parameter type SetVorbisMode takes for the Ogg Vorbis encoder,
        /// and here it is set as the WebM audio mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMAudioMode(object encoder, VFVorbisMode value)
        {
            ((DSWebMEncoder)encoder).AudioMode = value;
        }

        /// <summary>
        /// The audio quality int is stored as given. No range check is made here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMAudioQuality(object encoder, int value)
        {
            ((DSWebMEncoder)encoder).AudioQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMAudioAvgBitRate(object encoder, int value)
        {
            ((DSWebMEncoder)encoder).AudioAvgBitRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWebMAudioMinBitRate(object encoder, int value)
        {
            ((DSWebMEncoder)encoder).AudioMinBitRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitWebMEncoder(object encoder, object graph)
        {
            return ((DSWebMEncoder)encoder).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// Takes the effects object, not an encoder, and casts it to DSVideoEffectsPro. Init's bool
        /// result comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitVideoEffectsPro(object effects, object graph)
        {
            return ((DSVideoEffectsPro)effects).Init((IFilterGraph2)graph);
        }

        /// <summary>
        /// The interface init for the effects object mirrors InitIntf on the encoders and likewise
        /// returns its bool unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitVideoEffectsProInterface(object effects)
        {
            return ((DSVideoEffectsPro)effects).InitIntf();
        }

        /// <summary>
        /// The five flags are forwarded to SetEnabled by position. Swapping two arguments at a call
        /// site would switch different features with no error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVideoEffectsProEnabled(object effects, bool value1, bool value2, bool value3, bool value4, bool value5)
        {
            ((DSVideoEffectsPro)effects).SetEnabled(value1, value2, value3, value4, value5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitWebMInterface(object encoder)
        {
            // Returns the bool from the WebM encoder's InitIntf with no further handling.
            return ((DSWebMEncoder)encoder).InitIntf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BuildWebMEncoder(object encoder, object graph)
        {
            // Build gets the graph cast to IFilterGraph2. A false result is returned, not thrown.
            return ((DSWebMEncoder)encoder).Build((IFilterGraph2)graph);
        }

        // MP3 Encoder: LAME.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeLameEncoder(object encoder)
        {
            ((DSLameEncoder)encoder).Dispose();
        }

        /// <summary>
        /// The LAME output file name is cast from object to string. Null passes through as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameFileName(object encoder, object filename)
        {
            ((DSLameEncoder)encoder).FileName = (string)filename;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameXingVBRTag(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).EnableXingVBRTag = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameForceMono(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).ForceMono = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameOriginal(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).Original = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameStrictlyEnforceVBRMinBitrate(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).StrictlyEnforceVBRMinBitrate = value;
        }

        /// <summary>
        /// The maximum bitrate int is stored as given, with nothing here checking it against other
        /// bitrate settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameVBRMaxBitrate(object encoder, int value)
        {
            ((DSLameEncoder)encoder).VBRMaxBitrate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameVBRQuality(object encoder, int value)
        {
            ((DSLameEncoder)encoder).VBRQuality = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameVoiceEncodingMode(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).VoiceEncodingMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLameAddDump(object encoder, bool value)
        {
            ((DSLameEncoder)encoder).AddDump = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitLameEncoder(object encoder, object graph)
        {
            // Init's bool result for the LAME encoder is returned unchanged.
            return ((DSLameEncoder)encoder).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectLameIn(object encoder, object graph, object pin)
        {
            // The graph is cast to IFilterGraph2 and the pin to IPin before ConnectIn, and the int
            // result is returned without inspection.
            return ((DSLameEncoder)encoder).ConnectIn((IFilterGraph2)graph, (IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BuildLameEncoder(object encoder, object graph)
        {
            // Build's bool result for the LAME encoder is returned unchanged.
            return ((DSLameEncoder)encoder).Build((IFilterGraph2)graph);
        }

        // System Ogg Vorbis encoder.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeVorbisEncoder(object encoder)
        {
            ((DSOggVorbisEncoder)encoder).Dispose();
        }

        /// <summary>
        /// The Ogg Vorbis file name is cast from object to string. Null is stored as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVorbisFileName(object encoder, object filename)
        {
            ((DSOggVorbisEncoder)encoder).FileName = (string)filename;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVorbisMode(object encoder, VFVorbisMode value)
        {
            ((DSOggVorbisEncoder)encoder).Mode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitVorbisEncoder(object encoder, object graph)
        {
            // Init's bool result for the Vorbis encoder is returned as is.
            return ((DSOggVorbisEncoder)encoder).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectVorbisIn(object encoder, object graph, object pin)
        {
            // The pin and graph are cast to IPin and IFilterGraph2 before ConnectIn, and the int
            // result goes straight back to the caller.
            return ((DSOggVorbisEncoder)encoder).ConnectIn((IFilterGraph2)graph, (IPin)pin);
        }

        // MP3 Encoder: Microsoft ACM

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetACMBPS(object encoder, int value)
        {
            ((DSACMEncoder)encoder).BPS = value;
        }

        /// <summary>
        /// The ACM encoder's file name is cast from object to string. Null passes through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetACMFileName(object encoder, object filename)
        {
            ((DSACMEncoder)encoder).FileName = (string)filename;
        }

        /// <summary>
        /// The AddFileWriter flag is stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetACMAddFileWriter(object encoder, bool value)
        {
            ((DSACMEncoder)encoder).AddFileWriter = value;
        }

        // Transitions and tracks.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetTransitionStartTime(object transition)
        {
            // The transition's start time is read as a long and returned in whatever units
            // VFTransition uses, with no conversion here.
            return ((VFTransition)transition).StartTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetTrackStartTime(object track)
        {
            // The track start time is returned as stored, with no check against StopTime.
            return ((VFDESTrack)track).StartTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetTrackStopTime(object track)
        {
            // The track stop time is returned unconverted. Comparing it with the start times above
            // assumes both sides use the same units.
            return ((VFDESTrack)track).StopTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetTransitionStopTime(object transition)
        {
            // The transition's stop time is returned unconverted, like StartTime.
            return ((VFTransition)transition).StopTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionID(object transition)
        {
            // Returns the transition's ID as is, with no lookup or validation here.
            return ((VFTransition)transition).ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetTransSwapInputs(object trans, bool value)
        {
            // The object is cast to DirectShowLib's IAMTimelineTrans. Its SetSwapInputs returns
            // the HRESULT as an int, so 0 means success and a negative value is a failure the
            // caller has to check.
            return ((IAMTimelineTrans)trans).SetSwapInputs(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddPropertySetterProp(object setter, DexterParam param, object values)
        {
            // The values object must be a DexterValue array, or the cast throws. A null passes the
            // cast and reaches AddProp as null. The int status from AddProp is returned without
            // checking.
            return ((IPropertySetter)setter).AddProp(param, (DexterValue[])values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransitionBorderColor(object transition)
        {
            // Returns the transition's border color, often fed into ColorsDiffer.
            return ((VFTransition)transition).BorderColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ColorsDiffer(Color first, Color second)
        {
            // System.Drawing.Color equality compares the known-color identity and name as well as
            // the ARGB value. So Color.Red against Color.FromArgb(255, 255, 0, 0) returns true
            // even though the pixels match.
            return first != second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionBorderSoftness(object transition)
        {
            // Returns the border softness int with no range check.
            return ((VFTransition)transition).BorderSoftness;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionBorderWidth(object transition)
        {
            // The border width is returned as stored.
            return ((VFTransition)transition).BorderWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionOffsetX(object transition)
        {
            // The horizontal offset is returned as stored, with no scaling or clamping.
            return ((VFTransition)transition).OffsetX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionOffsetY(object transition)
        {
            // The vertical offset is returned as stored, like OffsetX.
            return ((VFTransition)transition).OffsetY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionReplicateX(object transition)
        {
            // The horizontal replicate count is returned unvalidated.
            return ((VFTransition)transition).ReplicateX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionReplicateY(object transition)
        {
            // The vertical replicate count is returned unvalidated, like ReplicateX.
            return ((VFTransition)transition).ReplicateY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTransitionScaleX(object transition)
        {
            // The horizontal scale is returned as a double, which may be negative or NaN, since
            // nothing here checks it.
            return ((VFTransition)transition).ScaleX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double AbsoluteValue(double value)
        {
            // Math.Abs on a double never throws. For example, -1.5 becomes 1.5, negative infinity
            // becomes positive infinity, and NaN stays NaN.
            return Math.Abs(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTransitionScaleY(object transition)
        {
            // The vertical scale is returned as a double with no sign or range handling.
            return ((VFTransition)transition).ScaleY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionFadeInPerc(object transition)
        {
            // Reads FadeInPerc directly. The setter below writes the same property, so a read
            // after a write sees the written value.
            return ((VFTransition)transition).FadeInPerc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionFadeOutPerc(object transition)
        {
            // Reads FadeOutPerc, which pairs with SetTransitionFadeOutPerc the same way.
            return ((VFTransition)transition).FadeOutPerc;
        }

        /// <summary>
        /// The int is stored without clamping, so a value outside any expected percentage range is
        /// kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionFadeInPerc(object transition, int value)
        {
            ((VFTransition)transition).FadeInPerc = value;
        }

        /// <summary>
        /// The fade-out value is stored unclamped, like the fade-in setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionFadeOutPerc(object transition, int value)
        {
            ((VFTransition)transition).FadeOutPerc = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddTransition(object transable, object transitionObject)
        {
            // The transable is cast to IAMTimelineTransable and the transition to IAMTimelineObj.
            // TransAdd's HRESULT comes back as an int, with 0 meaning success, and is left for the
            // caller to check.
            return ((IAMTimelineTransable)transable).TransAdd((IAMTimelineObj)transitionObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTransitionReverse(object transition)
        {
            // Returns the transition's Reverse flag as stored.
            return ((VFTransition)transition).Reverse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionPIPWidth(object transition)
        {
            // Returns the PIP width with no validation.
            return ((VFTransition)transition).PIPWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionPIPHeight(object transition)
        {
            // Returns the PIP height, paired with the width above, with no aspect or range checks.
            return ((VFTransition)transition).PIPHeight;
        }
    }
}
