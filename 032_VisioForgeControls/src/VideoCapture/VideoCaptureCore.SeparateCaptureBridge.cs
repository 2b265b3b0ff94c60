/*
 * Bridges the capture graph's video and audio output pins into a second graph that writes the
 * separate capture. SeparateCapture_GMFMode selects the bridge type: a GMF bridge where one
 * sink/source pair carries both streams, or separate video and audio bridge filters.
 * SeparateCaptureAddBridgeCapturePart builds the second graph and its bridge source filters. The
 * Connect methods attach the current videoPin and audioOutputPin to the bridge sink. The GetOutput
 * methods then replace those same fields with free output pins of the bridge source, so each
 * Connect step must run while the fields still hold the capture graph's pins. Failures are logged
 * and swallowed, never thrown, so callers cannot tell success from the return.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Connects videoPin to input stream 1 of either the separate video bridge sink or the GMF
        /// bridge sink. Both branches act only in the same six video-producing modes. A nonzero
        /// ConnectInX result or an exception is only logged.
        /// </summary>
        private void SeparateCaptureBridgeConnectVideoInput()
        {
            TrackFeature("SeparateCapture.ConnectVideoInput", "SeparateCapture");

            // The non-GMF branch always returns, so the code after it runs only in GMF mode.
            if (!this.SeparateCapture_GMFMode)
            {
                try
                {
                    // Only these capture modes bridge video; any other mode leaves the method
                    // without connecting or logging.
                    if (this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.ScreenCapture || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                        this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.MultiScreenPreview || this.Mode == VFVideoCaptureMode.CustomCapture)
                    {
                        // Reads the preview pin's video header into bridgeVideoHeader before connecting.
                        // SeparateCaptureBridgeGetVideoOutput later rewrites only bit count,
                        // compression and image size, so width and height come from here and this
                        // step has to run first.
                        PinHelper.GetPinVideoInfo(this.videoPin, out this.bridgeVideoHeader);
                        // ConnectInX reports success as 0; any other value is logged as a failed
                        // connection, and the header read above is kept either way.
                        if (this.bridgeVideoSink.ConnectInX(this.filterGraph, 1, this.videoPin) != 0)
                        {
                            this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_connect_GMF_bridge_to_video_output_pin);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ILogger logger = this.logger;
                    if (logger != null)
                    {
                        logger.Error(ex.Message, ex);
                    }
                }

                return;
            }

            try
            {
                // Unlike the non-GMF branch, no video header is read here, because the GMF output
                // step later does not rewrite the format.
                if (this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.ScreenCapture || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                    this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.MultiScreenPreview || this.Mode == VFVideoCaptureMode.CustomCapture)
                {
                    if (this.gmfBridgeSink.ConnectInX(this.filterGraph, 1, this.videoPin) != 0)
                    {
                        this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_connect_GMF_bridge_to_video_output_pin);
                    }
                }
            }
            catch (Exception ex)
            {
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Connects audioOutputPin to the bridge sink, but only when audio is recorded or the mode
        /// is AudioPreview; otherwise nothing is connected and nothing is logged.
        /// </summary>
        private void SeparateCaptureBridgeConnectAudioInput()
        {
            TrackFeature("SeparateCapture.ConnectAudioInput", "SeparateCapture");

            if (!this.SeparateCapture_GMFMode)
            {
                try
                {
                    if (this.Audio_RecordAudio || this.Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        // The separate audio sink is its own filter, so audio always uses its
                        // stream 1 here, independent of the video sink.
                        if (this.bridgeAudioSink.ConnectInX(this.filterGraph, 1, this.audioOutputPin) != 0)
                        {
                            this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_connect_GMF_bridge_to_audio_output_pin);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                return;
            }

            try
            {
                if (this.Audio_RecordAudio || this.Mode == VFVideoCaptureMode.AudioPreview)
                {
                    int result;
                    // GMF mode shares one bridge for both streams. Stream 1 carries video in the
                    // video capture modes, so audio moves to stream 2, except in audio-only capture
                    // where it takes stream 1.
                    if (this.Mode == VFVideoCaptureMode.AudioCapture)
                    {
                        result = this.gmfBridgeSink.ConnectInX(this.filterGraph, 1, this.audioOutputPin);
                    }
                    else
                    {
                        result = this.gmfBridgeSink.ConnectInX(this.filterGraph, 2, this.audioOutputPin);
                    }

                    if (result != 0)
                    {
                        this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_connect_GMF_bridge_to_audio_output_pin);
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Swaps videoPin from the capture graph's pin to a free video output pin of the bridge
        /// source. In non-GMF mode it also forces that pin's format to YUY2, using the dimensions
        /// read by SeparateCaptureBridgeConnectVideoInput.
        /// </summary>
        private void SeparateCaptureBridgeGetVideoOutput()
        {
            TrackFeature("SeparateCapture.GetVideoOutput", "SeparateCapture");

            if (!this.SeparateCapture_GMFMode)
            {
                try
                {
                    if (this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.ScreenCapture || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                        this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.MultiScreenPreview || this.Mode == VFVideoCaptureMode.CustomCapture)
                    {
                        if (this.videoPin != null)
                        {
                            // Drops this object's reference to the capture-side pin, which the
                            // connect step has already attached to the bridge sink, before the
                            // field is overwritten.
                            Marshal.ReleaseComObject(this.videoPin);
                        }

                        // A null result leaves videoPin null after logging, so later steps that
                        // use videoPin receive no pin.
                        this.videoPin = FilterHelper.GetFreePinWithMediaType(this.bridgeVideoSource.Filter, PinDirection.Output, MediaType.Video, this.logger);
                        if (this.videoPin == null)
                        {
                            ILogger logger = this.logger;
                            if (logger != null)
                            {
                                logger.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_get_video_output_pin_from_GMF_bridge);
                            }
                        }
                        else
                        {
                            // The pin's first enumerated media type serves as the template; only
                            // its sample size, subtype and format block are changed below.
                            var freeMediaType = new VFEnumMediaType(this.videoPin);
                            AMMediaType aMMediaType = freeMediaType.Items(0);
                            IAMStreamConfig aMStreamConfig = this.videoPin as IAMStreamConfig;
                            // For a 640x480 header, ImageSize becomes 640 * 480 * 2 = 614,400
                            // bytes, because YUY2 uses 2 bytes per pixel; the same value is copied
                            // into sampleSize.
                            this.bridgeVideoHeader.BmiHeader.BitCount = 16;
                            this.bridgeVideoHeader.BmiHeader.Compression = 844715353; // YUY2
                            this.bridgeVideoHeader.BmiHeader.ImageSize = this.bridgeVideoHeader.BmiHeader.Width * this.bridgeVideoHeader.BmiHeader.Height * 2;
                            aMMediaType.sampleSize = this.bridgeVideoHeader.BmiHeader.ImageSize;
                            aMMediaType.subType = MediaSubType.YUY2;
                            // Writes the modified header over the template's format block, so
                            // SetFormat receives the new bit count, compression and size.
                            Marshal.StructureToPtr(this.bridgeVideoHeader, aMMediaType.formatPtr, true);
                            // If the pin does not expose IAMStreamConfig, the YUY2 format is built
                            // but never applied, and nothing is logged.
                            if (aMStreamConfig != null)
                            {
                                int num = aMStreamConfig.SetFormat(aMMediaType);
                                if (num != 0)
                                {
                                    // Formats the HRESULT as eight hex digits so it can be
                                    // compared with COM error codes.
                                    this.logger?.Error("AddSeparateCaptureBridgeGetVideoOutput error - Unable to set format: " + num.ToString("x8", CultureInfo.InvariantCulture));
                                }
                            }
                            // Runs whether or not SetFormat succeeded, once the template is no
                            // longer needed.
                            freeMediaType.Clear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                return;
            }

            try
            {
                if (this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.ScreenCapture || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                    this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.MultiScreenPreview || this.Mode == VFVideoCaptureMode.CustomCapture)
                {
                    // The GMF branch only swaps the pin; its format is left as the bridge offers
                    // it.
                    if (this.videoPin != null)
                    {
                        global::VisioForge.Shared.ComHelper.ReleaseComObject(this.videoPin);
                    }

                    // gmfBridgeSource.Filter comes from InsertSourceFilter in
                    // SeparateCaptureAddBridgeCapturePart; video and audio pins are both taken
                    // from this one filter and told apart by media type.
                    this.videoPin = (IPin)FilterHelper.GetFreePinWithMediaType(this.gmfBridgeSource.Filter, PinDirection.Output, MediaType.Video, this.logger);
                    if (this.videoPin == null)
                    {
                        ILogger logger = this.logger;
                        if (logger != null)
                        {
                            logger.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_get_video_output_pin_from_GMF_bridge);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Swaps audioOutputPin to a free audio output pin of the bridge source, under the same
        /// audio condition as the connect step, so the pin is replaced only where one was
        /// connected.
        /// </summary>
        private void SeparateCaptureBridgeGetAudioOutput()
        {
            TrackFeature("SeparateCapture.GetAudioOutput", "SeparateCapture");

            if (!this.SeparateCapture_GMFMode)
            {
                try
                {
                    if (this.Audio_RecordAudio || this.Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        if (this.audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(audioOutputPin);
                        }

                        // Searches the separate audio bridge source, not the video one, so the two
                        // streams come from different filters in non-GMF mode.
                        this.audioOutputPin = FilterHelper.GetFreePinWithMediaType(this.bridgeAudioSource.Filter, PinDirection.Output, MediaType.Audio, this.logger);
                        if (this.audioOutputPin == null)
                        {
                            this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_get_audio_output_pin_from_GMF_bridge);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                return;
            }

            try
            {
                if (this.Audio_RecordAudio || this.Mode == VFVideoCaptureMode.AudioPreview)
                {
                    if (this.audioOutputPin != null)
                    {
                        Marshal.ReleaseComObject(audioOutputPin);
                    }

                    // Uses the same GMF source filter as the video step; MediaType.Audio selects
                    // the audio pin from it.
                    this.audioOutputPin = FilterHelper.GetFreePinWithMediaType(this.gmfBridgeSource.Filter, PinDirection.Output, MediaType.Audio, this.logger);
                    if (this.audioOutputPin == null)
                    {
                        this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_get_audio_output_pin_from_GMF_bridge);
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Prepares the receiving side of the bridge: it resets the separate-capture state, creates
        /// the second graph once, and adds the bridge source filter or filters that the GetOutput
        /// steps search for pins.
        /// </summary>
        private void SeparateCaptureAddBridgeCapturePart()
        {
            TrackFeature("SeparateCapture.AddBridgeCapturePart", "SeparateCapture");

            // These state fields are reset on every call, even when the graph already exists, so
            // each build starts inactive, unpaused and with zero elapsed time.
            this._separateCaptureActive = false;
            this._separateCaptureElapsed = TimeSpan.Zero;
            this._separateCapturePaused = false;

            // The bridge capture graph, where the bridge's source part and the writer go, is made
            // with its media control by the first build (the capture's steps test it for null).
            if (this.bridgeCaptureGraph == null)
            {
                // The FilterGraph object is cast to both interfaces, so bridgeCaptureMediaControl
                // controls this same graph.
                this.bridgeCaptureGraph = (IFilterGraph2)new FilterGraph();
                this.bridgeCaptureMediaControl = (IMediaControl)this.bridgeCaptureGraph;
            }

            if (this.SeparateCapture_GMFMode)
            {
                try
                {
                    this.gmfBridgeSource = new DSBaseFilter(this.logger);
                    // The inserted filter lands in gmfBridgeSource.Filter through the out parameter.
                    // Both GMF output-pin steps search it for free pins, so this has to run before
                    // them.
                    if (this.bridgeController.InsertSourceFilter(this.gmfBridgeSink.Filter, (IGraphBuilder)this.bridgeCaptureGraph, out this.gmfBridgeSource.Filter) != 0)
                    {
                        this.logger?.Error(VisioForge.MediaFramework.Shared.ErrorStrings.Unable_to_insert_source_filter_to_GMF_bridge);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged here, without the exception object,
                    // unlike the connect and output steps.
                    this.logger?.Error("Unable to add GMF bridge (capture part) " + ex.Message);
                }

                return;
            }

            try
            {
                // bridgeVideoSource and bridgeAudioSource are the filters the non-GMF output-pin steps search
                // for free pins, so this part must be built first.
                this.bridgeVideoSource = new DSBaseFilter(this.logger);
                // A failed video source is logged, but the audio source is still created below.
                if (!this.bridgeVideoSource.InitCLSID(this.bridgeCaptureGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
                {
                    this.logger?.Error("Unable to create separate capture video source");
                }
                else
                {
                    VisioForge.MediaFramework.Interfaces.IVFVirtualCamera iVFVirtualCamera = this.bridgeVideoSource.Filter as VisioForge.MediaFramework.Interfaces.IVFVirtualCamera;
                    if (iVFVirtualCamera != null)
                    {
                        // Each source that exposes IVFVirtualCamera receives the same
                        // decimalSeparator value through set_instance; a filter without that
                        // interface is used as it is.
                        iVFVirtualCamera.set_instance(this.decimalSeparator);
                    }
                }

                // The audio source is created in non-GMF mode even when audio is not recorded;
                // whether it is used depends on the audio condition in the connect and output
                // steps.
                this.bridgeAudioSource = new DSBaseFilter(this.logger);
                if (!this.bridgeAudioSource.InitCLSID(this.bridgeCaptureGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                {
                    this.logger?.Error("Unable to create separate capture audio source");
                }
                else
                {
                    VisioForge.MediaFramework.Interfaces.IVFVirtualCamera audioVirtualCamera = this.bridgeAudioSource.Filter as VisioForge.MediaFramework.Interfaces.IVFVirtualCamera;
                    if (audioVirtualCamera != null)
                    {
                        audioVirtualCamera.set_instance(this.decimalSeparator);
                    }
                }
            }
            catch (Exception ex)
            {
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error("Unable to add GMF bridge (capture part) " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs SeparateCapture_Start on a thread-pool thread; its bool becomes the task's result,
        /// and any exception it throws is surfaced through the returned task.
        /// </summary>
        public Task<bool> SeparateCapture_StartAsync(string filename)
        {
            return Task.Run(() => this.SeparateCapture_Start(filename));
        }
    }
}
