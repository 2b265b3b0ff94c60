/*
 * Reads and changes effect filters held by up to four audio processors, addressed by a stream
 * index and a filter position id. Each method checks the stream index against audioGroupCount,
 * with -1 meaning every processor in order 0 to 3. It then checks that a processor exists and that
 * id is below its filter count. All but the enable method also require the filter at id to be
 * exactly the expected effect type. Getters return the first match, while setters under -1 act on
 * every match. Exceptions are caught and logged through coreLogger, and the method then returns 0
 * or does nothing.
 */
using System;

using VisioForge.MediaFramework.DSP;
using Serilog;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IVideoEditCore, IDisposable
    {
        /// <summary>
        /// Returns the current amplification of the DynamicAmplify filter at position id, or 0.0
        /// when nothing matches. For example, with audioGroupCount 2, streamIndex 3 fails the bound
        /// check and gives 0.0 without touching audioProcessor3. Callers cannot tell a real zero
        /// from a miss or a logged exception.
        /// </summary>
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
        {
            // Any exception inside is logged and the method falls back to 0.0 instead of
            // propagating it.
            try
            {
                // -1 selects all streams and is exempt from the bound check against audioGroupCount.
                // Any other value outside 0 to audioGroupCount minus one does nothing and falls through
                // to the default return.
                if ((streamIndex >= 0 && streamIndex < this.audioGroupCount) || streamIndex == -1)
                {
                    // Assigned only on a successful type match and returned at once, so it never
                    // carries a value from one processor to the next.
                    double currentAmp;

                    // With -1 the processors are tried in order, and the first one whose filter at
                    // id is a DynamicAmplify wins. For example, if processor 0 has only two
                    // filters and id is 2, processor 0 is skipped and processor 1 is checked.
                    if (streamIndex == -1)
                    {
                        // The null check keeps unused processor slots from being dereferenced, and
                        // the count check keeps id within this processor's filter list.
                        if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                        {
                            // The test compares exact runtime types, so a filter of a type derived
                            // from DynamicAmplify does not match and the search moves on to the
                            // next processor.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                // The read is a snapshot of the filter's amplification at the
                                // moment of the call.
                                currentAmp = (this.audioProcessor0.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                return currentAmp;
                            }
                        }

                        // Reached only when processor 0 is absent, too short or holds a different
                        // filter type at id. The same holds for each later processor.
                        if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = (this.audioProcessor1.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                return currentAmp;
                            }
                        }

                        if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = (this.audioProcessor2.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                return currentAmp;
                            }
                        }

                        if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = (this.audioProcessor3.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                return currentAmp;
                            }
                        }
                    }
                    else
                    {
                        // A single stream consults only its own processor, and there is no
                        // fallback to the others. The cases cover 0 to 3, but only those below
                        // audioGroupCount get past the bound check.
                        switch (streamIndex)
                        {
                            // Each case nests the same three checks: processor present, id in
                            // range, exact type. Failing any of them leads to the break.
                            case 0:
                                if (this.audioProcessor0 != null)
                                {
                                    if (id < this.audioProcessor0.Filters.Count)
                                    {
                                        if (this.audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
                                        {
                                            currentAmp = (this.audioProcessor0.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                            return currentAmp;
                                        }
                                    }
                                }
                                // Breaking out here leaves the method to reach the final 0.0
                                // return.
                                break;

                            case 1:
                                if (this.audioProcessor1 != null)
                                {
                                    if (id < this.audioProcessor1.Filters.Count)
                                    {
                                        if (this.audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                                        {
                                            currentAmp = (this.audioProcessor1.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                            return currentAmp;
                                        }
                                    }
                                }
                                break;

                            case 2:
                                if (this.audioProcessor2 != null)
                                {
                                    if (id < this.audioProcessor2.Filters.Count)
                                    {
                                        if (this.audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                                        {
                                            currentAmp = (this.audioProcessor2.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                            return currentAmp;
                                        }
                                    }
                                }
                                break;

                            case 3:
                                if (this.audioProcessor3 != null)
                                {
                                    if (id < this.audioProcessor3.Filters.Count)
                                    {
                                        if (this.audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                                        {
                                            currentAmp = (this.audioProcessor3.Filters[id] as DynamicAmplify)?.CurrentAmplification ?? 0;
                                            return currentAmp;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The null-conditional call means a missing logger silently drops the error
                // instead of throwing from the catch block.
                this.coreLogger?.Error(ex.Message, ex);
            }

            // Reached for an out-of-range stream index, a missing processor, an id past the filter
            // count, a type mismatch or a caught exception.
            return 0.0;
        }

        /// <summary>
        /// Sets the Enabled flag of the filter at position id without checking its type, so any
        /// kind of effect can be switched on or off. Invalid stream indexes and unmatched ids are
        /// ignored silently.
        /// </summary>
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.audioGroupCount) || streamIndex == -1)
                {
                    // Unlike the getters, -1 does not stop at the first hit: every processor that
                    // exists and has a filter at id is updated. For example, with processors 0 and
                    // 2 present, id 1, and filter counts 3 and 1, only processor 0's filter 1
                    // changes.
                    if (streamIndex == -1)
                    {
                        // Each block is independent, so a short or missing processor does not
                        // prevent the later ones from being updated.
                        if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                        {
                            this.audioProcessor0.Filters[id].Enabled = enable;
                        }

                        if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                        {
                            this.audioProcessor1.Filters[id].Enabled = enable;
                        }

                        if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                        {
                            this.audioProcessor2.Filters[id].Enabled = enable;
                        }

                        if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                        {
                            this.audioProcessor3.Filters[id].Enabled = enable;
                        }
                    }
                    else
                    {
                        // For one stream the flag goes only to that processor, and streams without
                        // a matching filter are left as they are.
                        switch (streamIndex)
                        {
                            case 0:
                                if (this.audioProcessor0 != null)
                                {
                                    if (id < this.audioProcessor0.Filters.Count)
                                    {
                                        // The early return has the same effect as the break below,
                                        // because nothing follows the switch but the exit.
                                        this.audioProcessor0.Filters[id].Enabled = enable;
                                        return;
                                    }
                                }
                                // Reached when the processor is missing or id is past its filter
                                // count, and the call then does nothing.
                                break;

                            case 1:
                                if (this.audioProcessor1 != null)
                                {
                                    if (id < this.audioProcessor1.Filters.Count)
                                    {
                                        this.audioProcessor1.Filters[id].Enabled = enable;
                                        return;
                                    }
                                }
                                break;

                            case 2:
                                if (this.audioProcessor2 != null)
                                {
                                    if (id < this.audioProcessor2.Filters.Count)
                                    {
                                        this.audioProcessor2.Filters[id].Enabled = enable;
                                        return;
                                    }
                                }
                                break;

                            case 3:
                                if (this.audioProcessor3 != null)
                                {
                                    if (id < this.audioProcessor3.Filters.Count)
                                    {
                                        this.audioProcessor3.Filters[id].Enabled = enable;
                                        return;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here stops a failure on one processor from reaching the caller. Under
                // -1, processors updated before the failure keep their new flag.
                this.coreLogger?.Error(ex.Message, ex);
            }

            return;
        }

        /// <summary>
        /// Returns the gain of equalizer band index from the EqualizerEffect at position id, or 0
        /// when no filter matches. The band index is passed to GetGain unchecked, so its range is
        /// whatever that method accepts.
        /// </summary>
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.audioGroupCount) || streamIndex == -1)
                {
                    int gain;

                    // Under -1 the first processor in order 0 to 3 with an EqualizerEffect at id
                    // supplies the answer. The other processors are not read even if their gains
                    // differ.
                    if (streamIndex == -1)
                    {
                        // Every stage of the check must pass before the cast. A missing processor
                        // or a short filter list moves the search to the next processor.
                        if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                        {
                            // The exact-type test makes the following as-cast safe, because the
                            // filter is known to be an EqualizerEffect.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                // An exception from GetGain, for instance on a band index it
                                // rejects, lands in the catch block, and the method returns 0.
                                gain = (this.audioProcessor0.Filters[id] as EqualizerEffect).GetGain(index);
                                return gain;
                            }
                        }

                        if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                gain = (this.audioProcessor1.Filters[id] as EqualizerEffect).GetGain(index);
                                return gain;
                            }
                        }

                        if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                gain = (this.audioProcessor2.Filters[id] as EqualizerEffect).GetGain(index);
                                return gain;
                            }
                        }

                        if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                gain = (this.audioProcessor3.Filters[id] as EqualizerEffect).GetGain(index);
                                return gain;
                            }
                        }
                    }
                    else
                    {
                        // A single stream reads only its own processor. A mismatch breaks out and
                        // yields the default 0.
                        switch (streamIndex)
                        {
                            case 0:
                                if (this.audioProcessor0 != null)
                                {
                                    if (id < this.audioProcessor0.Filters.Count)
                                    {
                                        if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            gain = (this.audioProcessor0.Filters[id] as EqualizerEffect).GetGain(index);
                                            return gain;
                                        }
                                    }
                                }
                                // Any failed check ends here, and the method returns 0.
                                break;

                            case 1:
                                if (this.audioProcessor1 != null)
                                {
                                    if (id < this.audioProcessor1.Filters.Count)
                                    {
                                        if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            gain = (this.audioProcessor1.Filters[id] as EqualizerEffect).GetGain(index);
                                            return gain;
                                        }
                                    }
                                }
                                break;

                            case 2:
                                if (this.audioProcessor2 != null)
                                {
                                    if (id < this.audioProcessor2.Filters.Count)
                                    {
                                        if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            gain = (this.audioProcessor2.Filters[id] as EqualizerEffect).GetGain(index);
                                            return gain;
                                        }
                                    }
                                }
                                break;

                            case 3:
                                if (this.audioProcessor3 != null)
                                {
                                    if (id < this.audioProcessor3.Filters.Count)
                                    {
                                        if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            gain = (this.audioProcessor3.Filters[id] as EqualizerEffect).GetGain(index);
                                            return gain;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the caller receives 0, the same as for an unmatched
                // filter.
                this.coreLogger?.Error(ex.Message, ex);
            }

            // A zero gain and a failed lookup return the same value, so 0 is not a reliable error
            // signal.
            return 0;
        }

        /// <summary>
        /// Writes value as the gain of band index on the EqualizerEffect at position id. The value
        /// goes to SetGain as given, so any clamping or rejection is up to that method.
        /// </summary>
        public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
        {
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.audioGroupCount) || streamIndex == -1)
                {
                    // Under -1 every processor whose filter at id is an EqualizerEffect gets the
                    // new gain. For example, if processors 0 and 3 hold equalizers at id and
                    // processor 1 holds another effect, bands change on 0 and 3 only.
                    if (streamIndex == -1)
                    {
                        // The blocks do not return, so the loop over processors continues after a
                        // successful set.
                        if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count)
                        {
                            // The exact-type test skips non-equalizer filters at the same position
                            // instead of failing the whole call.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                (this.audioProcessor0.Filters[id] as EqualizerEffect).SetGain(index, value);
                            }
                        }

                        if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                (this.audioProcessor1.Filters[id] as EqualizerEffect).SetGain(index, value);
                            }
                        }

                        if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                (this.audioProcessor2.Filters[id] as EqualizerEffect).SetGain(index, value);
                            }
                        }

                        if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                (this.audioProcessor3.Filters[id] as EqualizerEffect).SetGain(index, value);
                            }
                        }
                    }
                    else
                    {
                        // For a single stream only that processor is written, and nothing happens
                        // when its filter at id is not an equalizer.
                        switch (streamIndex)
                        {
                            case 0:
                                if (this.audioProcessor0 != null)
                                {
                                    if (id < this.audioProcessor0.Filters.Count)
                                    {
                                        // The same exact-type rule as the getter applies, so the
                                        // set and the get address the same filter for a given
                                        // stream, id and band.
                                        if (this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            (this.audioProcessor0.Filters[id] as EqualizerEffect).SetGain(index, value);
                                            // Ends the call after one write. The break path leads
                                            // to the same exit.
                                            return;
                                        }
                                    }
                                }
                                break;

                            case 1:
                                if (this.audioProcessor1 != null)
                                {
                                    if (id < this.audioProcessor1.Filters.Count)
                                    {
                                        if (this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            (this.audioProcessor1.Filters[id] as EqualizerEffect).SetGain(index, value);
                                            return;
                                        }
                                    }
                                }
                                break;

                            case 2:
                                if (this.audioProcessor2 != null)
                                {
                                    if (id < this.audioProcessor2.Filters.Count)
                                    {
                                        if (this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            (this.audioProcessor2.Filters[id] as EqualizerEffect).SetGain(index, value);
                                            return;
                                        }
                                    }
                                }
                                break;

                            case 3:
                                if (this.audioProcessor3 != null)
                                {
                                    if (id < this.audioProcessor3.Filters.Count)
                                    {
                                        if (this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                                        {
                                            (this.audioProcessor3.Filters[id] as EqualizerEffect).SetGain(index, value);
                                            return;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If SetGain throws partway through a -1 update, processors already written keep
                // their new gain, and the later ones are not updated.
                this.coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
