/*
 * Pushes new settings into a DirectSound distortion filter that already sits at a given slot in
 * the filter list of one or all four audio processors. A nested helper checks the processor, the
 * slot and the filter type before writing the five parameters. The outer method picks which
 * processors to visit by stream index. Any exception is logged, not thrown.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;

    using VisioForge.MediaFramework.DSP;
    using VisioForge.MediaFramework.DSP.DirectSound;

    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
        {
            // Returns quietly, without touching anything, when the processor is null, the slot is
            // past the end of the list, or the filter there is not a distortion filter.
            void ApplyDistortion(AudioProcessor processor)
            {
                if (processor == null)
                {
                    return;
                }

                if (id >= processor.Filters.Count)
                {
                    return;
                }

                // The exact type must match, so a filter derived from DSDistortion is left
                // unchanged.
                if (((object)processor.Filters[id]).GetType() != typeof(DSDistortion))
                {
                    return;
                }

                var distortion = (DSDistortion)(object)processor.Filters[id];
                distortion.Edge = edge;
                distortion.Gain = gain;
                distortion.PostEQBandwidth = postEQBandwidth;
                distortion.PostEQCenterFrequency = postEQCenterFrequency;
                distortion.PreLowpassCutoff = preLowpassCutOff;
            }

            try
            {
                // Any index other than -1 must lie below totalAudioStreams; otherwise the call does
                // nothing.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= totalAudioStreams))
                {
                    return;
                }

                // Passing -1 visits all four processors whatever totalAudioStreams is, and null
                // ones are skipped by the helper.
                if (streamIndex == -1)
                {
                    ApplyDistortion(audioProcessor0);
                    ApplyDistortion(audioProcessor1);
                    ApplyDistortion(audioProcessor2);
                    ApplyDistortion(audioProcessor3);
                    return;
                }

                // For example, with totalAudioStreams of 3, index 2 updates audioProcessor2, while
                // an index above 3 that passes the check matches no case and changes nothing.
                switch (streamIndex)
                {
                    case 0:
                        ApplyDistortion(audioProcessor0);
                        break;
                    case 1:
                        ApplyDistortion(audioProcessor1);
                        break;
                    case 2:
                        ApplyDistortion(audioProcessor2);
                        break;
                    case 3:
                        ApplyDistortion(audioProcessor3);
                        break;
                }
            }
            catch (Exception ex)
            {
                // When Logger is null, the exception is dropped silently.
                Logger?.Error<Exception>(ex.Message, ex);
            }
        }
    }
}
