namespace VisioForge.Controls.VideoEdit
{
    using System;
    using global::VisioForge.MediaFramework.DSP;
    using global::Serilog;

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Sets Separate and MaxGain on the EqualizerEffect at position id in the filter chain of
        /// one stream, or of every stream when streamIndex is -1. A missing processor, an id past
        /// the end of the chain or a filter of another type is skipped silently and nothing is
        /// logged.
        /// </summary>
        public void Audio_Effects_Equalizer(int streamIndex, int id, bool separate, float maxGainDB = 20f)
        {
            try
            {
                // Only -1 is let through without the upper-bound check, so the all-streams path
                // never depends on F283eIbxsf.
                if ((streamIndex < this.F283eIbxsf) || (streamIndex == -1))
                {
                    if (streamIndex == -1)
                    {
                        // Null processors in this fixed array of four are skipped, so the
                        // broadcast reaches whichever of the four streams exist.
                        foreach (AudioProcessor processor in new[] { this.eMCzWLdXR, this.s3I3YSHc5x, this.SMt33byQ6s, this.jBi3KkN7ef })
                        {
                            // GetType().Equals matches the exact type only, so a subclass of
                            // EqualizerEffect at this position is left unchanged. Keep it this way
                            // unless derived filters should also be changed.
                            if ((processor != null) && (id < processor.Filters.Count) && processor.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                            {
                                ((EqualizerEffect) processor.Filters[id]).Separate = separate;
                                ((EqualizerEffect) processor.Filters[id]).MaxGain = maxGainDB;
                            }
                        }

                        return;
                    }

                    // Only indices 0 to 3 map to a processor. Any other index that passes the
                    // bound check, including negatives other than -1, falls through to default and
                    // does nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (this.eMCzWLdXR == null)
                            {
                                return;
                            }
                            if (id < this.eMCzWLdXR.Filters.Count)
                            {
                                if (!this.eMCzWLdXR.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    return;
                                }
                                ((EqualizerEffect) this.eMCzWLdXR.Filters[id]).Separate = separate;
                                ((EqualizerEffect) this.eMCzWLdXR.Filters[id]).MaxGain = maxGainDB;
                            }
                            return;

                        case 1:
                            if (this.s3I3YSHc5x != null)
                            {
                                if (id >= this.s3I3YSHc5x.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.s3I3YSHc5x.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    return;
                                }
                                ((EqualizerEffect) this.s3I3YSHc5x.Filters[id]).Separate = separate;
                                ((EqualizerEffect) this.s3I3YSHc5x.Filters[id]).MaxGain = maxGainDB;
                                return;
                            }
                            return;

                        case 2:
                            if (this.SMt33byQ6s != null)
                            {
                                if (id >= this.SMt33byQ6s.Filters.Count)
                                {
                                    return;
                                }
                                if (this.SMt33byQ6s.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    ((EqualizerEffect) this.SMt33byQ6s.Filters[id]).Separate = separate;
                                    ((EqualizerEffect) this.SMt33byQ6s.Filters[id]).MaxGain = maxGainDB;
                                }
                            }
                            return;

                        case 3:
                            if (this.jBi3KkN7ef != null)
                            {
                                if (id >= this.jBi3KkN7ef.Filters.Count)
                                {
                                    return;
                                }
                                if (this.jBi3KkN7ef.Filters[id].GetType().Equals(typeof(EqualizerEffect)))
                                {
                                    ((EqualizerEffect) this.jBi3KkN7ef.Filters[id]).Separate = separate;
                                    ((EqualizerEffect) this.jBi3KkN7ef.Filters[id]).MaxGain = maxGainDB;
                                }
                            }
                            return;

                        default:
                            return;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and never rethrown, so callers get no signal. If mVqdKCY8OM
                // is null, the exception is dropped entirely.
                this.mVqdKCY8OM?.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// Sets frequency, gain in dB, Q and the per-channel flag on the ParametricEQ at position
        /// id for one stream, or for all streams when streamIndex is -1. The values go straight to
        /// the setters without any range check here.
        /// </summary>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            try
            {
                // Uses the same bound rule as the equalizer method. Only -1 bypasses the
                // F283eIbxsf comparison.
                if ((streamIndex < this.F283eIbxsf) || (streamIndex == -1))
                {
                    if (streamIndex == -1)
                    {
                        foreach (AudioProcessor processor in new[] { this.eMCzWLdXR, this.s3I3YSHc5x, this.SMt33byQ6s, this.jBi3KkN7ef })
                        {
                            // The exact-type test means a filter derived from ParametricEQ is not
                            // updated. The same id may hold different filter types on different
                            // streams, and only the streams holding a ParametricEQ there are
                            // changed.
                            if ((processor != null) && (id < processor.Filters.Count) && processor.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                            {
                                ((ParametricEQ) processor.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) processor.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) processor.Filters[id]).SetQ(q);
                                ((ParametricEQ) processor.Filters[id]).Separate = separate;
                            }
                        }

                        return;
                    }

                    // This switch has no default case. Indices outside 0 to 3 leave the switch and
                    // end the call without changing anything, the same as default in the equalizer
                    // method.
                    switch (streamIndex)
                    {
                        case 0:
                            if (this.eMCzWLdXR == null)
                            {
                                return;
                            }
                            if (id < this.eMCzWLdXR.Filters.Count)
                            {
                                if (!this.eMCzWLdXR.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.eMCzWLdXR.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.eMCzWLdXR.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.eMCzWLdXR.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.eMCzWLdXR.Filters[id]).Separate = separate;
                            }
                            break;

                        case 1:
                            if (this.s3I3YSHc5x != null)
                            {
                                if (id >= this.s3I3YSHc5x.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.s3I3YSHc5x.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.s3I3YSHc5x.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.s3I3YSHc5x.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.s3I3YSHc5x.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.s3I3YSHc5x.Filters[id]).Separate = separate;
                            }
                            break;

                        case 2:
                            if (this.SMt33byQ6s != null)
                            {
                                if (id >= this.SMt33byQ6s.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.SMt33byQ6s.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.SMt33byQ6s.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.SMt33byQ6s.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.SMt33byQ6s.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.SMt33byQ6s.Filters[id]).Separate = separate;
                            }
                            break;

                        case 3:
                            if (this.jBi3KkN7ef != null)
                            {
                                if (id >= this.jBi3KkN7ef.Filters.Count)
                                {
                                    return;
                                }
                                if (!this.jBi3KkN7ef.Filters[id].GetType().Equals(typeof(ParametricEQ)))
                                {
                                    return;
                                }
                                ((ParametricEQ) this.jBi3KkN7ef.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.jBi3KkN7ef.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.jBi3KkN7ef.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.jBi3KkN7ef.Filters[id]).Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // As above, errors thrown by the setters are only logged, and a partially applied
                // band, for example a new frequency with the old Q, can remain.
                this.mVqdKCY8OM?.Error(exception.Message, exception);
            }
        }
    }
}
