/*
 * Changes settings on audio filters that already sit in up to four per-stream effect processors:
 * fade volumes and times, the pitch-shift amount, and which channel a filter handles. Each method
 * picks one processor by stream index (0 to 3), or walks all four when the index is -1. It then
 * finds the filter by its position in that processor's Filters list. The fade and pitch methods
 * only change a filter whose exact runtime type matches, while the channel method sets any filter
 * at that position. No filter is created here, and exceptions are caught and sent to the logger
 * when one is set.
 */
using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video Capture library.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore
    {
        #region Methods

        #region Effects

        /// <summary>
        /// Add fade effect properties to the specific audio stream.
        /// </summary>
        /// <param name="streamIndex">Stream index (specify -1 for all streams).</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="startVolume">Start volume (1 - 100).</param>
        /// <param name="stopVolume">Stop volume (1 - 100).</param>
        /// <param name="startTime">Time to start the fade.</param>
        /// <param name="stopTime">Time to end the fade.</param>
        /// <param name="separate">If enabled, effect will be applied to separate audio channels.</param>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, TimeSpan startTime, TimeSpan stopTime, bool separate)
        {
            // Any exception thrown while indexing Filters or setting a fade property ends the call
            // at that point, so settings already made stay in place; the exception is only logged.
            try
            {
                // Negative indexes other than -1, such as -2, reach the return below without
                // changing anything.
                if (streamIndex < 0)
                {
                    if (streamIndex == -1)
                    {
                        // The array is built from the current field values on each call; a null
                        // entry means that stream has no processor, and it is skipped.
                        foreach (var processor in new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 })
                        {
                            if (processor != null)
                            {
                                // The same id is used as a position in every processor. If
                                // position 2 holds a Fade in one processor and another filter type
                                // in the next, only the Fade is updated. Only the upper bound of
                                // id is compared here.
                                if (id < processor.Filters.Count)
                                {
                                    // GetType() equality needs the runtime type to be exactly
                                    // Fade, so an instance of a derived type would not be updated.
                                    // Times are stored as whole milliseconds, truncated by the
                                    // long cast: 1.5 s becomes 1500 and 0.0009 s becomes 0.
                                    if (processor.Filters[id].GetType() == typeof(Fade))
                                    {
                                        ((Fade)processor.Filters[id]).Separate = separate;

                                        ((Fade)processor.Filters[id]).SetStartVolume((uint)startVolume);
                                        ((Fade)processor.Filters[id]).SetStopVolume((uint)stopVolume);

                                        ((Fade)processor.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                        ((Fade)processor.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                    }
                                }
                            }
                        }
                    }

                    // Returning here keeps the per-index switch below from running for negative
                    // indexes.
                    return;
                }

                // Unlike the other two methods, this index is not compared with
                // _audioStreamsCount. An index above 3 matches no case, and nothing changes.
                switch (streamIndex)
                {
                    // Stream 0 maps to audioEffectsProcessor, and streams 1 to 3 map to
                    // audioEffectsProcessor2 to audioEffectsProcessor4.
                    case 0:
                        // A null processor means no effects were set up for this stream, so the
                        // call does nothing.
                        if (audioEffectsProcessor != null)
                        {
                            if (id < audioEffectsProcessor.Filters.Count)
                            {
                                if (audioEffectsProcessor.Filters[id].GetType() == typeof(Fade))
                                {
                                    ((Fade)audioEffectsProcessor.Filters[id]).Separate = separate;

                                    ((Fade)audioEffectsProcessor.Filters[id]).SetStartVolume((uint)startVolume);
                                    ((Fade)audioEffectsProcessor.Filters[id]).SetStopVolume((uint)stopVolume);

                                    ((Fade)audioEffectsProcessor.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                    ((Fade)audioEffectsProcessor.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                }
                            }
                        }

                        break;
                    // Each remaining case repeats the stream 0 steps on the processor for its own
                    // stream.
                    case 1:
                        if (audioEffectsProcessor2 != null)
                        {
                            if (id < audioEffectsProcessor2.Filters.Count)
                            {
                                if (audioEffectsProcessor2.Filters[id].GetType() == typeof(Fade))
                                {
                                    ((Fade)audioEffectsProcessor2.Filters[id]).Separate = separate;

                                    ((Fade)audioEffectsProcessor2.Filters[id]).SetStartVolume((uint)startVolume);
                                    ((Fade)audioEffectsProcessor2.Filters[id]).SetStopVolume((uint)stopVolume);

                                    ((Fade)audioEffectsProcessor2.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                    ((Fade)audioEffectsProcessor2.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                }
                            }
                        }

                        break;
                    case 2:
                        if (audioEffectsProcessor3 != null)
                        {
                            if (id < audioEffectsProcessor3.Filters.Count)
                            {
                                if (audioEffectsProcessor3.Filters[id].GetType() == typeof(Fade))
                                {
                                    ((Fade)audioEffectsProcessor3.Filters[id]).Separate = separate;

                                    ((Fade)audioEffectsProcessor3.Filters[id]).SetStartVolume((uint)startVolume);
                                    ((Fade)audioEffectsProcessor3.Filters[id]).SetStopVolume((uint)stopVolume);

                                    ((Fade)audioEffectsProcessor3.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                    ((Fade)audioEffectsProcessor3.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                }
                            }
                        }

                        break;
                    case 3:
                        if (audioEffectsProcessor4 != null)
                        {
                            if (id < audioEffectsProcessor4.Filters.Count)
                            {
                                if (audioEffectsProcessor4.Filters[id].GetType() == typeof(Fade))
                                {
                                    ((Fade)audioEffectsProcessor4.Filters[id]).Separate = separate;

                                    ((Fade)audioEffectsProcessor4.Filters[id]).SetStartVolume((uint)startVolume);
                                    ((Fade)audioEffectsProcessor4.Filters[id]).SetStopVolume((uint)stopVolume);

                                    ((Fade)audioEffectsProcessor4.Filters[id]).StartTime = (long)startTime.TotalMilliseconds;
                                    ((Fade)audioEffectsProcessor4.Filters[id]).StopTime = (long)stopTime.TotalMilliseconds;
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // With no logger the exception is dropped, so a caller gets no sign that the fade
                // was not applied.
                logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Add pitch shift effect properties to the specific audio stream.
        /// </summary>
        /// <param name="streamIndex">Stream index (specify -1 for all streams).</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="pitch">Pitch value.</param>
        public void Audio_Effects_PitchShift(int streamIndex, int id, float pitch)
        {
            try
            {
                // The index must also be below _audioStreamsCount. With a count of 2, index 3 is
                // ignored here even if audioEffectsProcessor4 exists.
                if (streamIndex >= 0 && streamIndex < _audioStreamsCount)
                {
                    switch (streamIndex)
                    {
                        case 0:
                            if (audioEffectsProcessor != null)
                            {
                                if (id < audioEffectsProcessor.Filters.Count)
                                {
                                    // The match is on the exact runtime type PitchShift, and only
                                    // Pitch is set; the value is passed through without a range
                                    // check.
                                    if (audioEffectsProcessor.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioEffectsProcessor.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;

                        case 1:
                            if (audioEffectsProcessor2 != null)
                            {
                                if (id < audioEffectsProcessor2.Filters.Count)
                                {
                                    if (audioEffectsProcessor2.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioEffectsProcessor2.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;

                        case 2:
                            if (audioEffectsProcessor3 != null)
                            {
                                if (id < audioEffectsProcessor3.Filters.Count)
                                {
                                    if (audioEffectsProcessor3.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioEffectsProcessor3.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;

                        case 3:
                            if (audioEffectsProcessor4 != null)
                            {
                                if (id < audioEffectsProcessor4.Filters.Count)
                                {
                                    if (audioEffectsProcessor4.Filters[id].GetType() == typeof(PitchShift))
                                    {
                                        ((PitchShift)audioEffectsProcessor4.Filters[id]).Pitch = pitch;
                                    }
                                }
                            }

                            break;

                        // Reached only when _audioStreamsCount is above 4 and the index is 4 or
                        // more, since no processor exists for such a stream.
                        default:
                            break;
                    }
                }

                // This is a separate if, not an else, but -1 always fails the range check above,
                // so only one of the two paths runs. The -1 path does not consult
                // _audioStreamsCount and updates every non-null processor.
                if (streamIndex == -1)
                {
                    foreach (var processor in new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 })
                    {
                        if (processor != null)
                        {
                            // As in the fade method, the same id is read as a position in each
                            // processor, and processors with fewer filters are skipped.
                            if (id < processor.Filters.Count)
                            {
                                // Processors whose filter at this position is not a PitchShift are
                                // left unchanged while the loop goes on to the next one.
                                if (processor.Filters[id].GetType() == typeof(PitchShift))
                                {
                                    ((PitchShift)processor.Filters[id]).Pitch = pitch;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as an exception from indexing or from the Pitch setter end up here
                // and are only logged when a logger exists.
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Set channel to filter (not used for fade).
        /// </summary>
        /// <param name="streamIndex">Stream index (specify -1 for all streams).</param>
        /// <param name="id">ID.</param>
        /// <param name="channel">Channel: All = -1, Left = 0, Right = 1.</param>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, sbyte channel)
        {
            try
            {
                // As with fades, negative indexes other than -1 change nothing.
                if (streamIndex < 0)
                {
                    if (streamIndex == -1)
                    {
                        foreach (var processor in new[] { audioEffectsProcessor, audioEffectsProcessor2, audioEffectsProcessor3, audioEffectsProcessor4 })
                        {
                            // There is no type check here, so ChannelToProcess is set on whatever
                            // filter sits at position id, including a Fade. The sbyte is stored as
                            // given, using -1 for all, 0 for left and 1 for right.
                            if (processor != null && id < processor.Filters.Count)
                            {
                                processor.Filters[id].ChannelToProcess = channel;
                            }
                        }
                    }
                }
                else if (streamIndex < _audioStreamsCount)
                {
                    // Reached only for 0 <= streamIndex < _audioStreamsCount, and indexes 4 and up
                    // match no case.
                    switch (streamIndex)
                    {
                        case 0:
                            // The null check comes before the count check in the && expression, so
                            // Filters is never read on a missing processor.
                            if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count)
                            {
                                audioEffectsProcessor.Filters[id].ChannelToProcess = channel;
                            }

                            break;
                        case 1:
                            if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count)
                            {
                                audioEffectsProcessor2.Filters[id].ChannelToProcess = channel;
                            }

                            break;
                        case 2:
                            if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count)
                            {
                                audioEffectsProcessor3.Filters[id].ChannelToProcess = channel;
                            }

                            break;
                        case 3:
                            if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count)
                            {
                                audioEffectsProcessor4.Filters[id].ChannelToProcess = channel;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging follows the same pattern as the other methods, and a missing logger
                // silently drops the error.
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }
        }

        #endregion

        #endregion
    }
}
