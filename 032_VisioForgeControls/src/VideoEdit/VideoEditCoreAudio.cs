/*
 * Adds, clears and counts audio effects on up to four per-stream audio processors held by the
 * core, picked by stream index. The public methods check the index against audioGroupCount and
 * then switch to the matching processor field; -1 stands for all four. ChannelOrderEx and Clear
 * catch any exception and send it to coreLogger when one is set, so their callers never see it.
 * Channel order changes go through a static helper that checks the processor and the filter
 * position before changing anything.
 */
using System;

using VisioForge.MediaFramework.DSP;
using Serilog;

using VisioForge.Types;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video Edit Core class from VisioForge SDKs for .NET.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Public functions

        /// <summary>
        /// Sets a new channel order on the filter at position id in the chosen stream's processor.
        /// For example, streamIndex 2 with audioGroupCount 2 fails the check below and changes
        /// nothing.
        /// </summary>
        public void Audio_Effects_ChannelOrderEx(int streamIndex, int id, byte[,] orders)
        {
            try
            {
                // -1 means every stream. Any other index must be below audioGroupCount, or the call
                // does nothing.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioGroupCount))
                {
                    return;
                }

                switch (streamIndex)
                {
                    case -1:
                        // All four processors are tried whatever audioGroupCount holds. Null processors
                        // are skipped inside the helper.
                        Audio_Effects_ChannelOrderSet(this.audioProcessor0, id, orders);
                        Audio_Effects_ChannelOrderSet(this.audioProcessor1, id, orders);
                        Audio_Effects_ChannelOrderSet(this.audioProcessor2, id, orders);
                        Audio_Effects_ChannelOrderSet(this.audioProcessor3, id, orders);
                        break;
                    case 0:
                        Audio_Effects_ChannelOrderSet(this.audioProcessor0, id, orders);
                        break;
                    case 1:
                        Audio_Effects_ChannelOrderSet(this.audioProcessor1, id, orders);
                        break;
                    case 2:
                        Audio_Effects_ChannelOrderSet(this.audioProcessor2, id, orders);
                        break;
                    case 3:
                        Audio_Effects_ChannelOrderSet(this.audioProcessor3, id, orders);
                        break;
                }
            }
            catch (Exception ex)
            {
                // With no logger set, the exception is dropped and the call just returns.
                ILogger ilogger = this.coreLogger;
                if (ilogger == null)
                {
                    return;
                }

                ilogger.Error(ex.Message, ex);
            }
        }

        public void Audio_Effects_Clear(int streamIndex)
        {
            try
            {
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioGroupCount))
                {
                    return;
                }

                switch (streamIndex)
                {
                    case -1:
                        // The processors are cleared in order from 0 to 3. If one of them throws,
                        // the rest are skipped and control goes to the catch below.
                        this.audioProcessor0.Filters.Clear();
                        this.audioProcessor1.Filters.Clear();
                        this.audioProcessor2.Filters.Clear();
                        this.audioProcessor3.Filters.Clear();
                        break;
                    case 0:
                        this.audioProcessor0.Filters.Clear();
                        break;
                    case 1:
                        this.audioProcessor1.Filters.Clear();
                        break;
                    case 2:
                        this.audioProcessor2.Filters.Clear();
                        break;
                    case 3:
                        this.audioProcessor3.Filters.Clear();
                        break;
                }
            }
            catch (Exception ex)
            {
                ILogger ilogger = this.coreLogger;
                if (ilogger == null)
                {
                    return;
                }

                ilogger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Unlike the other two methods, -1 is not accepted here and returns 0, as does any index
        /// at or above audioGroupCount. There is no try/catch, so an exception from a processor
        /// reaches the caller.
        /// </summary>
        public int Audio_Effects_Count(int streamIndex)
        {
            if (streamIndex >= this.audioGroupCount || streamIndex < 0)
            {
                return 0;
            }

            switch (streamIndex)
            {
                case 0:
                    return this.audioProcessor0.Filters.Count;
                case 1:
                    return this.audioProcessor1.Filters.Count;
                case 2:
                    return this.audioProcessor2.Filters.Count;
                case 3:
                    return this.audioProcessor3.Filters.Count;
                // An index of 4 or more gets this far only when audioGroupCount is above 4, and it
                // reports 0.
                default:
                    return 0;
            }
        }

        #endregion

        /// <summary>
        /// Returns without doing anything when the processor is null or when id is at or past the
        /// end of its filter list.
        /// </summary>
        private static void Audio_Effects_ChannelOrderSet(AudioProcessor processor, int id, byte[,] orders)
        {
            if (processor == null || id >= processor.Filters.Count)
            {
                return;
            }

            // The type must match exactly, so a filter of a type derived from ChannelOrder at this
            // position is left unchanged.
            if (processor.Filters[id].GetType() == typeof(ChannelOrder))
            {
                ((ChannelOrder)processor.Filters[id]).SetOrder(orders);
            }
        }
    }
}
