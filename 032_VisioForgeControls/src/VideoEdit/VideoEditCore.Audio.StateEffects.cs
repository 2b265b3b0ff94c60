/*
 * Updates the settings of amplify and bandpass audio effects that are already installed on the
 * editor's audio processors. Each effect is found by a stream index and by its position in that
 * processor's Filters list. Stream indexes 0, 1, 2 and 3 select the main, first read, second read
 * and additional processors, and -1 visits all four in that order. A processor that is null, an id
 * past the end of its list, or a filter of another exact type is skipped without error. Any
 * exception is caught and passed to the optional logger rather than thrown to the caller.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Sets audio effect amplify.
        /// </summary>
        /// <param name="streamIndex">Stream read index. Pass -1 to apply on all read streams.</param>
        /// <param name="id">Effect identifier.</param>
        /// <param name="volume">Volume.</param>
        /// <param name="separate">Separate channels volume.</param>
        public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
        {
            // Every path below either returns early or ends in the catch, so callers never see an
            // exception from this method.
            try
            {
                // Indexes at or above the number of read streams are dropped, except -1, which
                // means all streams. For example, with _readStreamsCount of 2, an index of 2 or 3
                // returns here, so case 3 is reached only when the count is above 3.
                if (streamIndex >= this._readStreamsCount && streamIndex != -1)
                {
                    return;
                }

                // Negative indexes other than -1 pass the guard above and land in default, which
                // changes nothing.
                switch (streamIndex)
                {
                    case 0:
                        // A null processor means no processor exists for this stream, and the call
                        // quietly does nothing.
                        if (this.audioProcessorMain == null)
                        {
                            return;
                        }

                        // Only the upper bound of id is checked here. A negative id reaches the
                        // indexer as given, and any exception the indexer raises is logged by the
                        // catch.
                        if (id >= this.audioProcessorMain.Filters.Count)
                        {
                            return;
                        }

                        // The test uses the exact runtime type, so a subclass of Amplify at this
                        // position is not matched. The int volume is cast to uint; in an unchecked
                        // context a negative value wraps, so -1 becomes 4294967295.
                        if (this.audioProcessorMain.Filters[id].GetType() == typeof(Amplify))
                        {
                            ((BaseAudioEffect)(Amplify)this.audioProcessorMain.Filters[id]).Separate = separate;
                            ((Amplify)this.audioProcessorMain.Filters[id]).SetVolume((uint)volume);
                        }

                        // Leaving the switch after one stream keeps the call from falling through
                        // to the other processors.
                        break;
                    case 1:
                        // This folds the null check and the range check into one guard. The ||
                        // operator short-circuits, so Filters is never read on a null processor.
                        if (this.audioProcessorRead1 == null || (id >= this.audioProcessorRead1.Filters.Count))
                        {
                            return;
                        }

                        // Separate is set before the volume, as in every other branch of both
                        // methods.
                        if (this.audioProcessorRead1.Filters[id].GetType() == typeof(Amplify))
                        {
                            ((Amplify)this.audioProcessorRead1.Filters[id]).Separate = separate;
                            ((Amplify)this.audioProcessorRead1.Filters[id]).SetVolume((uint)volume);
                        }

                        break;
                    case 2:
                        // Same guard as the other single-stream cases, applied to the second read
                        // processor.
                        if (this.audioProcessorRead2 == null || (id >= this.audioProcessorRead2.Filters.Count))
                        {
                            return;
                        }

                        if (this.audioProcessorRead2.Filters[id].GetType() == typeof(Amplify))
                        {
                            ((BaseAudioEffect)(Amplify)this.audioProcessorRead2.Filters[id]).Separate = separate;
                            ((Amplify)this.audioProcessorRead2.Filters[id]).SetVolume((uint)volume);
                        }

                        break;
                    case 3:
                        // The additional processor takes index 3, but the guard at the top admits
                        // index 3 only if more than three read streams are reported.
                        if (this.additionalAudioProcessor == null || (id >= this.additionalAudioProcessor.Filters.Count))
                        {
                            return;
                        }

                        if (this.additionalAudioProcessor.Filters[id].GetType() == typeof(Amplify))
                        {
                            ((Amplify)this.additionalAudioProcessor.Filters[id]).Separate = separate;
                            ((Amplify)this.additionalAudioProcessor.Filters[id]).SetVolume((uint)volume);
                        }

                        break;
                    // For -1, each processor is checked on its own, and a failing check skips only
                    // that processor instead of returning. For example, if the main processor has
                    // 3 filters and the first read processor has 1, an id of 2 updates only the
                    // main one, plus any others long enough to hold it.
                    case -1:
                        if (this.audioProcessorMain != null && id < this.audioProcessorMain.Filters.Count)
                        {
                            if (this.audioProcessorMain.Filters[id].GetType() == typeof(Amplify))
                            {
                                ((Amplify)this.audioProcessorMain.Filters[id]).Separate = separate;
                                ((Amplify)this.audioProcessorMain.Filters[id]).SetVolume((uint)volume);
                            }
                        }

                        // The first read processor is handled no matter what the main processor's
                        // check found.
                        if (this.audioProcessorRead1 != null && id < this.audioProcessorRead1.Filters.Count)
                        {
                            if (this.audioProcessorRead1.Filters[id].GetType() == typeof(Amplify))
                            {
                                ((Amplify)this.audioProcessorRead1.Filters[id]).Separate = separate;
                                ((Amplify)this.audioProcessorRead1.Filters[id]).SetVolume((uint)volume);
                            }
                        }

                        // The second read processor is handled no matter what the earlier checks
                        // found.
                        if (this.audioProcessorRead2 != null && id < this.audioProcessorRead2.Filters.Count)
                        {
                            if (this.audioProcessorRead2.Filters[id].GetType() == typeof(Amplify))
                            {
                                ((Amplify)this.audioProcessorRead2.Filters[id]).Separate = separate;
                                ((Amplify)this.audioProcessorRead2.Filters[id]).SetVolume((uint)volume);
                            }
                        }
                        // The additional processor is visited here even though no single-stream
                        // index for it may pass the top guard.
                        if (this.additionalAudioProcessor != null && id < this.additionalAudioProcessor.Filters.Count)
                        {
                            if (this.additionalAudioProcessor.Filters[id].GetType() == typeof(Amplify))
                            {
                                ((Amplify)this.additionalAudioProcessor.Filters[id]).Separate = separate;
                                ((Amplify)this.additionalAudioProcessor.Filters[id]).SetVolume((uint)volume);
                            }
                        }
                        // The -1 case ends here after all four processors have been visited, with
                        // no early return inside it.
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // The null-conditional call means that with no logger set, the exception is
                // swallowed without any record.
                this._logger?.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Sets audio effect bandpass.
        /// </summary>
        /// <param name="streamIndex">Stream read index. Pass -1 to apply on all read streams.</param>
        /// <param name="id">Effect identifier.</param>
        /// <param name="cutOffHigh">Cutoff high</param>
        /// <param name="cutOffLow">Cutoff low</param>
        /// <param name="separate">Separate channels volume.</param>
        public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
        {
            // Same structure as the amplify method, with one more value per filter: the exception
            // handling, the guard and the dispatch are unchanged.
            try
            {
                // The same stream guard as the amplify method; for example, with _readStreamsCount
                // of 1, only index 0 or -1 goes on.
                if (streamIndex >= this._readStreamsCount && streamIndex != -1)
                {
                    return;
                }

                // As above, 0 to 3 pick one processor, -1 picks all of them, and other values
                // reach the no-op default.
                switch (streamIndex)
                {
                    case 0:
                        if (this.audioProcessorMain == null)
                        {
                            return;
                        }

                        if (id >= this.audioProcessorMain.Filters.Count)
                        {
                            return;
                        }

                        // Only an exact Bandpass type is updated. Separate is set first, then the
                        // high cutoff, then the low cutoff. The code does not check that the high
                        // cutoff is above the low one, so both floats are passed on exactly as
                        // given.
                        if (this.audioProcessorMain.Filters[id].GetType() == typeof(Bandpass))
                        {
                            ((Bandpass)this.audioProcessorMain.Filters[id]).Separate = separate;

                            ((Bandpass)this.audioProcessorMain.Filters[id]).SetCutoffHigh(cutOffHigh);
                            ((Bandpass)this.audioProcessorMain.Filters[id]).SetCutoffLow(cutOffLow);
                        }
                        break;
                    case 1:
                        // A single guard rejects both a missing first read processor and an id
                        // past the end of its list.
                        if (this.audioProcessorRead1 == null || (id >= this.audioProcessorRead1.Filters.Count))
                        {
                            return;
                        }

                        if (this.audioProcessorRead1.Filters[id].GetType() == typeof(Bandpass))
                        {
                            ((Bandpass)this.audioProcessorRead1.Filters[id]).Separate = separate;

                            ((Bandpass)this.audioProcessorRead1.Filters[id]).SetCutoffHigh(cutOffHigh);
                            ((Bandpass)this.audioProcessorRead1.Filters[id]).SetCutoffLow(cutOffLow);
                        }
                        break;
                    case 2:
                        // The same combined guard, applied to the second read processor.
                        if (this.audioProcessorRead2 == null || (id >= this.audioProcessorRead2.Filters.Count))
                        {
                            return;
                        }

                        if (this.audioProcessorRead2.Filters[id].GetType() == typeof(Bandpass))
                        {
                            ((BaseAudioEffect)(Bandpass)this.audioProcessorRead2.Filters[id]).Separate = separate;

                            ((Bandpass)this.audioProcessorRead2.Filters[id]).SetCutoffHigh(cutOffHigh);
                            ((Bandpass)this.audioProcessorRead2.Filters[id]).SetCutoffLow(cutOffLow);
                        }
                        break;
                    case 3:
                        // The same combined guard, applied to the additional processor.
                        if (this.additionalAudioProcessor == null || (id >= this.additionalAudioProcessor.Filters.Count))
                        {
                            return;
                        }

                        if (this.additionalAudioProcessor.Filters[id].GetType() == typeof(Bandpass))
                        {
                            ((Bandpass)this.additionalAudioProcessor.Filters[id]).Separate = separate;
                            ((Bandpass)this.additionalAudioProcessor.Filters[id]).SetCutoffHigh(cutOffHigh);
                            ((Bandpass)this.additionalAudioProcessor.Filters[id]).SetCutoffLow(cutOffLow);
                        }
                        break;
                    // Each of the four processors gets its own null and range test here, so one
                    // missing processor or one short filter list does not stop the others from
                    // being updated.
                    case -1:
                        if (this.audioProcessorMain != null && id < this.audioProcessorMain.Filters.Count)
                        {
                            if (this.audioProcessorMain.Filters[id].GetType() == typeof(Bandpass))
                            {
                                ((BaseAudioEffect)(Bandpass)this.audioProcessorMain.Filters[id]).Separate = separate;

                                ((Bandpass)this.audioProcessorMain.Filters[id]).SetCutoffHigh(cutOffHigh);
                                ((Bandpass)this.audioProcessorMain.Filters[id]).SetCutoffLow(cutOffLow);
                            }
                        }

                        // The first read processor is updated whatever happened to the main
                        // processor.
                        if (this.audioProcessorRead1 != null && id < this.audioProcessorRead1.Filters.Count)
                        {
                            if (this.audioProcessorRead1.Filters[id].GetType() == typeof(Bandpass))
                            {
                                ((Bandpass)this.audioProcessorRead1.Filters[id]).Separate = separate;

                                ((Bandpass)this.audioProcessorRead1.Filters[id]).SetCutoffHigh(cutOffHigh);
                                ((Bandpass)this.audioProcessorRead1.Filters[id]).SetCutoffLow(cutOffLow);
                            }
                        }

                        // The second read processor follows, using the same checks.
                        if (this.audioProcessorRead2 != null && id < this.audioProcessorRead2.Filters.Count)
                        {
                            if (this.audioProcessorRead2.Filters[id].GetType() == typeof(Bandpass))
                            {
                                ((BaseAudioEffect)(Bandpass)this.audioProcessorRead2.Filters[id]).Separate = separate;
                                ((Bandpass)this.audioProcessorRead2.Filters[id]).SetCutoffHigh(cutOffHigh);
                                ((Bandpass)this.audioProcessorRead2.Filters[id]).SetCutoffLow(cutOffLow);
                            }
                        }

                        // The additional processor comes last.
                        if (this.additionalAudioProcessor != null && id < this.additionalAudioProcessor.Filters.Count)
                        {
                            if (this.additionalAudioProcessor.Filters[id].GetType() == typeof(Bandpass))
                            {
                                ((Bandpass)this.additionalAudioProcessor.Filters[id]).Separate = separate;
                                ((Bandpass)this.additionalAudioProcessor.Filters[id]).SetCutoffHigh(cutOffHigh);
                                ((Bandpass)this.additionalAudioProcessor.Filters[id]).SetCutoffLow(cutOffLow);
                            }
                        }
                        // The -1 case ends here after all four processors have been checked.
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // The logger call mirrors the amplify method: if no logger is set, failures leave
                // no trace.
                this._logger?.Error(e.Message, e);
            }
        }
    }
}
