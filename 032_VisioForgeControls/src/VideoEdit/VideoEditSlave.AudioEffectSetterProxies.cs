/*
 * Forwards single audio-effect parameter writes, and two reads, from an untyped filter reference
 * to a VFDSPFilter instance. Every method takes the filter as object, casts it to VFDSPFilter, and
 * then assigns one property or calls one band accessor. Callers can therefore hold the filter in
 * an object-typed field and pass it in unchanged. The methods keep no state of their own, so any
 * rules about order or timing belong to the filter itself. Each method is marked NoInlining, so
 * the JIT keeps it as a separate call and does not fold its body, or its reference to VFDSPFilter,
 * into the calling method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AudioEffects;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// The cast and the assignment happen in one expression. A filter of any other type throws
        /// InvalidCastException before anything is written. A null filter casts to null and then
        /// throws NullReferenceException on the property set. These compressor setters check no
        /// range, so any float, including NaN or a negative value, reaches the filter exactly as
        /// given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSCompressorRatio(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Ratio = value; }
        /// <summary>
        /// Attack, gain, threshold and release below follow the same pattern. Each call changes one
        /// compressor field, so setting a full compressor configuration takes five separate writes
        /// that the filter sees one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSCompressorAttack(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Attack = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSCompressorGain(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Gain = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSCompressorThreshold(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Threshold = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSCompressorRelease(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Release = value; }
        /// <summary>
        /// Distortion settings: edge, the post-EQ bandwidth and centre frequency, the pre-lowpass
        /// cutoff and gain, all as float and passed through without clamping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSDistortionEdge(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_Edge = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSDistortionPostEQBandwidth(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PostEQBandwidth = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSDistortionPostEQCenterFrequency(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PostEQCenterFrequency = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSDistortionPreLowpassCutoff(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PreLowpassCutoff = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSDistortionGain(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_Gain = value; }
        /// <summary>
        /// Echo settings mix types: feedback, the two delays and the wet/dry mix are float, pan
        /// delay is int, and its use-max switch is bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoFeedback(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_Feedback = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoRightDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_RightDelay = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoWetDryMix(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_WetDryMix = value; }
        /// <summary>
        /// The left delay is written separately from the right delay above. Changing both takes two
        /// calls, and between them the filter holds one old value and one new value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoLeftDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_LeftDelay = value; }
        /// <summary>
        /// PanDelay takes int, unlike the float echo values around it, so a caller holding a float
        /// must convert it before calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoPanDelay(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_PanDelay = value; }
        /// <summary>
        /// Writes only the use-max switch and leaves the pan delay value set above untouched, so
        /// the two are configured independently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSEchoPanDelayUseMax(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_PanDelay_UseMax = value; }
        /// <summary>
        /// These DS-prefixed flanger setters write different properties from the unprefixed
        /// Flanger_* setters further down, even though both groups act on the same filter object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Delay = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerFeedback(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Feedback = value; }
        /// <summary>
        /// Flanger phase is an int, while delay, feedback, depth, mix and frequency in this group
        /// are float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerPhase(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Phase = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerWetDryMix(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_WetDryMix = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerDepth(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Depth = value; }
        /// <summary>
        /// A single bool carries the flanger waveform choice. The property it writes is named for
        /// the triangle option.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerWaveformTriangle(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Waveform_Triangle = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSFlangerFrequency(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Frequency = value; }
        /// <summary>
        /// Gargle has two settings: a bool waveform switch here and an int rate in the next method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSGargleWaveFormTriangle(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Gargle_WaveForm_Triangle = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSGargleRateHz(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Gargle_RateHz = value; }
        /// <summary>
        /// DS ParamEQ takes bandwidth, centre and gain as float. This group is separate from the
        /// ParametricEQ_* setters below, which write other properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSParamEQBandwidth(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Bandwidth = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSParamEQCenter(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Center = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSParamEQGain(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Gain = value; }
        /// <summary>
        /// Reverb settings use three parameter types: float (diffusion, HF reference, density, the
        /// delays, decay time, rolloff, decay HF ratio), int (quality, reverb, room, room HF,
        /// reflections) and an object that is cast to string for the preset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbDiffusion(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Diffusion = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbHFReference(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_HFReference = value; }
        /// <summary>
        /// Quality and the following room and reverb levels are int. A float computed by the caller
        /// must be rounded or truncated before it can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbQuality(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Quality = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbReverb(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Reverb = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbRoom(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Room = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbRoomHF(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_RoomHF = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbDensity(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Density = value; }
        /// <summary>
        /// The preset arrives as object and is cast to string. A non-string value throws
        /// InvalidCastException before the filter is touched. Null passes the cast and is assigned
        /// as a null string, so its effect depends on the filter's property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbPreset(object filter, object value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Preset = (string)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbReflectionsDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_ReflectionsDelay = value; }
        /// <summary>
        /// The reverb delay is set independently of the reflections delay above, and no relation
        /// between the two is enforced here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbReverbDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_ReverbDelay = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbDecayTime(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_DecayTime = value; }
        /// <summary>
        /// Reflections is an int, although most neighbouring reverb values are float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbReflections(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Reflections = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbRoomRolloffFactor(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_RoomRolloffFactor = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSReverbDecayHFRatio(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_DecayHFRatio = value; }
        /// <summary>
        /// The waves-reverb group takes four float values: reverb time, high-frequency RT ratio,
        /// reverb mix and input gain. They are written one property per call, like the DS groups
        /// above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSWavesReverbReverbTime(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_ReverbTime = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSWavesReverbHighFreqRTRatio(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_HighFreqRTRatio = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSWavesReverbReverbMix(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_ReverbMix = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSWavesReverbInGain(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_InGain = value; }
        /// <summary>
        /// The dynamic-amplify attack, maximum amplification and release times are all int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDynamicAmplifyAttackTime(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_AttackTime = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDynamicAmplifyMaxAmplification(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_MaxAmplification = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDynamicAmplifyReleaseTime(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_ReleaseTime = value; }
        /// <summary>
        /// One of the two reads in this file. Nothing is cached here, so every call reads the
        /// filter's current amplification afresh and returns it as double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDynamicAmplifyCurrentAmplification(object filter) { return ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_CurrentAmplification; }
        /// <summary>
        /// Echo-delay settings: delay and delay amplitude are int, the highpass and kill-main
        /// switches are bool, and the number of delays is a byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEchoDelayDelay(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_Delay = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEchoDelayHighpass(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_Highpass = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEchoDelayKillMain(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_KillMain = value; }
        /// <summary>
        /// The byte parameter limits the delay count to 0–255. A caller that casts a larger int
        /// without checking wraps it first; for example, an unchecked (byte)300 arrives as 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEchoDelayNumDelays(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_NumDelays = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEchoDelayDelayAmp(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_DelayAmp = value; }
        /// <summary>
        /// Writes the filter's unprefixed Enabled property rather than a property belonging to one
        /// effect group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilterEnabled(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Enabled = value; }
        /// <summary>
        /// Equalizer settings: a Separate switch, an FFT size, per-band values through a get/set
        /// pair, and a preset cast from object to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEqualizerSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Equalizer_Separate = value; }
        /// <summary>
        /// Typed as the DCFFTSize enum, so the caller must supply that type. An integer cast to the
        /// enum still compiles and is passed through even if it matches no named member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEqualizerFFTSize(object filter, VisioForge.MediaFramework.AudioEffects.DCFFTSize value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Equalizer_FFTSize = value; }
        /// <summary>
        /// The band index goes straight to GetEqualizer_Band with no bounds check, so the filter
        /// alone decides which indexes are valid and what happens outside them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEqualizerBand(object filter, int band) { return ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).GetEqualizer_Band(band); }
        /// <summary>
        /// Band comes first and value second, both int. A value written here can be read back with
        /// GetEqualizerBand using the same index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEqualizerBand(object filter, int band, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).SetEqualizer_Band(band, value); }
        /// <summary>
        /// Same cast as the reverb preset: a non-string throws InvalidCastException, and null is
        /// assigned as a null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEqualizerPreset(object filter, object value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Equalizer_Preset = (string)value; }
        /// <summary>
        /// Unprefixed flanger: frequency and delay are float, phase invert and Separate are bool.
        /// These write different properties from the DS_Flanger_* group above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlangerFrequency(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Frequency = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlangerPhaseInvert(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_PhaseInvert = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlangerSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Separate = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlangerDelay(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Delay = value; }
        /// <summary>
        /// High-pass takes an int cutoff and a bool Separate switch. The low-pass and notch groups
        /// below use the same pair of types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHighPassCutOff(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).HighPass_CutOff = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHighPassSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).HighPass_Separate = value; }
        /// <summary>
        /// The low-pass switch and cutoff are independent writes, and neither call changes the
        /// other property. The caller chooses the order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLowPassSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).LowPass_Separate = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLowPassCutOff(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).LowPass_CutOff = value; }
        /// <summary>
        /// The notch cutoff is an int like the high-pass and low-pass cutoffs, so fractional
        /// frequencies cannot be expressed through this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNotchCutOff(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Notch_CutOff = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNotchSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Notch_Separate = value; }
        /// <summary>
        /// Parametric EQ: gain, frequency and Q as float, plus a bool Separate switch, each set
        /// with its own call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametricEQGain(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Gain = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametricEQFrequency(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Frequency = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametricEQQ(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Q = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametricEQSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Separate = value; }
        /// <summary>
        /// Phase invert has two bool switches, Invert and Separate, which are written separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaseInvertInvert(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PhaseInvert_Invert = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaseInvertSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PhaseInvert_Separate = value; }
        /// <summary>
        /// Phaser depth, stages, dry/wet ratio and feedback are byte values, limited to 0–255 by
        /// the parameter type. Frequency and start phase are float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserDepth(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Depth = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserStages(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Stages = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserDryWetRatio(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_DryWetRatio = value; }
        /// <summary>
        /// The phaser frequency and start phase are the only float settings in this group, so they
        /// accept fractional values that the byte settings cannot hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserFrequency(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Frequency = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserStartPhase(object filter, float value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_StartPhase = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Separate = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserFeedback(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Feedback = value; }
        /// <summary>
        /// Pitch scale uses the same DCFFTSize enum as the equalizer, but writes it to its own
        /// property, so the two FFT sizes are set independently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScaleFFTSize(object filter, VisioForge.MediaFramework.AudioEffects.DCFFTSize value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_FFTSize = value; }
        /// <summary>
        /// Pitch-scale quality is a byte (0–255), while the pitch setter below takes an int, which
        /// can be negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScaleQuality(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Quality = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScalePitch(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Pitch = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScaleSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Separate = value; }
        /// <summary>
        /// Pitch shift has one int setting and is a different property from PitchScale_Pitch above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchShiftPitch(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchShift_Pitch = value; }
        /// <summary>
        /// Writes the filter-level Channel property as a byte, so only values 0–255 can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilterChannel(object filter, byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Channel = value; }
        /// <summary>
        /// The 3D sound volume is an int, passed through without any range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSound3DVolume(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Sound3D_Volume = value; }
        /// <summary>
        /// Tempo is an int, so only whole-number values can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTempoTempo(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Tempo_Tempo = value; }
        /// <summary>
        /// The treble enhancer takes an int frequency and, in the next method, a bool Separate
        /// switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrebleEnhancerFrequency(object filter, int value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Frequency = value; }
        /// <summary>
        /// Last setter in the file. Like every method here, it throws InvalidCastException if the
        /// filter is not a VFDSPFilter, and NullReferenceException if it is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrebleEnhancerSeparate(object filter, bool value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Separate = value; }
    }
}
