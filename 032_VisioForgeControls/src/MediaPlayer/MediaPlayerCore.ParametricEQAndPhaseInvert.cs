/*
 * Changes the settings of parametric equalizer and phase-invert filters that already sit in the
 * media player's per-stream audio processors, one processor for each of up to four audio streams.
 * Both methods first check the stream index against _audioStreams. For index -1 they then visit
 * the four processors in order, from stream 0 to stream 3; for any other index they visit only the
 * matching processor. Inside a processor, the filter is picked by its position id in Filters and
 * is changed only when its exact runtime type matches. Any exception is caught and logged, so the
 * caller gets no error back.
 */
using System;
using VisioForge.MediaFramework.DSP;
using Serilog;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable
    {
        #region Audio effects

        /// <summary>
        ///  Set parametric equalizer parameters.
        /// </summary>
        /// <param name="streamIndex">-1 - all streams, otherwise stream index</param>
        /// <param name="id">Audio effect ID</param>
        /// <param name="frequency">Center frequency in Hz</param>
        /// <param name="gain">Gain in dB</param>
        /// <param name="q">Q setting</param>
        /// <param name="separate">Apply audio effect to each audio channel separately (according channel layout).</param>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {            
            try
            {
                // Any index other than -1 must lie in 0.._audioStreams-1. For example, with
                // _audioStreams = 2, an index of 2 or -2 returns here without touching anything,
                // even when _audioProcessor3 exists.
                if (streamIndex != -1 && (streamIndex >= _audioStreams || streamIndex < 0))
                {
                    return;
                }

                // Stream 0 maps to _audioProcessor1. Index -1 also enters this block, so with -1
                // all four blocks run one after another.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    // The null check skips a stream whose processor has not been built. The Count
                    // check skips an id past the end of that processor's filter chain.
                    if (_audioProcessor1 != null && id < _audioProcessor1.Filters.Count)
                    {
                        // GetType() is compared for equality, so a subclass of ParametricEQ at
                        // this position does not match. Another effect at this id is left
                        // unchanged, and no error is raised.
                        if (_audioProcessor1.Filters[id].GetType() == typeof(ParametricEQ))
                        {
                            ((ParametricEQ)_audioProcessor1.Filters[id]).SetFrequency(frequency);
                            ((ParametricEQ)_audioProcessor1.Filters[id]).SetGainDB(gain);
                            ((ParametricEQ)_audioProcessor1.Filters[id]).SetQ(q);           
                            ((ParametricEQ)_audioProcessor1.Filters[id]).Separate = separate;
                        }
                    }
                }

                // Stream 1 maps to _audioProcessor2.
                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (_audioProcessor2 != null && id < _audioProcessor2.Filters.Count)
                    {
                        if (_audioProcessor2.Filters[id].GetType() == typeof(ParametricEQ))
                        {
                            ((ParametricEQ)_audioProcessor2.Filters[id]).SetFrequency(frequency);
                            ((ParametricEQ)_audioProcessor2.Filters[id]).SetGainDB(gain);
                            ((ParametricEQ)_audioProcessor2.Filters[id]).SetQ(q);
                            ((ParametricEQ)_audioProcessor2.Filters[id]).Separate = separate;                            
                        }
                    }
                }

                // Stream 2 maps to _audioProcessor3.
                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (_audioProcessor3 != null && id < _audioProcessor3.Filters.Count)
                    {
                        if (_audioProcessor3.Filters[id].GetType() == typeof(ParametricEQ))
                        {
                            // The cast is done once into a local, and then the same four settings
                            // are applied as for the first two streams.
                            ParametricEQ filter = (ParametricEQ)_audioProcessor3.Filters[id];

                            // Frequency, gain in dB, Q and Separate are set in sequence. If a
                            // later setter throws, the values already set stay in effect, and the
                            // catch below only logs the error.
                            filter.SetFrequency(frequency);
                            filter.SetGainDB(gain);
                            filter.SetQ(q);
                            filter.Separate = separate;
                        }
                    }
                }

                // Stream 3 maps to _audioProcessor4. It is the last processor visited when the
                // index is -1.
                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (_audioProcessor4 != null && id < _audioProcessor4.Filters.Count)
                    {
                        if (_audioProcessor4.Filters[id].GetType() == typeof(ParametricEQ))
                        {
                            ParametricEQ filter = (ParametricEQ)_audioProcessor4.Filters[id];

                            filter.SetFrequency(frequency);
                            filter.SetGainDB(gain);
                            filter.SetQ(q);
                            filter.Separate = separate;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // When Logger is null, the exception is dropped without any trace.
                Logger?.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Invert audio phase
        /// </summary>
        /// <param name="streamIndex">-1 - all streams, otherwise stream index</param>
        /// <param name="id">Audio effect ID</param>
        /// <param name="invert">True if invert, False if no invert</param>
        /// <param name="separate">Apply audio effect to each audio channel separately (according channel layout).</param>
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {            
            // Mirrors the equalizer method: same index check, same stream-to-processor mapping and
            // same silent skips. Only the filter type and the values set differ.
            try
            {
                // Rejects any index that is neither -1 nor inside 0.._audioStreams-1.
                if (streamIndex != -1 && (streamIndex >= _audioStreams || streamIndex < 0))
                {
                    return;
                }

                // Stream 0 maps to _audioProcessor1. The null and Count checks are nested here but
                // have the same effect as the combined conditions in the blocks below.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    if (_audioProcessor1 != null)
                    {
                        if (id < _audioProcessor1.Filters.Count)
                        {
                            // Only a filter that is exactly of type PhaseInvert is changed: its
                            // invert state and its per-channel Separate flag.
                            if (_audioProcessor1.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert)_audioProcessor1.Filters[id]).SetInvert(invert);
                                ((PhaseInvert)_audioProcessor1.Filters[id]).Separate = separate;
                            }
                        }
                    }
                }

                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (_audioProcessor2 != null && id < _audioProcessor2.Filters.Count)
                    {
                        if (_audioProcessor2.Filters[id].GetType() == typeof(PhaseInvert))
                        {
                            ((PhaseInvert)_audioProcessor2.Filters[id]).SetInvert(invert);
                            ((PhaseInvert)_audioProcessor2.Filters[id]).Separate = separate;
                        }
                    }
                }

                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (_audioProcessor3 != null && id < _audioProcessor3.Filters.Count)
                    {
                        if (_audioProcessor3.Filters[id].GetType() == typeof(PhaseInvert))
                        {
                            ((PhaseInvert)_audioProcessor3.Filters[id]).SetInvert(invert);
                            ((PhaseInvert)_audioProcessor3.Filters[id]).Separate = separate;
                        }
                    }
                }

                // Stream 3 maps to _audioProcessor4.
                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (_audioProcessor4 != null && id < _audioProcessor4.Filters.Count)
                    {
                        if (_audioProcessor4.Filters[id].GetType() == typeof(PhaseInvert))
                        {
                            ((PhaseInvert)_audioProcessor4.Filters[id]).SetInvert(invert);
                            ((PhaseInvert)_audioProcessor4.Filters[id]).Separate = separate;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure inside the method is only logged, and only when Logger is set.
                Logger?.Error(e.Message, e);
            }
        }
        #endregion
    }
}
