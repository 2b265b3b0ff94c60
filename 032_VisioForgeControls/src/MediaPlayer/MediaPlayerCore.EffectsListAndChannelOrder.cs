/*
 * Routes audio-effect operations for a media player to one of four per-stream audio processors,
 * each holding a Filters list. A stream index of 0 to 3 selects one processor, and in the two
 * setters -1 selects all of them. Indices at or above totalAudioStreams are ignored. Changing the
 * channel order only touches a filter slot that holds exactly a ChannelOrder, clearing empties
 * whole filter lists, and counting reads one list's size. Exceptions in the two setters are caught
 * and passed to Logger when it is set, so callers never see them.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// The VisioForge Media Player Core class.
    /// </summary>
    /// <seealso cref="T:System.IDisposable" />
    /// <seealso cref="T:VisioForge.Controls.MediaPlayer.IMediaPlayerCore" />
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Changes the channel order of input stream.
        /// </summary>
        /// <param name="streamIndex">Input stream index. -1 for all input streams.</param>
        /// <param name="id">Audio effect index.</param>
        /// <param name="orders">New channel orders.</param>
        public void Audio_Effects_ChannelOrderEx(int streamIndex, int id, byte[,] orders)
        {
            // Everything sits inside the try, so any exception is logged instead of thrown. This
            // covers a negative id that throws from the list indexer, or an error raised by
            // SetOrder.
            try
            {
                // Indices at or above totalAudioStreams are ignored. -1 always passes this gate; other
                // negative values pass too but end in the default branch without changes.
                if (streamIndex < totalAudioStreams || streamIndex == -1)
                {
                    // With -1, each of the four processors is handled on its own. A null processor
                    // or a list too short for id is skipped, and the others still get the new
                    // order.
                    if (streamIndex == -1)
                    {
                        if (audioProcessor0 != null)
                        {
                            // id is a position in the filter list, not a key. For example, id 2
                            // against a list with Count 2 fails this check, so nothing changes for
                            // that processor.
                            if (id < audioProcessor0.Filters.Count)
                            {
                                // The check compares exact types, so a subclass of ChannelOrder in
                                // this slot does not match and is left unchanged.
                                if (audioProcessor0.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)audioProcessor0.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (audioProcessor1 != null)
                        {
                            if (id < audioProcessor1.Filters.Count)
                            {
                                if (audioProcessor1.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)audioProcessor1.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (audioProcessor2 != null)
                        {
                            if (id < audioProcessor2.Filters.Count)
                            {
                                if (audioProcessor2.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)audioProcessor2.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (audioProcessor3 != null)
                        {
                            if (id < audioProcessor3.Filters.Count)
                            {
                                if (audioProcessor3.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)audioProcessor3.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        // Returning here keeps the single-stream switch below from running a
                        // second time for -1.
                        return;
                    }

                    // Each case repeats the null, bounds and exact-type checks for one processor
                    // only.
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioProcessor0 != null)
                            {
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    if (audioProcessor0.Filters[id].GetType() ==
                                        typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)audioProcessor0.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 1:
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    if (audioProcessor1.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)audioProcessor1.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 2:
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    if (audioProcessor2.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)audioProcessor2.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 3:
                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    if (audioProcessor3.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)audioProcessor3.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        // Negative indices other than -1 land here, as do indices of 4 or more
                        // when totalAudioStreams is above 4. None of them has any effect.
                        default:
                            return;
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                // With Logger unset, the exception is dropped with no trace and the method simply
                // returns.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Removes all audio filters and effects.
        /// </summary>
        /// <param name="streamIndex">Input stream index. -1 for all input streams.</param>
        public void Audio_Effects_Clear(int streamIndex)
        {
            try
            {
                // This is the same gate as in Audio_Effects_ChannelOrderEx: indices at or above
                // totalAudioStreams do nothing.
                if (streamIndex < totalAudioStreams || streamIndex == -1)
                {
                    // These cases clear the list without checking the processor for null. If the
                    // selected processor is null, the NullReferenceException is caught below and
                    // logged.
                    switch (streamIndex)
                    {
                        case 0:
                            audioProcessor0.Filters.Clear();
                            return;
                        case 1:
                            audioProcessor1.Filters.Clear();
                            return;
                        case 2:
                            audioProcessor2.Filters.Clear();
                            return;
                        case 3:
                            audioProcessor3.Filters.Clear();
                            return;
                    }

                    // -1 only reaches here because no case above matches it. Processors 1 and 3
                    // are null-checked, but 0 and 2 are not. If processor 0 is null, the exception
                    // ends the method before any list is cleared.
                    if (streamIndex == -1)
                    {
                        audioProcessor0.Filters.Clear();
                        if (audioProcessor1 != null)
                        {
                            audioProcessor1.Filters.Clear();
                        }
                        audioProcessor2.Filters.Clear();
                        if (audioProcessor3 != null)
                        {
                            audioProcessor3.Filters.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in Audio_Effects_ChannelOrderEx, a failure is only logged, so the caller
                // cannot tell whether the lists were cleared.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get the amount of effects on the specified input stream.
        /// </summary>
        /// <param name="streamIndex">Input stream index. -1 for all input streams.</param>
        /// <returns>Amount of effects.</returns>
        public int Audio_Effects_Count(int streamIndex)
        {
            // -1 passes this check but matches no case, so it returns 0 rather than a total over
            // all streams. With no try block here, an exception from a null processor reaches the
            // caller.
            if (streamIndex < totalAudioStreams)
            {
                switch (streamIndex)
                {
                    case 0:
                        return audioProcessor0.Filters.Count;
                    case 1:
                        return audioProcessor1.Filters.Count;
                    case 2:
                        return audioProcessor2.Filters.Count;
                    case 3:
                        return audioProcessor3.Filters.Count;
                }
            }
            // 0 is returned both for an empty filter list and for any index with no matching case.
            // The result alone cannot tell these apart.
            return 0;
        }
    }
}
