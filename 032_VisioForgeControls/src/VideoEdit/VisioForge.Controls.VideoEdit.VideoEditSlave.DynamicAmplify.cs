using System;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.AudioEffects;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VideoEditSlave
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Number of streams covered when streamIndex is -1. It matches cases 0 through 7 in
        /// GetAudioEffectsStream.
        /// </summary>
        private const int AudioEffectsStreamCount = 8;

        /// <summary>
        /// Specify an audio filter with real-time parameters.
        /// </summary>
        /// <remarks>
        /// Implements a digital reverberation processor for DXMediaFramework's Audio datastreams by simulating the conditions 
        /// of an actual room, including the effects of the room's size and the sound-reflecting qualities of its walls.. 
        /// The actual behavior of sound waves (including phase effects) are not implemented. 
        /// </remarks>
        /// <param name="streamIndex">Stream Index: -1 All, 0 Audio, 1 Video, 2 Text, 3 Transition, 4 Audio+Mute, 5 Video+Mute, 6 Text+Mute, 7 VU Meter</param>
        /// <param name="id">Object index</param>
        /// <param name="highFreqRTRatio">A high-frequency reverberation time ratio. Value must be in the range 0.001 to 0.999. </param>
        /// <param name="inGain">The input gain, in decibels. Value must be in the range -96 to 0. </param>
        /// <param name="reverbMix">A reverb mix level. Value must be in the range -96 to 0. </param>
        /// <param name="reverbTime">A reverb mix time. Value must be in the range 0.001 to 3000.</param>
        public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            // Any exception is swallowed, so the caller never sees a failure. In the all-streams
            // loop, streams updated before the exception keep their new values, and later ones are
            // not touched.
            try
            {
                if (streamIndex == -1)
                {
                    // Visits indexes 0 to 7 in order, the same id on each stream.
                    for (int i = 0; i < AudioEffectsStreamCount; i++)
                    {
                        SetWavesReverb(GetAudioEffectsStream(i), id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    }
                }
                else
                {
                    DSAudioEffects effects = GetAudioEffectsStream(streamIndex);
                    // An index outside 0 to 7 maps to null and is skipped without error.
                    if (effects != null)
                    {
                        SetWavesReverb(effects, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Specify an audio filter with real-time parameters.
        /// </summary>
        /// <remarks>
        /// Play DXMediaFramework's Audio datastreams through a software amplifier processing unit. 
        /// A user-specified amount of amplification, up to 20dB, is applied to the output 
        /// signal when signal levels fall within an adaptive noise-floor based range. 
        /// This unit resembles a limited-range automatic-gain-control (AGC) processor that 
        /// gently ramps up the gain of the audio signal as the level drops below a 
        /// predefined threshold. The amplifier controls impart a low pass filter effect 
        /// to the resulting signal, so additional filtering may not be necessary. 
        /// You may want to match the release time constant with the natural reverberation 
        /// time of the environment and match the attack time constant to a lag time in 
        /// turning on the levels in the environment.
        /// </remarks>
        /// <param name="streamIndex">Stream Index: -1 All, 0 Audio, 1 Video, 2 Text, 3 Transition, 4 Audio+Mute, 5 Video+Mute, 6 Text+Mute, 7 VU Meter</param>
        /// <param name="id">Object index</param>
        /// <param name="attackTime">The new attack time constant of the amplifier, in milliseconds. Value must be in the range 1 to 1000.</param>
        /// <param name="maxAmplification">The new maximum gain that will be applied by the amplifier, in decibels. Value must be in the range 0 to 20.</param>
        /// <param name="releaseTime">The new release time of the amplifier, in milliseconds. Value must be in the range 1 to 5000.</param>
        public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
        {
            try
            {
                if (streamIndex == -1)
                {
                    for (int i = 0; i < AudioEffectsStreamCount; i++)
                    {
                        SetDynamicAmplify(GetAudioEffectsStream(i), id, attackTime, maxAmplification, releaseTime);
                    }
                }
                else
                {
                    DSAudioEffects effects = GetAudioEffectsStream(streamIndex);
                    if (effects != null)
                    {
                        SetDynamicAmplify(effects, id, attackTime, maxAmplification, releaseTime);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a stream index to its effects object. Any index outside 0 to 7, including -1,
        /// yields null, so callers must handle -1 themselves.
        /// </summary>
        private DSAudioEffects GetAudioEffectsStream(int streamIndex)
        {
            switch (streamIndex)
            {
                case 0:
                    return Bv9JHJlWTR;
                case 1:
                    return audioStreamEffects1;
                case 2:
                    return audioStreamEffects2;
                case 3:
                    return audioStreamEffects3;
                case 4:
                    return audioStreamEffects4;
                case 5:
                    return audioStreamEffects5;
                case 6:
                    return audioStreamEffects6;
                case 7:
                    return audioStreamEffects7;
                default:
                    return null;
            }
        }

        private static void SetWavesReverb(DSAudioEffects effects, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
        {
            // Ids at or beyond the filter count are skipped silently. For example, with 3 filters,
            // ids 0 to 2 are updated and id 3 does nothing.
            if (id >= effects.Filters_Count())
            {
                return;
            }

            // The values are passed through unchecked, so the documented ranges are not enforced
            // here. Each property write looks the filter up again by id.
            effects.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
            effects.Filters_Get(id).DS_WavesReverb_InGain = inGain;
            effects.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
            effects.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
        }

        private static void SetDynamicAmplify(DSAudioEffects effects, int id, int attackTime, int maxAmplification, int releaseTime)
        {
            // Same bound as SetWavesReverb. An id equal to or above Filters_Count() leaves the
            // stream unchanged.
            if (id >= effects.Filters_Count())
            {
                return;
            }

            // The integer times and gain are assigned unchanged. Range limits from the public
            // method's docs are not applied here.
            effects.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
            effects.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
            effects.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
        }
    }
}
