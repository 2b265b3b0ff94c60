/*
 * Builds and drives the video output side of a DirectShow playback graph for MediaPlayerCore.
 * AddVideoRenderer recreates the main renderer and copies the Video_Renderer settings onto it
 * through MainScreenFillParameters. MultipleVideoStreamsCreateMapping gives each IRvToMYWey entry
 * its own renderer, wired to one of the source filter's extra video pins. The network sender and
 * virtual camera outputs are attached to videoOutputFilter by trying RenderStream with a video
 * type, then a stream type, then any type, and either may replace audioRenderer1. StartGraph runs
 * the graph and only then updates the main renderer.
 */
using System;
using DirectShowLib;
using System.IO;
using VisioForge.Shared.Helpers;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Runs the graph, and on a failure code optionally saves the graph to debug files and
        /// waits on the state change. An exception in that diagnostic block is logged at Debug
        /// level and does not stop the renderer update or the final graph dump.
        /// </summary>
        private void StartGraph()
        {
            // run the graph
            int hr = graphControl.Run();

            try
            {
                // Negative HRESULTs are failures; S_FALSE (1), meaning the transition is still
                // pending, does not enter this branch.
                if (hr < 0)
                {
                    if (Debug_Mode)
                    {
                        FilterGraphTools.SaveGraphFile(playerGraph, Path.Combine(Debug_Dir, "play_run_false.grf"));
                        FilterGraphTools.SaveGraphAsText(playerGraph, Path.Combine(Debug_Dir, "play_run_false.txt"), Logger);
                    }

                    FilterState state;
                    // Blocks for up to 10000 ms while the graph finishes changing state.
                    graphControl.GetState(10000, out state);
                }
            }
            catch (Exception ex)
            {
                Logger?.Debug(ex.Message, ex);
            }

            // update video renderer
            if (videoStreamPresent && mainVideoRenderer != null)
            {
                mainVideoRenderer.Update(playerGraph);
            }

            // Saved after every run attempt, whether or not Run succeeded; the play_last files are
            // overwritten each call.
            if (Debug_Mode)
            {
                FilterGraphTools.SaveGraphFile(playerGraph, Path.Combine(Debug_Dir, "play_last.grf"));
                FilterGraphTools.SaveGraphAsText(playerGraph, Path.Combine(Debug_Dir, "play_last.txt"), Logger);
            }
        }

        /// <summary>
        /// Refreshes each screen that MultipleVideoStreamsCreateMapping set up, against the same
        /// playerGraph.
        /// </summary>
        private void MultipleVideoStreamsUpdateRendering()
        {
            for (int i = 0; i < IRvToMYWey.Count; i++)
            {
                this.IRvToMYWey[i].Screen.Update(playerGraph);
            }
        }

        /// <summary>
        /// Entry i is fed from the source's video output pin at index i + 1, so with two entries
        /// the pins at indexes 1 and 2 are used. A missing pin skips only that entry.
        /// </summary>
        private void MultipleVideoStreamsCreateMapping()
        {
            // With an empty list, the method returns before the Video_Renderer check, so nothing
            // is logged.
            if (IRvToMYWey.Count == 0)
            {
                return;
            }

            if (Video_Renderer == null)
            {
                Logger?.Error($"{nameof(Video_Renderer)} is null, please fill it first.");

                return;
            }

            for (int i = 0; i < IRvToMYWey.Count; i++)
            {
                IPin inputPin;
                FilterHelper.GetFilterVideoOutputPin(mainSourceFilter, out inputPin, i + 1);

                if (inputPin == null)
                {
                    Logger?.Error($"Unable to get mapped pin {i}");

                    continue;
                }

                // Only the pin's frame size is used, as the new renderer's input size; the third
                // value is discarded.
                PinHelper.GetPinVideoInfo(inputPin, out int newWidth, out int newHeight, out double _);

                // Every mapped screen uses the same renderer type as Video_Renderer, with
                // LGpTAhTo2r passed in as for the main renderer.
                IRvToMYWey[i].Screen = VisioForge.MediaFramework.Classes.DSVideoRendererBase.CreateRenderer(Logger, Video_Renderer.VideoRendererInternal, LGpTAhTo2r);
                IRvToMYWey[i].Screen.ScreenHandle = IRvToMYWey[i].ScreenHandle;
                IRvToMYWey[i].Screen.Stretch = Video_Renderer.StretchMode;
                IRvToMYWey[i].Screen.VideoInWidth = newWidth;
                IRvToMYWey[i].Screen.VideoInHeight = newHeight;
                IRvToMYWey[i].Screen.Width = IRvToMYWey[i].ScreenWidth;
                IRvToMYWey[i].Screen.Height = IRvToMYWey[i].ScreenHeight;
                // Passes 0 here, where AddVideoRenderer passes rendererExtraInputs.Count + 2.
                IRvToMYWey[i].Screen.Init(playerGraph, 0);

                IPin outputPin;
                // Despite its name, outputPin is the new renderer's input pin at index 1, which
                // becomes the target of the Connect below.
                IRvToMYWey[i].Screen.GetInPin(1, out outputPin);

                // Any nonzero result, including a non-S_OK success code, is logged as a failed
                // connection.
                if (playerGraph.Connect(inputPin, outputPin) != 0)
                {
                    Logger?.Error($"Unable to connect mapped pins {i}");
                }
            }
        }

        /// <summary>
        /// Expects mainVideoRenderer to already exist. A size is used only when both values are
        /// positive: (1280, 0) falls back like (0, 0), to LGpTAhTo2r's size or to 0x0 without it.
        /// </summary>
        private void MainScreenFillParameters(int newWidth, int newHeight)
        {
            if (Video_Renderer == null)
            {
                Logger?.Error($"{nameof(Video_Renderer)} is null, please fill it first.");

                return;
            }

            mainVideoRenderer.FlipHorizontal = Video_Renderer.Flip_Horizontal;
            mainVideoRenderer.FlipVertical = Video_Renderer.Flip_Vertical;

            if (mainVideoRenderer is DSVideoRendererEVR evr)
            {
                evr.ZoomRatio = Video_Renderer.Zoom_Ratio;
            }

            mainVideoRenderer.Aspect_Ratio_Override = Video_Renderer.Aspect_Ratio_Override;
            mainVideoRenderer.Aspect_Ratio_X = Video_Renderer.Aspect_Ratio_X;
            mainVideoRenderer.Aspect_Ratio_Y = Video_Renderer.Aspect_Ratio_Y;
            mainVideoRenderer.RotationAngle = Video_Renderer.RotationAngle;
            mainVideoRenderer.BackgroundColor = Video_Renderer.BackgroundColor;

            if (LGpTAhTo2r != null)
            {
                if (newWidth > 0 && newHeight > 0)
                {
                    mainVideoRenderer.Height = newHeight;
                    mainVideoRenderer.Width = newWidth;
                }
                else
                {
                    mainVideoRenderer.Height = LGpTAhTo2r.Height;
                    mainVideoRenderer.Width = LGpTAhTo2r.Width;
                }

                if (LGpTAhTo2r.IsHandleCreated)
                {
                    // A WinForms control handle has thread affinity, so off the UI thread it is
                    // read through Invoke.
                    if (LGpTAhTo2r.InvokeRequired)
                    {
                        LGpTAhTo2r.Invoke(new Action(() =>
                        {
                            mainVideoRenderer.ScreenHandle = LGpTAhTo2r.Handle;
                        }));
                    }
                    else
                    {
                        mainVideoRenderer.ScreenHandle = LGpTAhTo2r.Handle;
                    }
                }
                else
                {
                    // With no handle the renderer gets IntPtr.Zero; the error is logged for every
                    // renderer type except DirectX.
                    mainVideoRenderer.ScreenHandle = IntPtr.Zero;

                    if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.DirectX)
                    {
                        Logger?.Error("Unable to allocate window handle.");
                    }
                }

                // Requests a repaint of LGpTAhTo2r after the renderer's size and handle have
                // changed.
                LGpTAhTo2r.Invalidate();
            }
            else
            {
                if (newWidth > 0 && newHeight > 0)
                {
                    mainVideoRenderer.Height = newHeight;
                    mainVideoRenderer.Width = newWidth;
                }
                else
                {
                    mainVideoRenderer.Height = 0;
                    mainVideoRenderer.Width = 0;
                }

                // Without a control, the renderer draws to rendererScreenHandle.
                mainVideoRenderer.ScreenHandle = rendererScreenHandle;
            }

            mainVideoRenderer.Stretch = Video_Renderer.StretchMode;
            mainVideoRenderer.ZoomRatio = Video_Renderer.Zoom_Ratio;
            mainVideoRenderer.ZoomShiftX = Video_Renderer.Zoom_ShiftX;
            mainVideoRenderer.ZoomShiftY = Video_Renderer.Zoom_ShiftY;

            // Deinterlacing settings apply only when the renderer is the VMR9 one.
            if (mainVideoRenderer is DSVideoRendererVMR9 vmr9 && vmr9 != null)
            {
                vmr9.DeinterlaceVMR9Mode = Video_Renderer.Deinterlace_VMR9_Mode;
                vmr9.DeinterlaceVMR9UseDefault = Video_Renderer.Deinterlace_VMR9_UseDefault;
            }
        }

        /// <summary>
        /// Creates ndiSenderFilter with NDI_Output.Name. If Init fails, nothing is connected,
        /// though the field stays assigned. Video is tried with three RenderStream calls; the first
        /// two also require ndiOut to report a connection, the last checks only the return code.
        /// </summary>
        private void AddNetworkStreamingNDI()
        {
            IBaseFilter ndiOut = null;
            ndiSenderFilter = new DSNDISender(Logger, NDI_Output.Name);
            if (ndiSenderFilter.Init(playerGraph))
            {
                // Audio goes to NDI only when audioOutputFilter is set.
                if (audioOutputFilter != null)
                {
                    ndiSenderFilter.ConnectAudioInStart(playerGraph, null);

                    // From here on audioRenderer1 is the sender's audio filter.
                    audioRenderer1 = ndiSenderFilter.GetAudioFilter();
                }

                ndiSenderFilter.ConnectVideoInStart(playerGraph, null);

                ndiOut = (IBaseFilter)ndiSenderFilter.GetVideoFilter();

                // Zero means S_OK, the only result accepted as success.
                int renderVideoResult = captureBuilder.RenderStream(null, MediaType.Video, videoOutputFilter, null, ndiOut);

                bool ndiOutAdded = FilterHelper.IsFilterConnected(ndiOut, false);
                if ((renderVideoResult == 0) && ndiOutAdded)
                {
                    ndiSenderFilter.ConnectVideoInFinish(playerGraph);
                }
                else
                {
                    // try Stream
                    int renderStreamResult = captureBuilder.RenderStream(null, MediaType.Stream, videoOutputFilter, null, ndiOut);
                    ndiOutAdded = FilterHelper.IsFilterConnected(ndiOut, false);

                    if ((renderStreamResult == 0) && ndiOutAdded)
                    {
                        ndiSenderFilter.ConnectVideoInFinish(playerGraph);
                    }
                    else
                    {
                        // A null media type lets the capture graph builder connect any matching
                        // output.
                        if (this.captureBuilder.RenderStream(null, null, videoOutputFilter, null, ndiOut) == 0)
                        {
                            ndiSenderFilter.ConnectVideoInFinish(playerGraph);
                        }
                        else
                        {
                            // ConnectVideoInFinish is called only after one of the three attempts
                            // succeeds.
                            Logger?.Error("Unable to connect NDI video sample grabber.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the virtual camera sink with the same video fallback order as
        /// AddNetworkStreamingNDI. Audio is enabled when the source has any audio stream or
        /// audioOutputFilter is set.
        /// </summary>
        private void AddVirtualCameraOutput()
        {
            this.virtualCameraSinkFilter = new DSVirtualCameraSink(this.Logger)
            {
                AudioEnabled = (totalAudioStreams > 0) || (this.audioOutputFilter != null),
                LicenseKey = this.Virtual_Camera_Output_LicenseKey
            };

            // If Init fails, virtualCameraSinkFilter stays assigned but nothing is connected.
            if (!this.virtualCameraSinkFilter.Init(this.playerGraph))
            {
                return;
            }

            if (virtualCameraSinkFilter.AudioEnabled)
            {
                // audioRenderer1 now points at the sink's audio filter.
                this.audioRenderer1 = virtualCameraSinkFilter.GetAudioFilter();
            }

            // Holds the virtual camera's video input filter, despite the ndiOut name.
            var ndiOut = (IBaseFilter)this.virtualCameraSinkFilter.GetVideoFilter();

            int renderVideoResult = this.captureBuilder.RenderStream(null, MediaType.Video, videoOutputFilter, null, ndiOut);

            bool ndiOutAdded = FilterHelper.IsFilterConnected(ndiOut, false);

            // Each successful attempt returns at once, so later, looser media types are tried only
            // after a failure.
            if ((renderVideoResult == 0) && ndiOutAdded)
            {
                return;
            }

            // try Stream
            int renderStreamResult = this.captureBuilder.RenderStream(null, MediaType.Stream, videoOutputFilter, null, ndiOut);
            ndiOutAdded = FilterHelper.IsFilterConnected(ndiOut, false);

            if ((renderStreamResult == 0) && ndiOutAdded)
            {
                return;
            }

            this.captureBuilder.RenderStream(null, null, videoOutputFilter, null, ndiOut);
        }

        /// <summary>
        /// Disposes any previous renderer so that repeated calls keep only one. The new renderer's
        /// type comes from rendererSettings, while MainScreenFillParameters reads Video_Renderer.
        /// Any exception is logged, which can leave mainVideoRenderer partly set up.
        /// </summary>
        private void AddVideoRenderer()
        {
            try
            {
                if (mainVideoRenderer != null)
                {
                    mainVideoRenderer.Dispose();
                    mainVideoRenderer = null;
                }

                mainVideoRenderer = VisioForge.MediaFramework.Classes.DSVideoRendererBase.CreateRenderer(this.Logger, rendererSettings.VideoRendererInternal, LGpTAhTo2r);

                mainVideoRenderer.UseOSD = OSD_Enabled;

                // listen for this events
                AddVideoHandlers();

                // Passing (0, 0) makes the size come from LGpTAhTo2r, or 0x0 when it is null.
                MainScreenFillParameters(0, 0);

                mainVideoRenderer.VideoInWidth = this.currentVideoWidth;
                mainVideoRenderer.VideoInHeight = this.currentVideoHeight;

                // The input count is rendererExtraInputs.Count + 2, for example 3 with one extra
                // input.
                mainVideoRenderer.Init(playerGraph, rendererExtraInputs.Count + 2);
            }
            catch (Exception ex)
            {
                Logger?.Error(Resources.Resources.Unable_to_add_video_renderer + ". " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs only while sourceSplitter is null. If the filter name DSHelper reports matches
        /// mainSourceFilter, the source itself is the splitter; otherwise the filter is looked up
        /// by name in playerGraph.
        /// </summary>
        private void SetSplitter()
        {
            try
            {
                if (sourceSplitter == null)
                {
                    DSHelper.FindSplitter(playerGraph, out string splitter);

                    if (FilterHelper.GetName(mainSourceFilter) == splitter)
                    {
                        sourceSplitter = mainSourceFilter;
                    }
                    else
                    {
                        playerGraph.FindFilterByName(splitter, out var tmp);

                        sourceSplitter = tmp;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is logged at Debug level, and sourceSplitter stays null.
                Logger?.Debug(ex.Message, ex);
            }
        }
    }
}
