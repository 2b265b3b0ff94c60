/*
 * Two setters retune an audio effect that is already present in the edit core's audio processors.
 * One sets the flanger's delay, frequency, phase inversion and separate flag, and the other sets a
 * high-pass filter's cutoff and separate flag. The stream index picks one of the four processor
 * fields, or -1 picks all of them, and the id picks the same filter slot in each processor.
 * Neither method adds, removes or reorders filters. A slot is changed only when its filter has
 * exactly the expected runtime type, and any exception is caught and passed to the core logger.
 */
namespace VisioForge.Controls.VideoEdit
{
    #region Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;

    using VisioForge.MediaFramework.DSP;
    using Serilog;
    using VisioForge.Types;

    #endregion

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Retunes a flanger already placed at slot id. If that slot holds another effect type, or
        /// the processor is absent or has too few filters, nothing is changed, and the caller gets
        /// no sign of which case happened.
        /// </summary>
        public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
            // One try block covers every branch. If the update of one processor throws in the -1
            // case, processors later in the sequence are not reached, while earlier ones keep the
            // values already written.
            try
            {
                // Any index other than -1 that falls outside 0 up to audioGroupCount returns without
                // change. An index that passes this check but is above 3 matches no branch below,
                // so it also changes nothing.
                if ((streamIndex < 0 || streamIndex >= audioGroupCount) && streamIndex != -1)
                {
                    return;
                }

                // The -1 case never consults audioGroupCount and visits all four processor fields
                // in order 0 to 3. A null processor, a short filter list or a mismatched filter at
                // id skips only that processor.
                if (streamIndex == -1)
                {
                    // Count > id bounds id only from above, so a negative id is not filtered out
                    // by this check. An id equal to or above Count skips this processor without
                    // error.
                    if ((this.audioProcessor0 != null) && (this.audioProcessor0.Filters.Count > id))
                    {
                        // GetType() compared with typeof is an exact match, so an instance of a
                        // class derived from Flanger would not be updated here. On a match, the
                        // three setters run in order, and then Separate is assigned through the
                        // BaseAudioEffect view of the same filter.
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor0.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor0.Filters[id]).Separate = separate;
                        }
                    }

                    // Processor 1 is checked on its own, so it is still updated when processor 0
                    // is null or was skipped.
                    if ((this.audioProcessor1 != null) && (this.audioProcessor1.Filters.Count > id))
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor1.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }

                    // Same check for processor 2, using the same slot id, so the flanger must sit
                    // at the same position in every processor for -1 to reach it everywhere.
                    if ((this.audioProcessor2 != null) && (this.audioProcessor2.Filters.Count > id))
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor2.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }

                    // Processor 3 is the last field visited, and no processor beyond index 3
                    // exists in this method.
                    if ((this.audioProcessor3 != null) && (this.audioProcessor3.Filters.Count > id))
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor3.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 0)
                {
                    // Each single-index branch repeats the -1 logic for exactly one processor
                    // field, with index 0 mapped to audioProcessor0 and so on.
                    if ((this.audioProcessor0 != null) && (this.audioProcessor0.Filters.Count > id))
                    {
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor0.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor0.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor0.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 1)
                {
                    // Index 1 touches only audioProcessor1; the other processors keep their
                    // current flanger settings.
                    if ((this.audioProcessor1 != null) && (this.audioProcessor1.Filters.Count > id))
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor1.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor1.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 2)
                {
                    if ((this.audioProcessor2 != null) && (this.audioProcessor2.Filters.Count > id))
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor2.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor2.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 3)
                {
                    // Index 3 is the highest index handled; a larger index that passed the range
                    // check falls through all branches.
                    if ((this.audioProcessor3 != null) && (this.audioProcessor3.Filters.Count > id))
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.audioProcessor3.Filters[id]).SetDelay(delay);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.audioProcessor3.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because of the null-conditional call, a failure is neither logged nor rethrown
                // when coreLogger is null. Playback carries on either way.
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the cutoff and separate flag of a high-pass filter at slot id, following the same
        /// selection rules as the flanger setter: -1 for all four processors, 0 to 3 for one, exact
        /// type match required.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // This uses the same range rule as the flanger: -1, or 0 up to audioGroupCount.
                // Anything else returns without change.
                if ((streamIndex < 0 || streamIndex >= audioGroupCount) && streamIndex != -1)
                {
                    return;
                }

                // As with the flanger, -1 visits all four processor fields regardless of
                // audioGroupCount and skips each one independently.
                if (streamIndex == -1)
                {
                    if ((this.audioProcessor0 != null) && (this.audioProcessor0.Filters.Count > id))
                    {
                        // The int cutoff is cast to uint before SetCutoff. In C#'s default
                        // unchecked context a negative value wraps instead of failing, for example
                        // -1 becomes 4294967295, while 0 and positive values pass through
                        // unchanged.
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor0.Filters[id]).Separate = separate;
                        }
                    }

                    // Processor 1 is updated even when processor 0 was null or held no high-pass
                    // filter at id.
                    if ((this.audioProcessor1 != null) && (this.audioProcessor1.Filters.Count > id))
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.audioProcessor2 != null) && (this.audioProcessor2.Filters.Count > id))
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }

                    // For processor 3, the same exact-type test means a filter of a class derived
                    // from Highpass at this slot is left untouched.
                    if ((this.audioProcessor3 != null) && (this.audioProcessor3.Filters.Count > id))
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 0)
                {
                    // The single-index branches apply the same null, count and type checks to just
                    // the chosen processor.
                    if ((this.audioProcessor0 != null) && (this.audioProcessor0.Filters.Count > id))
                    {
                        if (this.audioProcessor0.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor0.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 1)
                {
                    if ((this.audioProcessor1 != null) && (this.audioProcessor1.Filters.Count > id))
                    {
                        if (this.audioProcessor1.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 2)
                {
                    if ((this.audioProcessor2 != null) && (this.audioProcessor2.Filters.Count > id))
                    {
                        if (this.audioProcessor2.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 3)
                {
                    // Index 3 is the last branch; any other index that passed the range check
                    // matches no branch and leaves all filters as they were.
                    if ((this.audioProcessor3 != null) && (this.audioProcessor3.Filters.Count > id))
                    {
                        if (this.audioProcessor3.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch works like the one in the flanger setter. An exception while updating
                // one processor in the -1 case skips the processors after it, and the method
                // returns normally.
                coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
