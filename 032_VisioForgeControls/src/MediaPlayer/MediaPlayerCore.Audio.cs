/*
 * Pushes new parameter values into audio effect filters that are already in place, across up to
 * four per-stream audio processors (audioProcessor0 to audioProcessor3). Each method follows the
 * same path: reject a stream index at or above totalAudioStreams, pick one processor or all four
 * for index -1, look up the filter by position in that processor's Filters list, and change it
 * only if its runtime type matches exactly. None of the methods adds or creates a filter. Any
 * exception is logged through Logger, if one is set, and is never passed on to the caller.
 */
using System;

using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media player core module to work with video/audio streams.
    /// </summary>
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Adjust the level of sound. psp_Graphic3D and psp_Sound3D only.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="volume">Current volume in %.</param>
        public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
        {
            // A single try wraps every per-stream block, so if one processor throws during an
            // update to all streams (-1), the processors after it are left unchanged.
            try
            {
                // Only the upper bound is checked here. Both -1 and any other negative value pass.
                // For example, with totalAudioStreams = 2, index -1 still reaches all four blocks,
                // while -2 reaches none and the call does nothing.
                if (streamIndex >= this.totalAudioStreams)
                {
                    return;
                }

                // Index -1 matches every block below in turn, so it applies the same value to each
                // processor that exists. A specific index from 0 to 3 matches only its own block.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    // A null processor (a stream with no DSP chain) is skipped quietly rather than
                    // reported.
                    if (this.audioProcessor0 != null)
                    {
                        // The id is a position in the processor's Filters list. Only the upper
                        // limit is checked here, so a negative id is not rejected and whatever the
                        // indexer throws ends up in the catch below.
                        if (id < this.audioProcessor0.Filters.Count)
                        {
                            // The exact GetType comparison means a subclass of Sound3D does not
                            // match. A filter of a different type at this position is left
                            // unchanged without any report.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(Sound3D))
                            {
                                ((Sound3D)this.audioProcessor0.Filters[id]).Volume = (uint)volume;
                            }
                        }
                    }
                }

                // This has the same checks as the stream 0 block, applied to audioProcessor1. The
                // same id is used as the position in each processor's own filter list, so with -1
                // the filter at that position must be a Sound3D in every processor to be changed.
                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (this.audioProcessor1 != null)
                    {
                        if (id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(Sound3D))
                            {
                                ((Sound3D)this.audioProcessor1.Filters[id]).Volume = (uint)volume;
                            }
                        }
                    }
                }

                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (this.audioProcessor2 != null)
                    {
                        if (id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(Sound3D))
                            {
                                ((Sound3D)this.audioProcessor2.Filters[id]).Volume = (uint)volume;
                            }
                        }
                    }
                }

                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (this.audioProcessor3 != null)
                    {
                        if (id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(Sound3D))
                            {
                                ((Sound3D)this.audioProcessor3.Filters[id]).Volume = (uint)volume;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, and nothing is logged when Logger is null, so a caller
                // cannot tell whether the volume was applied.
                this.Logger?.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Adjust the tempo of sound. Tempo effect only.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="tempo">Current tempo.</param>
        public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
        {
            // The structure matches Audio_Effects_Sound3D, with Tempo in place of Sound3D. Unlike
            // the volume, the tempo is assigned as an int with no conversion.
            try
            {
                // This is the same upper-bound-only guard as in the Sound3D method, so -1 targets
                // all four processors regardless of totalAudioStreams.
                if (streamIndex >= this.totalAudioStreams)
                {
                    return;
                }

                // For stream 0, or for -1, this retunes the Tempo filter at position id in
                // audioProcessor0.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    if (this.audioProcessor0 != null)
                    {
                        if (id < this.audioProcessor0.Filters.Count)
                        {
                            // Matching is by exact runtime type, so only a Tempo instance at this
                            // position is changed.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(Tempo))
                            {
                                ((Tempo)this.audioProcessor0.Filters[id]).Value = tempo;
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor1.
                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (this.audioProcessor1 != null)
                    {
                        if (id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(Tempo))
                            {
                                ((Tempo)this.audioProcessor1.Filters[id]).Value = tempo;
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor2.
                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (this.audioProcessor2 != null)
                    {
                        if (id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(Tempo))
                            {
                                ((Tempo)this.audioProcessor2.Filters[id]).Value = tempo;
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor3.
                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (this.audioProcessor3 != null)
                    {
                        if (id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(Tempo))
                            {
                                ((Tempo)this.audioProcessor3.Filters[id]).Value = tempo;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure is only logged here, and the tempo of any processors not yet reached
                // stays as it was.
                this.Logger?.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Adjust the level and frequency of sound. psp_Treble only.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="frequency">Initial frequency.</param>
        /// <param name="separate">If true, this flag indicates whether the left and right groups will be separated.</param>
        /// <param name="volume">Current volume in %.</param>
        public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // Three settings are applied to each matching filter in order: frequency, separate
            // flag, then volume. If one call throws, the settings after it are skipped for that
            // processor and for every processor after it.
            try
            {
                // This is the same guard as in the other methods. A negative index other than -1
                // matches no block and does nothing.
                if (streamIndex >= this.totalAudioStreams)
                {
                    return;
                }

                // For stream 0, or for -1, this updates the TrebleEnhancer at position id in
                // audioProcessor0.
                if (streamIndex == -1 || streamIndex == 0)
                {
                    if (this.audioProcessor0 != null)
                    {
                        if (id < this.audioProcessor0.Filters.Count)
                        {
                            // The volume is narrowed to ushort, which in the default unchecked
                            // context wraps out-of-range values. For example, 70000 becomes 4464
                            // (70000 − 65536), and -1 becomes 65535.
                            if (this.audioProcessor0.Filters[id].GetType() == typeof(TrebleEnhancer))
                            {
                                ((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
                                ((TrebleEnhancer)this.audioProcessor0.Filters[id]).Separate = separate;
                                ((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetVolume((ushort)volume);
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor1, with the same three
                // calls in the same order.
                if (streamIndex == -1 || streamIndex == 1)
                {
                    if (this.audioProcessor1 != null)
                    {
                        if (id < this.audioProcessor1.Filters.Count)
                        {
                            if (this.audioProcessor1.Filters[id].GetType() == typeof(TrebleEnhancer))
                            {
                                ((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
                                ((TrebleEnhancer)this.audioProcessor1.Filters[id]).Separate = separate;
                                ((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetVolume((ushort)volume);
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor2.
                if (streamIndex == -1 || streamIndex == 2)
                {
                    if (this.audioProcessor2 != null)
                    {
                        if (id < this.audioProcessor2.Filters.Count)
                        {
                            if (this.audioProcessor2.Filters[id].GetType() == typeof(TrebleEnhancer))
                            {
                                ((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
                                ((TrebleEnhancer)this.audioProcessor2.Filters[id]).Separate = separate;
                                ((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetVolume((ushort)volume);
                            }
                        }
                    }
                }

                // This block repeats the stream 0 logic for audioProcessor3, the highest processor
                // any of these methods can reach.
                if (streamIndex == -1 || streamIndex == 3)
                {
                    if (this.audioProcessor3 != null)
                    {
                        if (id < this.audioProcessor3.Filters.Count)
                        {
                            if (this.audioProcessor3.Filters[id].GetType() == typeof(TrebleEnhancer))
                            {
                                ((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
                                ((TrebleEnhancer)this.audioProcessor3.Filters[id]).Separate = separate;
                                ((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetVolume((ushort)volume);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are handled as in the other two methods: the exception is logged if a
                // Logger is set and is never rethrown.
                this.Logger?.Error(exception.Message, exception);
            }
        }
    }
}
