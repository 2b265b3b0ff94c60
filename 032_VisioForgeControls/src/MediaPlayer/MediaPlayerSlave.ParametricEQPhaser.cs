/*
 * Sets the parameters of three audio effects (parametric EQ, phase invert and phaser) on filter
 * slot id in one of four per-stream effect holders, _audioEffects0 to _audioEffects3. All three
 * methods take the same path. The stream index is checked against _audioStreamCount. A switch then
 * picks one holder, or all four in turn for -1. Each holder is written only when id is below its
 * own Filters_Count(). The methods only store values on the filter objects returned by
 * Filters_Get, and each body sits inside a try with an empty catch, so a call returns nothing and
 * reports no failure.
 */
using System;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.Types;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Audio Effects

        /// <summary>
        /// Apply parametric EQ
        /// </summary>
        /// <param name="streamIndex">Index mode</param>
        /// <param name="id">Effect index</param>
        /// <param name="frequency">Central frequency</param>
        /// <param name="gain">Gain</param>
        /// <param name="q">Q</param>
        /// <param name="separate">Separate the audio for each channel?</param>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            // The empty catch at the end of this try discards any exception from Filters_Count,
            // Filters_Get or a property setter. A call that fails partway therefore looks the same
            // to the caller as one that succeeds, and there is no return value to check.
            try
            {
                // Only -1 or a value below _audioStreamCount gets past this check; anything else returns
                // with no change. A value that passes but is not -1, 0, 1, 2 or 3 matches no case
                // below and also changes nothing.
                if (streamIndex < this._audioStreamCount || streamIndex == -1)
                {
                    // The switch maps the index to a holder: 0 to 3 pick _audioEffects0 to
                    // _audioEffects3 by number, and -1 walks all four. For example, streamIndex 2
                    // with _audioStreamCount 3 passes the check above and writes only
                    // _audioEffects2.
                    switch (streamIndex)
                    {
                        // For -1 the check above passes without consulting _audioStreamCount, so
                        // all four holders are written even when fewer streams exist. With
                        // _audioStreamCount 1, holders 1 to 3 are still updated if id fits within
                        // their filter counts.
                        case -1:
                            // Each holder is bounded by its own Filters_Count, and the four checks
                            // are independent. With id 2, if holder 0 has three filters and holder
                            // 1 has two, holder 0 is updated and holder 1 is skipped, while
                            // holders 2 and 3 are still tried. The comparison bounds id only from
                            // above, so a negative id reaches Filters_Get as it is.
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                // Filters_Get(id) is looked up again for each of the four
                                // properties. The setters run in sequence inside the shared try,
                                // so if one throws, the properties already set on this filter keep
                                // their new values, and the rest of this filter and all later
                                // holders stay unchanged.
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            // Holder 1 is tried whether or not holder 0 had a filter at id; a
                            // short filter list in one holder does not stop the others.
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            // Holder 3 is written last in this branch, so an exception in any
                            // earlier holder means it is never reached, because the catch sits
                            // outside the switch.
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            // Leaving here means -1 writes each holder at most once. The
                            // single-stream cases below repeat these blocks one holder at a time.
                            break;
                        // Cases 0 to 3 each repeat the matching block from the -1 branch for a
                        // single holder, so a change to the EQ properties has to be made in all
                        // five places to keep the paths in step.
                        case 0:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects0.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects1.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects2.Filters_Get(id).ParametricEQ_Separate = separate;
                            }
                            break;
                        // Case 3 is reached only when _audioStreamCount is 4 or more, since the
                        // index must be below it to pass the check.
                        case 3:
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Gain = gain;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Q = q;
                                this._audioEffects3.Filters_Get(id).ParametricEQ_Separate = separate;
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
        /// Invert phase
        /// </summary>
        /// <param name="streamIndex">Index mode</param>
        /// <param name="id">Effect index</param>
        /// <param name="invert">Set true to invert the signal</param>
        /// <param name="separate">Separate the audio for each channel?</param>
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {
            // Like the parametric EQ method, the whole body is wrapped so that any exception is
            // discarded. Only two properties are set per filter: the invert flag and the separate
            // flag.
            try
            {
                // Same rule as the other effects: the index must be -1 or below _audioStreamCount.
                // Passing values outside -1 to 3 fall through the switch with no effect.
                if (streamIndex < this._audioStreamCount || streamIndex == -1)
                {
                    // Holder selection matches the other two methods: 0 to 3 pick one holder and
                    // -1 picks all four.
                    switch (streamIndex)
                    {
                        // For -1 the stream count is not consulted, and each holder's id check is
                        // separate. For example, id 0 updates every holder that has at least one
                        // filter.
                        case -1:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                // Invert is written before Separate. If the first setter throws,
                                // Separate keeps its old value on this filter and no later holder
                                // is reached.
                                this._audioEffects0.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects0.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        // Single-stream cases touch only their own holder. Filters at the same id
                        // in the other holders keep their previous phase settings.
                        case 0:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                this._audioEffects0.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects0.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects1.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects2.Filters_Get(id).PhaseInvert_Separate = separate;
                            }
                            break;
                        // Needs _audioStreamCount of at least 4 to get here, as with the other
                        // methods' case 3.
                        case 3:
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).PhaseInvert_Invert = invert;
                                this._audioEffects3.Filters_Get(id).PhaseInvert_Separate = separate;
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
        /// Apply phaser effect
        /// </summary>
        /// <param name="streamIndex">Index mode</param>
        /// <param name="id">Effect index</param>
        /// <param name="depth">Depth</param>
        /// <param name="dryWetRatio">Dry ratio</param>
        /// <param name="feedback">Feedback</param>
        /// <param name="frequency">Frequency</param>
        /// <param name="separate">Separate the audio for each channel?</param>
        /// <param name="stages">Stages</param>
        /// <param name="startPhase">Start phase</param>
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // The byte parameters depth, dryWetRatio, feedback and stages are limited to 0 to 255
            // by their type before they reach the filters. frequency and startPhase are floats
            // with no range check in this method.
            try
            {
                // The index must be -1 or below _audioStreamCount. A value that passes but lies outside
                // -1 to 3 matches no case and changes nothing.
                if (streamIndex < this._audioStreamCount || streamIndex == -1)
                {
                    // Selection by stream index uses the same mapping as the parametric EQ and
                    // phase invert methods, including the extra -1 case that covers every holder.
                    switch(streamIndex)
                    {
                        // With -1, the seven phaser values are copied into filter id of each
                        // holder whose Filters_Count exceeds id, regardless of _audioStreamCount.
                        case -1:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                // The setters run in the order depth, dry/wet ratio, feedback,
                                // frequency, stages, start phase, separate. This differs from the
                                // method's parameter list, where separate comes before stages. A
                                // throw partway leaves the earlier values set and the later ones
                                // untouched.
                                this._audioEffects0.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects0.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects0.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects0.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects0.Filters_Get(id).Phaser_Separate = separate;
                            }
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects1.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects1.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects1.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects1.Filters_Get(id).Phaser_Separate = separate;
                            }
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects2.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects2.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects2.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects2.Filters_Get(id).Phaser_Separate = separate;
                            }
                            // As in the other methods, holder 3 is tried even if holders 0 to 2
                            // had no filter at id, and it is skipped only by its own count check
                            // or by an earlier exception.
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects3.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects3.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects3.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects3.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;
                        // Case 0 updates only _audioEffects0 and needs _audioStreamCount of at
                        // least 1 to get here.
                        case 0:
                            if (id < this._audioEffects0.Filters_Count())
                            {
                                this._audioEffects0.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects0.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects0.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects0.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects0.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects0.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects0.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this._audioEffects1.Filters_Count())
                            {
                                this._audioEffects1.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects1.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects1.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects1.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects1.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects1.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects1.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this._audioEffects2.Filters_Count())
                            {
                                this._audioEffects2.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects2.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects2.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects2.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects2.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects2.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects2.Filters_Get(id).Phaser_Separate = separate;
                            }
                            break;
                        // Case 3 is reached only when _audioStreamCount is 4 or more.
                        case 3:
                            if (id < this._audioEffects3.Filters_Count())
                            {
                                this._audioEffects3.Filters_Get(id).Phaser_Depth = depth;
                                this._audioEffects3.Filters_Get(id).Phaser_DryWetRatio = dryWetRatio;
                                this._audioEffects3.Filters_Get(id).Phaser_Feedback = feedback;
                                this._audioEffects3.Filters_Get(id).Phaser_Frequency = frequency;
                                this._audioEffects3.Filters_Get(id).Phaser_Stages = stages;
                                this._audioEffects3.Filters_Get(id).Phaser_StartPhase = startPhase;
                                this._audioEffects3.Filters_Get(id).Phaser_Separate = separate;
                            }
                            // Nothing runs after the switch. The method returns without saying
                            // whether any filter was found or changed, so a caller that needs
                            // confirmation has to inspect the filters itself.
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
