#pragma warning disable CS0618

namespace VisioForge.Controls.MediaPlayer
{
    #region References

    using System;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;

    using VisioForge.MediaFramework.DSP;
    using VisioForge.Shared.MediaFoundation;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using Serilog;

    #endregion

    /// <summary>
    /// MediaPlayerX Core Engine (for custom controls development).
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Members - Public

        /// <summary>
        /// Sets the phaser effect parameters.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Filter id</param>
        /// <param name="depth">Depth</param>
        /// <param name="dryWetRatio">Dry-Wet ratio</param>
        /// <param name="feedback">Feedback</param>
        /// <param name="frequency">Frequency</param>
        /// <param name="separate">Separate</param>
        /// <param name="stages">Stages</param>
        /// <param name="startPhase">Start phase</param>
        public void Audio_Effects_Phaser(
            int streamIndex,
            int id,
            byte depth,
            byte dryWetRatio,
            byte feedback,
            float frequency,
            bool separate,
            byte stages,
            float startPhase)
        {
            // The whole body sits in one try, so a throw from any filter ends the call at that
            // point. Settings already pushed stay in place, the rest are not applied, and the
            // caller never sees the exception.
            try
            {
                // Only an index below totalAudioStreams reaches the switch, and -1 is held back for the
                // all-streams branch. An index at or above totalAudioStreams, or one the switch has no
                // case for (such as -2 or 4), changes nothing and raises no error.
                if (streamIndex < totalAudioStreams
                    && streamIndex != -1)
                {
                    // Each case repeats the same steps for one processor field, so a change to how
                    // a phaser is set must be made in all four cases and in the four blocks of the
                    // -1 branch as well.
                    switch (streamIndex)
                    {
                        // Example: with totalAudioStreams at 2, streamIndex 0 lands here and 1
                        // lands in case 1. Indexes 2 and 3 fail the test above and are ignored
                        // even when audioProcessor2 or audioProcessor3 exist.
                        case 0:
                            // The break inside this if leaves the switch, not just the if, so a
                            // stream with no processor is skipped quietly.
                            if (audioProcessor0 == null)
                            {
                                break;
                            }

                            // The filter must be exactly Phaser, because the GetType comparison
                            // rejects a type derived from Phaser and leaves it alone. Example:
                            // with three filters, id 2 is tried and id 3 is skipped.
                            if (id < audioProcessor0.Filters.Count)
                                if (audioProcessor0.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor0.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor0.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor0.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor0.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor0.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor0.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor0.Filters[id]).Separate = separate;
                                }

                            // This break is reached whether or not a phaser was found at id, and
                            // the caller gets no signal about which case happened.
                            break;
                        // Uses the same steps as case 0, against audioProcessor1.
                        case 1:
                            if (audioProcessor1 == null)
                            {
                                break;
                            }

                            // The setters run in this order: depth, dry/wet ratio, feedback,
                            // frequency, stages, start phase, then Separate. If one of them
                            // throws, the ones before it have already taken effect.
                            if (id < audioProcessor1.Filters.Count)
                                if (audioProcessor1.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor1.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor1.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor1.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor1.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor1.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor1.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor1.Filters[id]).Separate = separate;
                                }

                            break;
                        // Uses the same steps as case 0, against audioProcessor2, and is reached
                        // only when totalAudioStreams is at least 3.
                        case 2:
                            if (audioProcessor2 == null)
                            {
                                break;
                            }

                            if (id < audioProcessor2.Filters.Count)
                                if (audioProcessor2.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor2.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor2.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor2.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor2.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor2.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor2.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor2.Filters[id]).Separate = separate;
                                }

                            break;
                        // Reached only when totalAudioStreams is at least 4. An index of 4 or more
                        // matches no case, whatever the count.
                        case 3:
                            if (audioProcessor3 == null)
                            {
                                break;
                            }

                            if (id < audioProcessor3.Filters.Count)
                                if (audioProcessor3.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor3.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor3.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor3.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor3.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor3.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor3.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor3.Filters[id]).Separate = separate;
                                }

                            break;
                    }
                }
                else
                {
                    // Applies the same settings to each of the four streams on its own. This
                    // branch ignores totalAudioStreams and acts on every stream that is not null. A
                    // stream with too few filters, or a different filter at id, is skipped while
                    // the others are still set.
                    if (streamIndex == -1)
                    {
                        // The four blocks run in order from 0 to 3 inside the same try. An
                        // exception from stream 0 therefore stops streams 1 to 3 from being set.
                        if (audioProcessor0 != null)
                        {
                            // As in the single-stream path, a missing or non-Phaser filter at id
                            // skips only this processor.
                            if (id < audioProcessor0.Filters.Count)
                                if (audioProcessor0.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor0.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor0.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor0.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor0.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor0.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor0.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor0.Filters[id]).Separate = separate;
                                }
                        }

                        // Stream 1 is handled whether or not stream 0 had a processor or a
                        // matching filter.
                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count)
                                if (audioProcessor1.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor1.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor1.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor1.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor1.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor1.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor1.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor1.Filters[id]).Separate = separate;
                                }
                        }

                        // Stream 2 is set even when totalAudioStreams is below 3, because this
                        // branch does not consult the count.
                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                                if (audioProcessor2.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor2.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor2.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor2.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor2.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor2.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor2.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor2.Filters[id]).Separate = separate;
                                }
                        }

                        // Stream 3 is set the same way, and it is the last processor this method
                        // knows about.
                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                                if (audioProcessor3.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)audioProcessor3.Filters[id]).SetDepth(depth);
                                    ((Phaser)audioProcessor3.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)audioProcessor3.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)audioProcessor3.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)audioProcessor3.Filters[id]).SetStages(stages);
                                    ((Phaser)audioProcessor3.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)audioProcessor3.Filters[id]).Separate = separate;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logger is read with ?., so when it is null the exception is dropped with no
                // record. Either way the method returns normally.
                Logger?.Error(ex.Message, ex);
            }
        }

        #endregion
    }
}
