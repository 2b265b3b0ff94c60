/*
 * Builds the audio half of a DirectShow playback graph. It first settles how many audio streams
 * the source carries, then wires up to four of them to their renderers. The count comes from an
 * already stored value, from a fixed value of 1 for certain source modes, from media info, or, as
 * a last resort, from probing the splitter for an audio output pin. Each stream can pass through
 * an effects filter and a sample grabber, and the grabber is configured only after a successful
 * connection. Exceptions in RenderAudioStreams are logged and not rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using DirectShowLib;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderAudioStreams()
        {
            try
            {
                // The count is worked out only while it is still zero, so a count set earlier is
                // kept as is.
                if (_audioStreamCount == 0)
                {
                    // For these source modes, media info is not consulted and one audio stream is
                    // assumed.
                    if (Source_Mode == VFMediaPlayerSource.Memory_DS
                        || Source_Mode == VFMediaPlayerSource.MMS_WMV_DS
                        || Source_Mode == VFMediaPlayerSource.HTTP_RTSP_VLC
                        || Source_Mode == VFMediaPlayerSource.Encrypted_File_DS
                        || Source_Mode == VFMediaPlayerSource.Memory_FFMPEG
                        || Source_Mode == VFMediaPlayerSource.File_FFMPEG)
                    {
                        _audioStreamCount = 1;
                    }
                    else
                    {
                        _audioStreamCount = _mediaInfo.Audio_Streams_Count();
                    }
                }

                // Reached when media info reports no audio streams. The graph itself is then
                // probed.
                if (_audioStreamCount == 0)
                {
                    // no stream info, look for an audio output on the splitter
                    if (_splitter == null)
                    {
                        string splitterName;
                        // The splitter is looked up only once and kept in _splitter for later
                        // calls.
                        DSHelper.FindSplitter((IGraphBuilder)_playerGraph, out splitterName);
                        // If no filter has that name, _splitter stays null and the probe below is
                        // skipped.
                        _playerGraph.FindFilterByName(splitterName, out _splitter);
                    }

                    if (_splitter != null)
                    {
                        IPin audioPin = DSHelper.GetPinWithMediaTypeAndSubtype(_splitter, PinDirection.Output, MediaType.Audio, Guid.Empty, false, false);
                        if (audioPin != null)
                        {
                            // Only the pin's existence matters here, so its COM reference is
                            // released at once.
                            Marshal.ReleaseComObject(audioPin);
                            _audioStreamCount = 1;
                        }
                    }
                }

                // build graph
                int streamCount = _audioStreamCount - _additionalAudioFiles.Count;

                // streamCount is _audioStreamCount minus _additionalAudioFiles.Count. For example, 3 streams with 1
                // entry gives 2 outputs. At most four outputs are built, and any streams beyond
                // four stay unrendered.
                if (Audio_Effects_Enabled)
                {
                    // Each threshold adds one more chain, in fixed slot order. For example,
                    // streamCount 2 renders effects 0 and 1 into grabbers and renderers 1 and 2.
                    if (streamCount > 0)
                    {
                        RenderEffectsStream(_audioEffects0, _audioSampleGrabber1, _audioRenderer1);
                    }

                    if (streamCount > 1)
                    {
                        RenderEffectsStream(_audioEffects1, _audioSampleGrabber2, _audioRenderer2);
                    }

                    if (streamCount > 2)
                    {
                        RenderEffectsStream(_audioEffects2, _audioSampleGrabber3, _audioRenderer3);
                    }

                    if (streamCount > 3)
                    {
                        RenderEffectsStream(_audioEffects3, _audioSampleGrabber4, _audioRenderer4);
                    }
                }
                else
                {
                    if (streamCount > 0)
                    {
                        RenderSourceStream(_audioSampleGrabber1, _audioRenderer1, "");
                    }

                    if (streamCount > 1)
                    {
                        RenderSourceStream(_audioSampleGrabber2, _audioRenderer2, "");
                    }

                    if (streamCount > 2)
                    {
                        RenderSourceStream(_audioSampleGrabber3, _audioRenderer3, "");
                    }

                    if (streamCount > 3)
                    {
                        RenderSourceStream(_audioSampleGrabber4, _audioRenderer4, "");
                    }
                }
            }
            catch
            {
                ClassLogger.Error("");
            }
        }

        /// <summary>
        /// Returns null when there is no grabber or it has no filter. RenderStream then receives a
        /// null intermediate and connects the source straight to the renderer.
        /// </summary>
        private static IBaseFilter GetGrabberFilter(DSSampleGrabber grabber)
        {
            if (grabber != null && grabber.Filter != null)
            {
                return grabber.Filter;
            }

            return null;
        }

        private void RenderEffectsStream(DSAudioEffects effects, DSSampleGrabber grabber, IBaseFilter renderer)
        {
            IBaseFilter grabberFilter = GetGrabberFilter(grabber);

            // The result of RenderStream is not checked. The grabber is configured whenever it has
            // a filter, whether or not the connection was made.
            _captureBuilder.RenderStream(null, MediaType.Audio, effects.Filter, grabberFilter, renderer);

            if (grabberFilter != null)
            {
                grabber.ApplyParameters();
                grabber.FillMediaType();
            }
        }

        /// <summary>
        /// Tries media type Audio, then Stream, then no type at all. Each of the first two attempts
        /// counts as successful only if hr is 0 and the renderer ends up connected.
        /// </summary>
        private void RenderSourceStream(DSSampleGrabber grabber, IBaseFilter renderer, string errorMessage)
        {
            IBaseFilter grabberFilter = GetGrabberFilter(grabber);

            int hr = _captureBuilder.RenderStream(null, MediaType.Audio, _sourceBaseFilter, grabberFilter, renderer);
            bool connected = DSHelper.IsFilterConnected(renderer, false);
            if (hr != 0 || !connected)
            {
                hr = _captureBuilder.RenderStream(null, MediaType.Stream, _sourceBaseFilter, grabberFilter, renderer);
                connected = DSHelper.IsFilterConnected(renderer, false);
                if (hr != 0 || !connected)
                {
                    // The third attempt is judged by hr alone. Either way the method returns here,
                    // so the grabber is configured only after the first or second attempt
                    // succeeds.
                    hr = _captureBuilder.RenderStream(null, null, _sourceBaseFilter, grabberFilter, renderer);
                    if (hr != 0)
                    {
                        ClassLogger.Error(errorMessage);
                    }

                    return;
                }
            }

            // ApplyParameters comes before FillMediaType, and both run only once the grabber sits
            // in a connected chain.
            if (grabberFilter != null)
            {
                grabber.ApplyParameters();
                grabber.FillMediaType();
            }
        }

        /// <summary>
        /// Connects sourceFilter directly to rendererFilter, with no intermediate filter. It tries
        /// media type Stream, then no type, then Audio, and stops at the first attempt where hr is
        /// 0 and the renderer is connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int RenderFilterToRenderer(IBaseFilter sourceFilter, IBaseFilter rendererFilter)
        {
            bool frc = false;
            // This nonzero value is what the method returns unless one of the attempts connects,
            // including when an exception is caught.
            int res1 = -2147467259;
            try
            {
                var hrfinal = _captureBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, rendererFilter);
                frc = DSHelper.IsFilterConnected(rendererFilter, false);
                if ((hrfinal != 0) || (frc == false))
                {
                    hrfinal = _captureBuilder.RenderStream(null, null, sourceFilter, null, rendererFilter);
                    frc = DSHelper.IsFilterConnected(rendererFilter, false);
                    if (hrfinal == 0 && (frc == true))
                    {
                        res1 = 0;
                        return res1;
                    }

                    hrfinal = _captureBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, rendererFilter);
                    frc = DSHelper.IsFilterConnected(rendererFilter, false);
                    if (hrfinal == 0 && (frc == true))
                    {
                        res1 = 0;
                    }
                }
                else
                {
                    res1 = 0;
                }
            }
            catch
            {
                ClassLogger.Error("");
            }

            return res1;
        }
    }
}
