/*
 * Pushes new chorus settings into DirectSound chorus filters that already sit in the audio effect
 * processors of one capture stream, or of all four slots at once. The single method picks the
 * stream slots, finds the filter by its position in each processor's Filters list, and writes the
 * seven settings onto it only when that entry is a DSChorus. It creates and removes no filters, so
 * the chorus must have been added beforehand.
 */
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        #region Methods
                        
        /// <summary>
        /// Returns nothing and reports no outcome: a refused stream index, a missing processor, an
        /// id past the end of the list or a filter of another type all end silently. The same id is
        /// used in every processor visited, so with streamIndex -1 it must point at a chorus in
        /// each stream that should change.
        /// </summary>
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, DSChorusPhase phase, DSChorusWaveForm waveformTriangle, float wetDryMix)
        {
            try
            {
                // Only indexes at or above the source count are refused here, and -1 passes on
                // purpose to mean every slot. Other negative values also pass: -2 gives first =
                // last = -2, and the switch below matches no case, so nothing changes.
                if (streamIndex >= _audiosourcescount && streamIndex != -1)
                {
                    return;
                }

                // With -1 the range is 0 to 3, covering all four slots whatever _audiosourcescount
                // is. With 2 it is 2 to 2, a single pass.
                int first = streamIndex == -1 ? 0 : streamIndex;
                int last = streamIndex == -1 ? 3 : streamIndex;

                for (int index = first; index <= last; index++)
                {
                    // Slot 0 is audioEffectsProcessor, 1 is audioEffectsProcessor2, 2 is
                    // audioEffectsProcessor3 and 3 is audioEffectsProcessor4.
                    switch (index)
                    {
                        // The cases are listed from 3 down to 0, but the loop variable, not case
                        // order, decides which slot is handled, so with -1 the slots are updated 0
                        // first and 3 last.
                        case 3:
                            if (audioEffectsProcessor4 != null)
                            {
                                // Only the upper bound is checked, so a negative id reaches the
                                // indexer below.
                                if (id < audioEffectsProcessor4.Filters.Count)
                                {
                                    // Compares exact runtime types, so a class derived from
                                    // DSChorus would not match and would be left untouched.
                                    if (audioEffectsProcessor4.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Phase = phase;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Delay = delay;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Depth = depth;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Frequency = frequency;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).Feedback = feedback;
                                        ((DSChorus)audioEffectsProcessor4.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }
                            break;
                        case 2:
                            // Each case repeats the same null, bounds and type checks against its
                            // own processor field. A slot whose processor is null is skipped,
                            // which lets -1 run over streams that have no processor.
                            if (audioEffectsProcessor3 != null)
                            {
                                if (id < audioEffectsProcessor3.Filters.Count)
                                {
                                    if (audioEffectsProcessor3.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Phase = phase;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Delay = delay;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Depth = depth;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Frequency = frequency;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).Feedback = feedback;
                                        ((DSChorus)audioEffectsProcessor3.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (audioEffectsProcessor2 != null)
                            {
                                if (id < audioEffectsProcessor2.Filters.Count)
                                {
                                    if (audioEffectsProcessor2.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Phase = phase;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Delay = delay;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Depth = depth;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Frequency = frequency;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).Feedback = feedback;
                                        ((DSChorus)audioEffectsProcessor2.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            break;
                        case 0:
                            if (audioEffectsProcessor != null)
                            {
                                if (id < audioEffectsProcessor.Filters.Count)
                                {
                                    if (audioEffectsProcessor.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Phase = phase;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Delay = delay;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Depth = depth;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Frequency = frequency;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).Feedback = feedback;
                                        ((DSChorus)audioEffectsProcessor.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            // This break only leaves the switch, and the for loop then moves on to
                            // the next slot.
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged, and lost when logger is null. A setter that throws
                // leaves the earlier properties applied, and with -1 the remaining streams are
                // skipped.
                logger?.Error(ex.Message, ex);
            }
        }

        #endregion
    }
}
