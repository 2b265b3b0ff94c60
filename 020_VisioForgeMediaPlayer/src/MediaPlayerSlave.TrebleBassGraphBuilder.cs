/*
 * Pushes treble-enhancer and true-bass settings into the audio effect chains kept for up to four
 * audio streams, and builds the DirectShow filter graph that playback runs on. Both effect setters
 * pick the chains by stream index, where -1 means every chain, then change the filter at position
 * id in each chosen chain. AddGraphBuilder creates the graph, attaches a capture graph builder to
 * it, and stores the control, seeking, event and frame-step interfaces in fields used elsewhere in
 * the class. Every method swallows its exceptions, so a failure leaves earlier changes in place
 * and returns quietly.
 */
namespace VisioForge.MediaPlayer
{
    using System;

    using DirectShowLib;

    using Microsoft.Win32.SafeHandles;

    using NLog;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The media player slave class.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// The audio effects trebleenhancer.
        /// </summary>
        /// <param name="streamIndex">
        /// The stream Index.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="frequency">
        /// The frequency.
        /// </param>
        /// <param name="separate">
        /// The separate.
        /// </param>
        /// <param name="volume">
        /// The volume.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // Any exception, for example from a chain or filter access, ends the whole call
            // silently, so chains after the failing one stay unchanged.
            try
            {
                // -1 selects all chains; any other value must lie within the reported stream
                // count, or nothing changes.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
                {
                    return;
                }

                // Chain i belongs to audio stream i, so the array position doubles as the stream
                // index tested in the loop.
                var effects = new[] { this.dsAudioEffects1, this.dsAudioEffects2, this.dsAudioEffects3, this.dsAudioEffects4 };

                for (int i = 0; i < effects.Length; i++)
                {
                    // For streamIndex 2, only i = 2 (dsAudioEffects3) passes; with -1, all four
                    // chains are visited, whatever FAudioStreamsCount is.
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    // A chain with fewer filters than id + 1 is skipped rather than extended; for
                    // id 3 a chain of three filters is left alone.
                    if (id >= effects[i].Filters_Count())
                    {
                        continue;
                    }

                    var filter = effects[i].Filters_Get(id);
                    filter.TrebleEnhancer_Frequency = frequency;
                    filter.TrebleEnhancer_Separate = separate;
                    filter.TrebleEnhancer_Volume = volume;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The audio effects truebass.
        /// </summary>
        /// <param name="streamIndex">
        /// The stream Index.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="frequency">
        /// The frequency.
        /// </param>
        /// <param name="separate">
        /// The separate.
        /// </param>
        /// <param name="volume">
        /// The volume.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // Same selection rules as the treble enhancer setter; only the three properties
            // written differ.
            try
            {
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
                {
                    return;
                }

                var effects = new[] { this.dsAudioEffects1, this.dsAudioEffects2, this.dsAudioEffects3, this.dsAudioEffects4 };

                for (int i = 0; i < effects.Length; i++)
                {
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    if (id >= effects[i].Filters_Count())
                    {
                        continue;
                    }

                    var filter = effects[i].Filters_Get(id);
                    filter.TrueBass_Frequency = frequency;
                    filter.TrueBass_Separate = separate;
                    filter.TrueBass_Volume = volume;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The add graph builder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddGraphBuilder()
        {
            try
            {
                // The as casts yield null when an interface is unsupported, so later fields may be
                // null rather than throwing here.
                this.dsFilterGraph = new FilterGraph() as IFilterGraph2;
                // The Capture Graph Builder to build the filter graph
                this.dsCaptureBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

                // Attach the filter graph to the capture graph
                this.dsCaptureBuilder.SetFiltergraph((IGraphBuilder)this.dsFilterGraph);
                // Media control is taken from the same graph object, so starting and stopping act
                // on the graph built here.
                this.dsMediaControl = this.dsFilterGraph as IMediaControl;

                this.dsMediaSeeking = this.dsFilterGraph as IMediaSeeking;
                // Media time makes positions and durations use 100-nanosecond units.
                this.dsMediaSeeking?.SetTimeFormat(TimeFormat.MediaTime);

                this.FEventWorker.MediaEventEx = this.dsFilterGraph as IMediaEventEx;

                if (this.FEventWorker.MediaEventEx != null)
                {
                    // The event handler is attached only when the graph offers event notification;
                    // otherwise graph events are never forwarded.
                    this.FEventWorker.MediaEventEx.SetNotifyWindow(this.FEventWorker.Handle, 32897, IntPtr.Zero);
                    this.FEventWorker.OnDSEventCode += this.OnDSEventCode;
                }

                this.dsFrameStep = this.dsFilterGraph as IVideoFrameStep;
            }
            catch
            {
                // Fields assigned before the failure keep their values, so the graph may be left
                // partly set up.
                Logger.Error("Graph builder adding error: ");
            }
        }
    }
}
