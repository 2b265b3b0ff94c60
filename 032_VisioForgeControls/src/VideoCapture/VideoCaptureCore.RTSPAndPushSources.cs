/*
 * Builds the source stage of a DirectShow capture graph, either from an IP camera or from bitmaps
 * that the caller pushes in. The three IP camera methods follow one path: check the settings, run
 * ONVIFUpdate when asked, fold the login and password into the URL, create and initialise a source
 * filter in the given graph, then return its video pin, its audio pin where that source offers
 * one, and the frame size and rate read from the video pin. AddPushFilterSource writes its results
 * to instance fields instead of out parameters. Push_Source_AddVideoFrame can only deliver frames
 * once that method has set pushVideoSource, and the async variant runs the same push on the thread
 * pool.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// This class implements real-time video capture from video capture devices like webcams, TV tuners, etc.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Opens an HTTP MJPEG stream in the given graph and reports its video pin, size and frame
        /// rate. All out values are set to null or zero first, so every return leaves them defined.
        /// audioOutputPin is never filled here.
        /// </summary>
        private bool AddIPCameraSourceMJPEG(IPCameraSourceSettings settings, IFilterGraph2 filterGraph,
            out DSMJPEGSource source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight,
            out double videoFrameRate)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0.0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                return false;
            }

            if (StringHelper.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            if (!settings.URL.Contains("http://") && !settings.URL.Contains("https://"))
            {
                logger?.Error("HTTP MJPEG Low Latency source supports http/https only. For other protocols please use alternative engine.");
            }

            // Stops only when ONVIF is enabled and ONVIFUpdate reports failure. It gets the
            // parameter by ref, so it may change which settings object the rest of the method
            // reads.
            if (settings.ONVIF_Source && !ONVIFUpdate(ref settings))
            {
                return false;
            }

            // Null login and password become empty strings so the Trim calls below cannot throw.
            if (settings.Login == null)
            {
                settings.Login = string.Empty;
            }

            if (settings.Password == null)
            {
                settings.Password = string.Empty;
            }

            if (!StringHelper.IsNullOrEmpty(settings.Login.Trim()) && !StringHelper.IsNullOrEmpty(settings.Password.Trim()))
            {
                if (!settings.URL.Contains("@"))
                {
                    var ind = settings.URL.IndexOf("//", StringComparison.Ordinal) + 2;
                    settings.URL = settings.URL.Insert(ind, settings.Login.Trim() + ":" + settings.Password.Trim() + "@").Trim();
                }
            }

            try
            {
                source = new DSMJPEGSource(logger)
                         {
                             Username = settings.Login,
                             Password = settings.Password,
                             URL = settings.URL,
                             VideoFrameRate = settings.ForcedFramerate
                         };

                // When Init fails, the method returns false but the source out value still holds
                // the created object.
                if (!source.Init(filterGraph))
                {
                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                videoPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                // Audio is only logged for this source, and audioOutputPin stays null.
                if (settings.AudioCapture)
                {
                    logger?.Error("Audio not supported for MJPEG Low Latency source");
                }

                // Width, height and frame rate come from the chosen video pin, not from the
                // settings.
                PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and ends in false. Some out values may already be set by
                // then.
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Opens an RTSP stream with the low-latency filter. Unlike the MJPEG path, it can return
        /// an audio pin and it restarts the camera after a disconnect.
        /// </summary>
        private bool AddIPCameraSourceRTSPLowLatency(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, VideoCaptureCore core,
            out DSRTSPSourceLowLatency source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight,
            out double videoFrameRate)
        {
            // Out values are reset first so that every early return leaves them defined.
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0.0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                return false;
            }

            if (StringHelper.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            if (!settings.URL.Contains("rtsp://"))
            {
                logger?.Error("RTSP Low Latency source supports rtsp only. For other protocols please use alternative engine.");
            }

            if (settings.ONVIF_Source && !ONVIFUpdate(ref settings))
            {
                return false;
            }

            if (settings.Login == null)
            {
                settings.Login = string.Empty;
            }

            if (settings.Password == null)
            {
                settings.Password = string.Empty;
            }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !StringHelper.IsNullOrEmpty(settings.Password.Trim()))
            {
                if (!settings.URL.Contains("@"))
                {
                    var ind = settings.URL.IndexOf("//", StringComparison.Ordinal) + 2;
                    settings.URL = (settings.URL.Insert(ind, settings.Login.Trim() + ":" + settings.Password.Trim() + "@")).Trim();
                }
            }

            if (StringHelper.IsNullOrEmpty(settings.Login) || StringHelper.IsNullOrEmpty(settings.Password))
            {
                if (settings.URL.Contains("@"))
                {
                    var uri = new Uri(settings.URL);

                    settings.Login = UriHelper.GetUsername(uri);
                    settings.Password = UriHelper.GetPassword(uri);
                }
            }

            try
            {
                source = new DSRTSPSourceLowLatency(logger)
                         {
                             Username = settings.Login,
                             Password = settings.Password,
                             URL = settings.URL,
                             AudioCapture = settings.AudioCapture,
                             UseUDP = settings.RTSP_LowLatency_UseUDP,
                         };

                // A forced frame rate is applied only when it is positive. Otherwise the filter
                // keeps its own rate.
                if (settings.ForcedFramerate > 0)
                {
                    source.VideoFrameRateForced = true;
                    source.VideoFrameRate = settings.ForcedFramerate;
                }

                // Each disconnect starts RestartSourceIPCamera on the thread pool for the core
                // that was passed in, not for this instance. The task is not awaited, so the
                // handler returns at once.
                source.OnDisconnect += (s, e) => { _ = Task.Run(() => RestartSourceIPCamera(core)); };

                if (!source.Init(filterGraph))
                {
                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                // The audio pin is requested only after the video format has been read, and only
                // when audio capture is on.
                videoPin = source.GetVideoPin();

                PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                if (settings.AudioCapture)
                {
                    audioOutputPin = source.GetAudioPin();
                }

                return true;
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Opens an RTSP stream through the Live555 filter. This path has no URL scheme check and
        /// does not extract credentials from the URL.
        /// </summary>
        private bool AddIPCameraSourceRTSPLive555(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSRTSPSourceLive555 source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0.0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                return false;
            }

            if (StringHelper.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            if (settings.ONVIF_Source && !ONVIFUpdate(ref settings))
            {
                return false;
            }

            if (settings.Login == null)
            {
                settings.Login = string.Empty;
            }

            if (settings.Password == null)
            {
                settings.Password = string.Empty;
            }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !string.IsNullOrEmpty(settings.Password.Trim()))
            {
                if (!settings.URL.Contains("@"))
                {
                    var ind = settings.URL.IndexOf("//", StringComparison.Ordinal) + 2;
                    settings.URL = (settings.URL.Insert(ind, settings.Login.Trim() + ":" + settings.Password.Trim() + "@")).Trim();
                }
            }

            try
            {
                // IndependentGraph is switched on only when a positive forced frame rate is given.
                source = new DSRTSPSourceLive555(logger)
                {
                    AudioCapture = settings.AudioCapture,
                    URL = settings.URL,
                    ForcedFrameRate = settings.ForcedFramerate,
                    IndependentGraph = (settings.ForcedFramerate > 0)
                };
                // The frame rate instance ID is set outside the initialiser but before Init, so
                // Init sees it.
                source.ForceFrameInstanceID = settings.ForcedFramerate_InstanceID;

                // Init returning true is not enough. The filter's interface must also be
                // available, or the method fails.
                if (!source.Init(filterGraph) || !source.IntfAvailable)
                {
                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                // Apply runs after a successful Init and before any pin is queried, so the pins
                // are looked up on the applied filter.
                source.Apply(true, filterGraph);

                videoPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                if (settings.AudioCapture)
                {
                    audioOutputPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);

                    if (audioOutputPin != null)
                    {
                        // The audio pin is kept only if it lists at least one media type.
                        // Otherwise the COM reference is released and the out value is set to
                        // null, so callers see no audio. The enumerator is cleared in both cases.
                        var vfEnumMediaType = new VFEnumMediaType(audioOutputPin);

                        if (vfEnumMediaType.Count == 0)
                        {
                            Marshal.ReleaseComObject(audioOutputPin);
                            audioOutputPin = null;
                        }

                        vfEnumMediaType.Clear();
                    }
                }

                PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                return true;
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Adds the push filter source.
        /// </summary>
        private bool AddPushFilterSource()
        {
            // Uses the Push_Source settings and the instance fields filterGraph, videoPin and the
            // input size fields, rather than parameters. Nothing is created when Push_Source is
            // null.
            if (Push_Source == null)
            {
                logger?.Error("Push_Source is null! You must set properties to use push source.");
                return false;
            }

            pushVideoSource = new DSPushVideoSource(logger)
            {
                Name = "Push Video Source"
            };

            // The filter-added handler is subscribed before Init runs.
            pushVideoSource.OnFilterAdded += filterAddedHandler;

            if (!pushVideoSource.Init(filterGraph))
            {
                logger?.Error("Unable to add push video source filter.");
                return false;
            }

            // The input size and rate fields are copied from Push_Source, so the rest of the graph
            // uses the pushed dimensions.
            inputVideoWidth = Push_Source.VideoWidth;
            inputVideoHeight = Push_Source.VideoHeight;
            inputVideoFrameRate = Push_Source.VideoFrameRate;

            pushVideoSource.VideoWidth = Push_Source.VideoWidth;
            pushVideoSource.VideoHeight = Push_Source.VideoHeight;
            pushVideoSource.VideoFrameRate = Push_Source.VideoFrameRate;

            // The width, height and rate properties must be set before SetParameters, which
            // applies them to the filter.
            pushVideoSource.SetParameters();

            // The video pin goes into the shared videoPin field. The method returns true even if
            // no matching pin is found.
            videoPin = pushVideoSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

            return true;
        }
        
        /// <inheritdoc cref="IVideoCaptureCore" />
        public void Push_Source_AddVideoFrame(Bitmap frame)
        {
            try
            {
                // A push without an initialised filter is dropped with only a log entry.
                // Exceptions from PushVideoFrame are also logged and swallowed, so callers never
                // see an error from this method.
                if (pushVideoSource == null || !pushVideoSource.IntfAvailable)
                {
                    logger?.Error("Unable to push frame, filter not initialized correctly.");
                }
                else
                {
                    pushVideoSource.PushVideoFrame(frame);
                }
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to push frame, " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds the specified video frame asynchronously.
        /// </summary>
        /// <param name="frame">The video frame.</param>
        public Task Push_Source_AddVideoFrameAsync(Bitmap frame)
        {
            // The frame is used later on a pool thread, so the caller must keep the bitmap alive
            // until the task finishes. Because the synchronous method catches exceptions, the
            // returned task does not fault from a failed push.
            return Task.Run(() => Push_Source_AddVideoFrame(frame));
        }
    }
}
