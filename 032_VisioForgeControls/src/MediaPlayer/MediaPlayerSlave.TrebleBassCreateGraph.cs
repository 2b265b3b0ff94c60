/*
 * Sets parameters of the Treble Enhancer and True Bass audio effects on per-stream effect holders,
 * and builds the DirectShow filter graph used for playback. Both effect setters take a stream
 * index and a filter position id. A stream index of -1 applies the change to all four holders,
 * _audioEffects0 to _audioEffects3. The id must be below the chosen holder's Filters_Count. Input
 * out of range is dropped without error, and any exception is swallowed. CreateFilterGraph creates
 * the graph and a capture graph builder bound to it, caches the control, seeking, event and
 * frame-step interfaces taken from the graph, and routes graph events to OnMediaEvent through
 * _graphEventWorker.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;

    using DirectShowLib;
    using DirectShowLib.Dvd;

    using NLog;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// Media player slave class.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sends an old-style Treble Enhancer effect to the graph.
        /// </summary>
        /// <param name="streamIndex">The stream index, -1 for all streams.</param>
        /// <param name="id">The unique identifier.</param>
        /// <param name="frequency">The frequency, default value is 3000.</param>
        /// <param name="separate">TrueSpatial option, default is True (enabled).</param>
        /// <param name="volume">Processed signal volume, default is 0x200.</param>
        /// <remarks>The values of the FREQUENCY and SEPARATE parameters are not used when connecting this filter to a graph.</remarks>
        public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // The whole body sits inside a catch-all, so any exception from Filters_Get or a
            // property setter is discarded and the caller gets no sign that the update did not
            // happen.
            try
            {
                // Only stream indexes from -1 up to one below _audioStreamCount are accepted. Anything
                // else returns silently and changes nothing.
                if ((streamIndex >= _audioStreamCount) || (streamIndex < -1))
                {
                    return;
                }

                // Indexes 0 to 3 select _audioEffects0 to _audioEffects3. If _audioStreamCount is
                // above 4, an index of 4 or more passes the guard but matches no case, so nothing
                // changes.
                switch (streamIndex)
                {
                    // Each of the four holders is checked on its own and receives the same three
                    // values only if its count exceeds id. For example, with counts 2, 0, 3 and 1
                    // and id 1, holders 0 and 2 are updated and holders 1 and 3 are skipped.
                    case -1:
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // Filters_Get is called again for each property, and all three writes
                            // target the entry at the same id.
                            _audioEffects0.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                            _audioEffects0.Filters_Get(id).TrebleEnhancer_Separate = separate;
                            _audioEffects0.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                            _audioEffects1.Filters_Get(id).TrebleEnhancer_Separate = separate;
                            _audioEffects1.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        }

                        if (id < _audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                            _audioEffects2.Filters_Get(id).TrebleEnhancer_Separate = separate;
                            _audioEffects2.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        }

                        if (id < _audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                            _audioEffects3.Filters_Get(id).TrebleEnhancer_Separate = separate;
                            _audioEffects3.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        }

                        break;
                    // For a single stream, an id at or past that holder's count breaks out of the
                    // switch and leaves every filter untouched. For example, a count of 2 accepts
                    // ids 0 and 1 and rejects 2.
                    case 0:
                        if (id >= _audioEffects0.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects0.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                        _audioEffects0.Filters_Get(id).TrebleEnhancer_Separate = separate;
                        _audioEffects0.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        break;
                    case 1:
                        if (id >= _audioEffects1.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects1.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                        _audioEffects1.Filters_Get(id).TrebleEnhancer_Separate = separate;
                        _audioEffects1.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        break;
                    case 2:
                        if (id >= _audioEffects2.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects2.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                        _audioEffects2.Filters_Get(id).TrebleEnhancer_Separate = separate;
                        _audioEffects2.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        break;
                    case 3:
                        if (id >= _audioEffects3.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects3.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
                        _audioEffects3.Filters_Get(id).TrebleEnhancer_Separate = separate;
                        _audioEffects3.Filters_Get(id).TrebleEnhancer_Volume = volume;
                        break;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Sends an old-style True Bass effect to the graph.
        /// </summary>
        /// <param name="streamIndex">The stream index, -1 for all streams.</param>
        /// <param name="id">The unique identifier.</param>
        /// <param name="frequency">The frequency, default value is 100.</param>
        /// <param name="separate">TrueSpatial option, default is True (enabled)</param>
        /// <param name="volume">Processed signal volume, default value is 0x200.</param>
        /// <remarks>The values of the FREQUENCY and SEPARATE parameters are not used when connecting this filter to a graph.</remarks>
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // As with the treble enhancer, every exception is caught and dropped, so a failed
            // update returns normally.
            try
            {
                // Same range rule as the treble enhancer: -1 means all streams, otherwise the
                // index must be below _audioStreamCount.
                if ((streamIndex >= _audioStreamCount) || (streamIndex < -1))
                {
                    return;
                }

                int num = streamIndex;
                // The copied index picks the holder exactly as in the treble case: 0 to 3 map to
                // _audioEffects0 to _audioEffects3, and anything else that passed the guard is
                // ignored.
                switch (num)
                {
                    // Writes the TrueBass values into every holder whose filter count is greater
                    // than id; holders with too few filters are skipped without affecting the
                    // others.
                    case -1:
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // Frequency and separate are stored as given, although the method
                            // remarks say they are not used when the filter is connected to a
                            // graph.
                            _audioEffects0.Filters_Get(id).TrueBass_Frequency = frequency;
                            _audioEffects0.Filters_Get(id).TrueBass_Separate = separate;
                            _audioEffects0.Filters_Get(id).TrueBass_Volume = volume;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).TrueBass_Frequency = frequency;
                            _audioEffects1.Filters_Get(id).TrueBass_Separate = separate;
                            _audioEffects1.Filters_Get(id).TrueBass_Volume = volume;
                        }

                        if (id < _audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).TrueBass_Frequency = frequency;
                            _audioEffects2.Filters_Get(id).TrueBass_Separate = separate;
                            _audioEffects2.Filters_Get(id).TrueBass_Volume = volume;
                        }

                        if (id < _audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).TrueBass_Frequency = frequency;
                            _audioEffects3.Filters_Get(id).TrueBass_Separate = separate;
                            _audioEffects3.Filters_Get(id).TrueBass_Volume = volume;
                        }

                        break;
                    // The single-stream cases mirror the treble ones. An id not below the holder's
                    // count exits the switch before any property is written, so the three settings
                    // are never partly applied by the bounds check.
                    case 0:
                        if (id >= _audioEffects0.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects0.Filters_Get(id).TrueBass_Frequency = frequency;
                        _audioEffects0.Filters_Get(id).TrueBass_Separate = separate;
                        _audioEffects0.Filters_Get(id).TrueBass_Volume = volume;
                        break;
                    case 1:
                        if (id >= _audioEffects1.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects1.Filters_Get(id).TrueBass_Frequency = frequency;
                        _audioEffects1.Filters_Get(id).TrueBass_Separate = separate;
                        _audioEffects1.Filters_Get(id).TrueBass_Volume = volume;
                        break;
                    case 2:
                        if (id >= _audioEffects2.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects2.Filters_Get(id).TrueBass_Frequency = frequency;
                        _audioEffects2.Filters_Get(id).TrueBass_Separate = separate;
                        _audioEffects2.Filters_Get(id).TrueBass_Volume = volume;
                        break;
                    case 3:
                        if (id >= _audioEffects3.Filters_Count())
                        {
                            break;
                        }

                        _audioEffects3.Filters_Get(id).TrueBass_Frequency = frequency;
                        _audioEffects3.Filters_Get(id).TrueBass_Separate = separate;
                        _audioEffects3.Filters_Get(id).TrueBass_Volume = volume;
                        break;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Prepares the video redering.
        /// </summary>
        private void CreateFilterGraph()
        {
            // A failure anywhere in setup is only logged and not rethrown, so fields assigned
            // before the failing step keep their new values and the rest keep whatever they held
            // before.
            try
            {
                // The graph is created as a COM object, and every interface cached below is
                // queried from this one instance.
                _playerGraph = (IFilterGraph2)new FilterGraph();

                // The capture graph builder is a separate object and needs a graph attached before
                // it can add or connect filters.
                _captureBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                // Attaching _playerGraph here means filters the builder adds go into the player
                // graph instead of a graph the builder would create on its own.
                _captureBuilder.SetFiltergraph((IGraphBuilder)_playerGraph);

                // These are 'as' casts, so a graph that does not expose an interface leaves the
                // field null instead of throwing. Code using these fields must allow for null.
                _graphMediaControl = _playerGraph as IMediaControl;
                _graphMediaSeeking = _playerGraph as IMediaSeeking;

                // MediaTime expresses positions and durations in 100-nanosecond units, so one
                // second is 10,000,000. Seeking values elsewhere must use that scale.
                if (_graphMediaSeeking != null)
                {
                    _graphMediaSeeking.SetTimeFormat(TimeFormat.MediaTime);
                }

                // The event interface is stored on the worker, which owns the window handle that
                // receives the notifications.
                _graphEventWorker.MediaEventEx = _playerGraph as IMediaEventEx;
                if (_graphEventWorker.MediaEventEx != null)
                {
                    // Graph events are posted as message 0x8081 to the window behind
                    // _graphEventWorker.Handle, with zero as the instance data.
                    _graphEventWorker.MediaEventEx.SetNotifyWindow(_graphEventWorker.Handle, 0x8081, IntPtr.Zero);
                    // The handler is hooked up only when the event interface was obtained, so
                    // without it no playback events reach OnMediaEvent.
                    this._graphEventWorker.OnDSEventCode += new System.EventHandler<DSEventCodeEventArgs>(this.OnMediaEvent);
                }

                // The frame-step interface is cached for later stepping and is null if the graph
                // does not provide it.
                this._videoFrameStep = _playerGraph as IVideoFrameStep;
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is written to the class
                // logger.
                ClassLogger.Error(ex.ToString());
            }
        }
    }
}
