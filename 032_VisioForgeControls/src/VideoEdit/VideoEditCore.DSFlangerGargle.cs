using System;
using System.Windows.Forms;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video Edit Component core code class.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region  Audio Effects - DS Flanger
        /// <summary>
        /// Changes Flanger effect parameters.
        /// </summary>
        /// <param name="streamIndex">Audio track stream index.</param>
        /// <param name="id">DirectSound plugin ID.</param>
        /// <param name="delay">DS Flanger delay parameter in msec.</param>
        /// <param name="depth">DS Flanger depth parameter in msec.</param>
        /// <param name="feedback">DS Flanger feedback parameter in percents.</param>
        /// <param name="frequency">DS Flanger frequency parameter in Hz.</param>
        /// <param name="phase">DS Flanger phase parameter in degrees.</param>
        /// <param name="waveform">DS Flanger waveform parameter.</param>
        /// <param name="wetDryMix">DS Flanger wet-dry-mix parameter in percents.</param>
        public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback,
            float frequency, int phase, DSFlangerWaveForm waveform, float wetDryMix)
        {
            // Any exception raised while updating filters is caught below and only logged, so the
            // caller gets no sign that an update failed.
            try
            {
                // Only -1 or an index below F283eIbxsf gets past this test; anything else returns
                // without changing a filter. Other negative values also pass when F283eIbxsf is
                // positive, but no branch below matches them, so they change nothing.
                if (streamIndex < F283eIbxsf || streamIndex == -1)
                {
                    // -1 applies the settings to every filter holder that exists. A null holder is
                    // skipped and does not stop the others from being updated.
                    if (streamIndex == -1)
                    {
                        if (eMCzWLdXR != null)
                        {
                            for (var index = 0; index < eMCzWLdXR.Filters.Count; index++)
                            {
                                // This is an exact type match, so a subclass of DSFlanger is not
                                // updated. The id parameter is never used: every flanger in the
                                // list gets the same values.
                                if (eMCzWLdXR.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    // The values are written to the filter already in the list. If
                                    // the list holds no flanger, nothing is added and the call has
                                    // no effect.
                                    DSFlanger f = (DSFlanger)eMCzWLdXR.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        if (s3I3YSHc5x != null)
                        {
                            for (var index = 0; index < s3I3YSHc5x.Filters.Count; index++)
                            {
                                if (s3I3YSHc5x.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)s3I3YSHc5x.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        if (SMt33byQ6s != null)
                        {
                            for (var index = 0; index < SMt33byQ6s.Filters.Count; index++)
                            {
                                if (SMt33byQ6s.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)SMt33byQ6s.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        if (jBi3KkN7ef != null)
                        {
                            for (var index = 0; index < jBi3KkN7ef.Filters.Count; index++)
                            {
                                if (jBi3KkN7ef.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)jBi3KkN7ef.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }
                    }

                    // The -1 branch does not return, but none of these per-stream tests can match
                    // -1, so no holder is updated twice.
                    if (streamIndex == 0)
                    {
                        if (eMCzWLdXR != null)
                        {
                            for (var index = 0; index < eMCzWLdXR.Filters.Count; index++)
                            {
                                if (eMCzWLdXR.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)eMCzWLdXR.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        // Each per-stream branch returns, even when its holder is null, so only
                        // the chosen track is touched.
                        return;
                    }

                    if (streamIndex == 1)
                    {
                        if (s3I3YSHc5x != null)
                        {
                            for (var index = 0; index < s3I3YSHc5x.Filters.Count; index++)
                            {
                                if (s3I3YSHc5x.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)s3I3YSHc5x.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        return;
                    }

                    if (streamIndex == 2)
                    {
                        if (SMt33byQ6s != null)
                        {
                            for (var index = 0; index < SMt33byQ6s.Filters.Count; index++)
                            {
                                if (SMt33byQ6s.Filters[index].GetType() == typeof(DSFlanger))
                                {
                                    DSFlanger f = (DSFlanger)SMt33byQ6s.Filters[index];
                                    f.Delay = delay;
                                    f.Depth = depth;
                                    f.Feedback = feedback;
                                    f.Frequency = frequency;
                                    f.Phase = phase;
                                    f.Waveform = waveform;
                                    f.WetDryMix = wetDryMix;
                                }
                            }
                        }

                        return;
                    }

                    // 3 is the highest stream handled. An index from 4 up to F283eIbxsf passes the
                    // outer test but changes nothing.
                    if (streamIndex == 3 && jBi3KkN7ef != null)
                    {
                        for (var index = 0; index < jBi3KkN7ef.Filters.Count; index++)
                        {
                            if (jBi3KkN7ef.Filters[index].GetType() == typeof(DSFlanger))
                            {
                                DSFlanger f = (DSFlanger)jBi3KkN7ef.Filters[index];
                                f.Delay = delay;
                                f.Depth = depth;
                                f.Feedback = feedback;
                                f.Frequency = frequency;
                                f.Phase = phase;
                                f.Waveform = waveform;
                                f.WetDryMix = wetDryMix;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If there is no logger, the error is dropped silently.
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }
        #endregion

        #region Audio Effects - DS Gargle
        /// <summary>
        /// Changes Gargle effect parameters.
        /// </summary>
        /// <param name="streamIndex">Audio track stream index.</param>
        /// <param name="id">DirectSound plugin ID.</param>
        /// <param name="rateHz">Gargle DS effect rate Hz parameter.</param>
        /// <param name="waveForm">Gargle DS effect wave form parameter.</param>
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, DSGargleWaveForm waveForm)
        {
            try
            {
                // Same stream rules as the flanger method: -1 means every track, and 0 to 3 pick
                // one track.
                if (streamIndex < F283eIbxsf || streamIndex == -1)
                {
                    // For -1 the same id is looked up in every holder. A track is only updated
                    // when its gargle sits at that same position in its list.
                    if (streamIndex == -1)
                    {
                        if (eMCzWLdXR != null)
                        {
                            // Unlike the flanger method, only the filter at position id is
                            // changed, and only when its type is exactly DSGargle. The count check
                            // runs first, so an id past the end is never read. Example: with three
                            // filters, id 2 updates Filters[2], while id 3 changes nothing.
                            if (id < eMCzWLdXR.Filters.Count && eMCzWLdXR.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)eMCzWLdXR.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (s3I3YSHc5x != null)
                        {
                            if (id < s3I3YSHc5x.Filters.Count && s3I3YSHc5x.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)s3I3YSHc5x.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (SMt33byQ6s != null)
                        {
                            if (id < SMt33byQ6s.Filters.Count && SMt33byQ6s.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)SMt33byQ6s.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }

                        if (jBi3KkN7ef != null)
                        {
                            if (id < jBi3KkN7ef.Filters.Count && jBi3KkN7ef.Filters[id].GetType() == typeof(DSGargle))
                            {
                                DSGargle g = (DSGargle)jBi3KkN7ef.Filters[id];
                                g.RateHz = rateHz;
                                g.WaveShape = waveForm;
                            }
                        }
                    }

                    if (streamIndex == 0)
                    {
                        if (eMCzWLdXR != null)
                        {
                            // Same position and type rule as the -1 branch, applied to this track
                            // only.
                            if (id < eMCzWLdXR.Filters.Count && eMCzWLdXR.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)eMCzWLdXR.Filters[id]).RateHz = rateHz;
                                ((DSGargle)eMCzWLdXR.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        // Returns whether or not a gargle was found, so no other track is touched.
                        return;
                    }

                    if (streamIndex == 1)
                    {
                        if (s3I3YSHc5x != null)
                        {
                            if (id < s3I3YSHc5x.Filters.Count && s3I3YSHc5x.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)s3I3YSHc5x.Filters[id]).RateHz = rateHz;
                                ((DSGargle)s3I3YSHc5x.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        return;
                    }

                    if (streamIndex == 2)
                    {
                        if (SMt33byQ6s != null)
                        {
                            if (id < SMt33byQ6s.Filters.Count && SMt33byQ6s.Filters[id].GetType() == typeof(DSGargle))
                            {
                                ((DSGargle)SMt33byQ6s.Filters[id]).RateHz = rateHz;
                                ((DSGargle)SMt33byQ6s.Filters[id]).WaveShape = waveForm;
                            }
                        }

                        return;
                    }

                    // All conditions are joined with short-circuit &&, so Filters is only read
                    // when the holder exists and id is below its count.
                    if (streamIndex == 3 && jBi3KkN7ef != null && id < jBi3KkN7ef.Filters.Count && jBi3KkN7ef.Filters[id].GetType() == typeof(DSGargle))
                    {
                        ((DSGargle)jBi3KkN7ef.Filters[id]).RateHz = rateHz;
                        ((DSGargle)jBi3KkN7ef.Filters[id]).WaveShape = waveForm;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged, not rethrown. A failed update leaves the filters it had already changed
                // as they are.
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }
        #endregion
    }
}
