/*
 * Exposes static accessors for one audio processing filter that callers hold only as Object. Each
 * method casts its filter argument to VFDSPFilter and then writes one property or equalizer band
 * of that filter, or in two cases reads one back. No state lives in this class, and no call here
 * depends on another having run first. A filter that is not a VFDSPFilter makes the cast throw
 * InvalidCastException. A null filter passes the cast but throws NullReferenceException at the
 * member access. No argument is checked here, so what the filter does with the value decides the
 * outcome.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using Microsoft.Win32;

    using System;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.AudioEffects;
    using DirectShowLib;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using VisioForge.Types.VideoEffects;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
    /// <summary>
    /// The five compressor setters take Single values and pass them through with no conversion or
    /// clamping. Each one writes its own property, so the order callers set them in makes no
    /// difference to this code.
    /// </summary>
    internal static void SetDSCompressorAttack(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Attack = value; }
internal static void SetDSCompressorGain(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Gain = value; }
internal static void SetDSCompressorPreDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_PreDelay = value; }
internal static void SetDSCompressorRatio(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Ratio = value; }
internal static void SetDSCompressorThreshold(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Compressor_Threshold = value; }
/// <summary>
/// The distortion parameters are all Single and map one to one onto DS_Distortion_* properties.
/// Cutoff, center frequency and bandwidth are separate properties, and this code does not relate
/// them to each other.
/// </summary>
internal static void SetDSDistortionGain(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_Gain = value; }
internal static void SetDSDistortionPreLowpassCutoff(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PreLowpassCutoff = value; }
internal static void SetDSDistortionPostEQCenterFrequency(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PostEQCenterFrequency = value; }
internal static void SetDSDistortionEdge(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_Edge = value; }
internal static void SetDSDistortionPostEQBandwidth(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Distortion_PostEQBandwidth = value; }
/// <summary>
/// Pan delay is the only echo parameter typed Int32 rather than Single. Its UseMax flag on the next
/// line is a separate Boolean property that this code never links to the delay, so a caller who
/// wants both must make two calls.
/// </summary>
internal static void SetDSEchoPanDelay(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_Pan_Delay = value; }
internal static void SetDSEchoPanDelayUseMax(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_PanDelay_UseMax = value; }
internal static void SetDSEchoRightDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_RightDelay = value; }
internal static void SetDSEchoWetDryMix(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_WetDryMix = value; }
internal static void SetDSEchoFeedback(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_Feedback = value; }
internal static void SetDSEchoLeftDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Echo_LeftDelay = value; }
/// <summary>
/// The DS flanger group has its own delay, depth, feedback, mix and frequency properties. They are
/// distinct from the Flanger_* properties further down, and setting one group leaves the other
/// untouched here.
/// </summary>
internal static void SetDSFlangerDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Delay = value; }
internal static void SetDSFlangerDepth(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Depth = value; }
internal static void SetDSFlangerFeedback(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Feedback = value; }
internal static void SetDSFlangerWetDryMix(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_WetDryMix = value; }
internal static void SetDSFlangerFrequency(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Frequency = value; }
/// <summary>
/// Phase is Int32 while the other DS flanger values are Single. C# has no implicit Single to Int32
/// conversion, so a fractional phase must be converted by the caller before this compiles.
/// </summary>
internal static void SetDSFlangerPhase(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Phase = value; }
internal static void SetDSFlangerWaveformTriangle(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Flanger_Waveform_Triangle = value; }
/// <summary>
/// Gargle has only a Boolean waveform flag and an Int32 rate, and both are written straight to the
/// filter.
/// </summary>
internal static void SetDSGargleWaveFormTriangle(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Gargle_WaveForm_Triangle = value; }
internal static void SetDSGargleRateHz(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Gargle_RateHz = value; }
/// <summary>
/// The DS_ParamEQ_* properties set here are separate from the ParametricEQ_* properties set by the
/// later parametric EQ setters.
/// </summary>
internal static void SetDSParamEQGain(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Gain = value; }
internal static void SetDSParamEQCenter(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Center = value; }
internal static void SetDSParamEQBandwidth(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_ParamEQ_Bandwidth = value; }
/// <summary>
/// The reverb group mixes Single and Int32 parameters, so callers must match each signature. For
/// example, SetDSReverbRoom(f, -1000) compiles, but SetDSReverbRoom(f, -1000.5f) does not without
/// an explicit cast.
/// </summary>
internal static void SetDSReverbDecayTime(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_DecayTime = value; }
internal static void SetDSReverbDensity(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Density = value; }
internal static void SetDSReverbReverb(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Reverb = value; }
internal static void SetDSReverbReverbDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_ReverbDelay = value; }
internal static void SetDSReverbRoom(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Room = value; }
internal static void SetDSReverbRoomHF(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_RoomHF = value; }
internal static void SetDSReverbDecayHFRatio(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_DecayHFRatio = value; }
internal static void SetDSReverbDiffusion(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Diffusion = value; }
internal static void SetDSReverbQuality(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Quality = value; }
internal static void SetDSReverbRoomRolloffFactor(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_RoomRolloffFactor = value; }
internal static void SetDSReverbReflectionsDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_ReflectionsDelay = value; }
internal static void SetDSReverbHFReference(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_HFReference = value; }
internal static void SetDSReverbReflections(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Reflections = value; }
/// <summary>
/// The preset arrives as Object and is cast to String. The filter cast runs first, so a wrong
/// filter type throws before the value is examined. A null value casts to a null string and is
/// assigned. Any non-string value, such as a boxed Int32, throws InvalidCastException before the
/// property setter runs.
/// </summary>
internal static void SetDSReverbPreset(Object filter, System.Object value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_Reverb_Preset = (System.String)value; }
/// <summary>
/// The four waves reverb parameters are Single and independent of the DS_Reverb_* properties above.
/// </summary>
internal static void SetDSWavesReverbHighFreqRTRatio(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_HighFreqRTRatio = value; }
internal static void SetDSWavesReverbReverbMix(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_ReverbMix = value; }
internal static void SetDSWavesReverbReverbTime(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_ReverbTime = value; }
internal static void SetDSWavesReverbInGain(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DS_WavesReverb_InGain = value; }
/// <summary>
/// The dynamic amplify maximum, release and attack values are Int32 and pass through without
/// scaling or unit conversion.
/// </summary>
internal static void SetDynamicAmplifyMaxAmplification(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_MaxAmplification = value; }
internal static void SetDynamicAmplifyReleaseTime(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_ReleaseTime = value; }
internal static void SetDynamicAmplifyAttackTime(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_AttackTime = value; }
/// <summary>
/// Unlike the setters, this reads a Double from the filter. It therefore reports whatever the
/// filter currently exposes, not a value remembered by this class.
/// </summary>
internal static System.Double GetDynamicAmplifyCurrentAmplification(Object filter) { return ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).DynamicAmplify_CurrentAmplification; }
/// <summary>
/// The EchoDelay_* properties form a separate echo group from the DS_Echo_* ones above. Delay and
/// DelayAmp are Int32, and the two flags and the delay count follow.
/// </summary>
internal static void SetEchoDelayDelay(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_Delay = value; }
internal static void SetEchoDelayDelayAmp(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_DelayAmp = value; }
internal static void SetEchoDelayKillMain(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_KillMain = value; }
internal static void SetEchoDelayHighpass(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_Highpass = value; }
/// <summary>
/// The delay count is a Byte, so the parameter type alone limits it to 0 through 255. A caller
/// holding an int needs an explicit cast, and in the default unchecked context (byte)300 becomes
/// 44.
/// </summary>
internal static void SetEchoDelayNumDelays(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).EchoDelay_NumDelays = value; }
/// <summary>
/// Enabled belongs to the filter as a whole rather than to one effect group. This setter writes it
/// regardless of any other property set in this file.
/// </summary>
internal static void SetFilterEnabled(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Enabled = value; }
/// <summary>
/// The FFT size is the DCFFTSize enum. A C# enum does not restrict values, so an integer cast to
/// DCFFTSize that names no member still compiles and is passed through.
/// </summary>
internal static void SetEqualizerFFTSize(Object filter, VisioForge.MediaFramework.AudioEffects.DCFFTSize value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Equalizer_FFTSize = value; }
internal static void SetEqualizerSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Equalizer_Separate = value; }
/// <summary>
/// The band index goes unchanged to GetEqualizer_Band, and its Int32 result is returned as is. How
/// an index outside the filter's bands is handled is decided by the filter.
/// </summary>
internal static System.Int32 GetEqualizerBand(Object filter, System.Int32 band) { return ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).GetEqualizer_Band(band); }
/// <summary>
/// Both band and value are Int32, so swapping them still compiles. SetEqualizerBand(f, 3, -5) sets
/// band 3 to -5, but SetEqualizerBand(f, -5, 3) targets band -5 instead.
/// </summary>
internal static void SetEqualizerBand(Object filter, System.Int32 band, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).SetEqualizer_Band(band, value); }
/// <summary>
/// The preset goes through SetEqualizer_Preset rather than a property. It uses the same Object to
/// String cast as the reverb preset, with the same results for null and non-string values.
/// </summary>
internal static void SetEqualizerPreset(Object filter, System.Object value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).SetEqualizer_Preset((System.String)value); }
/// <summary>
/// The Flanger_* setters write a second flanger group on the filter. It has its own frequency,
/// delay, separate flag and phase invert flag, which are distinct from DS_Flanger_*.
/// </summary>
internal static void SetFlangerFrequency(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Frequency = value; }
internal static void SetFlangerSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Separate = value; }
internal static void SetFlangerDelay(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_Delay = value; }
internal static void SetFlangerPhaseInvert(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Flanger_PhaseInvert = value; }
/// <summary>
/// High pass and low pass each pair an Int32 cutoff with a Boolean Separate flag. Each of the four
/// setters writes only its own property.
/// </summary>
internal static void SetHighPassCutOff(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).HighPass_CutOff = value; }
internal static void SetHighPassSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).HighPass_Separate = value; }
internal static void SetLowPassSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).LowPass_Separate = value; }
internal static void SetLowPassCutOff(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).LowPass_CutOff = value; }
/// <summary>
/// Notch follows the same pattern of an Int32 cutoff plus a Separate flag, written independently.
/// </summary>
internal static void SetNotchCutOff(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Notch_CutOff = value; }
internal static void SetNotchSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Notch_Separate = value; }
/// <summary>
/// Parametric EQ takes Single frequency, gain and Q, plus a Boolean Separate flag. These are the
/// ParametricEQ_* properties, not DS_ParamEQ_*.
/// </summary>
internal static void SetParametricEQFrequency(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Frequency = value; }
internal static void SetParametricEQGain(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Gain = value; }
internal static void SetParametricEQSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Separate = value; }
internal static void SetParametricEQQ(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).ParametricEQ_Q = value; }
/// <summary>
/// Phase invert has two Boolean properties, Separate and Invert, and each is set by its own call.
/// </summary>
internal static void SetPhaseInvertSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PhaseInvert_Separate = value; }
internal static void SetPhaseInvertInvert(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PhaseInvert_Invert = value; }
/// <summary>
/// Depth, dry/wet ratio, stages and feedback are Byte parameters, so each is capped at 255 by type.
/// Frequency and start phase are Single, and Separate is Boolean.
/// </summary>
internal static void SetPhaserDepth(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Depth = value; }
internal static void SetPhaserFrequency(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Frequency = value; }
internal static void SetPhaserStartPhase(Object filter, System.Single value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_StartPhase = value; }
internal static void SetPhaserSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Separate = value; }
internal static void SetPhaserDryWetRatio(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_DryWetRatio = value; }
internal static void SetPhaserStages(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Stages = value; }
internal static void SetPhaserFeedback(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_Feedback = value; }
/// <summary>
/// Pitch scale combines an Int32 pitch, a Byte quality, a Boolean Separate flag and a DCFFTSize.
/// The FFT size uses the same enum type as the equalizer but writes a different property.
/// </summary>
internal static void SetPitchScalePitch(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Pitch = value; }
internal static void SetPitchScaleQuality(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Quality = value; }
internal static void SetPitchScaleSeparate(Object filter, System.Boolean value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Separate = value; }
internal static void SetPitchScaleFFTSize(Object filter, VisioForge.MediaFramework.AudioEffects.DCFFTSize value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_FFTSize = value; }
/// <summary>
/// Pitch shift has a single Int32 pitch property, separate from PitchScale_Pitch on the same
/// filter.
/// </summary>
internal static void SetPitchShiftPitch(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchShift_Pitch = value; }
/// <summary>
/// Channel is a Byte property of the filter as a whole, so its range is 0 through 255 by type.
/// </summary>
internal static void SetFilterChannel(Object filter, System.Byte value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Channel = value; }
/// <summary>
/// The Sound3D volume is an Int32 written directly to the filter.
/// </summary>
internal static void SetSound3DVolume(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Sound3D_Volume = value; }
/// <summary>
/// The tempo is an Int32 written directly to Tempo_Tempo.
/// </summary>
internal static void SetTempoTempo(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Tempo_Tempo = value; }
/// <summary>
/// The treble enhancer frequency and volume are both Int32. Swapped arguments across these two
/// calls would compile without error.
/// </summary>
internal static void SetTrebleEnhancerFrequency(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Frequency = value; }
internal static void SetTrebleEnhancerVolume(Object filter, System.Int32 value) { ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Volume = value; }
    }
}
