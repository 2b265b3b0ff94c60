/*
 * Copies echo, flanger and gargle parameter values from the caller into audio effect filters held
 * by MediaPlayerSlave, with one method per effect. Each method first asks AppFeatures.FeatureGate
 * whether its key is restricted and returns if so. It then picks a target: stream indexes 0 to 3
 * map to dsAudioEffects1 to dsAudioEffects4 when they are below FAudioStreamsCount, and -1 updates
 * all four holders. Inside a holder, the filter is found by id through Filters_Get after id is
 * checked against Filters_Count. The methods return nothing, and any exception raised after the
 * gate check is swallowed, so a failed update is silent to the caller.
 */
using System;
using System.Runtime.CompilerServices;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Writes feedback, leftDelay, rightDelay, panDelayUseMax and wetDryMix into the echo
        /// properties of one filter, or of the same-id filter in every holder when streamIndex is
        /// -1. Indexes outside both cases change nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay,
            float panDelay, bool panDelayUseMax, float wetDryMix)
        {
            // The gate is consulted outside the try block, so an exception from IsRestricted
            // reaches the caller. A restricted result returns before any filter is touched. Each
            // effect method passes its own key: 28 here, 32 for flanger and 36 for gargle.
            if (AppFeatures.FeatureGate.IsRestricted(28))
                return;
            // Everything below is wrapped so that a throw from Filters_Count, Filters_Get or a
            // property setter is discarded by the empty catch. Setters that ran before the throw
            // keep their new values, so a filter can be left partly updated.
            try
            {
                // A stream index is used only if it is non-negative and below FAudioStreamsCount.
                // With FAudioStreamsCount = 2, index 1 passes and index 3 is rejected even though
                // dsAudioEffects4 exists. Index -1 fails this test and goes to the all-holders
                // branch.
                if (streamIndex >= 0 && streamIndex < this.FAudioStreamsCount)
                {
                    // Index 0 to 3 selects dsAudioEffects1 to dsAudioEffects4. The holder names
                    // count from one while the index counts from zero.
                    switch (streamIndex)
                    {
                        case 0:
                            // Only the upper bound of id is checked, against this holder's own
                            // filter count. An id at or past that count makes the case a no-op.
                            if (id < this.dsAudioEffects1.Filters_Count())
                            {
                                // Filters_Get(id) is called again for every property rather than
                                // held in a local, so each assignment does its own lookup.
                                this.dsAudioEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.dsAudioEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.dsAudioEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.dsAudioEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.dsAudioEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                                break;
                            }
                            break;

                        case 1:
                            if (id < this.dsAudioEffects2.Filters_Count())
                            {
                                this.dsAudioEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.dsAudioEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.dsAudioEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.dsAudioEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.dsAudioEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;

                        case 2:
                            if (id < this.dsAudioEffects3.Filters_Count())
                            {
                                this.dsAudioEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.dsAudioEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.dsAudioEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.dsAudioEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.dsAudioEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;

                        case 3:
                            if (id < this.dsAudioEffects4.Filters_Count())
                            {
                                this.dsAudioEffects4.Filters_Get(id).DS_Echo_Feedback = feedback;
                                this.dsAudioEffects4.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                                this.dsAudioEffects4.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                                this.dsAudioEffects4.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                                this.dsAudioEffects4.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                            }
                            break;

                        // Reached only when FAudioStreamsCount is above 4 and the index is 4 or
                        // more. The index passes the range test, but no holder is mapped to it, so
                        // nothing changes.
                        default:
                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // -1 broadcasts to all four holders without looking at FAudioStreamsCount, and
                    // each holder checks id separately. If dsAudioEffects1 has 3 filters and
                    // dsAudioEffects2 has 1, id 2 updates dsAudioEffects1 but skips
                    // dsAudioEffects2. Other negative indexes, such as -2, match neither branch
                    // and change nothing.
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        this.dsAudioEffects1.Filters_Get(id).DS_Echo_Feedback = feedback;
                        this.dsAudioEffects1.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                        this.dsAudioEffects1.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                        this.dsAudioEffects1.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                        this.dsAudioEffects1.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                    }
                    // This is not an else, so a holder that lacks the id does not stop the later
                    // holders from being updated.
                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).DS_Echo_Feedback = feedback;
                        this.dsAudioEffects2.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                        this.dsAudioEffects2.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                        this.dsAudioEffects2.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                        this.dsAudioEffects2.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                    }
                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).DS_Echo_Feedback = feedback;
                        this.dsAudioEffects3.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                        this.dsAudioEffects3.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                        this.dsAudioEffects3.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                        this.dsAudioEffects3.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                    }
                    if (id < this.dsAudioEffects4.Filters_Count())
                    {
                        this.dsAudioEffects4.Filters_Get(id).DS_Echo_Feedback = feedback;
                        this.dsAudioEffects4.Filters_Get(id).DS_Echo_LeftDelay = leftDelay;
                        this.dsAudioEffects4.Filters_Get(id).DS_Echo_PanDelay_UseMax = panDelayUseMax;
                        this.dsAudioEffects4.Filters_Get(id).DS_Echo_RightDelay = rightDelay;
                        this.dsAudioEffects4.Filters_Get(id).DS_Echo_WetDryMix = wetDryMix;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets delay, depth, feedback, frequency, phase, waveformTriangle and wetDryMix on the
        /// flanger properties of the chosen filter. It uses the same gate, target selection and
        /// silent failure as the echo method. phase is passed as an int, while the other values are
        /// float or bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            // A restricted result for key 32 returns at once, before the try, as in the echo
            // method.
            if (AppFeatures.FeatureGate.IsRestricted(32))
                return;
            try
            {
                // This is the same range test as in the echo method. An index from 0 to
                // FAudioStreamsCount - 1 picks a holder in the switch, -1 falls to the else
                // branch, and any other value is ignored.
                if (streamIndex >= 0 && streamIndex < this.FAudioStreamsCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            {
                                // Each case is braced into its own block. The id test again bounds
                                // id only from above, using this holder's filter count.
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    // If one of these setters throws, the remaining assignments in
                                    // this block and any later holders are skipped, and the catch
                                    // hides the failure.
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Delay = delay;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Depth = depth;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Phase = phase;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                                }
                                break;
                            }
                        case 1:
                            {
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Delay = delay;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Depth = depth;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Phase = phase;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                                }
                                break;
                            }
                        case 2:
                            {
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Delay = delay;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Depth = depth;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Phase = phase;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                                }
                                break;
                            }
                        case 3:
                            {
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Delay = delay;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Depth = depth;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Feedback = feedback;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Frequency = frequency;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Phase = phase;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                                    this.dsAudioEffects4.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                                }
                                break;
                            }
                        // An index of 4 or more that is still below FAudioStreamsCount lands here
                        // and changes nothing.
                        default:
                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // In the broadcast branch, every holder whose Filters_Count exceeds id gets
                    // the same flanger values, whatever the value of FAudioStreamsCount.
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Delay = delay;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Depth = depth;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Feedback = feedback;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Frequency = frequency;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Phase = phase;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                        this.dsAudioEffects1.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                    }
                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Delay = delay;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Depth = depth;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Feedback = feedback;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Frequency = frequency;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Phase = phase;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                        this.dsAudioEffects2.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                    }
                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Delay = delay;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Depth = depth;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Feedback = feedback;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Frequency = frequency;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Phase = phase;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                        this.dsAudioEffects3.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                    }
                    if (id < this.dsAudioEffects4.Filters_Count())
                    {
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Delay = delay;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Depth = depth;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Feedback = feedback;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Frequency = frequency;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Phase = phase;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_Waveform_Triangle = waveformTriangle;
                        this.dsAudioEffects4.Filters_Get(id).DS_Flanger_WetDryMix = wetDryMix;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the gargle rate and waveform flag on the chosen filter. The control flow uses early
        /// returns instead of guarded blocks, unlike the echo and flanger methods. For a
        /// non-negative FAudioStreamsCount it reaches the same targets: indexes 0 to 3 below the
        /// count pick one holder, -1 updates all four, and anything else changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, bool waveFormTriangle)
        {
            // A restricted result for key 36 returns before the try, so no filter is touched.
            if (AppFeatures.FeatureGate.IsRestricted(36))
                return;
            try
            {
                // This branch takes indexes at or past FAudioStreamsCount. -1 enters it only when
                // FAudioStreamsCount is -1 or less. With FAudioStreamsCount = 2, -1 >= 2 is false,
                // so -1 goes to the switch's default case instead.
                if (streamIndex >= this.FAudioStreamsCount)
                {
                    // An out-of-range index other than -1, for example 5 with FAudioStreamsCount =
                    // 2, returns without touching any filter.
                    if (streamIndex != -1)
                    {
                        return;
                    }
                    // Broadcasts to the four holders, each gated by its own filter count, as in
                    // the other two methods.
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        this.dsAudioEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.dsAudioEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }
                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.dsAudioEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }
                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.dsAudioEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }
                    // For the last holder the id test is turned into an early return, which has
                    // the same effect as skipping the block.
                    if (id >= this.dsAudioEffects4.Filters_Count())
                    {
                        return;
                    }
                    this.dsAudioEffects4.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                    this.dsAudioEffects4.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                }
                else
                {
                    // Indexes below FAudioStreamsCount, including every negative one, are
                    // dispatched here. There is no separate non-negative check, so negative
                    // indexes reach the default case.
                    switch (streamIndex)
                    {
                        case 0:
                            {
                                // A return here leaves the whole method from inside the try.
                                // Because no code follows the switch, this acts the same as a
                                // break.
                                if (id >= this.dsAudioEffects1.Filters_Count())
                                {
                                    return;
                                }
                                this.dsAudioEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                this.dsAudioEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                break;
                            }
                        case 1:
                            {
                                if (id >= this.dsAudioEffects2.Filters_Count())
                                {
                                    return;
                                }
                                this.dsAudioEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                this.dsAudioEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                break;
                            }
                        case 2:
                            {
                                if (id >= this.dsAudioEffects3.Filters_Count())
                                {
                                    return;
                                }
                                this.dsAudioEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                this.dsAudioEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                break;
                            }
                        case 3:
                            {
                                if (id >= this.dsAudioEffects4.Filters_Count())
                                {
                                    return;
                                }
                                this.dsAudioEffects4.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                this.dsAudioEffects4.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                break;
                            }
                        // Reached by any negative index when FAudioStreamsCount is 0 or more, and
                        // by indexes of 4 and above that are still below FAudioStreamsCount.
                        default:
                            {
                                // Negative indexes other than -1, and indexes of 4 or higher,
                                // return here, so only -1 continues. This is the usual path for
                                // -1, for example with FAudioStreamsCount = 2.
                                if (streamIndex != -1)
                                {
                                    return;
                                }
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    this.dsAudioEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    this.dsAudioEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                    this.dsAudioEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                }
                                // This is the same inverted test as in the first branch: there is
                                // no dsAudioEffects4 write when id is at or past that holder's
                                // filter count.
                                if (id >= this.dsAudioEffects4.Filters_Count())
                                {
                                    return;
                                }
                                this.dsAudioEffects4.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                                this.dsAudioEffects4.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
