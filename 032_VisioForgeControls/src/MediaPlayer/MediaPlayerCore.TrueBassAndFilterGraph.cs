/*
 * Configures audio effects and builds the DirectShow graph for this partial media player class.
 * Audio_Effects_TrueBass looks up a TrueBass filter by position in up to four per-stream audio
 * processor chains and pushes frequency, separation and volume into it, logging and swallowing any
 * exception. AddFilterGraph creates a fresh filter graph and capture graph builder, then takes the
 * control, seeking, event and frame-step interfaces from that graph into fields that other parts
 * of the class share. It also attaches blacklist callbacks when needed.
 * PlaylistPlayDelegateDelegateMethod waits until the player is Stopped and playerGraph is null,
 * then calls Play.
 */
using System;
using System.Globalization;
using System.Threading;

#pragma warning disable CS1591

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Sets the TrueBass filter at position id in one audio stream's chain (streamIndex 0 to 3,
        /// and below totalAudioStreams) or in every chain (-1). Any other index does nothing. Volume is
        /// cast to ushort unchecked, so -1 becomes 65535 and 70000 becomes 4464.
        /// </summary>
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // Any exception raised while reaching a filter is logged through Logger and swallowed,
            // so callers get no failure signal.
            try
            {
                // The upper bound applies only here; the -1 branch below ignores totalAudioStreams and
                // touches every chain that exists.
                if (streamIndex < totalAudioStreams && streamIndex >= 0)
                {
                    // The branches run in the order 0, 1, 3, 2. Each branch returns early if its
                    // chain is null, if id is past the end of Filters, or if the filter at id is
                    // not a TrueBass.
                    if (streamIndex == 0)
                    {
                        if (audioProcessor0 == null)
                        {
                            return;
                        }

                        if (id >= audioProcessor0.Filters.Count)
                        {
                            return;
                        }

                        // The GetType comparison is an exact type match, so a filter whose type
                        // derives from TrueBass is treated as a mismatch and left unchanged.
                        if (audioProcessor0.Filters[id].GetType() != typeof(TrueBass))
                        {
                            return;
                        }

                        ((TrueBass)audioProcessor0.Filters[id]).Frequency = frequency;
                        ((TrueBass)audioProcessor0.Filters[id]).Separate = separate;
                        ((TrueBass)audioProcessor0.Filters[id]).SetVolume((ushort)volume);
                    }
                    else if (streamIndex == 1)
                    {
                        if (audioProcessor1 == null)
                        {
                            return;
                        }

                        if (id >= audioProcessor1.Filters.Count)
                        {
                            return;
                        }

                        if (audioProcessor1.Filters[id].GetType() != typeof(TrueBass))
                        {
                            return;
                        }

                        ((TrueBass)audioProcessor1.Filters[id]).Frequency = frequency;
                        ((TrueBass)audioProcessor1.Filters[id]).Separate = separate;
                        ((TrueBass)audioProcessor1.Filters[id]).SetVolume((ushort)volume);
                    }
                    else if (streamIndex == 3)
                    {
                        if (audioProcessor3 == null)
                        {
                            return;
                        }

                        if (id >= audioProcessor3.Filters.Count)
                        {
                            return;
                        }

                        if (audioProcessor3.Filters[id].GetType() != typeof(TrueBass))
                        {
                            return;
                        }

                        ((TrueBass)audioProcessor3.Filters[id]).Frequency = frequency;
                        ((TrueBass)audioProcessor3.Filters[id]).Separate = separate;
                        ((TrueBass)audioProcessor3.Filters[id]).SetVolume((ushort)volume);
                    }
                    else if (streamIndex == 2)
                    {
                        if (audioProcessor2 == null)
                        {
                            return;
                        }

                        if (id >= audioProcessor2.Filters.Count)
                        {
                            return;
                        }

                        if (audioProcessor2.Filters[id].GetType() != typeof(TrueBass))
                        {
                            return;
                        }

                        ((TrueBass)audioProcessor2.Filters[id]).Frequency = frequency;
                        ((TrueBass)audioProcessor2.Filters[id]).Separate = separate;
                        ((TrueBass)audioProcessor2.Filters[id]).SetVolume((ushort)volume);
                    }
                }

                // Unlike the single-stream path, each chain here is checked on its own and skipped
                // rather than returned from. With chains 0 and 2 present and 1 null, chains 0 and
                // 2 are still updated.
                if (streamIndex == -1)
                {
                    if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                    {
                        if (audioProcessor0.Filters[id].GetType() == typeof(TrueBass))
                        {
                            ((TrueBass)audioProcessor0.Filters[id]).Frequency = frequency;
                            ((TrueBass)audioProcessor0.Filters[id]).Separate = separate;
                            ((TrueBass)audioProcessor0.Filters[id]).SetVolume((ushort)volume);
                        }
                    }

                    if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                    {
                        if (audioProcessor1.Filters[id].GetType() == typeof(TrueBass))
                        {
                            ((TrueBass)audioProcessor1.Filters[id]).Frequency = frequency;
                            ((TrueBass)audioProcessor1.Filters[id]).Separate = separate;
                            ((TrueBass)audioProcessor1.Filters[id]).SetVolume((ushort)volume);
                        }
                    }

                    if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                    {
                        if (audioProcessor2.Filters[id].GetType() == typeof(TrueBass))
                        {
                            ((TrueBass)audioProcessor2.Filters[id]).Frequency = frequency;
                            ((TrueBass)audioProcessor2.Filters[id]).Separate = separate;
                            ((TrueBass)audioProcessor2.Filters[id]).SetVolume((ushort)volume);
                        }
                    }

                    if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                    {
                        if (audioProcessor3.Filters[id].GetType() == typeof(TrueBass))
                        {
                            ((TrueBass)audioProcessor3.Filters[id]).Frequency = frequency;
                            ((TrueBass)audioProcessor3.Filters[id]).Separate = separate;
                            ((TrueBass)audioProcessor3.Filters[id]).SetVolume((ushort)volume);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // When Logger is null, the exception is lost without any trace.
                Logger?.Error(ex.Message, ex);
            }
        }

        private void AddFilterGraph()
        {
            try
            {
                // A new graph is created on every call and overwrites the earlier playerGraph
                // reference.
                playerGraph = (IFilterGraph2)new FilterGraph();

                captureBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2(); //Gets the GraphBuilder
                // Binding the builder to playerGraph makes later builder operations add filters to
                // this graph instead of one of its own.
                captureBuilder.SetFiltergraph(playerGraph); // Links the GraphBuilder with the Graph

                // The 'as' casts yield null when the graph lacks an interface. graphSeeking and
                // the event interface are null-checked here, but graphControl and graphFrameStep
                // are stored without a check.
                graphControl = playerGraph as IMediaControl;

                graphSeeking = playerGraph as IMediaSeeking;
                if (graphSeeking != null)
                {
                    // MediaTime is the DirectShow reference-time format in 100-nanosecond units,
                    // so positions read through graphSeeking use that scale.
                    var hr = graphSeeking.SetTimeFormat(TimeFormat.MediaTime);
                    // A nonzero HRESULT is only logged, as 8 hex digits, and graph setup carries
                    // on with the previous time format.
                    if (hr != 0)
                    {
                        var loggerLocal = Logger;
                        if (loggerLocal != null)
                        {
                            loggerLocal.Error("Unable to sets time format: " + hr.ToString("x8", CultureInfo.InvariantCulture));
                        }
                    }
                }

                // Event notification is wired only when the graph exposes IMediaEventEx. Without
                // it, OnDSEventCode is not subscribed and graph events are not delivered through
                // playerEventWorker.
                playerEventWorker.MediaEventEx = playerGraph as IMediaEventEx;
                if (playerEventWorker.MediaEventEx != null)
                {
                    playerEventWorker.SetNotifyWindow(IntPtr.Zero, UvaTvvoGVJ);
                    playerEventWorker.OnDSEventCode += OnDSEventCode;
                }

                graphFrameStep = playerGraph as IVideoFrameStep;

                // Callbacks are created and attached only when the blacklist has entries.
                // Otherwise graphFilterCallbacks keeps whatever value it had before.
                if (blackListedFilters.Count > 0)
                {
                    // The callbacks object is filled with every blacklisted name before
                    // AssignToGraph, so the graph sees the complete list from the start.
                    graphFilterCallbacks = new VFGraphCallbacks();
                    foreach (string text in blackListedFilters)
                    {
                        graphFilterCallbacks.BlackList.Add(text);
                    }

                    graphFilterCallbacks.AssignToGraph(this.playerGraph);
                }
            }
            catch
            {
                // Any failure during setup is reported with one generic resource message and the
                // exception details are dropped. Fields assigned before the failure keep their new
                // values.
                var loggerLocal = Logger;
                if (loggerLocal != null)
                {
                    loggerLocal.Error(Resources.Resources.Unable_to_add_graph_builde);
                }
            }
        }

        private void PlaylistPlayDelegateDelegateMethod()
        {
            // The first 100 ms sleep happens before any check, so Play is never called sooner than
            // 100 ms after entry.
            Thread.Sleep(100);

            // The loop ends only when both conditions hold at once: the status is Stopped and
            // playerGraph has been set to null. It polls every 100 ms and blocks its thread for as
            // long as either condition is unmet.
            while (Status != VFMediaPlayerStatus.Stopped || playerGraph != null)
            {
                Thread.Sleep(100);
            }

            // Play starts only after the earlier graph reference is gone. That lets Play build a
            // new graph rather than run against the one being torn down.
            Play();
        }
    }
}
