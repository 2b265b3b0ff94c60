/*
 * Pushes new compressor settings into DirectSound compressor filters that already sit in the
 * editor's audio processing chains. The caller picks a stream (0 to 3, or -1 for all four) and a
 * filter position id. The method finds the matching audioProcessor0..3, checks that the filter at
 * that position is exactly a DSCompressor, and overwrites its six parameters in place. No filter
 * is added to or removed from any chain, so the compressor must already exist, and a call that
 * matches nothing has no effect. Any exception is passed to coreLogger rather than rethrown.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    ///     Video edit control.
    /// </summary>
    public sealed unsafe partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// All six values are written as given, with no range checks in this method. id is a
        /// position that is looked up separately in each processor's own Filters list.
        /// </summary>
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            // The try wraps the whole body. If one assignment throws, the properties already set
            // stay changed, and under -1 any processors later in the sequence are not updated.
            try
            {
                // Only -1 is let through regardless of audioGroupCount. Other negative values also pass
                // this check but match no case below, so they change nothing; so do indexes of 4
                // or more.
                if (streamIndex != -1 && streamIndex >= audioGroupCount)
                {
                    // Example: with audioGroupCount 2, a streamIndex of 2 or 3 returns here even
                    // if audioProcessor2 or audioProcessor3 is not null.
                    return;
                }

                switch (streamIndex)
                {
                    // -1 broadcasts by trying all four processors in turn, 0 to 3. A processor
                    // that is null, has too few filters, or holds another type at id is skipped,
                    // and the rest are still tried.
                    case -1:
                        {
                            if (audioProcessor0 != null)
                            {
                                // Only the upper bound is checked. A negative id passes and
                                // reaches the indexer, and whatever that throws goes to the catch.
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    // Comparing with GetType() needs the exact type, so a class
                                    // derived from DSCompressor at this position is left
                                    // unchanged. A null entry at id would throw on GetType() and
                                    // end in the catch.
                                    if (audioProcessor0.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor0.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor0.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            // This block runs whatever happened to audioProcessor0, as long as no
                            // exception was raised there.
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    if (audioProcessor1.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor1.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor1.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            // Under -1, audioProcessor2 and audioProcessor3 are reached even when
                            // audioGroupCount is smaller, as long as they are not null.
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    if (audioProcessor2.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor2.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor2.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    if (audioProcessor3.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor3.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor3.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            // Once all four blocks have run, the broadcast is done; no other case
                            // runs for -1.
                            break;
                        }

                    // Cases 0 to 3 each touch only their own processor, using the same null, bound
                    // and exact-type checks as the broadcast case.
                    case 0:
                        {
                            if (audioProcessor0 != null)
                            {
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    if (audioProcessor0.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor0.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor0.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor0.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    // Runs only when audioGroupCount is at least 2, because the guard above
                    // rejects index 1 otherwise.
                    case 1:
                        {
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    if (audioProcessor1.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor1.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor1.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor1.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    // Runs only when audioGroupCount is at least 3.
                    case 2:
                        {
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    if (audioProcessor2.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor2.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor2.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor2.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    // Runs only when audioGroupCount is at least 4.
                    case 3:
                        {
                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    if (audioProcessor3.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)audioProcessor3.Filters[id]).Attack = attack;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Gain = gain;
                                        ((DSCompressor)audioProcessor3.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Release = release;
                                        ((DSCompressor)audioProcessor3.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged as its full text, including the stack trace. If
                // coreLogger is null, the exception is dropped without a record. Either way the
                // caller never sees it, so the log is the only place a failed update shows up.
                coreLogger?.Error(ex.ToString(), ex);
            }
        }
    }
}
