using System;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Tools;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Represents services to play, edit, convert and join single video and audio files on Windows Forms application.
    /// </summary>
    /// <remarks>VideoEditCore is a core component of VisioForge Video Edit SDK .Net. See <see cref="VideoEdit"/> component also.</remarks>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Sets the pitch of the filter at position id in one stream's filter list, or in all four
        /// lists when streamIndex is -1. Nothing changes unless that filter is exactly a
        /// PitchShift, and the caller gets no result saying whether anything was set.
        /// </summary>
        public void Audio_Effects_PitchShift(int streamIndex, int id, float pitch)
        {
            try
            {
                // Indices at or above F283eIbxsf return before any list is touched, even when the
                // list for index 2 or 3 is set. This check runs first, so -1 gets past it whenever
                // F283eIbxsf is zero or more.
                if (streamIndex >= F283eIbxsf)
                {
                    return;
                }

                // Values below -1 are ignored rather than rejected; -1 alone means every stream.
                if (streamIndex < -1)
                {
                    return;
                }

                // Each of the four lists is tried in turn, and a null one is skipped. One try
                // block covers all four, so an exception on an earlier list leaves the later lists
                // unchanged.
                if (streamIndex == -1)
                {
                    if (eMCzWLdXR != null)
                    {
                        if (id < eMCzWLdXR.Filters.Count)
                        {
                            // GetType() equality matches the exact type only. A class derived from
                            // PitchShift at this position is left as it is, and a filter of
                            // another type is skipped without notice.
                            if (eMCzWLdXR.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)eMCzWLdXR.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (s3I3YSHc5x != null)
                    {
                        if (id < s3I3YSHc5x.Filters.Count)
                        {
                            if (s3I3YSHc5x.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)s3I3YSHc5x.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (SMt33byQ6s != null)
                    {
                        if (id < SMt33byQ6s.Filters.Count)
                        {
                            if (SMt33byQ6s.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)SMt33byQ6s.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (jBi3KkN7ef != null)
                    {
                        if (id < jBi3KkN7ef.Filters.Count)
                        {
                            if (jBi3KkN7ef.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)jBi3KkN7ef.Filters[id]).Pitch = pitch;
                            }
                        }
                    }
                }
                else
                {
                    // Only 0 to 3 map to a list. There is no default case, so any other index that
                    // gets this far does nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (eMCzWLdXR != null)
                            {
                                if (id < eMCzWLdXR.Filters.Count)
                                {
                                    if (eMCzWLdXR.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)eMCzWLdXR.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (s3I3YSHc5x != null)
                            {
                                if (id < s3I3YSHc5x.Filters.Count)
                                {
                                    if (s3I3YSHc5x.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)s3I3YSHc5x.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (SMt33byQ6s != null)
                            {
                                if (id < SMt33byQ6s.Filters.Count)
                                {
                                    if (SMt33byQ6s.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)SMt33byQ6s.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 3:
                            if (jBi3KkN7ef != null)
                            {
                                if (id < jBi3KkN7ef.Filters.Count)
                                {
                                    if (jBi3KkN7ef.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)jBi3KkN7ef.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and never rethrown. When mVqdKCY8OM is null they are dropped
                // silently, so a caller cannot tell a failed change from a skipped one.
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets which channel the filter at position id processes, on one stream or on all four
        /// when streamIndex is -1. The channel value is passed on unchanged.
        /// </summary>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, sbyte channel)
        {
            try
            {
                if (streamIndex >= F283eIbxsf)
                {
                    return;
                }

                if (streamIndex < -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    if (eMCzWLdXR != null)
                    {
                        if (id < eMCzWLdXR.Filters.Count)
                        {
                            // There is no type check here, unlike the pitch and fade setters, so
                            // any filter at this position takes the channel.
                            eMCzWLdXR.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (s3I3YSHc5x != null)
                    {
                        if (id < s3I3YSHc5x.Filters.Count)
                        {
                            s3I3YSHc5x.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (SMt33byQ6s != null)
                    {
                        if (id < SMt33byQ6s.Filters.Count)
                        {
                            SMt33byQ6s.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (jBi3KkN7ef != null)
                    {
                        if (id < jBi3KkN7ef.Filters.Count)
                        {
                            jBi3KkN7ef.Filters[id].ChannelToProcess = channel;
                        }
                    }
                }
                else
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (eMCzWLdXR != null)
                            {
                                if (id < eMCzWLdXR.Filters.Count)
                                {
                                    eMCzWLdXR.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 1:
                            if (s3I3YSHc5x != null)
                            {
                                if (id < s3I3YSHc5x.Filters.Count)
                                {
                                    s3I3YSHc5x.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 2:
                            if (SMt33byQ6s != null)
                            {
                                if (id < SMt33byQ6s.Filters.Count)
                                {
                                    SMt33byQ6s.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 3:
                            if (jBi3KkN7ef != null)
                            {
                                if (id < jBi3KkN7ef.Filters.Count)
                                {
                                    jBi3KkN7ef.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the start and stop volumes, the time window and the separate flag of the Fade
        /// filter at position id, on one stream or on all four when streamIndex is -1.
        /// </summary>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, TimeSpan startTime,
            TimeSpan stopTime, bool separate)
        {
            try
            {
                // This method has only the lower bound check. An index above 3 reaches the switch,
                // matches no case and changes nothing.
                if (streamIndex < -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    if (eMCzWLdXR != null)
                    {
                        if (id < eMCzWLdXR.Filters.Count)
                        {
                            // Only an exact Fade is updated. Its five values are set one at a
                            // time, so if a setter throws, the ones already set stay and the rest
                            // keep their old values. Times are stored as whole milliseconds with
                            // the fraction cut off: 1.5 s plus 0.4 ms gives 1500.4, which is
                            // stored as 1500.
                            if (eMCzWLdXR.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)eMCzWLdXR.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)eMCzWLdXR.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)eMCzWLdXR.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)eMCzWLdXR.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)eMCzWLdXR.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (s3I3YSHc5x != null)
                    {
                        if (id < s3I3YSHc5x.Filters.Count)
                        {
                            if (s3I3YSHc5x.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)s3I3YSHc5x.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)s3I3YSHc5x.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (SMt33byQ6s != null)
                    {
                        if (id < SMt33byQ6s.Filters.Count)
                        {
                            if (SMt33byQ6s.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)SMt33byQ6s.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)SMt33byQ6s.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)SMt33byQ6s.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)SMt33byQ6s.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)SMt33byQ6s.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (jBi3KkN7ef != null)
                    {
                        if (id < jBi3KkN7ef.Filters.Count)
                        {
                            if (jBi3KkN7ef.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)jBi3KkN7ef.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)jBi3KkN7ef.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).Separate = separate;
                            }
                        }
                    }
                }
                else
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (eMCzWLdXR != null)
                            {
                                if (id < eMCzWLdXR.Filters.Count)
                                {
                                    // This is the same update as the -1 path, applied to the first
                                    // list only.
                                    if (eMCzWLdXR.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)eMCzWLdXR.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)eMCzWLdXR.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)eMCzWLdXR.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)eMCzWLdXR.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)eMCzWLdXR.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (s3I3YSHc5x != null)
                            {
                                if (id < s3I3YSHc5x.Filters.Count)
                                {
                                    if (s3I3YSHc5x.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)s3I3YSHc5x.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)s3I3YSHc5x.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)s3I3YSHc5x.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (SMt33byQ6s != null)
                            {
                                if (id < SMt33byQ6s.Filters.Count)
                                {
                                    if (SMt33byQ6s.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)SMt33byQ6s.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)SMt33byQ6s.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)SMt33byQ6s.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)SMt33byQ6s.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)SMt33byQ6s.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 3:
                            if (jBi3KkN7ef != null)
                            {
                                if (id < jBi3KkN7ef.Filters.Count)
                                {
                                    if (jBi3KkN7ef.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)jBi3KkN7ef.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)jBi3KkN7ef.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).StartTime =
                                            (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)jBi3KkN7ef.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }
    }
}
