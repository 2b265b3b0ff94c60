/*
 * Pushes new DirectSound distortion settings into a distortion filter that already exists in the
 * capture core's audio effects processors. The settings are edge, gain, post-EQ bandwidth, post-EQ
 * center frequency and pre-lowpass cutoff. The core holds up to four processors,
 * audioEffectsProcessor through audioEffectsProcessor4, and each one has a Filters collection
 * addressed by the id argument. A stream index of 0 to 3 selects one processor, while -1 updates
 * the same filter slot in every processor that is present. Nothing is created or added here.
 * Missing processors, too-short filter collections and other filter types are skipped silently,
 * and exceptions are logged rather than rethrown.
 */
using System;

using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        #region Distortion

        /// <summary>
        /// The method reports no outcome, so a caller can't tell whether a filter was found. For
        /// example, streamIndex 1 with id 2 changes filter 2 of audioEffectsProcessor2 only if that
        /// processor exists, holds at least three filters, and filter 2 is exactly a DSDistortion.
        /// </summary>
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
        {
            // All the work, including every processor's writes, sits in this one try, so the first
            // exception ends the whole call at that point.
            try
            {
                // Only -1 or an index below audioEffectsStreamsCount gets through; other values change nothing.
                // Indices above 3 also pass this check but match no case below, so they change
                // nothing either.
                if ((streamIndex >= 0 && streamIndex < this.audioEffectsStreamsCount) || streamIndex == -1)
                {
                    // In broadcast mode the processors are visited in order, one to four. If a
                    // write to processor two throws, processor one keeps its new values while
                    // processors three and four keep their old ones.
                    if (streamIndex == -1)
                    {
                        // A null processor is just passed over, so -1 works with any subset of the
                        // four processors in place.
                        if (this.audioEffectsProcessor != null)
                        {
                            // Only the upper bound is checked. A negative id is not turned away
                            // here, and anything the indexer then throws goes to the catch below.
                            if (id < this.audioEffectsProcessor.Filters.Count)
                            {
                                // This is an exact type match, so a filter whose class derives
                                // from DSDistortion is left unchanged. It also means the as casts
                                // below never yield null. A null entry in Filters would make
                                // GetType throw, which the catch below logs.
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSDistortion))
                                {
                                    (this.audioEffectsProcessor.Filters[id] as DSDistortion).Edge = edge;
                                    (this.audioEffectsProcessor.Filters[id] as DSDistortion).Gain = gain;
                                    (this.audioEffectsProcessor.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                    (this.audioEffectsProcessor.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                    (this.audioEffectsProcessor.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                }
                            }
                        }

                        // The second processor gets the same checks and writes, whether or not the
                        // first processor existed or matched.
                        if (this.audioEffectsProcessor2 != null)
                        {
                            if (id < this.audioEffectsProcessor2.Filters.Count)
                            {
                                if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSDistortion))
                                {
                                    (this.audioEffectsProcessor2.Filters[id] as DSDistortion).Edge = edge;
                                    (this.audioEffectsProcessor2.Filters[id] as DSDistortion).Gain = gain;
                                    (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                    (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                    (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                }
                            }
                        }

                        // The third processor is handled the same way, independently of the first
                        // two.
                        if (this.audioEffectsProcessor3 != null)
                        {
                            if (id < this.audioEffectsProcessor3.Filters.Count)
                            {
                                if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSDistortion))
                                {
                                    (this.audioEffectsProcessor3.Filters[id] as DSDistortion).Edge = edge;
                                    (this.audioEffectsProcessor3.Filters[id] as DSDistortion).Gain = gain;
                                    (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                    (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                    (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                }
                            }
                        }

                        // The fourth processor is handled the same way. Its writes are reached
                        // only if nothing above has thrown.
                        if (this.audioEffectsProcessor4 != null)
                        {
                            if (id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSDistortion))
                                {
                                    (this.audioEffectsProcessor4.Filters[id] as DSDistortion).Edge = edge;
                                    (this.audioEffectsProcessor4.Filters[id] as DSDistortion).Gain = gain;
                                    (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                    (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                    (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                }
                            }
                        }

                        // This return ends the broadcast path. The switch below has no case for
                        // -1, so it would match nothing anyway.
                        return;
                    }

                    // Indices map to processors in order: 0 to audioEffectsProcessor, 1 to
                    // audioEffectsProcessor2, 2 to audioEffectsProcessor3 and 3 to
                    // audioEffectsProcessor4. Each case repeats the null, count and type guards.
                    switch (streamIndex)
                    {
                        case 0:
                            // Unlike the -1 path, only this processor is touched, and the other
                            // three keep their current distortion settings.
                            if (this.audioEffectsProcessor != null)
                            {
                                if (id < this.audioEffectsProcessor.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSDistortion))
                                    {
                                        (this.audioEffectsProcessor.Filters[id] as DSDistortion).Edge = edge;
                                        (this.audioEffectsProcessor.Filters[id] as DSDistortion).Gain = gain;
                                        (this.audioEffectsProcessor.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                        (this.audioEffectsProcessor.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                        (this.audioEffectsProcessor.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                    }
                                }
                            }

                            break;
                        // Index 1 reaches here only when audioEffectsStreamsCount is at least 2. A
                        // null audioEffectsProcessor2 still makes the call a no-op.
                        case 1:
                            if (this.audioEffectsProcessor2 != null)
                            {
                                if (id < this.audioEffectsProcessor2.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSDistortion))
                                    {
                                        (this.audioEffectsProcessor2.Filters[id] as DSDistortion).Edge = edge;
                                        (this.audioEffectsProcessor2.Filters[id] as DSDistortion).Gain = gain;
                                        (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                        (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                        (this.audioEffectsProcessor2.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                    }
                                }
                            }

                            break;
                        // Index 2 needs audioEffectsStreamsCount of at least 3 to pass the range
                        // check above.
                        case 2:
                            if (this.audioEffectsProcessor3 != null)
                            {
                                if (id < this.audioEffectsProcessor3.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSDistortion))
                                    {
                                        (this.audioEffectsProcessor3.Filters[id] as DSDistortion).Edge = edge;
                                        (this.audioEffectsProcessor3.Filters[id] as DSDistortion).Gain = gain;
                                        (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                        (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                        (this.audioEffectsProcessor3.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                    }
                                }
                            }

                            break;
                        // Index 3 reaches here only when audioEffectsStreamsCount is above 3,
                        // because the range check runs before the switch.
                        case 3:
                            if (this.audioEffectsProcessor4 != null)
                            {
                                if (id < this.audioEffectsProcessor4.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSDistortion))
                                    {
                                        (this.audioEffectsProcessor4.Filters[id] as DSDistortion).Edge = edge;
                                        (this.audioEffectsProcessor4.Filters[id] as DSDistortion).Gain = gain;
                                        (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PostEQBandwidth = postEQBandwidth;
                                        (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PostEQCenterFrequency = postEQCenterFrequency;
                                        (this.audioEffectsProcessor4.Filters[id] as DSDistortion).PreLowpassCutoff = preLowpassCutOff;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and the exception are passed on. When logger is null the
                // failure is dropped with no trace.
                logger?.Error(ex.Message, ex);
            }
        }
        #endregion
    }
}
