/*
 * Reads and toggles audio effects held in up to four per-stream filter chains, audioProcessor0 to
 * audioProcessor3, each addressed by a stream index and a position id in its Filters list. Every
 * method first rejects stream indexes outside 0 to totalAudioStreams - 1 unless the index is -1,
 * which stands for all four chains. The two getters read the filter at id only when its runtime
 * type is exactly the effect class asked for, and report 0 on a miss. The enable switch acts on
 * whatever filter sits at id. Exceptions raised inside the try blocks are logged through Logger,
 * when it is set, rather than rethrown.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Get Audio effect current value (Dynamic amplify).
        /// </summary>
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
        {
            // Stays 0 unless the -1 path finds a match, so it is the value returned for every miss
            // and for most caught exceptions.
            double currentAmp = 0;

            try
            {
                // Only 0 to totalAudioStreams - 1, or -1 for all streams, get past this check. Any other
                // value returns 0 without touching a filter chain.
                if ((streamIndex < 0 || streamIndex >= totalAudioStreams) && streamIndex != -1)
                {
                    return 0;
                }

                // Streams 0 to 3 each map to their own chain. A match returns at once, while a
                // miss breaks out and ends at the final return of 0.
                switch (streamIndex)
                {
                    case 0:
                        // GetType() == typeof demands the exact DynamicAmplify type, so a subclass
                        // of it at id counts as a miss. Only the upper bound of id is tested here.
                        if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
                        {
                            return ((DynamicAmplify)audioProcessor0.Filters[id]).CurrentAmplification;
                        }
                        break;

                    case 1:
                        if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                        {
                            return ((DynamicAmplify)audioProcessor1.Filters[id]).CurrentAmplification;
                        }
                        break;

                    case 2:
                        if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                        {
                            return ((DynamicAmplify)audioProcessor2.Filters[id]).CurrentAmplification;
                        }
                        break;

                    case 3:
                        if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                        {
                            return ((DynamicAmplify)audioProcessor3.Filters[id]).CurrentAmplification;
                        }
                        break;
                    // Only -1, or an index from 4 up to totalAudioStreams - 1, can reach here,
                    // since 0 to 3 have their own cases and the range check has already returned
                    // for everything else.
                    default:
                        // Indexes from 4 up to totalAudioStreams - 1 pass the check above but have no
                        // chain here, so they return 0.
                        if (streamIndex < totalAudioStreams && streamIndex > -1)
                        {
                            return 0;
                        }
                        else if (streamIndex == -1)
                        {
                            // With -1, every chain is read in turn and each match overwrites
                            // currentAmp. The last chain holding a DynamicAmplify at id wins. For
                            // example, if both audioProcessor0 and audioProcessor3 match, the value from
                            // audioProcessor3 is returned.
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = ((DynamicAmplify)audioProcessor0.Filters[id]).CurrentAmplification;
                            }
                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = ((DynamicAmplify)audioProcessor1.Filters[id]).CurrentAmplification;
                            }
                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = ((DynamicAmplify)audioProcessor2.Filters[id]).CurrentAmplification;
                            }
                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
                            {
                                currentAmp = ((DynamicAmplify)audioProcessor3.Filters[id]).CurrentAmplification;
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // For streams 0 to 3 the method then returns 0. On the -1 path it returns whatever
                // currentAmp held from the chains read before the failure.
                Logger?.Error(exception.Message, exception);
            }

            return currentAmp;
        }

        /// <summary>
        /// Enable/Disable audio effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="enable">True - enable, false - disable.</param>
        /// <param name="streamIndex">Index of stream to process (0 to 3) or -1 for all streams.</param>
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            // Out-of-range stream indexes return silently. A null chain, or an id at or past
            // Filters.Count, is skipped without any error.
            try
            {
                if ((streamIndex < 0 || streamIndex >= totalAudioStreams) && streamIndex != -1)
                {
                    return;
                }

                switch (streamIndex)
                {
                    case 0:
                        // No type check is made, so whatever filter sits at id is switched, and
                        // the same id can toggle different effect kinds in different chains.
                        if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                        {
                            audioProcessor0.Filters[id].Enabled = enable;
                        }
                        break;
                    case 1:
                        if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                        {
                            audioProcessor1.Filters[id].Enabled = enable;
                        }
                        break;
                    case 2:
                        if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                        {
                            audioProcessor2.Filters[id].Enabled = enable;
                        }
                        break;
                    case 3:
                        if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                        {
                            audioProcessor3.Filters[id].Enabled = enable;
                        }
                        break;
                    default:
                        // Indexes 1 to 3 never get here because of their cases, so this returns
                        // for 4 up to totalAudioStreams - 1 and leaves every chain unchanged.
                        if (streamIndex > 0 && streamIndex < totalAudioStreams)
                        {
                            return;
                        }
                        else if (streamIndex == -1)
                        {
                            // With -1 the four chains are set one after another and independently.
                            // A chain that is null or holds no more than id filters is skipped
                            // while the others still change. For example, with id 2 and chains of
                            // 3, 2, 3 and 3 filters, only chain 1 is left as it was.
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                            {
                                audioProcessor0.Filters[id].Enabled = enable;
                            }

                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                            {
                                audioProcessor1.Filters[id].Enabled = enable;
                            }

                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                            {
                                audioProcessor2.Filters[id].Enabled = enable;
                            }

                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                            {
                                audioProcessor3.Filters[id].Enabled = enable;
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // An exception stops the remaining steps. On the -1 path, chains set before it
                // keep their new state and later ones are not touched.
                Logger?.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Get current gain (dB) for band for equalizer.
        /// </summary>
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            // The result comes from the matching EqualizerEffect's GetGain(index), and index is
            // passed through without a range check here. A result of 0 also stands for every miss,
            // so callers cannot tell a miss from a 0 dB band by the value alone.
            try
            {
                if ((streamIndex < 0 || streamIndex >= totalAudioStreams) && streamIndex != -1)
                {
                    return 0;
                }

                switch (streamIndex)
                {
                    case 0:
                        if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                        {
                            // Exact type match, as in the amplify getter: a subclass of
                            // EqualizerEffect at id is not read.
                            if (audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                return ((EqualizerEffect)audioProcessor0.Filters[id]).GetGain(index);
                            }
                        }
                        break;

                    case 1:
                        if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                        {
                            if (audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                return ((EqualizerEffect)audioProcessor1.Filters[id]).GetGain(index);
                            }
                        }

                        break;

                    case 2:
                        if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                        {
                            if (audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                return ((EqualizerEffect)audioProcessor2.Filters[id]).GetGain(index);
                            }
                        }

                        break;

                    case 3:
                        if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                        {
                            if (audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                            {
                                return ((EqualizerEffect)audioProcessor3.Filters[id]).GetGain(index);
                            }
                        }

                        break;

                    default:
                        // Indexes 4 up to totalAudioStreams - 1 end here with 0. The lower bound
                        // never decides anything, because 0 to 3 are handled by their own cases.
                        if (streamIndex >= 0 && streamIndex < totalAudioStreams)
                        {
                            return 0;
                        }
                        else if (streamIndex == -1)
                        {
                            // Unlike the amplify getter, -1 returns from the first chain, in order
                            // 0 to 3, whose filter at id is an EqualizerEffect, and later chains
                            // are not read. For example, if chains 1 and 3 both match, chain 1's
                            // gain is returned.
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                            {
                                if (audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
                                {
                                    return ((EqualizerEffect)audioProcessor0.Filters[id]).GetGain(index);
                                }
                            }

                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                            {
                                if (audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
                                {
                                    return ((EqualizerEffect)audioProcessor1.Filters[id]).GetGain(index);
                                }
                            }

                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
                                {
                                    return ((EqualizerEffect)audioProcessor2.Filters[id]).GetGain(index);
                                }
                            }

                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
                                {
                                    return ((EqualizerEffect)audioProcessor3.Filters[id]).GetGain(index);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // The method then returns 0, including when GetGain itself throws for the given
                // band index.
                Logger?.Error(exception.Message, exception);
            }

            // Reached after any miss or caught exception, so a missing chain, a wrong effect type
            // and a failure all look the same to the caller.
            return 0;
        }
    }
}
