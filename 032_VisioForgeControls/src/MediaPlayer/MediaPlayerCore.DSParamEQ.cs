/*
 * Sets bandwidth, center frequency and gain on a DirectSound parametric equalizer filter in one
 * audio stream's processor, or in all four processors at once. The public method picks which of
 * the four fixed processor fields to use from the stream index, and the static helper checks the
 * processor, the filter index and the exact filter type before writing the values. Any exception
 * is logged and never reaches the caller.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Windows.Forms;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.MediaFramework.DSP.DirectSound;
    using Serilog;
    using VisioForge.Types;

    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Parametric Equalizer filter [DirectX builtin]: set bandwidth/center frequence and gain.
        /// </summary>
        /// <param name="streamIndex">Audio stream index, or -1 for all streams.</param>
        /// <param name="id">Filter index.</param>
        /// <param name="bandwidth">Bandwidth.</param>
        /// <param name="center">Center.</param>
        /// <param name="gain">Gain.</param>
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            try
            {
                // Only indexes 0 to 3 map to a processor; an index below totalAudioStreams but above 3
                // does nothing. Values below -1 fall through both branches and are ignored.
                if (streamIndex < this.totalAudioStreams && streamIndex >= 0)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            ApplyDSParamEQSettings(this.audioProcessor0, id, bandwidth, center, gain);
                            break;
                        case 1:
                            ApplyDSParamEQSettings(this.audioProcessor1, id, bandwidth, center, gain);
                            break;
                        case 2:
                            ApplyDSParamEQSettings(this.audioProcessor2, id, bandwidth, center, gain);
                            break;
                        case 3:
                            ApplyDSParamEQSettings(this.audioProcessor3, id, bandwidth, center, gain);
                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // With -1, all four processors are tried whatever totalAudioStreams is.
                    // Processors that are null are skipped by the helper, so unused streams cost
                    // nothing.
                    ApplyDSParamEQSettings(this.audioProcessor0, id, bandwidth, center, gain);
                    ApplyDSParamEQSettings(this.audioProcessor1, id, bandwidth, center, gain);
                    ApplyDSParamEQSettings(this.audioProcessor2, id, bandwidth, center, gain);
                    ApplyDSParamEQSettings(this.audioProcessor3, id, bandwidth, center, gain);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so a caller cannot tell a failed update from
                // one that did nothing. The message is only written when a logger is set.
                if (Logger != null) Logger.Error(ex.Message, ex);
            }
        }

        private static void ApplyDSParamEQSettings(AudioProcessor processor, int id, float bandwidth, float center, float gain)
        {
            // An id at or past the filter count is ignored rather than raising an error, as is a
            // missing processor.
            if (processor == null || id >= processor.Filters.Count)
            {
                return;
            }

            // The check compares exact types, so a class derived from DSParamEQ at this index is
            // left unchanged.
            if (processor.Filters[id].GetType() != typeof(DSParamEQ))
            {
                return;
            }

            // The exact-type check above ensures this cast succeeds.
            var filter = (DSParamEQ)(object)processor.Filters[id];
            filter.Bandwidth = bandwidth;
            filter.Center = center;
            filter.Gain = gain;
        }
    }
}
