/*
 * Reconfigures an audio filter that already sits at position id in the Filters list of up to four
 * per-stream effect processors. A streamIndex of -1 targets all four processors, and 0 to 3
 * targets one. Nothing is created or added here: a slot is changed only when its filter's runtime
 * type exactly matches the expected effect class. Any exception is caught and passed to the logger
 * when one is set, so callers never see a failure.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Sets centre frequency, gain in dB, Q and the FSeparate flag on a ParametricEQ filter, in
        /// that order. If one setter throws, earlier setters on that filter stay applied, and later
        /// streams in this call are not updated.
        /// </summary>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            try
            {
                // This is the only check against the stream count. With streamIndex -1 and a count
                // of 1, processors 2 to 4 are still updated if they are non-null. A streamIndex
                // below -1, such as -2, passes this check but matches no branch, so nothing
                // changes.
                if (streamIndex < this.audioEffectsStreamsCount)
                {
                    if (streamIndex == -1 || streamIndex == 0)
                    {
                        if (this.audioEffectsProcessor != null)
                        {
                            if (id < this.audioEffectsProcessor.Filters.Count)
                            {
                                // Comparing GetType() with typeof requires an exact type match, so
                                // a subclass of ParametricEQ is skipped. A null entry makes
                                // GetType throw, and the catch below logs it.
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(ParametricEQ))
                                {
                                    ((ParametricEQ) this.audioEffectsProcessor.Filters[id]).SetFrequency(frequency);
                                    ((ParametricEQ) this.audioEffectsProcessor.Filters[id]).SetGainDB(gain);
                                    ((ParametricEQ) this.audioEffectsProcessor.Filters[id]).SetQ(q);
                                    ((ParametricEQ) this.audioEffectsProcessor.Filters[id]).FSeparate = separate;
                                }
                            }
                        }
                    }

                    // Uses the same null and index guards as stream 0, combined into one
                    // condition. Streams are handled in a fixed order from 0 to 3, so a throw in
                    // an earlier stream skips all later ones.
                    if (((streamIndex == -1) || (streamIndex == 1)) && this.audioEffectsProcessor2 != null)
                    {
                        if (id < this.audioEffectsProcessor2.Filters.Count)
                        {
                            if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(ParametricEQ))
                            {
                                ((ParametricEQ) this.audioEffectsProcessor2.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioEffectsProcessor2.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioEffectsProcessor2.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioEffectsProcessor2.Filters[id]).FSeparate = separate;
                            }
                        }
                    }

                    if (((streamIndex == -1) || (streamIndex == 2)) && this.audioEffectsProcessor3 != null)
                    {
                        if (id < this.audioEffectsProcessor3.Filters.Count)
                        {
                            if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(ParametricEQ))
                            {
                                ((ParametricEQ) this.audioEffectsProcessor3.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.audioEffectsProcessor3.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.audioEffectsProcessor3.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.audioEffectsProcessor3.Filters[id]).FSeparate = separate;
                            }
                        }
                    }

                    // For streamIndex -1, every non-null processor whose list has a matching
                    // filter at the same id receives identical settings.
                    if ((streamIndex == -1) || (streamIndex == 3))
                    {
                        if (this.audioEffectsProcessor4 != null)
                        {
                            if (id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(ParametricEQ))
                                {
                                    ((ParametricEQ) this.audioEffectsProcessor4.Filters[id]).SetFrequency(frequency);
                                    ((ParametricEQ) this.audioEffectsProcessor4.Filters[id]).SetGainDB(gain);
                                    ((ParametricEQ) this.audioEffectsProcessor4.Filters[id]).SetQ(q);
                                    ((ParametricEQ) this.audioEffectsProcessor4.Filters[id]).FSeparate = separate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and the exception are logged. A null logger means the error is
                // silently dropped.
                this.logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the invert state and the Separate flag on a PhaseInvert filter, using the same
        /// stream selection and guards as the equalizer method.
        /// </summary>
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {            
            try
            {
                // The id bound check only guards the upper end. A negative id still reaches the
                // indexer, and anything that indexer throws ends in the catch.
                if (streamIndex < this.audioEffectsStreamsCount)
                {
                    if (streamIndex == -1 || streamIndex == 0)
                    {
                        if (this.audioEffectsProcessor != null)
                        {
                            if (id < this.audioEffectsProcessor.Filters.Count)
                            {
                                // Needs an exact PhaseInvert type at slot id. A different effect
                                // at that index is left untouched without any error, so the id
                                // must match the position where the phase filter was placed.
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(PhaseInvert))
                                {
                                    ((PhaseInvert) this.audioEffectsProcessor.Filters[id]).SetInvert(invert);
                                    ((PhaseInvert) this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }

                    if (((streamIndex == -1) || (streamIndex == 1)) && this.audioEffectsProcessor2 != null)
                    {
                        if (id < this.audioEffectsProcessor2.Filters.Count)
                        {
                            if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert) this.audioEffectsProcessor2.Filters[id]).SetInvert(invert);
                                ((PhaseInvert) this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (((streamIndex == -1) || (streamIndex == 2)) && this.audioEffectsProcessor3 != null)
                    {
                        if (id < this.audioEffectsProcessor3.Filters.Count)
                        {
                            if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert) this.audioEffectsProcessor3.Filters[id]).SetInvert(invert);
                                ((PhaseInvert) this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if ((streamIndex == -1) || (streamIndex == 3))
                    {
                        if (this.audioEffectsProcessor4 != null)
                        {
                            if (id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(PhaseInvert))
                                {
                                    ((PhaseInvert) this.audioEffectsProcessor4.Filters[id]).SetInvert(invert);
                                    ((PhaseInvert) this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Swallows the exception after logging, so callers cannot tell whether any stream
                // was updated.
                this.logger?.Error(exception.Message, exception);
            }
        }
    }
}
