using System;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Sets the channel that the filter at position id processes, on one stage or, when
        /// streamIndex is -1, on every stage that exists. A stage that is null, or whose filter
        /// count is not above id, is skipped without notice.
        /// </summary>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, sbyte channel)
        {
            // One try covers all stages, so an exception from one stage's filter stops the updates
            // to the stages after it. The error is only logged, never rethrown.
            try
            {
                // -1 is the broadcast value. Any other index outside 0 to KqyqiWAe9D - 1 leaves
                // every filter unchanged.
                if (streamIndex == -1)
                {
                    if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count)
                    {
                        OxdqvSxWYK.Filters[id].ChannelToProcess = channel;
                    }

                    if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count)
                    {
                        tsaqOjyQbf.Filters[id].ChannelToProcess = channel;
                    }

                    if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count)
                    {
                        KNcqjApA2O.Filters[id].ChannelToProcess = channel;
                    }

                    if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count)
                    {
                        kkxqPVpEkt.Filters[id].ChannelToProcess = channel;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < KqyqiWAe9D)
                {
                    // Cases 0 to 3 map to the four stage fields in this fixed order. An index that
                    // passes the range check but is above 3 matches no case.
                    switch (streamIndex)
                    {
                        case 0:
                            if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count)
                            {
                                OxdqvSxWYK.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 1:
                            if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count)
                            {
                                tsaqOjyQbf.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 2:
                            if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count)
                            {
                                KNcqjApA2O.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 3:
                            if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count)
                            {
                                kkxqPVpEkt.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // When Logger is null the exception is swallowed without a trace, and the caller
                // never learns that the call failed.
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the pitch of the filter at position id, choosing stages the same way as
        /// Audio_Effects_SetCurrentChannel.
        /// </summary>
        public void Audio_Effects_PitchShift(int streamIndex, int id, float pitch)
        {
            try
            {
                if (streamIndex == -1)
                {
                    // The exact type comparison skips any filter whose type only derives from
                    // PitchShift, so only a PitchShift instance itself is changed. A filter of
                    // another type at this position is left as it is.
                    if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count && OxdqvSxWYK.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)OxdqvSxWYK.Filters[id]).Pitch = pitch;
                    }

                    if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count && tsaqOjyQbf.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)tsaqOjyQbf.Filters[id]).Pitch = pitch;
                    }

                    if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count && KNcqjApA2O.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)KNcqjApA2O.Filters[id]).Pitch = pitch;
                    }

                    if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count && kkxqPVpEkt.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)kkxqPVpEkt.Filters[id]).Pitch = pitch;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < KqyqiWAe9D)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count && OxdqvSxWYK.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)OxdqvSxWYK.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 1:
                            if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count && tsaqOjyQbf.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)tsaqOjyQbf.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 2:
                            if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count && KNcqjApA2O.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)KNcqjApA2O.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 3:
                            if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count && kkxqPVpEkt.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)kkxqPVpEkt.Filters[id]).Pitch = pitch;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Configures the fade filter at position id. Volumes are cast to uint, so in an unchecked
        /// context a startVolume of -1 becomes 4294967295. Times are passed in whole milliseconds;
        /// the long cast truncates toward zero, so 1500.9 ms becomes 1500 and a negative TimeSpan
        /// stays negative.
        /// </summary>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, TimeSpan startTime, TimeSpan stopTime, bool separate)
        {
            // As in the other methods, a failure on one stage leaves the later stages unchanged,
            // and the error is only logged.
            try
            {
                if (streamIndex == -1)
                {
                    // Only an exact Fade instance is updated; derived types and filters of other
                    // types are skipped. All five settings are written in this order on each
                    // matching filter.
                    if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count && OxdqvSxWYK.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)OxdqvSxWYK.Filters[id]).Separate = separate;
                        ((Fade)OxdqvSxWYK.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)OxdqvSxWYK.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)OxdqvSxWYK.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)OxdqvSxWYK.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count && tsaqOjyQbf.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)tsaqOjyQbf.Filters[id]).Separate = separate;
                        ((Fade)tsaqOjyQbf.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)tsaqOjyQbf.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)tsaqOjyQbf.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)tsaqOjyQbf.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count && KNcqjApA2O.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)KNcqjApA2O.Filters[id]).Separate = separate;
                        ((Fade)KNcqjApA2O.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)KNcqjApA2O.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)KNcqjApA2O.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)KNcqjApA2O.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count && kkxqPVpEkt.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)kkxqPVpEkt.Filters[id]).Separate = separate;
                        ((Fade)kkxqPVpEkt.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)kkxqPVpEkt.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)kkxqPVpEkt.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)kkxqPVpEkt.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }
                }
                else
                {
                    // This branch has no check against KqyqiWAe9D, so indexes 0 to 3 reach their
                    // stage whenever that field is set. Any other value, including negatives below
                    // -1, matches no case.
                    switch (streamIndex)
                    {
                        case 0:
                            if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count && OxdqvSxWYK.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)OxdqvSxWYK.Filters[id]).Separate = separate;
                                ((Fade)OxdqvSxWYK.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)OxdqvSxWYK.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)OxdqvSxWYK.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)OxdqvSxWYK.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 1:
                            if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count && tsaqOjyQbf.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)tsaqOjyQbf.Filters[id]).Separate = separate;
                                ((Fade)tsaqOjyQbf.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)tsaqOjyQbf.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)tsaqOjyQbf.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)tsaqOjyQbf.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 2:
                            if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count && KNcqjApA2O.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)KNcqjApA2O.Filters[id]).Separate = separate;
                                ((Fade)KNcqjApA2O.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)KNcqjApA2O.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)KNcqjApA2O.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)KNcqjApA2O.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 3:
                            if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count && kkxqPVpEkt.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)kkxqPVpEkt.Filters[id]).Separate = separate;
                                ((Fade)kkxqPVpEkt.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)kkxqPVpEkt.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)kkxqPVpEkt.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)kkxqPVpEkt.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error(ex.Message, ex);
            }
        }
    }
}
