/*
 * Sets chorus parameters on one filter, picked by its position id, inside one audio processor
 * chosen by stream index, or inside all four processors when the index is -1. A local function
 * checks each processor and its filter before writing the values. Any exception thrown along the
 * way is logged through coreLogger and does not reach the caller.
 */
using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, DSChorusPhase phase, DSChorusWaveForm waveformTriangle, float wetDryMix)
        {
            // Returns without change when the processor is null, when id is past the end of its
            // filter list, or when the filter at id is not exactly DSChorus, so a subclass of
            // DSChorus also fails this type test.
            void ApplyChorus(AudioProcessor processor)
            {
                if (processor == null)
                {
                    return;
                }

                if (id >= processor.Filters.Count)
                {
                    return;
                }

                if (processor.Filters[id].GetType() != typeof(DSChorus))
                {
                    return;
                }

                var chorus = (DSChorus)processor.Filters[id];
                chorus.Delay = delay;
                chorus.Depth = depth;
                chorus.Feedback = feedback;
                chorus.Frequency = frequency;
                chorus.Phase = phase;
                // The waveformTriangle parameter is passed into Waveform whatever waveform value
                // it holds.
                chorus.Waveform = waveformTriangle;
                chorus.WetDryMix = wetDryMix;
            }

            try
            {
                // Any index outside 0 to audioGroupCount minus one is ignored silently, except -1,
                // which stands for all four streams.
                if ((streamIndex < 0 || streamIndex >= this.audioGroupCount) && streamIndex != -1)
                {
                    return;
                }

                // For -1 all four processors are updated in turn regardless of audioGroupCount,
                // and ApplyChorus skips any that are null.
                if (streamIndex == -1)
                {
                    ApplyChorus(this.audioProcessor0);
                    ApplyChorus(this.audioProcessor1);
                    ApplyChorus(this.audioProcessor2);
                    ApplyChorus(this.audioProcessor3);
                    return;
                }

                // An index that passes the count check but is 4 or more matches no case, so
                // nothing changes.
                switch (streamIndex)
                {
                    case 0:
                        ApplyChorus(this.audioProcessor0);
                        break;
                    case 1:
                        ApplyChorus(this.audioProcessor1);
                        break;
                    case 2:
                        ApplyChorus(this.audioProcessor2);
                        break;
                    case 3:
                        ApplyChorus(this.audioProcessor3);
                        break;
                }
            }
            catch (Exception ex)
            {
                // If coreLogger is null, the message is dropped and the exception is still
                // swallowed.
                var logger = coreLogger;

                logger?.Error(ex.Message, ex);
            }
        }
    }
}
