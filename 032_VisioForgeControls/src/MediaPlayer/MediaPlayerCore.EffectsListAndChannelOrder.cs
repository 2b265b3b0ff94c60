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
            // Any exception in the body is logged in the catch below and never reaches the caller,
            // so a failed update gives no signal.
            try
            {
                // Indices at or above KqyqiWAe9D are ignored. -1 always passes this gate; other
                // negative values pass too but end in the default branch without changes.
                if (streamIndex < KqyqiWAe9D || streamIndex == -1)
                {
                    // With -1 the same effect slot is changed on each of the four streams in turn.
                    // A stream that is null, has too few filters, or holds another type at that
                    // slot is skipped, and the rest are still handled.
                    if (streamIndex == -1)
                    {
                        if (OxdqvSxWYK != null)
                        {
                            if (id < OxdqvSxWYK.Filters.Count)
                            {
                                // This is an exact type match, so a type derived from ChannelOrder
                                // at this slot is left unchanged.
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)OxdqvSxWYK.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (tsaqOjyQbf != null)
                        {
                            if (id < tsaqOjyQbf.Filters.Count)
                            {
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)tsaqOjyQbf.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (KNcqjApA2O != null)
                        {
                            if (id < KNcqjApA2O.Filters.Count)
                            {
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)KNcqjApA2O.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        if (kkxqPVpEkt != null)
                        {
                            if (id < kkxqPVpEkt.Filters.Count)
                            {
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(ChannelOrder))
                                {
                                    ((ChannelOrder)kkxqPVpEkt.Filters[id]).SetOrder(orders);
                                }
                            }
                        }

                        // Return here so that -1 never reaches the switch below.
                        return;
                    }

                    // Only 0 to 3 map to a stream; anything else changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (OxdqvSxWYK != null)
                            {
                                if (id < OxdqvSxWYK.Filters.Count)
                                {
                                    if (OxdqvSxWYK.Filters[id].GetType() ==
                                        typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)OxdqvSxWYK.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 1:
                            if (tsaqOjyQbf != null)
                            {
                                if (id < tsaqOjyQbf.Filters.Count)
                                {
                                    if (tsaqOjyQbf.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)tsaqOjyQbf.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 2:
                            if (KNcqjApA2O != null)
                            {
                                if (id < KNcqjApA2O.Filters.Count)
                                {
                                    if (KNcqjApA2O.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)KNcqjApA2O.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        case 3:
                            if (kkxqPVpEkt != null)
                            {
                                if (id < kkxqPVpEkt.Filters.Count)
                                {
                                    if (kkxqPVpEkt.Filters[id].GetType() == typeof(ChannelOrder))
                                    {
                                        ((ChannelOrder)kkxqPVpEkt.Filters[id]).SetOrder(orders);
                                    }
                                }
                            }
                            break;
                        default:
                            return;
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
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
                // KqyqiWAe9D do nothing.
                if (streamIndex < KqyqiWAe9D || streamIndex == -1)
                {
                    // Each case returns, so a single stream is cleared and the -1 block below is
                    // not reached.
                    switch (streamIndex)
                    {
                        case 0:
                            OxdqvSxWYK.Filters.Clear();
                            return;
                        case 1:
                            tsaqOjyQbf.Filters.Clear();
                            return;
                        case 2:
                            KNcqjApA2O.Filters.Clear();
                            return;
                        case 3:
                            kkxqPVpEkt.Filters.Clear();
                            return;
                    }

                    // -1 matches no case above, so it is handled here. Streams are cleared in
                    // order, and if one throws, the streams after it keep their effects.
                    if (streamIndex == -1)
                    {
                        OxdqvSxWYK.Filters.Clear();
                        if (tsaqOjyQbf != null)
                        {
                            tsaqOjyQbf.Filters.Clear();
                        }
                        KNcqjApA2O.Filters.Clear();
                        if (kkxqPVpEkt != null)
                        {
                            kkxqPVpEkt.Filters.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller cannot tell whether anything
                // was cleared.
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
            // Unlike the two methods above, nothing here catches exceptions, so a throw reaches
            // the caller.
            if (streamIndex < KqyqiWAe9D)
            {
                switch (streamIndex)
                {
                    case 0:
                        return OxdqvSxWYK.Filters.Count;
                    case 1:
                        return tsaqOjyQbf.Filters.Count;
                    case 2:
                        return KNcqjApA2O.Filters.Count;
                    case 3:
                        return kkxqPVpEkt.Filters.Count;
                }
            }
            // Any index outside 0 to 3, including -1, returns 0 instead of a total across streams.
            return 0;
        }
    }
}
