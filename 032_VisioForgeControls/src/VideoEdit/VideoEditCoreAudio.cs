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

        public void Audio_Effects_ChannelOrderEx(int streamIndex, int id, byte[,] orders)
        {
            try
            {
                // -1 means every stream. Any other index must be below F283eIbxsf, or the call
                // does nothing.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.F283eIbxsf))
                {
                    return;
                }

                // Only streams 0 to 3 have processors, so a valid index above 3 falls through the
                // switch with no effect.
                switch (streamIndex)
                {
                    case -1:
                        // All four processors are tried whatever F283eIbxsf holds. Null processors
                        // are skipped inside the helper.
                        Audio_Effects_ChannelOrderSet(this.eMCzWLdXR, id, orders);
                        Audio_Effects_ChannelOrderSet(this.s3I3YSHc5x, id, orders);
                        Audio_Effects_ChannelOrderSet(this.SMt33byQ6s, id, orders);
                        Audio_Effects_ChannelOrderSet(this.jBi3KkN7ef, id, orders);
                        break;
                    case 0:
                        Audio_Effects_ChannelOrderSet(this.eMCzWLdXR, id, orders);
                        break;
                    case 1:
                        Audio_Effects_ChannelOrderSet(this.s3I3YSHc5x, id, orders);
                        break;
                    case 2:
                        Audio_Effects_ChannelOrderSet(this.SMt33byQ6s, id, orders);
                        break;
                    case 3:
                        Audio_Effects_ChannelOrderSet(this.jBi3KkN7ef, id, orders);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are never rethrown. With no logger set, the failure passes silently.
                ILogger ilogger = this.mVqdKCY8OM;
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
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.F283eIbxsf))
                {
                    return;
                }

                switch (streamIndex)
                {
                    case -1:
                        // Streams are cleared in order. An exception on one stops the later ones
                        // and is only logged.
                        this.eMCzWLdXR.Filters.Clear();
                        this.s3I3YSHc5x.Filters.Clear();
                        this.SMt33byQ6s.Filters.Clear();
                        this.jBi3KkN7ef.Filters.Clear();
                        break;
                    case 0:
                        this.eMCzWLdXR.Filters.Clear();
                        break;
                    case 1:
                        this.s3I3YSHc5x.Filters.Clear();
                        break;
                    case 2:
                        this.SMt33byQ6s.Filters.Clear();
                        break;
                    case 3:
                        this.jBi3KkN7ef.Filters.Clear();
                        break;
                }
            }
            catch (Exception ex)
            {
                ILogger ilogger = this.mVqdKCY8OM;
                if (ilogger == null)
                {
                    return;
                }

                ilogger.Error(ex.Message, ex);
            }
        }

        public int Audio_Effects_Count(int streamIndex)
        {
            // Unlike the other methods, -1 is not accepted here and yields 0 rather than a total.
            if (streamIndex >= this.F283eIbxsf || streamIndex < 0)
            {
                return 0;
            }

            switch (streamIndex)
            {
                case 0:
                    return this.eMCzWLdXR.Filters.Count;
                case 1:
                    return this.s3I3YSHc5x.Filters.Count;
                case 2:
                    return this.SMt33byQ6s.Filters.Count;
                case 3:
                    return this.jBi3KkN7ef.Filters.Count;
                default:
                    return 0;
            }
        }

        #endregion

        /// <summary>
        /// Sets the order only when the filter at position id is exactly a ChannelOrder. Any other
        /// filter, or an id at or past the filter count, leaves everything unchanged.
        /// </summary>
        private static void Audio_Effects_ChannelOrderSet(AudioProcessor processor, int id, byte[,] orders)
        {
            if (processor == null || id >= processor.Filters.Count)
            {
                return;
            }

            // The exact type comparison means a subclass of ChannelOrder is not updated.
            if (processor.Filters[id].GetType() == typeof(ChannelOrder))
            {
                ((ChannelOrder)processor.Filters[id]).SetOrder(orders);
            }
        }
    }
}
