using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoEdit
{
    using System;

    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Sets bandwidth, centre and gain on the effect at position id in one stream's chain, or
        /// in all four chains when streamIndex is -1. Unknown streams, missing chains and
        /// out-of-range ids change nothing.
        /// </summary>
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            try
            {
                // A streamIndex of -1 fails this range check and is handled below. Indexes from 4
                // up to F283eIbxsf - 1 pass here but match no branch, so nothing changes.
                if (streamIndex < F283eIbxsf && streamIndex >= 0)
                {
                    if (streamIndex == 0)
                    {
                        if (eMCzWLdXR != null && id < eMCzWLdXR.Filters.Count)
                        {
                            // An exact type match: a subclass of DSParamEQ at this position is
                            // skipped. A null entry throws here, and the catch below logs it.
                            if (eMCzWLdXR.Filters[id].GetType() == typeof(DSParamEQ))
                            {
                                ((DSParamEQ)eMCzWLdXR.Filters[id]).Bandwidth = bandwidth;
                                ((DSParamEQ)eMCzWLdXR.Filters[id]).Center = center;
                                ((DSParamEQ)eMCzWLdXR.Filters[id]).Gain = gain;
                            }
                        }

                        // Returning here keeps streams 0 to 3 from reaching the -1 branch.
                        return;
                    }
                    else if (streamIndex == 1)
                    {
                        if (s3I3YSHc5x != null && id < s3I3YSHc5x.Filters.Count)
                        {
                            if (s3I3YSHc5x.Filters[id].GetType() == typeof(DSParamEQ))
                            {
                                ((DSParamEQ)s3I3YSHc5x.Filters[id]).Bandwidth = bandwidth;
                                ((DSParamEQ)s3I3YSHc5x.Filters[id]).Center = center;
                                ((DSParamEQ)s3I3YSHc5x.Filters[id]).Gain = gain;
                            }
                        }

                        return;
                    }
                    else if (streamIndex == 2)
                    {
                        if (SMt33byQ6s != null)
                        {
                            if (id < SMt33byQ6s.Filters.Count)
                            {
                                if (SMt33byQ6s.Filters[id].GetType() == typeof(DSParamEQ))
                                {
                                    ((DSParamEQ)SMt33byQ6s.Filters[id]).Bandwidth = bandwidth;
                                    ((DSParamEQ)SMt33byQ6s.Filters[id]).Center = center;
                                    ((DSParamEQ)SMt33byQ6s.Filters[id]).Gain = gain;
                                }
                            }
                        }

                        return;
                    }
                    else if (streamIndex == 3)
                    {
                        if (jBi3KkN7ef != null)
                        {
                            if (id < jBi3KkN7ef.Filters.Count)
                            {
                                if (jBi3KkN7ef.Filters[id].GetType() == typeof(DSParamEQ))
                                {
                                    ((DSParamEQ)jBi3KkN7ef.Filters[id]).Bandwidth = bandwidth;
                                    ((DSParamEQ)jBi3KkN7ef.Filters[id]).Center = center;
                                    ((DSParamEQ)jBi3KkN7ef.Filters[id]).Gain = gain;
                                }
                            }
                        }

                        return;
                    }
                }

                if (streamIndex == -1)
                {
                    // Each chain is checked on its own, so a null chain or a short list does not
                    // skip the others. An exception in one chain does skip the chains after it,
                    // because one try covers all four.
                    if (eMCzWLdXR != null && id < eMCzWLdXR.Filters.Count)
                    {
                        if (eMCzWLdXR.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)eMCzWLdXR.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)eMCzWLdXR.Filters[id]).Center = center;
                            ((DSParamEQ)eMCzWLdXR.Filters[id]).Gain = gain;
                        }
                    }

                    if (s3I3YSHc5x != null && id < s3I3YSHc5x.Filters.Count)
                    {
                        if (s3I3YSHc5x.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)s3I3YSHc5x.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)s3I3YSHc5x.Filters[id]).Center = center;
                            ((DSParamEQ)s3I3YSHc5x.Filters[id]).Gain = gain;
                        }
                    }

                    if (SMt33byQ6s != null && id < SMt33byQ6s.Filters.Count)
                    {
                        if (SMt33byQ6s.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)SMt33byQ6s.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)SMt33byQ6s.Filters[id]).Center = center;
                            ((DSParamEQ)SMt33byQ6s.Filters[id]).Gain = gain;
                        }
                    }

                    if (jBi3KkN7ef != null && id < jBi3KkN7ef.Filters.Count)
                    {
                        if (jBi3KkN7ef.Filters[id].GetType() == typeof(DSParamEQ))
                        {
                            ((DSParamEQ)jBi3KkN7ef.Filters[id]).Bandwidth = bandwidth;
                            ((DSParamEQ)jBi3KkN7ef.Filters[id]).Center = center;
                            ((DSParamEQ)jBi3KkN7ef.Filters[id]).Gain = gain;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // If mVqdKCY8OM is null, the exception is dropped without a log entry. Setters
                // that ran before the failure keep their new values.
                mVqdKCY8OM?.Error(exception.Message, exception);
            }
        }
    }
}
