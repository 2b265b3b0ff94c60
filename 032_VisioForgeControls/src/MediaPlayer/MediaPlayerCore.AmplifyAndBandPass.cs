/*
 * Changes the settings of audio effects that already sit in the filter lists of up to four audio
 * processors, held in the fields audioProcessor0 to audioProcessor3. Both methods take a stream
 * index (-1 for all four processors) and a position id in a filter list. They read the filter at
 * that position, check its exact runtime type, and then set Separate and the effect's own values.
 * Neither method creates or inserts a filter, so the effect must already be at position id, or the
 * call does nothing. Both read the shared fields totalAudioStreams, the four processor fields and
 * Logger, and they catch and log every exception instead of throwing it.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    ///     Media player core.
    /// </summary>
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Applies the amplitude audio effect.
        /// </summary>
        /// <param name="streamIndex">The index of the stream. <para>Use -1 if you want to apply the effect to all streams.</para></param>
        /// <param name="id">The audio effect identifier.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="separate">The separate.</param>
        public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
        {
            // Every failure inside this block goes to the catch at the end, so the caller never
            // sees an exception. A negative id passes each id < Count test and reaches the
            // indexer, and anything the indexer or a setter throws is handled there.
            try
            {
                // Only -1 or an index from 0 up to, but not including, totalAudioStreams gets past this
                // check. Any other value returns silently, so the caller gets no sign that nothing
                // changed.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= totalAudioStreams))
                {
                    // Nothing is logged on this path, so a rejected index cannot be told apart
                    // from a successful call.
                    return;
                }

                // Each numbered case stands for one fixed processor field. For example,
                // streamIndex 2 touches only audioProcessor2, and only if 2 is below
                // totalAudioStreams.
                switch (streamIndex)
                {
                    // -1 updates the same four fields as cases 0 to 3, without checking
                    // totalAudioStreams. A stream is skipped when its field is null, its filter list is
                    // shorter than id, or the filter at id is not an Amplify. The other streams
                    // are still updated.
                    case -1:
                        // A null processor is skipped here and the code moves on to the next one,
                        // so one missing stream does not stop the others from being updated.
                        if (audioProcessor0 != null)
                        {
                            if (id < audioProcessor0.Filters.Count)
                            {
                                // The test compares the exact type, so an object of a class
                                // derived from Amplify fails it and is left alone. Separate is set
                                // through the base class before the volume. In the default
                                // unchecked context, the (uint) cast turns a negative volume such
                                // as -1 into 4294967295 rather than rejecting it.
                                if (audioProcessor0.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)audioProcessor0.Filters[id]).Separate = separate;
                                    ((Amplify)audioProcessor0.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count)
                            {
                                if (audioProcessor1.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)audioProcessor1.Filters[id]).Separate = separate;
                                    ((Amplify)audioProcessor1.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)audioProcessor2.Filters[id]).Separate = separate;
                                    ((Amplify)audioProcessor2.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)audioProcessor3.Filters[id]).Separate = separate;
                                    ((Amplify)audioProcessor3.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        break;
                    // Unlike case -1, the single-stream cases use early breaks instead of nested
                    // ifs. A break inside the if leaves the whole switch, not only the if block.
                    case 0:
                        if (audioProcessor0 != null)
                        {
                            if (id >= audioProcessor0.Filters.Count)
                            {
                                // id is past the end of this filter list, so the call ends with no
                                // change and no log entry.
                                break;
                            }

                            if (audioProcessor0.Filters[id].GetType() != typeof(Amplify))
                            {
                                // The slot at id holds some other effect, for example a band-pass
                                // filter. That effect keeps its settings and is not converted.
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)audioProcessor0.Filters[id]).Separate = separate;
                            ((Amplify)audioProcessor0.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        // This break is reached only when audioProcessor0 is null.
                        break;
                    // Cases 1 to 3 repeat case 0 for their own processor field. They are reachable
                    // only when totalAudioStreams is larger than the case number.
                    case 1:
                        if (audioProcessor1 != null)
                        {
                            if (id >= audioProcessor1.Filters.Count)
                            {
                                break;
                            }

                            if (audioProcessor1.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)audioProcessor1.Filters[id]).Separate = separate;
                            ((Amplify)audioProcessor1.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        // This break is reached only when audioProcessor1 is null.
                        break;
                    case 2:
                        if (audioProcessor2 != null)
                        {
                            if (id >= audioProcessor2.Filters.Count)
                            {
                                break;
                            }

                            if (audioProcessor2.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)audioProcessor2.Filters[id]).Separate = separate;
                            ((Amplify)audioProcessor2.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        // This break is reached only when audioProcessor2 is null.
                        break;
                    case 3:
                        if (audioProcessor3 != null)
                        {
                            if (id >= audioProcessor3.Filters.Count)
                            {
                                break;
                            }

                            if (audioProcessor3.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)audioProcessor3.Filters[id]).Separate = separate;
                            ((Amplify)audioProcessor3.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        // This break is reached only when audioProcessor3 is null.
                        break;
                    // An index above 3 that passes the totalAudioStreams check ends here and changes
                    // nothing.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // When Logger is null, the ?. operator skips the call and the exception is dropped
                // without a trace. In both cases the method returns normally.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the band pass audio effect.
        /// </summary>
        /// <param name="streamIndex">The index of the stream. <para>Use -1 if you want to apply the effect to all streams.</para></param>
        /// <param name="id">The audio effect identifier.</param>
        /// <param name="cutOffHigh">The cut off high.</param>
        /// <param name="cutOffLow">The cut off low.</param>
        /// <param name="separate">The separate.</param>
        public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
        {
            // Failures inside this block are handled the same way as in Audio_Effects_Amplify:
            // caught, logged if a Logger exists, and never thrown to the caller.
            try
            {
                // The range rule is the same as for Amplify: -1 means all streams, and any other
                // value outside 0 up to totalAudioStreams returns without a change.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= totalAudioStreams))
                {
                    return;
                }

                // The cases choose processors just as in Audio_Effects_Amplify, but every case
                // uses nested ifs, so each one ends at its own trailing break.
                switch (streamIndex)
                {
                    case -1:
                        // Each processor is checked for null, filter count and exact type on its
                        // own. A mismatch on one stream does not stop the other streams from
                        // changing.
                        if (audioProcessor0 != null)
                        {
                            if (id < audioProcessor0.Filters.Count)
                            {
                                // Only an object whose runtime type is exactly Bandpass matches.
                                // The order is Separate, then the high cutoff, then the low
                                // cutoff. Both floats are passed on as given, with no check here
                                // that cutOffLow is below cutOffHigh.
                                if (audioProcessor0.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor0.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor0.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor0.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count)
                            {
                                if (audioProcessor1.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor1.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor1.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor1.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor2.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor2.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor2.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor3.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor3.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor3.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        // If no processor is set or none holds a Bandpass at id, case -1 ends here
                        // without any change and without logging.
                        break;
                    // A single stream changes only when its processor is set, id is below its
                    // filter count and the filter at id is exactly a Bandpass. In every other case
                    // it falls through to the break unchanged.
                    case 0:
                        if (audioProcessor0 != null)
                        {
                            if (id < audioProcessor0.Filters.Count)
                            {
                                if (audioProcessor0.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor0.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor0.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor0.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    // Reached only when totalAudioStreams is at least 2, because of the range
                    // check above.
                    case 1:
                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count)
                            {
                                if (audioProcessor1.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor1.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor1.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor1.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    // Reached only when totalAudioStreams is at least 3.
                    case 2:
                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor2.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor2.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor2.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    // Reached only when totalAudioStreams is at least 4. No processor field exists
                    // beyond audioProcessor3.
                    case 3:
                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)audioProcessor3.Filters[id]).Separate = separate;
                                    ((Bandpass)audioProcessor3.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)audioProcessor3.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    // An index of 4 or more that passes the range check ends here, just as in
                    // Audio_Effects_Amplify.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message and the exception object are logged. Neither
                // streamIndex nor id is recorded, so the log does not show which stream or filter
                // failed.
                Logger?.Error(ex.Message, ex);
            }
        }
    }
}
