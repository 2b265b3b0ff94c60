/*
 * Reads the current settings back out of the audio effect objects this filter holds, with one
 * private getter per setting. Each getter checks that its effect field is set. It then either
 * casts the object to a DirectSound FX interface and calls GetAllParameters, which fills a struct
 * it takes one field from, or it calls a get_ method with an out parameter. If the field is null,
 * the getter returns 0, 0f, false, string.Empty or the enum's default value. GetEnabled instead
 * switches on FilterType to pick the object to query. The fades volume getters also read Channel,
 * so callers set Channel before calling them.
 */
namespace VisioForge.MediaFramework.AudioEffects
{
    using System;

    using VisioForge.Shared;
    using VisioForge.Types;

    public partial class VFDSPFilter : IDisposable
    {
        /// <summary>
        /// Returns the flanger frequency by casting dmoFlangerEffect to IDirectSoundFXFlanger and
        /// reading one field of the full parameter struct. If the object does not implement that
        /// interface, the cast throws InvalidCastException rather than returning 0f.
        /// </summary>
        private float GetDS_Flanger_Frequency()
        {
            // The field is null when no flanger effect was created for this filter, and the getter
            // then returns 0f instead of failing. Every DMO getter below uses the same guard.
            if (this.dmoFlangerEffect != null)
            {
                // The struct is filled fresh on every call. Reading several flanger settings
                // therefore costs one GetAllParameters call each, and each value reflects the
                // effect's state at that moment.
                DSFXFlanger struct2;
                ((IDirectSoundFXFlanger)this.dmoFlangerEffect).GetAllParameters(out struct2);
                return struct2.Frequency;
            }

            return 0f;
        }

        /// <summary>
        /// Same pattern as the frequency getter, returning the integer Phase field of the flanger
        /// struct, or 0 without an effect.
        /// </summary>
        private int GetDS_Flanger_Phase()
        {
            if (this.dmoFlangerEffect != null)
            {
                DSFXFlanger struct2;
                ((IDirectSoundFXFlanger)this.dmoFlangerEffect).GetAllParameters(out struct2);
                return struct2.Phase;
            }

            return 0;
        }

        /// <summary>
        /// Returns true only when the stored Waveform equals 0; any other value gives false. The
        /// setting is exposed as a flag, so waveforms other than the one coded 0 cannot be told
        /// apart here. Returns false without an effect.
        /// </summary>
        private bool GetDS_Flanger_Waveform_Triangle()
        {
            if (this.dmoFlangerEffect != null)
            {
                DSFXFlanger struct2;
                ((IDirectSoundFXFlanger)this.dmoFlangerEffect).GetAllParameters(out struct2);
                return struct2.Waveform == 0;
            }

            return false;
        }

        /// <summary>
        /// Wet/dry mix of the flanger as stored by the effect, or 0f when no flanger exists.
        /// </summary>
        private float GetDS_Flanger_WetDryMix()
        {
            if (this.dmoFlangerEffect != null)
            {
                DSFXFlanger struct2;
                ((IDirectSoundFXFlanger)this.dmoFlangerEffect).GetAllParameters(out struct2);
                return struct2.WetDryMix;
            }

            return 0f;
        }

        /// <summary>
        /// Reads the gargle modulation rate through IDirectSoundFXGargle and returns 0 when no
        /// gargle effect exists.
        /// </summary>
        private int GetDS_Gargle_RateHz()
        {
            if (this.dmoGargleEffect != null)
            {
                DSFXGargle struct2;
                ((IDirectSoundFXGargle)this.dmoGargleEffect).GetAllParameters(out struct2);
                return struct2.RateHz;
            }

            return 0;
        }

        /// <summary>
        /// As with the flanger, a WaveShape of 0 maps to true and anything else to false. A missing
        /// gargle effect also gives false, so false alone does not show whether the effect exists.
        /// </summary>
        private bool GetDS_Gargle_WaveForm_Triangle()
        {
            if (this.dmoGargleEffect != null)
            {
                DSFXGargle struct2;
                ((IDirectSoundFXGargle)this.dmoGargleEffect).GetAllParameters(out struct2);
                return struct2.WaveShape == 0;
            }

            return false;
        }

        /// <summary>
        /// This getter and the next two read one field each from the parametric EQ struct returned
        /// by IDirectSoundFXParamEq. Each makes its own GetAllParameters call and returns 0f
        /// without an effect.
        /// </summary>
        private float GetDS_ParamEQ_Bandwidth()
        {
            if (this.dmoParamEQEffect != null)
            {
                DSFXParamEq struct2;
                ((IDirectSoundFXParamEq)this.dmoParamEQEffect).GetAllParameters(out struct2);
                return struct2.Bandwidth;
            }

            return 0f;
        }

