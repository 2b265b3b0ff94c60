/*
 * Reads and toggles audio effects held in up to four per-stream audio processors, addressed by a
 * stream index and an effect slot id. Each method resolves the stream index into a set of
 * processors: -1 means all four, 0 to 3 means one, and anything else yields a default result. Each
 * method then looks up slot id in each processor's filter list. Any exception is logged and
 * swallowed, so callers only ever see 0 or no change.
 */
using System;

using VisioForge.MediaFramework.DSP;


namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore 
    {
        #region Audio Effects

        /// <summary>
        /// Returns the gain of equalizer band index from the effect in slot id, or 0 when the
        /// stream, slot or effect type does not match.
        /// </summary>
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            try
            {
                // An index is accepted only when it is below audioEffectsStreamsCount and not
                // negative, or when it is -1. With a count of 2, indexes 0, 1 and -1 pass, while 2
                // and -2 return 0.
                if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return 0;
                }

                AudioProcessor[] processors;
                if (streamIndex == -1)
                {
                    // The broadcast set can contain null slots for streams that were never set up;
                    // the loop below skips them.
                    processors = new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 };
                }
                else
                {
                    switch (streamIndex)
                    {
                        case 0:
                            processors = new[] { audioEffectsProcessor };
                            break;
                        case 1:
                            processors = new[] { audioEffectsProcessor2 };
                            break;
                        case 2:
                            processors = new[] { audioEffectsProcessor3 };
                            break;
                        case 3:
                            processors = new[] { audioEffectsProcessor4 };
                            break;
                        default:
                            // Reached only when audioEffectsStreamsCount exceeds 4 and the index
                            // is 4 or more, since just four processor fields exist.
                            return 0;
                    }
                }

                foreach (var processor in processors)
                {
                    // The type test is an exact match, so a subclass of EqualizerEffect in that
                    // slot is not read. With -1, the first processor in field order that matches
                    // supplies the answer.
                    if (processor != null && id < processor.Filters.Count &&
                        processor.Filters[id].GetType() == typeof(EqualizerEffect))
                    {
                        return ((EqualizerEffect)(object)processor.Filters[id]).GetGain(index);
                    }
                }
            }
            catch (Exception ex)
            {
                // If logger is null, the exception is dropped silently and the method falls
                // through to return 0.
                logger?.Error<Exception>(ex.Message, ex);
            }

            return 0;
        }

        #endregion


        #region Effects Manager
        /// <summary>
        /// Returns the current amplification of the DynamicAmplify effect in slot id, or 0 when
        /// nothing matches.
        /// </summary>
        public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
        {
            double result = 0;

            try
            {
                if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return result;
                }

                AudioProcessor[] processors;
                if (streamIndex == -1)
                {
                    processors = new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 };
                }
                else
                {
                    switch (streamIndex)
                    {
                        case 0:
                            processors = new[] { audioEffectsProcessor };
                            break;
                        case 1:
                            processors = new[] { audioEffectsProcessor2 };
                            break;
                        case 2:
                            processors = new[] { audioEffectsProcessor3 };
                            break;
                        case 3:
                            processors = new[] { audioEffectsProcessor4 };
                            break;
                        default:
                            return result;
                    }
                }

                foreach (var processor in processors)
                {
                    // Unlike the equalizer getter, the loop does not stop at a match. With -1, a
                    // later matching processor overwrites an earlier one, so the last match in
                    // field order wins.
                    if (processor != null && id < processor.Filters.Count &&
                        processor.Filters[id].GetType() == typeof(DynamicAmplify))
                    {
                        result = ((DynamicAmplify)(object)processor.Filters[id]).CurrentAmplification;
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Error<Exception>(ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Sets the Enabled flag of the effect in slot id. With -1, the flag is set on every
        /// non-null processor that has that slot.
        /// </summary>
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            try
            {
                if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                AudioProcessor[] processors;
                if (streamIndex == -1)
                {
                    processors = new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 };
                }
                else
                {
                    switch (streamIndex)
                    {
                        case 0:
                            processors = new[] { audioEffectsProcessor };
                            break;
                        case 1:
                            processors = new[] { audioEffectsProcessor2 };
                            break;
                        case 2:
                            processors = new[] { audioEffectsProcessor3 };
                            break;
                        case 3:
                            processors = new[] { audioEffectsProcessor4 };
                            break;
                        default:
                            return;
                    }
                }

                foreach (var processor in processors)
                {
                    // No effect type is checked here, so whatever filter sits at slot id is
                    // toggled.
                    if (processor != null && id < processor.Filters.Count)
                    {
                        processor.Filters[id].Enabled = enable;
                    }
                }
            }
            catch (Exception ex)
            {
                // Processors updated before an exception keep their new flag; the ones after it
                // are left unchanged.
                logger?.Error<Exception>(ex.Message, ex);
            }
        }
        #endregion
    }
}
