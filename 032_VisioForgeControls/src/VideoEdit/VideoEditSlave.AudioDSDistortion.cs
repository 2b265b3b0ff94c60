/*
 * Writes five distortion parameters (edge, gain, post-EQ bandwidth, post-EQ center frequency and
 * pre-low-pass cutoff) into one filter slot of the audio effect containers, chosen by a stream
 * index and a filter index. Eight containers are reachable: Bv9JHJlWTR for stream 0 and
 * audioStreamEffects1 through audioStreamEffects7 for streams 1 to 7, while stream index -1 visits
 * all eight in that order. Before any call to Filters_Get, the filter index is compared with that
 * container's Filters_Count, so a container with too few filters is skipped rather than indexed.
 * The public method keeps no state of its own and needs no call order beyond the containers
 * already holding their filters. Any exception is caught and discarded, so the call always returns
 * normally, whether all, some or none of the values were written.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VisioForge VideoEdit Slave SDK .Net is a Video Editing library for .NET.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region TimelineFX
    #region Audio

        /// <summary>
        /// Sets Audio DS Distortion values for filter with id in Audio FX layout. Stream index -1 applies the values to all layouts.
        /// </summary>
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth,
            float postEQCenterFrequency, float preLowPassCutOff)
        {
            // The whole dispatch sits inside this try, and its empty catch discards every
            // exception. When a setter or Filters_Get throws partway, the values already assigned
            // stay in place and the remaining ones are left unchanged. In the -1 case the later
            // containers are not visited at all.
            try
            {
                // Only -1 and 0 to 7 have cases. Any other stream index, such as 8 or -2, matches
                // none of them, so the method returns without touching any container and reports
                // nothing.
                switch (streamIndex)
                {
                    // Broadcast case: slot id of every container receives the same five values in
                    // turn, each container with its own bound check, so containers of different
                    // lengths are handled independently. For example, with id 2, a container
                    // holding two filters fails 2 < 2 and is skipped, while one holding three
                    // filters is updated.
                    case -1:
                        {
                            // The guard is only an upper bound against this container's own filter
                            // count at the moment of the call, so it is repeated for each
                            // container rather than checked once.
                            if (id < Bv9JHJlWTR.Filters_Count())
                            {
                                // Every one of the five setters goes through a fresh
                                // Filters_Get(id) call, and the parameters are written one at a
                                // time in the order edge, gain, bandwidth, center frequency,
                                // cutoff. An exception between them therefore leaves a partly
                                // updated filter.
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_Edge = edge;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_Gain = gain;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            // Stream 1's container is checked on its own, whether or not stream
                            // 0's guard passed just above.
                            if (id < audioStreamEffects1.Filters_Count())
                            {
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            // Streams 2 to 7 repeat the same guard-and-assign pattern. Any change
                            // to the parameter list has to be made in every block here and in the
                            // matching single-stream case below, or -1 stops matching what the
                            // individual indices do.
                            if (id < audioStreamEffects2.Filters_Count())
                            {
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            if (id < audioStreamEffects3.Filters_Count())
                            {
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            if (id < audioStreamEffects4.Filters_Count())
                            {
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            if (id < audioStreamEffects5.Filters_Count())
                            {
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            if (id < audioStreamEffects6.Filters_Count())
                            {
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }

                            // Stream 7's block is the last one visited by the broadcast case.
                            if (id < audioStreamEffects7.Filters_Count())
                            {
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            // Ends the broadcast case after stream 7. No container other than
                            // Bv9JHJlWTR and the seven numbered fields is reached by this method.
                            break;
                        }

                    // Single-stream cases: each touches exactly one container, the same one the
                    // broadcast case uses for that index. Calling with -1 therefore behaves like
                    // calling 0 through 7 in turn with the same id, except that in the broadcast
                    // case an exception stops the remaining containers, while separate calls would
                    // each run.
                    case 0:
                        {
                            // Stream 0 maps to Bv9JHJlWTR, not to a numbered audioStreamEffects
                            // field. An id at or past its count makes this case do nothing.
                            if (id < Bv9JHJlWTR.Filters_Count())
                            {
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_Edge = edge;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_Gain = gain;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                Bv9JHJlWTR.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    // From here on, stream n for n from 1 to 7 maps to the field
                    // audioStreamEffects with the same number n, each guarded the same way.
                    case 1:
                        {
                            if (id < audioStreamEffects1.Filters_Count())
                            {
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects1.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    // Stream 2 sets only audioStreamEffects2. For example, with id 0 and a
                    // container holding one filter, 0 < 1 passes and that single filter is
                    // updated.
                    case 2:
                        {
                            if (id < audioStreamEffects2.Filters_Count())
                            {
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects2.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    case 3:
                        {
                            if (id < audioStreamEffects3.Filters_Count())
                            {
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects3.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    // Stream 4 sets only audioStreamEffects4. An empty container gives a count of
                    // 0, so no id of 0 or more passes the guard.
                    case 4:
                        {
                            if (id < audioStreamEffects4.Filters_Count())
                            {
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects4.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    case 5:
                        {
                            if (id < audioStreamEffects5.Filters_Count())
                            {
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects5.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    case 6:
                        {
                            if (id < audioStreamEffects6.Filters_Count())
                            {
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects6.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            break;
                        }

                    // Stream 7 is the highest index with a case. A caller asking for stream 8
                    // falls through the switch with no effect.
                    case 7:
                        {
                            if (id < audioStreamEffects7.Filters_Count())
                            {
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_Edge = edge;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_Gain = gain;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PostEQBandwidth = postEQBandwidth;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PostEQCenterFrequency =
                                    postEQCenterFrequency;
                                audioStreamEffects7.Filters_Get(id).DS_Distortion_PreLowpassCutoff = preLowPassCutOff;
                            }
                            // Leaving the switch here returns straight through the try with no
                            // result value. The method gives callers no sign of whether the id was
                            // in range for the chosen container.
                            break;
                        }
                }
            }
            catch
            {
            }
        }

        #endregion
        #endregion
    }
}