        private float GetDS_ParamEQ_Center()
        {
            if (this.dmoParamEQEffect != null)
            {
                DSFXParamEq struct2;
                ((IDirectSoundFXParamEq)this.dmoParamEQEffect).GetAllParameters(out struct2);
                return struct2.Center;
            }

            return 0f;
        }

        private float GetDS_ParamEQ_Gain()
        {
            if (this.dmoParamEQEffect != null)
            {
                DSFXParamEq struct2;
                ((IDirectSoundFXParamEq)this.dmoParamEQEffect).GetAllParameters(out struct2);
                return struct2.Gain;
            }

            return 0f;
        }

        /// <summary>
        /// The reverb getters from here to RoomRolloffFactor all read dmoI3DL2ReverbEffect through
        /// IDirectSoundFXI3DL2Reverb. Each returns one field of a freshly filled DSFXI3DL2Reverb
        /// struct, or zero of its return type when no reverb effect exists.
        /// </summary>
        private float GetDS_Reverb_DecayHFRatio()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.DecayHFRatio;
            }

            return 0f;
        }

        private float GetDS_Reverb_DecayTime()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.DecayTime;
            }

            return 0f;
        }

        private float GetDS_Reverb_Density()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.Density;
            }

            return 0f;
        }

        private float GetDS_Reverb_Diffusion()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.Diffusion;
            }

            return 0f;
        }

        private float GetDS_Reverb_HFReference()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.HFReference;
            }

            return 0f;
        }

        /// <summary>
        /// Turns the effect's numeric preset into a display name. GetPreset yields an integer, and
        /// that integer indexes the array returned by AudioEffectsConsts.ReverbPresetNames(). For
        /// example, num 5 returns ReverbPresetNames()[5].
        /// </summary>
        private string GetDS_Reverb_Preset()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                int num;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetPreset(out num);
                // Only values below 31 are used as an index. A value of 31 or more falls through
                // to string.Empty, the same result as having no reverb effect.
                if (num < 31)
                {
                    return AudioEffectsConsts.ReverbPresetNames()[num];
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Quality is not part of the parameter struct, so it comes from a separate GetQuality call
        /// on the same interface. It returns 0 when no reverb effect exists.
        /// </summary>
        private int GetDS_Reverb_Quality()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                int num;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetQuality(out num);
                return num;
            }

            return 0;
        }

        /// <summary>
        /// Integer Reflections field of the reverb struct; 0 without an effect.
        /// </summary>
        private int GetDS_Reverb_Reflections()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.Reflections;
            }

            return 0;
        }

        private float GetDS_Reverb_ReflectionsDelay()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.ReflectionsDelay;
            }

            return 0f;
        }

        private int GetDS_Reverb_Reverb()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.Reverb;
            }

            return 0;
        }

        private float GetDS_Reverb_ReverbDelay()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.ReverbDelay;
            }

            return 0f;
        }

        private int GetDS_Reverb_Room()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.Room;
            }

            return 0;
        }

        private int GetDS_Reverb_RoomHF()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.RoomHF;
            }

            return 0;
        }

        private float GetDS_Reverb_RoomRolloffFactor()
        {
            if (this.dmoI3DL2ReverbEffect != null)
            {
                DSFXI3DL2Reverb struct2;
                ((IDirectSoundFXI3DL2Reverb)this.dmoI3DL2ReverbEffect).GetAllParameters(out struct2);
                return struct2.RoomRolloffFactor;
            }

            return 0f;
        }

        /// <summary>
        /// The four Waves reverb getters read dmoWavesReverbEffect through
        /// IDirectSoundFXWavesReverb. Each returns one float from a fresh DSFXWavesReverb struct,
        /// or 0f when no such effect exists.
        /// </summary>
        private float GetDS_WavesReverb_HighFreqRTRatio()
        {
            if (this.dmoWavesReverbEffect != null)
            {
                DSFXWavesReverb struct2;
                ((IDirectSoundFXWavesReverb)this.dmoWavesReverbEffect).GetAllParameters(out struct2);
                return struct2.HighFreqRTRatio;
            }

            return 0f;
        }

        private float GetDS_WavesReverb_InGain()
        {
            if (this.dmoWavesReverbEffect != null)
            {
                DSFXWavesReverb struct2;
                ((IDirectSoundFXWavesReverb)this.dmoWavesReverbEffect).GetAllParameters(out struct2);
                return struct2.InGain;
            }

            return 0f;
        }

        private float GetDS_WavesReverb_ReverbMix()
        {
            if (this.dmoWavesReverbEffect != null)
            {
                DSFXWavesReverb struct2;
                ((IDirectSoundFXWavesReverb)this.dmoWavesReverbEffect).GetAllParameters(out struct2);
                return struct2.ReverbMix;
            }

            return 0f;
        }

        private float GetDS_WavesReverb_ReverbTime()
        {
            if (this.dmoWavesReverbEffect != null)
            {
                DSFXWavesReverb struct2;
                ((IDirectSoundFXWavesReverb)this.dmoWavesReverbEffect).GetAllParameters(out struct2);
                return struct2.ReverbTime;
            }

            return 0f;
        }

        /// <summary>
        /// Dynamic amplify values come back as uint through get_ methods rather than a parameter
        /// struct, and are returned as int.
        /// </summary>
        private int GetDynamicAmplify_AttackTime()
        {
            // Starting at 0 means a null dynamicAmplifyEffect yields 0 without a call.
            uint num = 0u;
            if (this.dynamicAmplifyEffect != null)
            {
                this.dynamicAmplifyEffect.get_AttackTime(out num);
            }

            // The explicit cast from uint to int does not change values up to int.MaxValue. In an
            // unchecked context, larger values wrap to negative numbers.
            return (int)num;
        }

        private int GetDynamicAmplify_MaxAmplification()
        {
            uint num = 0u;
            if (this.dynamicAmplifyEffect != null)
            {
                this.dynamicAmplifyEffect.get_MaxAmplification(out num);
            }

            return (int)num;
        }

        private int GetDynamicAmplify_ReleaseTime()
        {
            uint num = 0u;
            if (this.dynamicAmplifyEffect != null)
            {
                this.dynamicAmplifyEffect.get_ReleaseTime(out num);
            }

            return (int)num;
        }

        /// <summary>
        /// Echo delay values are ushort, so widening them to int loses nothing and the result stays
        /// between 0 and 65535. It returns 0 when echoDelayEffect is null.
        /// </summary>
        private int GetEchoDelay_Delay()
        {
            ushort num = 0;
            if (this.echoDelayEffect != null)
            {
                this.echoDelayEffect.get_Delay(out num);
            }

            return num;
        }

        private int GetEchoDelay_DelayAmp()
        {
            ushort num = 0;
            if (this.echoDelayEffect != null)
            {
                this.echoDelayEffect.get_DelayAmp(out num);
            }

            return num;
        }

        /// <summary>
        /// The boolean echo getters start from false, which is also their result when no echo
        /// effect exists.
        /// </summary>
        private bool GetEchoDelay_Highpass()
        {
            bool flag = false;
            if (this.echoDelayEffect != null)
            {
                this.echoDelayEffect.get_Highpass(out flag);
            }

            return flag;
        }

        private bool GetEchoDelay_KillMain()
        {
            bool flag = false;
            if (this.echoDelayEffect != null)
            {
                this.echoDelayEffect.get_KillMain(out flag);
            }

            return flag;
        }

        /// <summary>
        /// NumDelays is returned as its native byte, 0 to 255, and 0 without an echo effect.
        /// </summary>
        private byte GetEchoDelay_NumDelays()
        {
            byte num = 0;
            if (this.echoDelayEffect != null)
            {
                this.echoDelayEffect.get_NumDelays(out num);
            }

            return num;
        }

        /// <summary>
        /// Picks the effect object to ask by FilterType. Unlike the other getters, it does not
        /// check for null. It requires that the field matching the current FilterType has been
        /// created; otherwise get_Enabled is called on null and throws NullReferenceException.
        /// </summary>
        private bool GetEnabled()
        {
            // A FilterType not listed in the switch skips every case and returns this initial
            // false.
            bool flag = false;
            switch (this.FilterType)
            {
                case DCFilterType.Amplify:
                    this.amplifyEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.BandPass:
                    this.bandPassEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.ChannelOrder:
                    this.channelOrderEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DownMix:
                    this.downMixEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DynamicAmplify:
                    this.dynamicAmplifyEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.EchoDelay:
                    this.echoDelayEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Equalizer:
                    this.equalizerEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Flanger:
                    this.flangerEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.HighPass:
                    this.highPassEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.LowPass:
                    this.lowPassEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Notch:
                    this.notchEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.PhaseInvert:
                    this.phaseInvertEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Phaser:
                    this.phaserEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.PitchScale:
                    this.pitchScaleEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.PitchShift:
                    this.pitchShiftEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Sound3D:
                    this.sound3DEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Tempo:
                    this.tempoEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.TrebleEnhancer:
                    this.trebleEnhancerEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.TrueBass:
                    this.trueBassEffect.get_Enabled(out flag);
                    break;
                // The DMO-based effects are asked through the same get_Enabled call as the other
                // effects, so one switch covers both kinds.
                case DCFilterType.DMOChorus:
                    this.dmoChorusEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOCompressor:
                    this.dmoCompressorEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMODistortion:
                    this.dmoDistortionEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOEcho:
                    this.dmoEchoEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOFlanger:
                    this.dmoFlangerEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOGargle:
                    this.dmoGargleEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOI3DL2Reverb:
                    this.dmoI3DL2ReverbEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOParamEQ:
                    this.dmoParamEQEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.DMOWavesReverb:
                    this.dmoWavesReverbEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.ParametricEQ:
                    this.parametricEQEffect.get_Enabled(out flag);
                    break;
                case DCFilterType.Fades:
                    this.fadesEffect.get_Enabled(out flag);
                    break;
            }

            return flag;
        }

        /// <summary>
        /// Returns default(DCFFTSize), the enum's zero value, when no equalizer exists. That value
        /// is indistinguishable from an FFT size the effect reports as that same zero value.
        /// </summary>
        private DCFFTSize GetEqualizer_FFTSize()
        {
            DCFFTSize length = default(DCFFTSize);
            if (this.equalizerEffect != null)
            {
                this.equalizerEffect.get_FFTSize(out length);
            }

            return length;
        }

        /// <summary>
        /// The *_Separate getters from here to the phaser all follow one pattern. Each calls
        /// get_Seperate on its effect and returns false when the effect is null.
        /// </summary>
        private bool GetEqualizer_Separate()
        {
            bool flag = false;
            if (this.equalizerEffect != null)
            {
                this.equalizerEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetFades_Separate()
        {
            bool flag = false;
            if (this.fadesEffect != null)
            {
                this.fadesEffect.get_Seperate(out flag);
            }

            return flag;
        }

        /// <summary>
        /// The start volume is read for the channel currently stored in Channel. Changing Channel
        /// between calls reads a different channel's value from the same fades effect.
        /// </summary>
        private int GetFades_StartVolume()
        {
            int num = 0;
            if (this.fadesEffect != null)
            {
                // Channel is passed at call time, not captured earlier, so it must be set before
                // this getter runs.
                this.fadesEffect.get_StartVolume(this.Channel, out num);
            }

            return num;
        }

        /// <summary>
        /// Stop volume counterpart of the getter above, with the same Channel dependency and the
        /// same 0 when no fades effect exists.
        /// </summary>
        private int GetFades_StopVolume()
        {
            int num = 0;
            if (this.fadesEffect != null)
            {
                this.fadesEffect.get_StopVolume(this.Channel, out num);
            }

            return num;
        }

        private bool GetFlanger_Separate()
        {
            bool flag = false;
            if (this.flangerEffect != null)
            {
                this.flangerEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetHighPass_Separate()
        {
            bool flag = false;
            if (this.highPassEffect != null)
            {
                this.highPassEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetLowPass_Separate()
        {
            bool flag = false;
            if (this.lowPassEffect != null)
            {
                this.lowPassEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetNotch_Separate()
        {
            bool flag = false;
            if (this.notchEffect != null)
            {
                this.notchEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetParametricEQ_Separate()
        {
            bool flag = false;
            if (this.parametricEQEffect != null)
            {
                this.parametricEQEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetPhaseInvert_Separate()
        {
            bool flag = false;
            if (this.phaseInvertEffect != null)
            {
                this.phaseInvertEffect.get_Seperate(out flag);
            }

            return flag;
        }

        private bool GetPhaser_Separate()
        {
            bool flag = false;
            if (this.phaserEffect != null)
            {
                this.phaserEffect.get_Seperate(out flag);
            }

            return flag;
        }

        /// <summary>
        /// Like the equalizer FFT getter, this returns the enum's default value when
        /// pitchScaleEffect is null, and otherwise the size reported by get_FFTSize.
        /// </summary>
        private DCFFTSize GetPitchScale_FFTSize()
        {
            DCFFTSize size = default(DCFFTSize);
            if (this.pitchScaleEffect != null)
            {
                this.pitchScaleEffect.get_FFTSize(out size);
            }

            return size;
        }
    }
}
