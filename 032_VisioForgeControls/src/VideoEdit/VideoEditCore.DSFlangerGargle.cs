/*
 * Pushes new parameter values into DirectSound flanger and gargle effect filters that already sit
 * in the filter lists of up to four audio processors, one per audio stream. Each method checks the
 * stream index against audioGroupCount. It then updates either every processor (index -1) or the
 * single processor whose number equals the index, and it skips any processor that is null. The
 * flanger method finds its targets by scanning all filters for the DSFlanger type and ignores its
 * id argument. The gargle method treats id as a position in the filter list and changes only the
 * filter at that position. Neither method adds or removes filters, so an effect missing from a
 * list is left unchanged, and exceptions are logged instead of thrown.
 */
using System;
using System.Windows.Forms;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video Edit Component core code class.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region  Audio Effects - DS Flanger
        /// <summary>
        /// Changes Flanger effect parameters.
        /// </summary>
        /// <param name="streamIndex">Audio track stream index.</param>
        /// <param name="id">DirectSound plugin ID.</param>
        /// <param name="delay">DS Flanger delay parameter in msec.</param>
        /// <param name="depth">DS Flanger depth parameter in msec.</param>
        /// <param name="feedback">DS Flanger feedback parameter in percents.</param>
        /// <param name="frequency">DS Flanger frequency parameter in Hz.</param>
        /// <param name="phase">DS Flanger phase parameter in degrees.</param>
        /// <param name="waveform">DS Flanger waveform parameter.</param>
        /// <param name="wetDryMix">DS Flanger wet-dry-mix parameter in percents.</param>
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback,
            float frequency, int phase, DSFlangerWaveForm waveform, float wetDryMix)
        {
            // Everything runs inside one try block, so an exception from a setter or a filter list
            // stops the remaining updates, including later processors in the -1 case, and goes to
            // the catch below instead of the caller.
            try
            {
                // Only -1 or an index below audioGroupCount gets past this test; anything else returns
                // without changing a filter. Other negative values also pass when audioGroupCount is
                // positive, but no branch below matches them, so they change nothing.
                if (streamIndex < audioGroupCount || streamIndex == -1)
                {
                    // -1 stands for all streams: the four processors are updated in order 0 to 3.
                    // Control then falls through to the single-stream tests below, none of which
                    // match -1, so the method ends without touching any filter a second time.
                    if (streamIndex == -1)
                    {
                        // audioProcessor0 to audioProcessor3 each hold one stream's processor;
                        // each is tested for null before its Filters list is read, so a missing
                        // processor is skipped without error.
                        if (audioProcessor0 != null)
                        {
                            // The whole list is scanned and the loop does not stop at the first
                            // match, so if a processor holds two DSFlanger filters both receive
                            // the same settings.
                            for (var index = 0; index < audioProcessor0.Filters.Count; index++)
                            {
                                // The test compares the exact runtime type, so an object of a
                                // class derived from DSFlanger would not match and would keep its
                                // old settings.
                                if (audioProcessor0.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor0.Filters[index];
                                    // The seven values are copied onto the filter as given, with
                                    // no clamping or checks in this method; any limits are left to
                                    // the DSFlanger setters.
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        if (audioProcessor1 != null)
                        {
                            // Same scan as for processor 0, now over the second processor's
                            // filters.
                            for (var index = 0; index < audioProcessor1.Filters.Count; index++)
                            {
                                if (audioProcessor1.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor1.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        if (audioProcessor2 != null)
                        {
                            for (var index = 0; index < audioProcessor2.Filters.Count; index++)
                            {
                                if (audioProcessor2.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor2.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        // Processor 3 is the last one covered by -1; there is no fourth-and-beyond
                        // processor to update.
                        if (audioProcessor3 != null)
                        {
                            for (var index = 0; index < audioProcessor3.Filters.Count; index++)
                            {
                                if (audioProcessor3.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor3.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }
                    }

                    // Single-stream branches: stream 0 maps to audioProcessor0, 1 to
                    // audioProcessor1 and so on. Each branch returns after its update, even when
                    // its processor is null or holds no flanger.
                    if (streamIndex == 0)
                    {
                        if (audioProcessor0 != null)
                        {
                            for (var index = 0; index < audioProcessor0.Filters.Count; index++)
                            {
                                if (audioProcessor0.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor0.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        return;
                    }

                    if (streamIndex == 1)
                    {
                        if (audioProcessor1 != null)
                        {
                            for (var index = 0; index < audioProcessor1.Filters.Count; index++)
                            {
                                if (audioProcessor1.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor1.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        return;
                    }

                    // Example: with audioGroupCount 3 and streamIndex 2, the outer test passes,
                    // the tests for -1, 0 and 1 fail, processor 2's flangers are updated here and
                    // the method returns.
                    if (streamIndex == 2)
                    {
                        if (audioProcessor2 != null)
                        {
                            for (var index = 0; index < audioProcessor2.Filters.Count; index++)
                            {
                                if (audioProcessor2.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)audioProcessor2.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        return;
                    }

                    // 3 is the highest stream handled. An index from 4 up to audioGroupCount passes the
                    // outer test but changes nothing.
                    if (streamIndex == 3 && audioProcessor3 != null)
                    {
                        for (var index = 0; index < audioProcessor3.Filters.Count; index++)
                        {
                            if (audioProcessor3.Filters[index].GetType() == typeof(DSFlanger))
                            {
                                DSFlanger f = (DSFlanger)audioProcessor3.Filters[index];
                                f.Delay = delay;
                                f.Depth = depth;
                                f.Feedback = feedback;
                                f.Frequency = frequency;
                                f.Phase = phase;
                                f.Waveform = waveform;
                                f.WetDryMix = wetDryMix;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The null-conditional call means that with no coreLogger the exception is dropped
                // silently. In either case the caller gets no sign that the update failed or
                // stopped partway.
                coreLogger?.Error(ex.Message, ex);
            }
        }
        #endregion

        #region Audio Effects - DS Gargle
        /// <summary>
        /// Changes Gargle effect parameters.
        /// </summary>
        /// <param name="streamIndex">Audio track stream index.</param>
        /// <param name="id">DirectSound plugin ID.</param>
        /// <param name="rateHz">Gargle DS effect rate Hz parameter.</param>
        /// <param name="waveForm">Gargle DS effect wave form parameter.</param>
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, DSGargleWaveForm waveForm)
        {
            // Same try/catch arrangement as the flanger method: a failure partway through leaves
            // earlier processors changed and later ones untouched.
            try
            {
                // Same stream-index gate as in Audio_Effects_DS_Flanger: -1 or an index below
                // audioGroupCount continues, and only 0 to 3 select a processor.
                if (streamIndex < audioGroupCount || streamIndex == -1)
                {
                    // For -1 the same id is used against all four processors, so a gargle changes
                    // only where the filter at that position is a DSGargle. For example, with id
                    // 1, a processor whose second filter is a DSFlanger keeps it as it was while
                    // the others are updated.
                    if (streamIndex == -1)
                    {
                        if (audioProcessor0 != null)
                        {
                            // id picks a position in the list instead of searching by type. The
                            // count check comes first and && short-circuits, so an id equal to or
                            // above the count, such as 3 in a three-filter list, skips the
                            // processor instead of reading past the end. The type check then
                            // limits the setter calls to a DSGargle.
                            if (id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(DSGargle))
                            {
                                // Only two settings are changed: the rate in Hz and the wave form,
                                // which goes into the property named WaveShape.
                                DSGargle g = (DSGargle)audioProcessor0.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)audioProcessor1.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)audioProcessor2.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)audioProcessor3.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }
                    }

                    // From here the branches handle one stream each and return, mirroring the
                    // flanger method but addressing the filter by id.
                    if (streamIndex == 0)
                    {
                        if (audioProcessor0 != null)
                        {
                            // Here the list entry is cast afresh for each property instead of
                            // being held in a local as in the -1 branch; both forms address the
                            // same entry at position id.
                            if (id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)audioProcessor0.Filters[id]).RateHz = rateHz;
                                ((DSGargle)audioProcessor0.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        // Returning skips the remaining stream tests, which could not match
                        // anyway. The branch returns even when processor 0 is null or the filter
                        // at id is not a gargle.
                        return;
                    }

                    if (streamIndex == 1)
                    {
                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)audioProcessor1.Filters[id]).RateHz = rateHz;
                                ((DSGargle)audioProcessor1.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        return;
                    }

                    if (streamIndex == 2)
                    {
                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)audioProcessor2.Filters[id]).RateHz = rateHz;
                                ((DSGargle)audioProcessor2.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        return;
                    }

                    // Stream 3 folds all four conditions into one test, evaluated left to right.
                    // The filter list is read only after processor 3 is known to be non-null and
                    // id is known to fall inside it. Indexes from 4 up to audioGroupCount reach
                    // this line and change nothing.
                    if (streamIndex == 3 && audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(DSGargle))
                    {
                        ((DSGargle)audioProcessor3.Filters[id]).RateHz = rateHz;
                        ((DSGargle)audioProcessor3.Filters[id]).WaveShape = waveForm;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same logging as the flanger method: the exception is recorded only if coreLogger
                // is set, and it is never rethrown.
                coreLogger?.Error(ex.Message, ex);
            }
        }
        #endregion
    }
}
