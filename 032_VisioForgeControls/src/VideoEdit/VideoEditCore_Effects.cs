/*
 * Pushes new settings into phase-invert and phaser audio effects that already sit in the filter
 * chains of up to four per-stream audio processors held by the VideoEditCore. Each method takes a
 * stream index and a filter position. It stops early when the index is at or past
 * _audioEffectsCount, unless the index is -1. For -1 it walks all four processor fields; for 0 to
 * 3 it touches only the matching one. A filter changes only when its processor is non-null, the
 * position is below its Filters count, and the filter's runtime type is exactly the expected
 * effect class.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;

    using VisioForge.MediaFramework.DSP;

    /// <summary>
    /// The VisioForge direct show video edit, 
    /// </summary>
    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Sets the phase invert effect parameters.
        /// </summary>
        /// <param name="streamIndex">Stream index, -1 for all streams.</param>
        /// <param name="id">Filter id.</param>
        /// <param name="invert">Invert phase.</param>
        /// <param name="separate">Separate.</param>
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {
            // All the work sits in one try block, so an exception from indexing Filters or from an
            // effect setter is logged and dropped rather than passed to the caller; the void
            // return gives no other sign of failure.
            try
            {
                // Stream indices at or above _audioEffectsCount are ignored, except -1, which
                // means every stream. With a count of 2, index 3 returns here and index 1 goes on.
                // A negative index other than -1 gets past this test but matches none of the
                // branches below, so nothing changes.
                if (streamIndex >= this._audioEffectsCount && streamIndex != -1)
                {
                    return;
                }

                // The broadcast path does not consult _audioEffectsCount again, so any non-null
                // processor among the four fields is updated, whatever the count.
                if (streamIndex == -1)
                {
                    // A fresh four-element array of the processor fields is built on each call;
                    // null entries are skipped by the test below rather than removed.
                    foreach (var processor in new[] { this._changeFilterAudio0Processor, this._changeFilterAudio1Processor, this._changeFilterAudio2Processor, this._changeFilterAudio3Processor })
                    {
                        // The && order matters. The null test guards the Filters access, and the
                        // count test guards the indexer. GetType() == typeof(...) is an exact
                        // match, so a subclass of PhaseInvert at this position is left untouched,
                        // unlike with an is check.
                        if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(PhaseInvert))
                        {
                            var effect = (PhaseInvert)processor.Filters[id];
                            // The invert flag goes through a method, while Separate is a plain
                            // property that comes from BaseAudioEffect, as the casts in the stream
                            // 1 and 2 branches show.
                            effect.SetInvert(invert);
                            effect.Separate = separate;
                        }
                    }

                    // Returning here keeps the broadcast from falling into the single-stream
                    // branches below.
                    return;
                }

                // Each single-stream branch repeats the same three guards as the loop, against one
                // named processor field, and then applies the same two changes.
                if (streamIndex == 0)
                {
                    if (this._changeFilterAudio0Processor != null)
                    {
                        if (id < this._changeFilterAudio0Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio0Processor.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert)this._changeFilterAudio0Processor.Filters[id]).SetInvert(invert);

                                ((PhaseInvert)this._changeFilterAudio0Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // Stream 1 adds an explicit BaseAudioEffect cast before setting Separate; that is
                // the same property the stream 0 branch sets without the extra cast.
                if (streamIndex == 1)
                {
                    if (this._changeFilterAudio1Processor != null)
                    {
                        if (id < this._changeFilterAudio1Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio1Processor.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert)this._changeFilterAudio1Processor.Filters[id]).SetInvert(invert);

                                ((BaseAudioEffect)(PhaseInvert)this._changeFilterAudio1Processor.Filters[id])
                                    .Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // Stream 2 follows the same pattern, using the third processor field.
                if (streamIndex == 2)
                {
                    if (this._changeFilterAudio2Processor != null)
                    {
                        if (id < this._changeFilterAudio2Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio2Processor.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert)this._changeFilterAudio2Processor.Filters[id]).SetInvert(invert);

                                ((BaseAudioEffect)(PhaseInvert)this._changeFilterAudio2Processor.Filters[id])
                                    .Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // Stream 3 is the last branch, so no return is needed after it. Any index that
                // reaches this point and is not 3 simply ends the try block.
                if (streamIndex == 3)
                {
                    if (this._changeFilterAudio3Processor != null)
                    {
                        if (id < this._changeFilterAudio3Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio3Processor.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert)this._changeFilterAudio3Processor.Filters[id]).SetInvert(invert);

                                ((PhaseInvert)this._changeFilterAudio3Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception message and the exception itself go to the logger. The
                // null-conditional call means that, with no logger set, the failure is discarded
                // silently.
                this._logger?.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Sets the phaser effect parameters.
        /// </summary>
        /// <param name="streamIndex">Stream index, -1 for all streams.</param>
        /// <param name="id">Filter id.</param>
        /// <param name="depth">Sets the Phaser depth.</param>
        /// <param name="dryWetRatio">Sets the dry/wet ratio for the Phaser filter.</param>
        /// <param name="feedback">Sets the phaser feedback.</param>
        /// <param name="frequency">Sets the phaser frequency.</param>
        /// <param name="separate">Separate.</param>
        /// <param name="stages">Sets the stages of the Phaser filter.</param>
        /// <param name="startPhase">Sets the start phase.</param>
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            // As with the phase-invert method, every failure inside is caught and logged at the
            // end instead of being thrown to the caller.
            try
            {
                // This uses the same range rule as the phase-invert method: only -1 or an index
                // below _audioEffectsCount gets past this check.
                if (streamIndex >= this._audioEffectsCount && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // The same four processor fields are walked, and each must pass the null,
                    // count and exact-type tests on its own.
                    foreach (var processor in new[] { this._changeFilterAudio0Processor, this._changeFilterAudio1Processor, this._changeFilterAudio2Processor, this._changeFilterAudio3Processor })
                    {
                        // An exact Phaser type match is needed, so a PhaseInvert or any other
                        // effect at the same position is skipped without error.
                        if (processor != null && id < processor.Filters.Count && processor.Filters[id].GetType() == typeof(Phaser))
                        {
                            var effect = (Phaser)processor.Filters[id];
                            // Depth, dry/wet ratio, feedback and stages are bytes, limited to 0 to
                            // 255 by their type. Frequency and start phase are floats and are
                            // passed on with no range check here.
                            effect.SetDepth(depth);
                            effect.SetDryWetRatio(dryWetRatio);
                            effect.SetFeedback(feedback);
                            effect.SetFrequency(frequency);
                            effect.SetStages(stages);
                            effect.SetStartPhase(startPhase);
                            // Separate is set last, after the six setter calls. If one of those
                            // setters throws, Separate and any later settings keep their old
                            // values for this processor and for the processors after it in the
                            // loop.
                            effect.Separate = separate;
                        }
                    }

                    // Returning here ends the broadcast, so the indexed branches below only ever
                    // run for a single stream.
                    return;
                }

                if (streamIndex == 0)
                {
                    if (this._changeFilterAudio0Processor != null)
                    {
                        if (id < this._changeFilterAudio0Processor.Filters.Count)
                        {
                            // For stream 0 the Phaser is cast again for each setter call; every
                            // call reaches the same filter object at position id.
                            if (this._changeFilterAudio0Processor.Filters[id].GetType() == typeof(Phaser))
                            {
                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetDepth(depth);

                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetDryWetRatio(dryWetRatio);

                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetFeedback(feedback);

                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetFrequency(frequency);

                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetStages(stages);

                                ((Phaser)this._changeFilterAudio0Processor.Filters[id]).SetStartPhase(startPhase);

                                ((BaseAudioEffect)(Phaser)this._changeFilterAudio0Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // For stream 1 the guards and the seven settings match the stream 0 branch,
                // applied to the second processor field.
                if (streamIndex == 1)
                {
                    if (this._changeFilterAudio1Processor != null)
                    {
                        if (id < this._changeFilterAudio1Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio1Processor.Filters[id].GetType() == typeof(Phaser))
                            {
                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetDepth(depth);

                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetDryWetRatio(dryWetRatio);

                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetFeedback(feedback);

                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetFrequency(frequency);

                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetStages(stages);

                                ((Phaser)this._changeFilterAudio1Processor.Filters[id]).SetStartPhase(startPhase);

                                ((BaseAudioEffect)(Phaser)this._changeFilterAudio1Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // For stream 2 the same guarded sequence of seven settings is applied to the third
                // processor field.
                if (streamIndex == 2)
                {
                    if (this._changeFilterAudio2Processor != null)
                    {
                        if (id < this._changeFilterAudio2Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio2Processor.Filters[id].GetType() == typeof(Phaser))
                            {
                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetDepth(depth);

                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetDryWetRatio(dryWetRatio);

                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetFeedback(feedback);

                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetFrequency(frequency);

                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetStages(stages);

                                ((Phaser)this._changeFilterAudio2Processor.Filters[id]).SetStartPhase(startPhase);

                                ((BaseAudioEffect)(Phaser)this._changeFilterAudio2Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    return;
                }

                // Stream 3 is the final branch. Once the guards are met, all seven settings reach
                // the Phaser at position id in the fourth processor.
                if (streamIndex == 3)
                {
                    if (this._changeFilterAudio3Processor != null)
                    {
                        if (id < this._changeFilterAudio3Processor.Filters.Count)
                        {
                            if (this._changeFilterAudio3Processor.Filters[id].GetType() == typeof(Phaser))
                            {
                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetDepth(depth);

                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetDryWetRatio(dryWetRatio);

                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetFeedback(feedback);

                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetFrequency(frequency);

                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetStages(stages);

                                ((Phaser)this._changeFilterAudio3Processor.Filters[id]).SetStartPhase(startPhase);

                                ((BaseAudioEffect)(Phaser)this._changeFilterAudio3Processor.Filters[id]).Separate = separate;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // If the logger is null, a failure partway through the setter calls leaves that
                // filter with only some values updated, and nothing is reported.
                this._logger?.Error(e.Message, e);
            }
        }
    }
}
