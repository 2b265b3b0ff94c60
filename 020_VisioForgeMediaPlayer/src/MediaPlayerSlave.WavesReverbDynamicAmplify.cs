/*
 * Sets the WavesReverb and DynamicAmplify parameters on one or all of the player's four audio
 * effect sets, and reads DynamicAmplify's current amplification from them. Each public method
 * checks the stream index against FAudioStreamsCount. It then either fans out to dsAudioEffects1
 * through dsAudioEffects4 for index -1, or picks one set for index 0 to 3. The work on a single
 * set is done by a private static helper that skips ids at or beyond that set's filter count.
 * Every public method wraps its work in an empty catch, so any exception ends the call silently,
 * possibly after some sets have already been changed.
 */
using System;
using System.Runtime.CompilerServices;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Media Player slave.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio

        #region Effects

        /// <summary>
        /// Set DS WavesReverb params
        /// </summary>
        /// <param name="streamIndex">Stream index. -1 = global effects.</param>
        /// <param name="id">Effect id.</param>
        /// <param name="highFreqRTRatio">High frequency reverb time ratio.</param>
        /// <param name="inGain">Input gain.</param>
        /// <param name="reverbMix">Reverb mix.</param>
        /// <param name="reverbTime">Reverb time.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            // The gate call sits outside the try, so anything it throws reaches the caller. When
            // it returns true for 48, nothing is changed.
            if (AppFeatures.FeatureGate.eWgirByVv(48))
            {
                return;
            }

            try
            {
                // -1 is the only negative index accepted. An index below FAudioStreamsCount but
                // above 3 passes this check, matches no switch case below, and so changes nothing.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
                {
                    return;
                }

                // Applies to the four sets in order. If one throws, the catch ends the call and
                // the later sets keep their old values.
                if (streamIndex == -1)
                {
                    ApplyWavesReverb(this.dsAudioEffects1, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    ApplyWavesReverb(this.dsAudioEffects2, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    ApplyWavesReverb(this.dsAudioEffects3, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    ApplyWavesReverb(this.dsAudioEffects4, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    return;
                }

                // Indexes 0 to 3 map to dsAudioEffects1 to dsAudioEffects4.
                switch (streamIndex)
                {
                    case 0:
                        ApplyWavesReverb(this.dsAudioEffects1, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                        break;
                    case 1:
                        ApplyWavesReverb(this.dsAudioEffects2, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                        break;
                    case 2:
                        ApplyWavesReverb(this.dsAudioEffects3, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                        break;
                    case 3:
                        ApplyWavesReverb(this.dsAudioEffects4, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set DS DynamicAmplify params
        /// </summary>
        /// <param name="streamIndex">Stream index. -1 = global effects.</param>
        /// <param name="id">Effect id.</param>
        /// <param name="attackTime">Attack time.</param>
        /// <param name="maxAmplification">Max amplification.</param>
        /// <param name="releaseTime">Release time. This means the time it takes for the amplification to go down to unity (1:1)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
        {
            // Proceeds only when the gate call with 52 returns true. Like the reverb setter's
            // check, it runs outside the try, so its exceptions reach the caller.
            if (!AppFeatures.FeatureGate.eWgirByVv(52))
            {
                return;
            }

            try
            {
                // Same index rule as the reverb setter: -1 means all sets, and any other value
                // must be below FAudioStreamsCount.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    ApplyDynamicAmplify(this.dsAudioEffects1, id, attackTime, maxAmplification, releaseTime);
                    ApplyDynamicAmplify(this.dsAudioEffects2, id, attackTime, maxAmplification, releaseTime);
                    ApplyDynamicAmplify(this.dsAudioEffects3, id, attackTime, maxAmplification, releaseTime);
                    ApplyDynamicAmplify(this.dsAudioEffects4, id, attackTime, maxAmplification, releaseTime);
                    return;
                }

                switch (streamIndex)
                {
                    case 0:
                        ApplyDynamicAmplify(this.dsAudioEffects1, id, attackTime, maxAmplification, releaseTime);
                        break;
                    case 1:
                        ApplyDynamicAmplify(this.dsAudioEffects2, id, attackTime, maxAmplification, releaseTime);
                        break;
                    case 2:
                        ApplyDynamicAmplify(this.dsAudioEffects3, id, attackTime, maxAmplification, releaseTime);
                        break;
                    case 3:
                        ApplyDynamicAmplify(this.dsAudioEffects4, id, attackTime, maxAmplification, releaseTime);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns DynamicAmplify current amplify value.
        /// </summary>
        /// <param name="streamIndex">Stream index. -1 = global effects.</param>
        /// <param name="id">Effect id.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
        {
            // Stays 0 when the index is rejected, when the id is out of range in every set read,
            // or when the first read throws.
            double result = 0d;

            try
            {
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
                {
                    return result;
                }

                // Each read overwrites result, so the last set whose filter count exceeds id wins.
                // For example, if id 2 exists only in sets 1 and 3, set 3's value is returned. If
                // a later read throws, the value from an earlier set is returned.
                if (streamIndex == -1)
                {
                    ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects1, id, ref result);
                    ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects2, id, ref result);
                    ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects3, id, ref result);
                    ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects4, id, ref result);
                    return result;
                }

                switch (streamIndex)
                {
                    case 0:
                        ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects1, id, ref result);
                        break;
                    case 1:
                        ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects2, id, ref result);
                        break;
                    case 2:
                        ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects3, id, ref result);
                        break;
                    case 3:
                        ReadDynamicAmplifyCurrentAmp(this.dsAudioEffects4, id, ref result);
                        break;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Writes the four reverb properties to filter id of one effects set. Ids at or above
        /// Filters_Count are ignored. A negative id is not rejected here and goes straight to
        /// Filters_Get, where anything thrown is swallowed by the caller's catch.
        /// </summary>
        private static void ApplyWavesReverb(VisioForge.MediaFramework.Classes.DSAudioEffects effects, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            if (id >= effects.Filters_Count())
            {
                return;
            }

            // Filters_Get is called once per property, so each assignment looks the filter up
            // again. If a later lookup throws, the properties already written stay changed.
            effects.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
            effects.Filters_Get(id).DS_WavesReverb_InGain = inGain;
            effects.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
            effects.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
        }

        /// <summary>
        /// Writes attack time, maximum amplification and release time to filter id of one set. It
        /// follows the same id rule as ApplyWavesReverb.
        /// </summary>
        private static void ApplyDynamicAmplify(VisioForge.MediaFramework.Classes.DSAudioEffects effects, int id, int attackTime, int maxAmplification, int releaseTime)
        {
            if (id >= effects.Filters_Count())
            {
                return;
            }

            effects.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
            effects.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
            effects.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
        }

        /// <summary>
        /// Leaves value untouched when id is out of range. This lets the caller keep a value read
        /// from an earlier set, or its initial 0.
        /// </summary>
        private static void ReadDynamicAmplifyCurrentAmp(VisioForge.MediaFramework.Classes.DSAudioEffects effects, int id, ref double value)
        {
            if (id >= effects.Filters_Count())
            {
                return;
            }

            value = effects.Filters_Get(id).DynamicAmplify_CurrentAmplification;
        }

        #endregion

        #endregion
    }
}
