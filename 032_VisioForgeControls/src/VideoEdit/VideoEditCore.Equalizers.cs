/*
 * Adjusts equalizer filters that already sit in the Filters collections of four audio processor
 * fields. A stream index picks one processor, or -1 picks all of them at once. Each method finds a
 * filter by its position id and writes to it only when its runtime type is exactly the expected
 * effect class. A null processor, an out-of-range id or a different filter type ends the call
 * quietly, and nothing is added or created. Both methods read the shared audioGroupCount,
 * audioProcessor0 to audioProcessor3 and coreLogger fields.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using global::VisioForge.MediaFramework.DSP;
    using global::Serilog;

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Sets the Separate flag and the MaxGain limit on an EqualizerEffect at position id. For
        /// example, streamIndex 0 with id 1 touches only audioProcessor0.Filters[1], and if
        /// maxGainDB is omitted MaxGain becomes 20. No value is returned, so a caller cannot tell
        /// whether any filter was changed.
        /// </summary>
        public void Audio_Effects_Equalizer(int streamIndex, int id, bool separate, float maxGainDB = 20f)
        {
            // The try block covers both the all-streams loop and the per-stream switch, so an
            // exception from any cast or property setter ends up in the catch below.
            try
            {
                // Only -1 is let through without the upper-bound check, so the all-streams path
                // never depends on audioGroupCount.
                if ((streamIndex < this.audioGroupCount) || (streamIndex == -1))
                {
                    // A worked case of the bound above: with audioGroupCount 2, streamIndex 2
                    // fails the check and nothing happens even if audioProcessor2 exists, while -1
                    // still reaches audioProcessor2 through this loop. A negative index other than
                    // -1, such as -2, also passes the comparison but matches no case in the
                    // switch.
                    if (streamIndex == -1)
                    {
                        // The four fields are gathered into a temporary array so that one test can
                        // be applied to each of them in turn.
                        foreach (AudioProcessor processor in new[] { this.audioProcessor0, this.audioProcessor1, this.audioProcessor2, this.audioProcessor3 })
                        {
                            // Each processor is tested on its own. A null processor, a Filters
                            // collection with no position id, or another filter type there skips
                            // only that processor, and the others are still updated.
                            if ((processor != null) && (id < processor.Filters.Count) && processor.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                            {
                                ((EqualizerEffect) processor.Filters[id]).Separate = separate;
                                ((EqualizerEffect) processor.Filters[id]).MaxGain = maxGainDB;
                            }
                        }

                        // Returning here keeps the -1 case out of the switch, which has no case
                        // for it.
                        return;
                    }

                    // Indexes 0 to 3 map to the four processor fields. An index that passed the
                    // bound but is 4 or more goes to default and changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (this.audioProcessor0 == null)
                            {
                                return;
                            }
                            // If audioProcessor0 holds three filters, id 3 fails this test and the
                            // method returns without a change.
                            if (id < this.audioProcessor0.Filters.Count)
                            {
                                // The comparison is on the exact type, so a filter derived from
                                // EqualizerEffect is not updated.
                                if (!this.audioProcessor0.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    return;
                                }
                                ((EqualizerEffect) this.audioProcessor0.Filters[id]).Separate = separate;
                                ((EqualizerEffect) this.audioProcessor0.Filters[id]).MaxGain = maxGainDB;
                            }
                            return;

                        // Cases 1 to 3 repeat the checks of case 0 in a different arrangement:
                        // null processor, then id beyond Filters, then exact type. Any failed
                        // check ends the call without a change.
                        case 1:
                            if (this.audioProcessor1 != null)
                            {
                                if (id >= this.audioProcessor1.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.audioProcessor1.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    return;
                                }
                                ((EqualizerEffect) this.audioProcessor1.Filters[id]).Separate = separate;
                                ((EqualizerEffect) this.audioProcessor1.Filters[id]).MaxGain = maxGainDB;
                                return;
                            }
                            return;

                        case 2:
                            if (this.audioProcessor2 != null)
                            {
                                if (id >= this.audioProcessor2.Filters.Count)
                                {
                                    return;
                                }
                                if (this.audioProcessor2.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    ((EqualizerEffect) this.audioProcessor2.Filters[id]).Separate = separate;
                                    ((EqualizerEffect) this.audioProcessor2.Filters[id]).MaxGain = maxGainDB;
                                }
                            }
                            return;

                        case 3:
                            if (this.audioProcessor3 != null)
                            {
                                if (id >= this.audioProcessor3.Filters.Count)
                                {
                                    return;
                                }
                                if (this.audioProcessor3.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    ((EqualizerEffect) this.audioProcessor3.Filters[id]).Separate = separate;
                                    ((EqualizerEffect) this.audioProcessor3.Filters[id]).MaxGain = maxGainDB;
                                }
                            }
                            return;

                        // Reached for stream indexes of 4 and up that are still below
                        // audioGroupCount, and for negative values other than -1.
                        default:
                            return;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and never rethrown, so callers get no signal. If coreLogger
                // is null, the exception is dropped entirely.
                this.coreLogger?.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Retunes a ParametricEQ at position id. It sets the frequency, the gain in decibels
        /// through SetGainDB, the Q and then the Separate flag, in that order. Stream selection,
        /// the -1 case for all processors and the skip rules are the same as in
        /// Audio_Effects_Equalizer.
        /// </summary>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            try
            {
                // Uses the same bound rule as the equalizer method. Only -1 bypasses the
                // audioGroupCount comparison.
                if ((streamIndex < this.audioGroupCount) || (streamIndex == -1))
                {
                    if (streamIndex == -1)
                    {
                        // A throw from one processor's setters leaves this loop. Processors
                        // earlier in the array then keep their new values, and later ones keep
                        // their old values.
                        foreach (AudioProcessor processor in new[] { this.audioProcessor0, this.audioProcessor1, this.audioProcessor2, this.audioProcessor3 })
                        {
                            // Only an exact ParametricEQ at position id is retuned. Other filter
                            // types at that position are skipped.
                            if ((processor != null) && (id < processor.Filters.Count) && processor.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                            {
                                ((ParametricEQ) processor.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) processor.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) processor.Filters[id]).SetQ(q);
                                ((ParametricEQ) processor.Filters[id]).Separate = separate;
                            }
                        }

                        return;
                    }

                    // This switch has no default. An index that passes the bound but is not 0 to 3
                    // leaves the switch with nothing changed.
                    switch (streamIndex)
                    {
                        case 0:
                            if (this.audioProcessor0 == null)
                            {
                                return;
                            }
                            // An id at or past the end of Filters skips the update, and break then
                            // ends the call.
                            if (id < this.audioProcessor0.Filters.Count)
                            {
                                // A different filter type at this position ends the call before
                                // any setter runs.
                                if (!this.audioProcessor0.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioProcessor0.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioProcessor0.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioProcessor0.Filters[id]).Separate = separate;
                            }
                            // Each break leads to the end of the try block, which has the same
                            // effect as the return statements in the equalizer method.
                            break;

                        case 1:
                            if (this.audioProcessor1 != null)
                            {
                                if (id >= this.audioProcessor1.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.audioProcessor1.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioProcessor1.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioProcessor1.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioProcessor1.Filters[id]).Separate = separate;
                            }
                            break;

                        case 2:
                            if (this.audioProcessor2 != null)
                            {
                                if (id >= this.audioProcessor2.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.audioProcessor2.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioProcessor2.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioProcessor2.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioProcessor2.Filters[id]).Separate = separate;
                            }
                            break;

                        case 3:
                            if (this.audioProcessor3 != null)
                            {
                                if (id >= this.audioProcessor3.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.audioProcessor3.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioProcessor3.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioProcessor3.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioProcessor3.Filters[id]).Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // The four setters run one after another with no rollback. If SetGainDB throws,
                // for example, the frequency set just before it stays applied, and only the logged
                // error records the partial update.
                this.coreLogger?.Error(exception.Message, exception);
            }
        }
    }
}
