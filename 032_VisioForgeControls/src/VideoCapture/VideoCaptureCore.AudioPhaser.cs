/*
 * Updates the settings of an existing phaser effect at a given filter position in one of the
 * capture control's four audio effects processors, or in all of them at once. Audio_Effects_Phaser
 * checks the stream index against audioEffectsStreamsCount, picks the processor or processors, and
 * writes the seven settings only when the filter at that position is exactly a Phaser. Nothing is
 * created or inserted, so the effect must already be in the processor's Filters list before this
 * call has any result. Any exception is logged when a logger is set and is not rethrown.
 */
using System;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Stream index 0 maps to audioEffectsProcessor, 1 to audioEffectsProcessor2, 2 to
        /// audioEffectsProcessor3 and 3 to audioEffectsProcessor4. The id is a position in that
        /// processor's Filters list. Each case that does not match (null processor, id not below
        /// Filters.Count, or a filter of another type) is skipped quietly. The method gives no
        /// return value or exception, so the caller cannot tell whether anything changed.
        /// </summary>
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // Exceptions thrown by the setters are caught below. Setters that ran before the
            // failing one keep their new values, so a phaser can be left partly updated.
            try
            {
                // The stream index -1 gets past this check because it means every stream. Any
                // other negative index, or one at or above audioEffectsStreamsCount, returns without changing
                // anything.
                if ((streamIndex < 0 || streamIndex >= audioEffectsStreamsCount) && streamIndex != -1)
                {
                    return;
                }

                // The all-streams branch does not consult audioEffectsStreamsCount. It walks all
                // four processors even if, for example, the count is 2.
                if (streamIndex == -1)
                {
                    // Each processor is handled on its own. A null processor or a short Filters
                    // list skips only that processor, so some streams can be updated while others
                    // are not.
                    foreach (var processor in new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 })
                    {
                        // Only the upper bound of id is checked here. A negative id is not
                        // rejected by this condition.
                        if (processor != null && id < processor.Filters.Count)
                        {
                            // The test is an exact type match, so a filter of a type derived from
                            // Phaser is not updated.
                            if (processor.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).FSeparate = separate;
                            }
                        }
                    }

                    return;
                }

                // Reaching this switch means streamIndex is between 0 and audioEffectsStreamsCount
                // - 1. For example, with a count of 2, index 1 selects audioEffectsProcessor2. An
                // index of 2 would already have returned early.
                switch (streamIndex)
                {
                    // Stream 0 uses the processor field without a numeric suffix.
                    case 0:
                        // The guards match those in the all-streams loop. If they fail, the switch
                        // is left with no change made.
                        if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count)
                        {
                            // If the filter at this position is some other effect, it is left
                            // untouched, and the phaser settings are not applied anywhere else.
                            if (audioEffectsProcessor.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (audioEffectsProcessor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).FSeparate = separate;
                                break;
                            }
                        }
                        break;
                    // Stream 1 follows the same steps as stream 0, using audioEffectsProcessor2.
                    case 1:
                        if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count)
                        {
                            if (audioEffectsProcessor2.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (audioEffectsProcessor2.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).FSeparate = separate;
                                break;
                            }
                        }
                        break;
                    // Stream 2 follows the same steps, using audioEffectsProcessor3.
                    case 2:
                        if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count)
                        {
                            if (audioEffectsProcessor3.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (audioEffectsProcessor3.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).FSeparate = separate;
                                break;
                            }
                        }
                        break;
                    // Stream 3 follows the same steps, using audioEffectsProcessor4.
                    case 3:
                        if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count)
                        {
                            if (audioEffectsProcessor4.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (audioEffectsProcessor4.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).FSeparate = separate;
                                break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // When no logger is set, the exception is dropped with no trace.
                if (this.logger != null)
                {
                    // The full exception text, including the stack trace, is passed as the
                    // message, and the exception object is passed along with it.
                    this.logger.Error(ex.ToString(), ex);
                }
            }
        }
    }
}
