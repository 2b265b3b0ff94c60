/*
 * Sets the bandwidth, center and gain of a parametric equalizer filter at a given position in the
 * filter list of one of four audio processors, or of all four when the stream index is -1. It only
 * changes properties on filters that already exist and whose type is exactly DSParamEQ. It creates
 * nothing and returns no result, so the caller cannot tell whether any filter was updated.
 * Exceptions raised while reading the lists or setting values are caught and logged instead of
 * reaching the caller.
 */
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoEdit
{
    using System;

    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// The id is a position in the processor's Filters list, not a filter identity. The code
        /// checks it only against the list's Count, so an id at or above Count leaves that
        /// processor unchanged.
        /// </summary>
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            try
            {
                // A streamIndex of -1 fails this range check and is handled below. Indexes from 4
                // up to audioGroupCount - 1 pass here but match no branch, so nothing changes.
                if (streamIndex < audioGroupCount && streamIndex >= 0)
                {
                    // Each stream branch returns once it is handled, so a valid index between 0
                    // and 3 never also reaches the -1 block below.
                    if (streamIndex == 0)
                    {
                        // A null processor or an id past the end of its list skips the update
                        // without notice. For example, with 3 filters, id 3 does nothing while id
                        // 2 is tried.
                        if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                        {
                            // The GetType() comparison is an exact type match, so a class derived
                            // from DSParamEQ at this slot is not updated, and a filter of any
                            // other type is left alone.
                            if (audioProcessor0.Filters[id].GetType() == typeof(DSParamEQ))
                            {
                                ((DSParamEQ)audioProcessor0.Filters[id]).Bandwidth = bandwidth;
                                ((DSParamEQ)audioProcessor0.Filters[id]).Center = center;
                                ((DSParamEQ)audioProcessor0.Filters[id]).Gain = gain;
                            }
                        }

                        return;
                    }
                    else if (streamIndex == 1)
                    {
                        if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                        {
                            if (audioProcessor1.Filters[id].GetType() == typeof(DSParamEQ))
                            {
                                ((DSParamEQ)audioProcessor1.Filters[id]).Bandwidth = bandwidth;
                                ((DSParamEQ)audioProcessor1.Filters[id]).Center = center;
                                ((DSParamEQ)audioProcessor1.Filters[id]).Gain = gain;
                            }
                        }

                        return;
                    }
                    else if (streamIndex == 2)
                    {
                        // The nested checks here test the same conditions as the combined checks
                        // used for streams 0 and 1.
                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(DSParamEQ))
                                {
                                    ((DSParamEQ)audioProcessor2.Filters[id]).Bandwidth = bandwidth;
                                    ((DSParamEQ)audioProcessor2.Filters[id]).Center = center;
                                    ((DSParamEQ)audioProcessor2.Filters[id]).Gain = gain;
                                }
                            }
                        }

                        return;
                    }
                    else if (streamIndex == 3)
                    {
                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(DSParamEQ))
                                {
                                    ((DSParamEQ)audioProcessor3.Filters[id]).Bandwidth = bandwidth;
                                    ((DSParamEQ)audioProcessor3.Filters[id]).Center = center;
                                    ((DSParamEQ)audioProcessor3.Filters[id]).Gain = gain;
                                }
                            }
                        }

                        return;
                    }
                }

                // With -1, each processor is checked and updated on its own. A null processor or a
                // short filter list in one does not stop the others. An exception in one does stop
                // the rest, because all four share the single try block.
                if (streamIndex == -1)
                {
                    if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                    {
                        if (audioProcessor0.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)audioProcessor0.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)audioProcessor0.Filters[id]).Center = center;
                            ((DSParamEQ)audioProcessor0.Filters[id]).Gain = gain;
                        }
                    }

                    // Processors are visited in the fixed order 0, 1, 2, 3. After an exception,
                    // only the ones before the failure carry the new values.
                    if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                    {
                        if (audioProcessor1.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)audioProcessor1.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)audioProcessor1.Filters[id]).Center = center;
                            ((DSParamEQ)audioProcessor1.Filters[id]).Gain = gain;
                        }
                    }

                    if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                    {
                        if (audioProcessor2.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)audioProcessor2.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)audioProcessor2.Filters[id]).Center = center;
                            ((DSParamEQ)audioProcessor2.Filters[id]).Gain = gain;
                        }
                    }

                    // The last processor is updated only if every earlier step ran without
                    // throwing.
                    if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                    {
                        if (audioProcessor3.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)audioProcessor3.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)audioProcessor3.Filters[id]).Center = center;
                            ((DSParamEQ)audioProcessor3.Filters[id]).Gain = gain;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // If coreLogger is null, the exception is dropped without a log entry. Setters
                // that ran before the failure keep their new values.
                coreLogger?.Error(exception.Message, exception);
            }
        }
    }
}
