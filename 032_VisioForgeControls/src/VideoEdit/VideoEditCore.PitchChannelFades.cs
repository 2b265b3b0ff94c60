/*
 * Changes settings on filters that already sit in the Filters lists of the four audio processors
 * audioProcessor0 to audioProcessor3. Each method picks one processor by streamIndex, or all four
 * when it is -1, and then the filter at position id in that processor's list. PitchShift and Fade
 * filters only change when their exact type matches, while the channel setter changes any filter.
 * The processors and their filters must already exist before these calls. A null processor or an
 * id past the end of its list changes nothing and raises no error. No list is rebuilt; the filter
 * objects are changed in place.
 */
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
        /// Sets Pitch on the PitchShift filter at position id. streamIndex 0 to 3 picks one
        /// processor and -1 picks every non-null processor. The call returns without a result, so a
        /// caller cannot tell whether any filter changed.
        /// </summary>
        public void Audio_Effects_PitchShift(int streamIndex, int id, float pitch)
        {
            try
            {
                // Indices at or above audioGroupCount return before any list is touched, even when the
                // list for index 2 or 3 is set. This check runs first, so -1 gets past it whenever
                // audioGroupCount is zero or more.
                if (streamIndex >= audioGroupCount)
                {
                    return;
                }

                // Values below -1 are neither one stream nor the broadcast value, so they return
                // here without touching any processor.
                if (streamIndex < -1)
                {
                    return;
                }

                // Broadcast path: the same id is used in all four lists, so it only hits the
                // intended filter if the processors hold their filters in the same order.
                if (streamIndex == -1)
                {
                    // Each processor is null-checked on its own, so a missing processor is skipped
                    // and the others are still updated.
                    if (audioProcessor0 != null)
                    {
                        // An id at or past Filters.Count is ignored for this processor only. For
                        // example, with three filters in processor 0 and five in processor 1, id 4
                        // changes only processor 1.
                        if (id < audioProcessor0.Filters.Count)
                        {
                            // The check compares exact runtime types, so a filter derived from
                            // PitchShift does not match, unlike an `is` test. A filter of another
                            // type at this position is left as it is, and no error is raised.
                            if (audioProcessor0.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor0.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (audioProcessor1 != null)
                    {
                        if (id < audioProcessor1.Filters.Count)
                        {
                            if (audioProcessor1.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor1.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (audioProcessor2 != null)
                    {
                        if (id < audioProcessor2.Filters.Count)
                        {
                            if (audioProcessor2.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor2.Filters[id]).Pitch = pitch;
                            }
                        }
                    }

                    if (audioProcessor3 != null)
                    {
                        if (id < audioProcessor3.Filters.Count)
                        {
                            if (audioProcessor3.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor3.Filters[id]).Pitch = pitch;
                            }
                        }
                    }
                }
                else
                {
                    // The switch has no default branch. An index of 4 or more that passes the
                    // audioGroupCount check matches no case and changes nothing.
                    switch (streamIndex)
                    {
                        // Makes the same null, bounds and type checks as the broadcast path, but
                        // only on processor 0.
                        case 0:
                            if (audioProcessor0 != null)
                            {
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    if (audioProcessor0.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioProcessor0.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    if (audioProcessor1.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioProcessor1.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    if (audioProcessor2.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioProcessor2.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                        case 3:
                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    if (audioProcessor3.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioProcessor3.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and never rethrown. When coreLogger is null they are dropped
                // silently, so a caller cannot tell a failed change from a skipped one.
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets ChannelToProcess on the filter at position id, using the same stream selection as
        /// the pitch setter. The sbyte is stored unchanged, so it is up to the filter what a given
        /// channel value means.
        /// </summary>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, sbyte channel)
        {
            try
            {
                // The guards run in the same order as in the pitch setter: the upper limit from
                // audioGroupCount first, then the lower bound of -1.
                if (streamIndex >= audioGroupCount)
                {
                    return;
                }

                if (streamIndex < -1)
                {
                    return;
                }

                // With -1, position id is updated in every non-null processor that has at least id
                // + 1 filters.
                if (streamIndex == -1)
                {
                    if (audioProcessor0 != null)
                    {
                        if (id < audioProcessor0.Filters.Count)
                        {
                            // There is no type check here, unlike the pitch and fade setters.
                            // Whatever filter sits at this position gets the channel, whether it
                            // is a pitch shift, a fade or another effect.
                            audioProcessor0.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (audioProcessor1 != null)
                    {
                        if (id < audioProcessor1.Filters.Count)
                        {
                            audioProcessor1.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (audioProcessor2 != null)
                    {
                        if (id < audioProcessor2.Filters.Count)
                        {
                            audioProcessor2.Filters[id].ChannelToProcess = channel;
                        }
                    }

                    if (audioProcessor3 != null)
                    {
                        if (id < audioProcessor3.Filters.Count)
                        {
                            audioProcessor3.Filters[id].ChannelToProcess = channel;
                        }
                    }
                }
                else
                {
                    // Indices 0 to 3 each update only their own processor. Higher indices that get
                    // past audioGroupCount match no case.
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioProcessor0 != null)
                            {
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    audioProcessor0.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 1:
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    audioProcessor1.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 2:
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    audioProcessor2.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                        case 3:
                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    audioProcessor3.Filters[id].ChannelToProcess = channel;
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in the middle of a -1 broadcast stops the remaining processors. For
                // example, if processor 1 throws, processor 0 keeps the new channel while
                // processors 2 and 3 keep the old one.
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets start and stop volume, the time window and the Separate flag on the Fade filter at
        /// position id, in one processor or, with -1, in all of them. The five values are written
        /// together on each matching filter.
        /// </summary>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, TimeSpan startTime,
            TimeSpan stopTime, bool separate)
        {
            try
            {
                // Only the lower bound is checked in this method; no audioGroupCount comparison
                // runs. So an index from 0 to 3 reaches its processor whenever that processor is
                // non-null, and higher indices fall through the switch.
                if (streamIndex < -1)
                {
                    return;
                }

                // Broadcast path: each non-null processor whose list is long enough and holds a
                // Fade at position id gets the same five values.
                if (streamIndex == -1)
                {
                    if (audioProcessor0 != null)
                    {
                        if (id < audioProcessor0.Filters.Count)
                        {
                            // Only an exact Fade is updated. The volumes are cast from int to
                            // uint, so in an unchecked context -1 becomes 4294967295. The times
                            // are stored as whole milliseconds with the fraction dropped:
                            // TimeSpan.FromSeconds(2.5) gives 2500, and 1.7 ms gives 1.
                            if (audioProcessor0.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor0.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor0.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)audioProcessor0.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor0.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor0.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (audioProcessor1 != null)
                    {
                        if (id < audioProcessor1.Filters.Count)
                        {
                            // Processor 1 gets the same update as processor 0. If processor 0
                            // threw, this line is never reached.
                            if (audioProcessor1.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor1.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor1.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)audioProcessor1.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor1.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor1.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (audioProcessor2 != null)
                    {
                        if (id < audioProcessor2.Filters.Count)
                        {
                            if (audioProcessor2.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor2.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor2.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)audioProcessor2.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor2.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor2.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if (audioProcessor3 != null)
                    {
                        if (id < audioProcessor3.Filters.Count)
                        {
                            if (audioProcessor3.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor3.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor3.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((BaseAudioEffect)audioProcessor3.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor3.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                ((BaseAudioEffect)audioProcessor3.Filters[id]).Separate = separate;
                            }
                        }
                    }
                }
                else
                {
                    // A non-negative index selects one processor. Indices 0 to 3 are handled
                    // below, and anything higher changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioProcessor0 != null)
                            {
                                if (id < audioProcessor0.Filters.Count)
                                {
                                    // The setters run in a fixed order on this filter: start
                                    // volume, stop volume, start time, stop time, Separate. An
                                    // exception from an earlier setter leaves the later values
                                    // unchanged.
                                    if (audioProcessor0.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)audioProcessor0.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)audioProcessor0.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)audioProcessor0.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor0.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor0.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (audioProcessor1 != null)
                            {
                                if (id < audioProcessor1.Filters.Count)
                                {
                                    if (audioProcessor1.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)audioProcessor1.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)audioProcessor1.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)audioProcessor1.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor1.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor1.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 2:
                            if (audioProcessor2 != null)
                            {
                                if (id < audioProcessor2.Filters.Count)
                                {
                                    if (audioProcessor2.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)audioProcessor2.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)audioProcessor2.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)audioProcessor2.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor2.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor2.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                        case 3:
                            // Processor 3 is only reached by index 3 or by the -1 broadcast. Like
                            // the others, it is skipped when null.
                            if (audioProcessor3 != null)
                            {
                                if (id < audioProcessor3.Filters.Count)
                                {
                                    if (audioProcessor3.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)audioProcessor3.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)audioProcessor3.Filters[id]).SetStopVolume((uint)stopVolume);
                                        ((BaseAudioEffect)audioProcessor3.Filters[id]).StartTime =
                                            (long)startTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor3.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                        ((BaseAudioEffect)audioProcessor3.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other two methods, the exception is logged and swallowed. During a
                // broadcast, the processors handled before the failure keep their new fade values
                // and the later ones keep their old values.
                coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
