/*
 * Writes audio effect settings onto numbered filters inside four effect objects, dsAudioEffects1
 * through dsAudioEffects4, with one object per audio stream. Each of the three public methods
 * checks a feature gate, then picks its target objects from the stream index: -1 means all four,
 * and 0 to 3 means one, but only while the index is below FAudioStreamsCount. Within each target,
 * a filter id is only written when it is below that object's Filters_Count(). Any exception in the
 * writes is caught and discarded, so a caller gets no return value or error to show whether
 * anything changed.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave: IDisposable
    {
        /// <summary>
        /// Sets the parametric EQ frequency, gain, Q and separate flag on filter id of the chosen
        /// stream's effect object. For example, with streamIndex 1, id 2 and FAudioStreamsCount 2,
        /// only dsAudioEffects2 filter 2 is written, and only if that object holds at least three
        /// filters. With FAudioStreamsCount 1, the same call writes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            // The method leaves without writing anything when Check(92) returns true.
            // Audio_Effects_Phaser below uses the opposite polarity, returning when its check is
            // false, so keep each method's test as it stands when changing the gates.
            if (AppFeatures.FeatureGate.Check(92))
            {
                return;
            }

            // The empty catch swallows every exception from the writes below, including any from
            // Filters_Count or Filters_Get. A failure part way through a group leaves the earlier
            // property writes applied and the later ones skipped.
            try
            {
                // A stream index of -1 broadcasts to all four effect objects regardless of
                // FAudioStreamsCount. Each object is tested on its own, so one with too few
                // filters is skipped while the others are still updated. For example, with filter
                // counts 3, 1, 3 and 0 and id 2, only dsAudioEffects1 and dsAudioEffects3 change.
                if (streamIndex == -1)
                {
                    // Only the upper bound of id is compared here, against this object's own
                    // filter count.
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        // Each property goes through its own Filters_Get(id) call, and the four
                        // writes are separate steps rather than one update.
                        this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Q = q;
                        this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Q = q;
                        this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Q = q;
                        this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
                    }

                    if (id < this.dsAudioEffects4.Filters_Count())
                    {
                        this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Frequency = frequency;
                        this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Gain = gain;
                        this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Q = q;
                        this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Separate = separate;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < FAudioStreamsCount)
                {
                    // Stream 0 maps to dsAudioEffects1, up to stream 3 mapping to dsAudioEffects4.
                    // An index that passes the range check but is 4 or more matches no case and
                    // changes nothing. Any negative index other than -1 fails the range check and
                    // is ignored.
                    switch (streamIndex)
                    {
                        case 0:
                            // The count check is repeated per case because each effect object can
                            // hold a different number of filters.
                            if (id < this.dsAudioEffects1.Filters_Count())
                            {
                                this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Q = q;
                                this.dsAudioEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;

                        case 1:
                            if (id < this.dsAudioEffects2.Filters_Count())
                            {
                                this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Q = q;
                                this.dsAudioEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;

                        case 2:
                            if (id < this.dsAudioEffects3.Filters_Count())
                            {
                                this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Q = q;
                                this.dsAudioEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;

                        case 3:
                            if (id < this.dsAudioEffects4.Filters_Count())
                            {
                                this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Gain = gain;
                                this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Q = q;
                                this.dsAudioEffects4.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the phase invert flag and separate flag on filter id, using the same stream
        /// selection as the EQ method above. For example, streamIndex -1 with id 0 flips the flag
        /// on the first filter of every effect object that holds at least one filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {
            // The method returns without changes when Check(96) returns true. The polarity matches
            // the EQ method, not the phaser.
            if (AppFeatures.FeatureGate.Check(96))
            {
                return;
            }

            // As above, exceptions from the writes are discarded. Invert and separate are set in
            // that order, so a failure on the second write leaves only the first applied.
            try
            {
                // Broadcast mode ignores FAudioStreamsCount and tests each of the four objects'
                // filter counts independently.
                if (streamIndex == -1)
                {
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        this.dsAudioEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.dsAudioEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.dsAudioEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.dsAudioEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
                    }

                    if (id < this.dsAudioEffects4.Filters_Count())
                    {
                        this.dsAudioEffects4.Filters_Get(id).PhaseInvert_Invert = invert;
                        this.dsAudioEffects4.Filters_Get(id).PhaseInvert_Separate = separate;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < FAudioStreamsCount)
                {
                    // Only indices 0 to 3 have cases. A valid index above 3 falls through the
                    // switch without effect.
                    switch (streamIndex)
                    {
                        case 0:
                            if (id < this.dsAudioEffects1.Filters_Count())
                            {
                                this.dsAudioEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.dsAudioEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;

                        case 1:
                            if (id < this.dsAudioEffects2.Filters_Count())
                            {
                                this.dsAudioEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.dsAudioEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;

                        case 2:
                            if (id < this.dsAudioEffects3.Filters_Count())
                            {
                                this.dsAudioEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.dsAudioEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;

                        case 3:
                            if (id < this.dsAudioEffects4.Filters_Count())
                            {
                                this.dsAudioEffects4.Filters_Get(id).PhaseInvert_Invert = invert;
                                this.dsAudioEffects4.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the phaser parameters on filter id. Depth, dry/wet ratio, feedback and stages are
        /// bytes, so callers can only pass 0 to 255 for them. Frequency and start phase are floats
        /// passed through unchanged. Stream selection follows the same -1 or 0 to 3 rule as the
        /// other two methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // Unlike the EQ and phase invert methods, this method proceeds only when Check(100)
            // returns true and returns when it is false.
            if (!AppFeatures.FeatureGate.Check(100))
            {
                return;
            }

            // Exceptions from any of the seven writes are swallowed. Because the separate flag is
            // written last, a failure earlier in the group leaves it at its previous value.
            try
            {
                // With -1, every effect object whose filter count exceeds id gets all seven phaser
                // values. Objects with fewer filters are left untouched.
                if (streamIndex == -1)
                {
                    if (id < this.dsAudioEffects1.Filters_Count())
                    {
                        // Seven properties are set one at a time through repeated Filters_Get(id)
                        // calls. Their order here is depth, dry/wet, feedback, frequency, stages,
                        // start phase, then separate.
                        this.dsAudioEffects1.Filters_Get(id).Phaser_Depth = depth;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_Feedback = feedback;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_Frequency = frequency;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_Stages = stages;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_StartPhase = startPhase;
                        this.dsAudioEffects1.Filters_Get(id).Phaser_Separate = separate;
                    }

                    if (id < this.dsAudioEffects2.Filters_Count())
                    {
                        this.dsAudioEffects2.Filters_Get(id).Phaser_Depth = depth;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_Feedback = feedback;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_Frequency = frequency;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_Stages = stages;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_StartPhase = startPhase;
                        this.dsAudioEffects2.Filters_Get(id).Phaser_Separate = separate;
                    }

                    if (id < this.dsAudioEffects3.Filters_Count())
                    {
                        this.dsAudioEffects3.Filters_Get(id).Phaser_Depth = depth;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_Feedback = feedback;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_Frequency = frequency;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_Stages = stages;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_StartPhase = startPhase;
                        this.dsAudioEffects3.Filters_Get(id).Phaser_Separate = separate;
                    }

                    if (id < this.dsAudioEffects4.Filters_Count())
                    {
                        this.dsAudioEffects4.Filters_Get(id).Phaser_Depth = depth;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_Feedback = feedback;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_Frequency = frequency;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_Stages = stages;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_StartPhase = startPhase;
                        this.dsAudioEffects4.Filters_Get(id).Phaser_Separate = separate;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < FAudioStreamsCount)
                {
                    // Maps stream 0 to 3 onto dsAudioEffects1 to dsAudioEffects4. For example,
                    // with FAudioStreamsCount 3, index 3 fails the range check before reaching
                    // case 3, so dsAudioEffects4 is only reachable here when at least four streams
                    // are counted.
                    switch (streamIndex)
                    {
                        case 0:
                            // Each case re-checks id against its own object's filter count, since
                            // counts can differ between streams.
                            if (id < this.dsAudioEffects1.Filters_Count())
                            {
                                this.dsAudioEffects1.Filters_Get(id).Phaser_Depth = depth;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_Feedback = feedback;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_Frequency = frequency;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_Stages = stages;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this.dsAudioEffects1.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;

                        case 1:
                            if (id < this.dsAudioEffects2.Filters_Count())
                            {
                                this.dsAudioEffects2.Filters_Get(id).Phaser_Depth = depth;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_Feedback = feedback;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_Frequency = frequency;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_Stages = stages;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this.dsAudioEffects2.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;

                        case 2:
                            if (id < this.dsAudioEffects3.Filters_Count())
                            {
                                this.dsAudioEffects3.Filters_Get(id).Phaser_Depth = depth;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_Feedback = feedback;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_Frequency = frequency;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_Stages = stages;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this.dsAudioEffects3.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;

                        case 3:
                            // The last case has the same guard; an id equal to or above
                            // dsAudioEffects4's filter count leaves it unchanged.
                            if (id < this.dsAudioEffects4.Filters_Count())
                            {
                                this.dsAudioEffects4.Filters_Get(id).Phaser_Depth = depth;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_Feedback = feedback;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_Frequency = frequency;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_Stages = stages;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this.dsAudioEffects4.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
