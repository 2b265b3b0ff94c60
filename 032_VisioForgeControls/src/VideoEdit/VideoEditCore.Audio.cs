using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    ///     Video edit control.
    /// </summary>
    public sealed unsafe partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Applies the compressor settings to the effect at position id in one audio stream's
        /// filter list, or in every stream's list when streamIndex is -1. A missing stream, an id
        /// past the end of the list or an effect of another type is skipped without error.
        /// </summary>
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            try
            {
                // Only -1 is let through regardless of F283eIbxsf. Other negative values also pass
                // this check but match no case below, so they change nothing; so do indexes of 4
                // or more.
                if (streamIndex != -1 && streamIndex >= F283eIbxsf)
                {
                    return;
                }

                switch (streamIndex)
                {
                    case -1:
                        {
                            // Each stream is handled on its own, so a null one here does not stop
                            // the streams after it. An exception thrown for one stream does stop
                            // the rest, and the streams before it keep their new values.
                            if (eMCzWLdXR != null)
                            {
                                // Only the upper bound of id is checked. A negative id reaches the
                                // indexer, and whatever it throws is caught and logged below.
                                if (id < eMCzWLdXR.Filters.Count)
                                {
                                    // This is an exact type match, so an instance of a class
                                    // derived from DSCompressor is skipped, unlike with "is". A
                                    // null entry makes GetType throw, which is caught and logged.
                                    if (eMCzWLdXR.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Attack = attack;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Gain = gain;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Release = release;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            if (s3I3YSHc5x != null)
                            {
                                if (id < s3I3YSHc5x.Filters.Count)
                                {
                                    if (s3I3YSHc5x.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Attack = attack;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Gain = gain;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Release = release;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            if (SMt33byQ6s != null)
                            {
                                if (id < SMt33byQ6s.Filters.Count)
                                {
                                    if (SMt33byQ6s.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Attack = attack;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Gain = gain;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Release = release;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            if (jBi3KkN7ef != null)
                            {
                                if (id < jBi3KkN7ef.Filters.Count)
                                {
                                    if (jBi3KkN7ef.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Attack = attack;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Gain = gain;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Release = release;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    case 0:
                        {
                            // Streams 0 to 3 map to the same four fields, in the same order as the
                            // -1 branch uses.
                            if (eMCzWLdXR != null)
                            {
                                if (id < eMCzWLdXR.Filters.Count)
                                {
                                    if (eMCzWLdXR.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Attack = attack;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Gain = gain;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Release = release;
                                        ((DSCompressor)eMCzWLdXR.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    case 1:
                        {
                            if (s3I3YSHc5x != null)
                            {
                                if (id < s3I3YSHc5x.Filters.Count)
                                {
                                    if (s3I3YSHc5x.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Attack = attack;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Gain = gain;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Release = release;
                                        ((DSCompressor)s3I3YSHc5x.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    case 2:
                        {
                            if (SMt33byQ6s != null)
                            {
                                if (id < SMt33byQ6s.Filters.Count)
                                {
                                    if (SMt33byQ6s.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Attack = attack;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Gain = gain;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Release = release;
                                        ((DSCompressor)SMt33byQ6s.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }

                    case 3:
                        {
                            if (jBi3KkN7ef != null)
                            {
                                if (id < jBi3KkN7ef.Filters.Count)
                                {
                                    if (jBi3KkN7ef.Filters[id].GetType() == typeof(DSCompressor))
                                    {
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Attack = attack;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Gain = gain;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).PreDelay = preDelay;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Ratio = ratio;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Release = release;
                                        ((DSCompressor)jBi3KkN7ef.Filters[id]).Threshold = threshold;
                                    }
                                }
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // When the logger is null the exception is dropped without a trace. Either way the
                // method never throws to its caller, and setters that ran before the failure stay
                // applied.
                mVqdKCY8OM?.Error(ex.ToString(), ex);
            }
        }
    }
}
