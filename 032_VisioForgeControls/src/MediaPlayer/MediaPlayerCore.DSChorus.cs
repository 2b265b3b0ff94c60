/*
 * Pushes new chorus settings onto a DirectSound chorus filter that is already in one or all audio
 * output processors. A local helper writes every parameter only when the processor exists and the
 * filter at the given id is exactly a DSChorus. Any exception is logged, not rethrown.
 */
using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback,
    float frequency, DSChorusPhase phase, DSChorusWaveForm waveformTriangle, float wetDryMix)
        {
            try
            {
                void ApplyChorus(AudioProcessor output)
                {
                    // An exact type match is required, so a filter of a derived type or an id past
                    // the end leaves everything unchanged without error.
                    if (output != null && id < output.Filters.Count && output.Filters[id].GetType() == typeof(DSChorus))
                    {
                        ((DSChorus)output.Filters[id]).Delay = delay;
                        ((DSChorus)output.Filters[id]).Depth = depth;
                        ((DSChorus)output.Filters[id]).Feedback = feedback;
                        ((DSChorus)output.Filters[id]).Frequency = frequency;
                        ((DSChorus)output.Filters[id]).Phase = phase;
                        ((DSChorus)output.Filters[id]).Waveform = waveformTriangle;
                        ((DSChorus)output.Filters[id]).WetDryMix = wetDryMix;
                    }
                }

                // Indexes 0 to 3 also need to be below FChannelCount; with FChannelCount of 2,
                // indexes 2 and 3 fall through and nothing is applied.
                if ((streamIndex < FChannelCount && streamIndex >= 0) || streamIndex == -1)
                {
                    switch (streamIndex)
                    {
                        // -1 applies the same settings to all four processors in turn.
                        case -1:
                            ApplyChorus(FDSOutput);
                            ApplyChorus(DSOutput);
                            ApplyChorus(FDSOutput2);
                            ApplyChorus(DSOutput2);

                            break;
                        case 0:
                            ApplyChorus(FDSOutput);

                            break;
                        case 1:
                            ApplyChorus(DSOutput);

                            break;
                        case 2:
                            ApplyChorus(FDSOutput2);

                            break;
                        case 3:
                            ApplyChorus(DSOutput2);

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                  Logger?.Error(ex.ToString(), ex);
            }
        }
    }
}
