/*
 * Sets phaser parameters on one existing audio effect filter, picked by its position, in one or
 * all of eight per-stream effect collections. The public method maps a stream index to one of
 * eight DSAudioEffects fields, or to all eight when the index is -1. It passes each collection to
 * ApplyPhaser, which writes the seven phaser values onto the filter at that position. Filters are
 * only changed, never added.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.CompilerServices;
    using VisioForge.MediaFramework.Classes;

    public sealed partial class VideoEditSlave : IDisposable
    {
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // Any exception raised while applying the settings is caught and discarded, so the
            // caller gets no signal of success or failure.
            try
            {
                // -1 means every stream. The same id and values go to all eight collections in
                // order 0 to 7. A collection with too few filters is skipped by ApplyPhaser
                // without stopping the rest.
                if (streamIndex == -1)
                {
                    ApplyPhaser(this.Bv9JHJlWTR, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects1, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects2, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects3, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects4, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects5, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects6, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    ApplyPhaser(this.audioStreamEffects7, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                    return;
                }

                // Indexes 0 through 7 each select one collection; any other value matches no case
                // and the call does nothing. For example, streamIndex 3 with id 2 changes only the
                // filter at position 2 in audioStreamEffects3.
                switch (streamIndex)
                {
                    case 0:
                        // Stream 0 uses the Bv9JHJlWTR field rather than a numbered one.
                        ApplyPhaser(this.Bv9JHJlWTR, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 1:
                        ApplyPhaser(this.audioStreamEffects1, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 2:
                        ApplyPhaser(this.audioStreamEffects2, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 3:
                        ApplyPhaser(this.audioStreamEffects3, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 4:
                        ApplyPhaser(this.audioStreamEffects4, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 5:
                        ApplyPhaser(this.audioStreamEffects5, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 6:
                        ApplyPhaser(this.audioStreamEffects6, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;

                    case 7:
                        ApplyPhaser(this.audioStreamEffects7, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
                        break;
                }
            }
            catch
            {
            }
        }

        private static void ApplyPhaser(DSAudioEffects effects, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // An id at or past the filter count leaves the collection unchanged instead of
            // reaching Filters_Get. For example, id 3 in a collection of 3 filters, whose valid
            // ids are 0 to 2, returns here.
            if (id >= effects.Filters_Count())
            {
                return;
            }

            var filter = effects.Filters_Get(id);
            // All seven values are written exactly as passed, with no range check in this method.
            filter.Phaser_Depth = depth;
            filter.Phaser_DryWetRatio = dryWetRatio;
            filter.Phaser_Feedback = feedback;
            filter.Phaser_Frequency = frequency;
            filter.Phaser_Stages = stages;
            filter.Phaser_StartPhase = startPhase;
            filter.Phaser_Separate = separate;
        }
    }
}
