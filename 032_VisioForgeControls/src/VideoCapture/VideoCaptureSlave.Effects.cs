/*
 * Builds and tunes a chain of audio effect filters held in captureAudioEffects. Audio_Effects_Add
 * creates a VFDSPFilter of a chosen kind and hands it to Filters_Add, and every other method
 * addresses a filter by the index it passes to Filters_Get. Each setter first compares that index
 * with Filters_Count, then writes one group of effect parameters onto the filter. Failures inside
 * a setter are swallowed, so a bad call leaves the chain as it was or partly updated. Filters must
 * be added before their parameters can be set, since the count guard turns calls for missing
 * indexes into no-ops.
 */
using System;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.Types;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Returns nothing, so callers must keep track of which index the new filter will have when
        /// they later call the setters or Audio_Effects_Enable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Add(VFAudioEffectType type, bool enabled)
        {
            // EnabledDefault is the only setting made at creation; Audio_Effects_Enable later
            // writes the separate Enabled property, so the two can differ.
            VFDSPFilter newDspFilter = new VFDSPFilter()
            {
                EnabledDefault = enabled
            };

            // The cast binds before the addition, so the VFAudioEffectType value is reinterpreted
            // as a DCFilterType and then moved up by one. For example, an effect type whose
            // underlying value is 0 becomes the DCFilterType whose underlying value is 1. The two
            // enums must stay offset by exactly one, or each effect maps to the wrong filter kind.
            newDspFilter.FilterType = (DCFilterType)type + 1;

            // Unlike the setters, there is no try or null check here, so a null
            // captureAudioEffects or a failing Filters_Add throws to the caller.
            captureAudioEffects.Filters_Add(newDspFilter);
        }        

        /// <summary>
        /// Amplify parameters go to the filter at index id without any check that the filter there
        /// is of the amplify kind; the same holds for every setter below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Amplify(int id, int volume, bool separate)
        {
            // The empty catch also covers a null captureAudioEffects, so every setter becomes a
            // silent no-op when the field is unset.
            try
            {
                // Only the upper bound is checked. A negative id passes this guard and reaches
                // Filters_Get, and whatever that call throws is dropped by the catch. With 2
                // filters, id 2 returns here while id 1 proceeds.
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // Filters_Get is called again for each assignment instead of being held in a
                // local. If one assignment throws, the earlier ones stay applied and the later
                // ones are skipped.
                captureAudioEffects.Filters_Get(id).Amplify_Separate = separate;
                captureAudioEffects.Filters_Get(id).Amplify_Volume = volume;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_BandPass(int id, float cutOffHigh, float cutOffLow, bool separate)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The high and low cutoffs are stored as given, with no check that the low cutoff
                // is below the high one.
                captureAudioEffects.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                captureAudioEffects.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                captureAudioEffects.Filters_Get(id).BandPass_Separate = separate;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_ChannelOrder(int id, byte order)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The order byte is passed through as is; its meaning is left entirely to the
                // filter.
                captureAudioEffects.Filters_Get(id).ChannelOrder_Order = order;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Clear()
        {
            // The null guard turns Clear into a no-op when captureAudioEffects is unset, instead of
            // throwing.
            if (captureAudioEffects != null)
            {
                captureAudioEffects.Filters_Clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Audio_Effects_Count()
        {
            // This has no null check and no catch, unlike Clear and the setters. Any exception
            // from captureAudioEffects reaches the caller, including a NullReferenceException when the
            // field is null.
            return captureAudioEffects.Filters_Count();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Chorus(int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            try
            {
                // Seven chorus values are written one by one, so an exception partway leaves the
                // filter with a mix of old and new settings.
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                captureAudioEffects.Filters_Get(id).DS_Chorus_Delay = delay;
                captureAudioEffects.Filters_Get(id).DS_Chorus_Depth = depth;
                captureAudioEffects.Filters_Get(id).DS_Chorus_Feedback = feedback;
                captureAudioEffects.Filters_Get(id).DS_Chorus_Frequency = frequency;
                captureAudioEffects.Filters_Get(id).DS_Chorus_Phase = phase;
                captureAudioEffects.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                captureAudioEffects.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Compressor(int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            try
            {
                // Same guard as the other setters: a count of 0, as after Audio_Effects_Clear,
                // makes every id return here.
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                captureAudioEffects.Filters_Get(id).DS_Compressor_Attack = attack;
                captureAudioEffects.Filters_Get(id).DS_Compressor_Gain = gain;
                captureAudioEffects.Filters_Get(id).DS_Compressor_PreDelay = preDelay;
                captureAudioEffects.Filters_Get(id).DS_Compressor_Ratio = ratio;
                captureAudioEffects.Filters_Get(id).DS_Compressor_Release = release;
                captureAudioEffects.Filters_Get(id).DS_Compressor_Threshold = threshold;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Distortion(int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutoff)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }
                
                // No range checks are made on the distortion values here; any limits are up to the
                // filter.
                captureAudioEffects.Filters_Get(id).DS_Distortion_Edge = edge;
                captureAudioEffects.Filters_Get(id).DS_Distortion_Gain = gain;
                captureAudioEffects.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                captureAudioEffects.Filters_Get(id).DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
                captureAudioEffects.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowpassCutoff;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int id, float feedback, float leftDelay, float rightDelay, int panDelay, bool panDelayUseMax, float wetDryMix)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The writes run in a different order from the parameter list. Order matters only
                // on failure: an exception at the pan delay leaves feedback and left delay updated
                // but right delay and wet/dry mix untouched.
                captureAudioEffects.Filters_Get(id).DS_Echo_Feedback = feedback;
                captureAudioEffects.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                captureAudioEffects.Filters_Get(id).DS_Echo_Pan_Delay = panDelay;
                captureAudioEffects.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                captureAudioEffects.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                captureAudioEffects.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Flanger(int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // Mirrors the chorus setter property for property, but writes the flanger group of
                // the same filter object.
                captureAudioEffects.Filters_Get(id).DS_Flanger_Delay = delay;
                captureAudioEffects.Filters_Get(id).DS_Flanger_Depth = depth;
                captureAudioEffects.Filters_Get(id).DS_Flanger_Feedback = feedback;
                captureAudioEffects.Filters_Get(id).DS_Flanger_Frequency = frequency;
                captureAudioEffects.Filters_Get(id).DS_Flanger_Phase = phase;
                captureAudioEffects.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                captureAudioEffects.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Gargle(int id, int rateHz, bool waveFormTriangle)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The rate is taken as a whole number of hertz, since the parameter is an int
                // rather than the floats used by most other effects.
                captureAudioEffects.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                captureAudioEffects.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_ParamEQ(int id, float bandwidth, float center, float gain)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // All three equalizer band values are written together; calling this again
                // overwrites the whole band rather than adding another.
                captureAudioEffects.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                captureAudioEffects.Filters_Get(id).DS_ParamEQ_Center = center;
                captureAudioEffects.Filters_Get(id).DS_ParamEQ_Gain = gain;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fourteen reverb parameters are set in one call, so changing a single one means passing
        /// the current values of all the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Reverb(int id, float decayHFRatio, float decayTime, float density, float diffusion, float HFReference, string preset, int quality, int reflections, float reflectionsDelay, int reverb, float reverbDelay, int room, int roomHF, float roomRollOffFactor)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                captureAudioEffects.Filters_Get(id).DS_Reverb_DecayHFRatio = decayHFRatio;
                captureAudioEffects.Filters_Get(id).DS_Reverb_DecayTime = decayTime;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Density = density;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Diffusion = diffusion;
                captureAudioEffects.Filters_Get(id).DS_Reverb_HFReference = HFReference;
                // The preset string is stored unchanged, including null, with no validation at
                // this level.
                captureAudioEffects.Filters_Get(id).DS_Reverb_Preset = preset;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Quality = quality;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Reflections = reflections;
                captureAudioEffects.Filters_Get(id).DS_Reverb_ReflectionsDelay = reflectionsDelay;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Reverb = reverb;
                captureAudioEffects.Filters_Get(id).DS_Reverb_ReverbDelay = reverbDelay;
                captureAudioEffects.Filters_Get(id).DS_Reverb_Room = room;
                captureAudioEffects.Filters_Get(id).DS_Reverb_RoomHF = roomHF;
                captureAudioEffects.Filters_Get(id).DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_WavesReverb(int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // This is a distinct parameter group from the DS_Reverb setter above, even though
                // both describe reverb.
                captureAudioEffects.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
                captureAudioEffects.Filters_Get(id).DS_WavesReverb_InGain = inGain;
                captureAudioEffects.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
                captureAudioEffects.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DynamicAmplify(int id, int attackTime, int maxAmplification, int releaseTime)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The three times and the maximum are ints and are written without range checks.
                captureAudioEffects.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
                captureAudioEffects.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
                captureAudioEffects.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int id)
        {
            // Both the guard and the catch return 0.0, so a caller cannot tell an out-of-range id,
            // a null captureAudioEffects or a thrown exception from a real reading of 0.0. With 2
            // filters, asking for id 5 returns 0.0.
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return 0.0d;
                }

                // Reads the live amplification value from the filter rather than anything stored
                // by Audio_Effects_DynamicAmplify.
                return captureAudioEffects.Filters_Get(id).DynamicAmplify_CurrentAmplification;
            }
            catch
            {
                return 0.0d;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_EchoDelay(int id, int delayAmp, int delay, bool highpass, bool killMain, byte numDelays)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // numDelays is a byte, so the type itself limits it to 0 through 255 before the
                // filter sees it.
                captureAudioEffects.Filters_Get(id).EchoDelay_Delay = delay;
                captureAudioEffects.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                captureAudioEffects.Filters_Get(id).EchoDelay_Highpass = highpass;
                captureAudioEffects.Filters_Get(id).EchoDelay_KillMain = killMain;
                captureAudioEffects.Filters_Get(id).EchoDelay_NumDelays = numDelays;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Enable(int id, bool enable)
        {
            try
            {
                // The guard is written in the opposite form but keeps the same rule: only an id
                // below Filters_Count is used, and negative ids fall through to Filters_Get.
                if (id < captureAudioEffects.Filters_Count())
                {
                    // This sets Enabled, not the EnabledDefault value chosen in Audio_Effects_Add,
                    // so it changes the filter's state after creation.
                    captureAudioEffects.Filters_Get(id).Enabled = enable;
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer(int id, VFFFTSize fftSize, bool separate)
        {
            try
            {
                if (id >= captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // Unlike the filter type mapping in Audio_Effects_Add, this cast has no offset, so
                // VFFFTSize and DCFFTSize must share the same underlying values one to one.
                captureAudioEffects.Filters_Get(id).Equalizer_FFTSize = (DCFFTSize)fftSize;
                captureAudioEffects.Filters_Get(id).Equalizer_Separate = separate;
            }
            catch
            {
            }
        }
    }
}
