/*
 * Applies settings to DSP filters held by up to four audio processing stages, audioProcessor0 to
 * audioProcessor3, one per audio stream. Each method finds a filter by its position id in a
 * stage's Filters list and targets either one stage, chosen by streamIndex, or all four when
 * streamIndex is -1. A stage that is null, a list too short for id, or a filter of the wrong type
 * makes that stage be skipped without notice. Errors are logged through Logger and never rethrown,
 * so callers get no result or failure signal, and calls do nothing until the stages and their
 * filter lists exist.
 */
using System;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Sets the channel field on the filter at position id in the chosen stage or stages,
        /// whatever that filter's type, so it works for any filter in the list. The channel value
        /// is passed through unchanged, and id is checked only against the list's Count. For
        /// example, with totalAudioStreams at 2, streamIndex 2 fails the range test below and
        /// nothing is changed even if audioProcessor2 exists.
        /// </summary>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, sbyte channel)
        {
            // A single try spans every stage, so if updating one stage throws during a broadcast,
            // the stages after it keep their old settings.
            try
            {
                // -1 is the broadcast value. Any other index outside 0 to totalAudioStreams - 1 leaves
                // every filter unchanged.
                if (streamIndex == -1)
                {
                    // The broadcast path never reads totalAudioStreams, so a non-null stage beyond
                    // the current stream count is still updated. Each stage is tested on its own,
                    // so a null stage or a short list skips only that stage.
                    if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                    {
                        audioProcessor0.Filters[id].ChannelToProcess = channel;
                    }

                    if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                    {
                        audioProcessor1.Filters[id].ChannelToProcess = channel;
                    }

                    if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                    {
                        audioProcessor2.Filters[id].ChannelToProcess = channel;
                    }

                    if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                    {
                        audioProcessor3.Filters[id].ChannelToProcess = channel;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < totalAudioStreams)
                {
                    // Only cases 0 to 3 exist. If totalAudioStreams were above 4, an index such as
                    // 4 would pass the range test and then match no case, changing nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                            {
                                audioProcessor0.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 1:
                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                            {
                                audioProcessor1.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 2:
                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                            {
                                audioProcessor2.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                        case 3:
                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                            {
                                audioProcessor3.Filters[id].ChannelToProcess = channel;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // With no Logger set, the exception is dropped with no trace. Either way the
                // method returns normally.
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the same stage addressing as Audio_Effects_SetCurrentChannel, including the
        /// totalAudioStreams range test, but writes only when the filter at id is a PitchShift. The
        /// pitch value is stored as given.
        /// </summary>
        public void Audio_Effects_PitchShift(int streamIndex, int id, float pitch)
        {
            try
            {
                if (streamIndex == -1)
                {
                    // GetType() == typeof(PitchShift) requires the exact runtime type, so a
                    // subclass of PitchShift at that position is skipped, unlike with an is test.
                    // For example, with Filters holding [Fade, PitchShift], id 1 is updated and id
                    // 0 is left alone. The type test also means the cast that follows cannot fail.
                    if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)audioProcessor0.Filters[id]).Pitch = pitch;
                    }

                    if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)audioProcessor1.Filters[id]).Pitch = pitch;
                    }

                    if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)audioProcessor2.Filters[id]).Pitch = pitch;
                    }

                    if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(PitchShift))
                    {
                        ((PitchShift)audioProcessor3.Filters[id]).Pitch = pitch;
                    }
                }
                else if (streamIndex >= 0 && streamIndex < totalAudioStreams)
                {
                    // A stage that has no PitchShift at id is skipped here just as in the
                    // broadcast path, so the same call can change some stages and not others.
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor0.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 1:
                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor1.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 2:
                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor2.Filters[id]).Pitch = pitch;
                            }
                            break;
                        case 3:
                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(PitchShift))
                            {
                                ((PitchShift)audioProcessor3.Filters[id]).Pitch = pitch;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any stage end the whole call at this point. They are logged only
                // when Logger is set.
                this.Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets up a Fade filter's Separate flag, its start and stop volumes and its start and stop
        /// times. Volumes are converted from int to uint, and times are passed on as whole
        /// milliseconds. Each selected stage gets the same five values.
        /// </summary>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, TimeSpan startTime, TimeSpan stopTime, bool separate)
        {
            try
            {
                if (streamIndex == -1)
                {
                    // Each of the five writes re-reads and re-casts the same list element.
                    // TotalMilliseconds is a double, and the cast to long drops the fraction
                    // toward zero, so TimeSpan.FromSeconds(2.5) becomes 2500 and a span of 1.9 ms
                    // becomes 1.
                    if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)audioProcessor0.Filters[id]).Separate = separate;
                        ((Fade)audioProcessor0.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)audioProcessor0.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)audioProcessor0.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)audioProcessor0.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    // This stage is written even when it is beyond totalAudioStreams, as long as
                    // it exists and has a Fade at id.
                    if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)audioProcessor1.Filters[id]).Separate = separate;
                        ((Fade)audioProcessor1.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)audioProcessor1.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)audioProcessor1.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)audioProcessor1.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)audioProcessor2.Filters[id]).Separate = separate;
                        ((Fade)audioProcessor2.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)audioProcessor2.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)audioProcessor2.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)audioProcessor2.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }

                    if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(Fade))
                    {
                        ((Fade)audioProcessor3.Filters[id]).Separate = separate;
                        ((Fade)audioProcessor3.Filters[id]).SetStartVolume((uint)startVolume);
                        ((Fade)audioProcessor3.Filters[id]).SetStopVolume((uint)stopVolume);
                        ((Fade)audioProcessor3.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                        ((Fade)audioProcessor3.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                    }
                }
                else
                {
                    // This branch has no check against totalAudioStreams, so indexes 0 to 3 reach their
                    // stage whenever that field is set. Any other value, including negatives below
                    // -1, matches no case.
                    switch (streamIndex)
                    {
                        // A stage with no Fade at id, for example one holding a PitchShift there,
                        // is left untouched. No error is raised in that case.
                        case 0:
                            if (audioProcessor0 != null && id < audioProcessor0.Filters.Count && audioProcessor0.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor0.Filters[id]).Separate = separate;
                                ((Fade)audioProcessor0.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor0.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)audioProcessor0.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)audioProcessor0.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 1:
                            if (audioProcessor1 != null && id < audioProcessor1.Filters.Count && audioProcessor1.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor1.Filters[id]).Separate = separate;
                                ((Fade)audioProcessor1.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor1.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)audioProcessor1.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)audioProcessor1.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 2:
                            if (audioProcessor2 != null && id < audioProcessor2.Filters.Count && audioProcessor2.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor2.Filters[id]).Separate = separate;
                                ((Fade)audioProcessor2.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor2.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)audioProcessor2.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)audioProcessor2.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                        case 3:
                            if (audioProcessor3 != null && id < audioProcessor3.Filters.Count && audioProcessor3.Filters[id].GetType() == typeof(Fade))
                            {
                                ((Fade)audioProcessor3.Filters[id]).Separate = separate;
                                ((Fade)audioProcessor3.Filters[id]).SetStartVolume((uint)startVolume);
                                ((Fade)audioProcessor3.Filters[id]).SetStopVolume((uint)stopVolume);
                                ((Fade)audioProcessor3.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                ((Fade)audioProcessor3.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The writes run in the order Separate, start volume, stop volume, start time,
                // stop time. A throw partway through leaves that filter partly updated before the
                // exception is logged here.
                this.Logger?.Error(ex.Message, ex);
            }
        }
    }
}
