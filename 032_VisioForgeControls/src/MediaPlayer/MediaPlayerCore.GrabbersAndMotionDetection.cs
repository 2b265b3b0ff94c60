/*
 * Sets up per-frame audio and video analysis on the player graph and routes each buffer to it. The
 * pro VU meter takes its format from audioSampleGrabber1. Video frames come either from a new
 * effects filter or from a plain sample grabber. Either video path builds the MFP motion detector
 * from Motion_Detection, while the AForge detector is built from Motion_DetectionEx. The four
 * audio callbacks each run effects through their own processor and raise audioFrameEvent tagged
 * with stream numbers 1 to 4, and only stream 1 feeds the VU meters. MotionDetection_Update pushes
 * changed settings into whichever detector exists, and the effects filter takes precedence.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Windows.Forms;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.MediaFramework.AForge;
    using DirectShowLib;
    using VisioForge.Shared.MFP;
    using Serilog;
    using VisioForge.Types;
    using RAWImageColorSpaceHelper = VisioForge.Controls.VideoCapture.VideoCaptureCore.RAWImageColorSpaceHelper;

    /// <summary>
    /// Media Player core class.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Creates proVUMeter only once, then refreshes its format, volume and handlers on every
        /// call, so calling it again brings an existing meter up to date with audioSampleGrabber1
        /// and the current handler fields.
        /// </summary>
        private void AddNAVUMeter()
        {
            try
            {
                if (proVUMeter == null)
                {
                    proVUMeter = new VUMeterProcessor(this.Logger);
                }

                // The meter's format comes from audioSampleGrabber1 and must match the audio blocks later
                // given to ProcessDataNet in AudioFrameCB1.
                proVUMeter.SampleRate = audioSampleGrabber1.SampleRate;
                proVUMeter.Channels = audioSampleGrabber1.Channels;
                proVUMeter.BitsPerSample = audioSampleGrabber1.BitsPerSample;

                // Volume is copied from vuMeterProVolume at the time of this call.
                proVUMeter.Volume = vuMeterProVolume;

                // Removing before adding keeps repeated calls from attaching the same handler
                // twice; removing a null handler does nothing.
                proVUMeter.OnAudioVolume -= audioLevelEvent;
                proVUMeter.OnFFTCalculated -= vuMeterFFTEvent;
                proVUMeter.OnMaximumCalculated -= vuMeterMaxSampleEvent;

                if (audioLevelEvent != null)
                {
                    proVUMeter.OnAudioVolume += audioLevelEvent;
                }

                if (vuMeterFFTEvent != null)
                {
                    proVUMeter.OnFFTCalculated += vuMeterFFTEvent;
                }

                if (vuMeterMaxSampleEvent != null)
                {
                    proVUMeter.OnMaximumCalculated += vuMeterMaxSampleEvent;
                }
            }
            catch (Exception e)
            {
                // Errors are logged at debug level and not rethrown, so the meter may be left with
                // only part of its settings applied.
                Logger?.Debug(e.Message, e);
            }
        }

        /// <summary>
        /// Needs Video_Renderer to be set first, or it logs and returns. Each call creates a new
        /// effects filter and a new MFP effects processor.
        /// </summary>
        private void AddVideoEffects()
        {
            if (Video_Renderer == null)
            {
                Logger?.Debug("Video_Renderer is null, please fill it first.");
                return;
            }

            try
            {
                videoEffectsProFilter = new DSVideoEffectsPro(this.Logger);

                mfpEffectsProcessor = new MFPVideoEffectsProcessor(this.Logger);

                // If Init fails the method returns early. mfpEffectsProcessor has already been replaced by
                // then, and motion detection is not added.
                if (!videoEffectsProFilter.Init(playerGraph))
                {
                    Logger?.Debug("Unable to add Video Effects filter. Usually that means that SDK is not deployed correctly. Please check Help file, Deployment aticle.");
                    return;
                }

                // The two SetEnabled calls differ only in their last argument, which is true only
                // for the VMR9_Custom renderer.
                if (Video_Renderer.VideoRendererInternal == VFVideoRendererInternal.VMR9_Custom)
                {
                    videoEffectsProFilter.SetEnabled(Video_Effects_Enabled, false, false, true, true);
                }
                else
                {
                    videoEffectsProFilter.SetEnabled(Video_Effects_Enabled, false, false, true, false);
                }

                // The filter is new on each call, so a plain += attaches VideoFrameBufferCB24 once
                // per instance.
                videoEffectsProFilter.OnBufferEvent24 += VideoFrameBufferCB24;

                // The motion detector is built only after the filter has initialised.
                if (Motion_Detection != null)
                {
                    AddMotionDetection();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, unlike the other handlers in this class, which
                // also pass the exception.
                var logger = this.Logger;
                if (logger != null)
                {
                    logger.Debug(ex.Message);
                }
            }
        }

        /// <summary>
        /// Alternative video path: frames from a plain sample grabber reach VideoFrameBufferCB24SG
        /// instead of coming from the effects filter.
        /// </summary>
        private void AddVideoSampleGrabber()
        {
            mainVideoSampleGrabber = new DSSampleGrabber(this.Logger)
            {
                Name = "Main Video Sample Grabber"
            };

            this.mainVideoSampleGrabber.AddToGraph(playerGraph);

            // When the flag is off, mfpEffectsProcessor keeps whatever value it already had.
            if (Video_Sample_Grabber_UseForVideoEffects)
            {
                mfpEffectsProcessor = new MFPVideoEffectsProcessor(this.Logger);
            }

            mainVideoSampleGrabber.SetMediaType(VFSampleGrabberMediaType.Video);

            // Size is taken from currentVideoWidth and currentVideoHeight as they stand at this
            // call.
            this.mainVideoSampleGrabber.Width = currentVideoWidth;
            this.mainVideoSampleGrabber.Height = currentVideoHeight;

            // With OneShot off, the grabber keeps delivering samples after the first one, as with
            // the DirectShow sample grabber.
            mainVideoSampleGrabber.OneShot = false;
            mainVideoSampleGrabber.BufferSamples = true;
            mainVideoSampleGrabber.SetMediaType(null);

            // Detach-then-attach leaves exactly one subscription, even if this grabber object
            // already had the handler.
            this.mainVideoSampleGrabber.OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(VideoFrameBufferCB24SG);
            this.mainVideoSampleGrabber.OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(VideoFrameBufferCB24SG);

            mainVideoSampleGrabber.MethodToCall = 1;
            mainVideoSampleGrabber.MediaTypeFilled = false;
            this.mainVideoSampleGrabber.ApplyParameters();

            // Unlike AddVideoEffects, there is no early return before this point, so motion
            // detection is added whenever settings exist.
            if (Motion_Detection != null)
            {
                AddMotionDetection();
            }
        }

        /// <summary>
        /// Motion Detection updater.
        /// </summary>
        public void MotionDetection_Update()
        {
            // Without settings, neither detector is changed.
            if (Motion_Detection == null)
            {
                return;
            }

            // When the effects filter exists, only it is updated and the method returns, so
            // motionDetectorMFP is not touched in that case.
            if (videoEffectsProFilter != null)
            {
                videoEffectsProFilter.MotionEnabled = Motion_Detection.Enabled;
                videoEffectsProFilter.MotionRed = Motion_Detection.Compare_Red;
                videoEffectsProFilter.MotionGreen = Motion_Detection.Compare_Green;
                videoEffectsProFilter.MotionBlue = Motion_Detection.Compare_Blue;
                videoEffectsProFilter.MotionGrayscale = Motion_Detection.Compare_Greyscale;
                videoEffectsProFilter.MotionCHLEnabled = Motion_Detection.Highlight_Enabled;
                // The highlight colour is cast to int for the filter but passed unchanged to the
                // MFP detector below.
                videoEffectsProFilter.MotionCHLColor = (int)Motion_Detection.Highlight_Color;
                videoEffectsProFilter.MotionCHLThreshold = Motion_Detection.Highlight_Threshold;
                videoEffectsProFilter.MotionMatrixWidth = Motion_Detection.Matrix_Width;
                videoEffectsProFilter.MotionMatrixHeight = Motion_Detection.Matrix_Height;
                videoEffectsProFilter.MotionFrameInterval = Motion_Detection.FrameInterval;
                videoEffectsProFilter.MotionDropFrames = Motion_Detection.DropFrames_Enabled;
                videoEffectsProFilter.MotionDropFramesThreshold = Motion_Detection.DropFrames_Threshold;
                // Motion_Update runs after every property is assigned, so the filter receives the
                // full set of values together.
                videoEffectsProFilter.Motion_Update();
                return;
            }

            if (motionDetectorMFP != null)
            {
                motionDetectorMFP.CHLColor = Motion_Detection.Highlight_Color;
                motionDetectorMFP.CHLEnabled = Motion_Detection.Highlight_Enabled;
                motionDetectorMFP.CHLThreshold = Motion_Detection.Highlight_Threshold;
                motionDetectorMFP.CompareBlue = Motion_Detection.Compare_Blue;
                motionDetectorMFP.CompareGreen = Motion_Detection.Compare_Green;
                motionDetectorMFP.CompareGreyscale = Motion_Detection.Compare_Greyscale;
                motionDetectorMFP.CompareRed = Motion_Detection.Compare_Red;
                motionDetectorMFP.DropFrames = Motion_Detection.DropFrames_Enabled;
                motionDetectorMFP.DropFramesThreshold = Motion_Detection.DropFrames_Threshold;
                motionDetectorMFP.FrameInterval = Motion_Detection.FrameInterval;
                // Matrix_Width maps to MatrixX and Matrix_Height to LinesY, the same mapping
                // AddMotionDetection uses.
                motionDetectorMFP.MatrixX = Motion_Detection.Matrix_Width;
                motionDetectorMFP.LinesY = Motion_Detection.Matrix_Height;
            }
        }

        /// <summary>
        /// The old AForge detector is cleaned and dropped first. If Motion_DetectionEx is null, the
        /// method returns with no detector, which turns extended motion detection off.
        /// </summary>
        private void AddMotionDetectorEx()
        {
            if (this.motionDetectorAForge != null)
            {
                this.motionDetectorAForge.Clean();
                this.motionDetectorAForge = null;
            }

            if (Motion_DetectionEx == null)
            {
                return;
            }

            if (this.motionDetectorAForge == null)
            {
                this.motionDetectorAForge = new AFMotionDetector
                {
                    DetectorType = Motion_DetectionEx.DetectorType,
                    DifferenceThreshold = Motion_DetectionEx.DifferenceThreshold,
                    GridHeight = Motion_DetectionEx.GridHeight,
                    GridWidth = Motion_DetectionEx.GridWidth,
                    HighlightColor = Motion_DetectionEx.HighlightColor,
                    HighlightMotionGrid = Motion_DetectionEx.HighlightMotionGrid,
                    HighlightMotionRegions = Motion_DetectionEx.HighlightMotionRegions,
                    KeepObjectsEdges = Motion_DetectionEx.KeepObjectsEdges,
                    MinObjectsHeight = Motion_DetectionEx.MinObjectsHeight,
                    MinObjectsWidth = Motion_DetectionEx.MinObjectsWidth,
                    MotionAmountToHighlight = Motion_DetectionEx.MotionAmountToHighlight,
                    ProcessorType = Motion_DetectionEx.ProcessorType,
                    SuppressNoise = Motion_DetectionEx.SuppressNoise
                };

                // The handler is attached before Init, so it is in place before the detector
                // starts.
                motionDetectorAForge.OnMotionDetection -= AForge_MotionDetection;
                motionDetectorAForge.OnMotionDetection += AForge_MotionDetection;

                this.motionDetectorAForge.Init();
            }
        }

        /// <summary>
        /// Both overloads do nothing unless the detector and Motion_DetectionEx both exist.
        /// Clearing the settings therefore stops processing even while a detector object remains.
        /// </summary>
        private void OnAForgeData(ref VideoFrameBufferEventArgs data)
        {
            if (motionDetectorAForge != null && Motion_DetectionEx != null)
            {
                // The frame's colour space is turned into a System.Drawing pixel format by
                // ToPixelFormat before processing.
                this.motionDetectorAForge.ProcessFrame(
                    data.Frame.Data,
                    data.Frame.Width, data.Frame.Height,
                    ToPixelFormat(data.Frame.ColorSpace));
            }
        }

        private void OnAForgeData(IntPtr data, int width, int height, System.Drawing.Imaging.PixelFormat pixelFormat)
        {
            if (motionDetectorAForge != null && Motion_DetectionEx != null)
            {
                this.motionDetectorAForge.ProcessFrame(data, width, height, pixelFormat);
            }
        }

        /// <summary>
        /// The processor is initialised lazily from the first buffer it sees, and that format stays
        /// in use while Initiated is true. Example: SampleTime 1.5 becomes a TimeSpan of 1.5
        /// seconds, and Channels 2 is passed as byte 2.
        /// </summary>
        private void ProcessAudio(ref AudioProcessor processor, SampleGrabberBufferCBEventArgs e)
        {
            if (!processor.Initiated)
            {
                processor.InitEffects(e.AudioFormat, e.SampleRate, (byte)e.Channels);
            }

            processor.Process(e.Buffer, e.BufferLen, TimeSpan.FromSeconds(e.SampleTime));
        }

        /// <summary>
        /// Callback for audio stream 1, using audioProcessor0. It is the only callback that feeds
        /// the basic and pro VU meters.
        /// </summary>
        private void AudioFrameCB1(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // An empty buffer pointer skips effects, meters and the event alike.
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (Audio_Effects_Enabled)
                {
                    ProcessAudio(ref audioProcessor0, e);
                }

                // The basic meter reads the raw buffer directly, while the pro meter below gets
                // the buffer wrapped with its format and stream number.
                if (vuMeterFilter != null && Audio_VUMeter_Enabled)
                {
                    vuMeterFilter.ComputeFFT(e.Buffer, e.BufferLen);
                }

                if (proVUMeter != null && Audio_VUMeter_Pro_Enabled)
                {
                    proVUMeter.ProcessFrame(new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 1, e.SampleTime, e.AudioFormat));
                }

                if (this.audioFrameEvent != null)
                {
                    // A separate args object is built for subscribers, tagged as stream 1.
                    this.audioFrameEvent(
                        this,
                        new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 1, e.SampleTime, e.AudioFormat));
                }
            }
            catch (Exception e2)
            {
                // Exceptions are logged and swallowed, so they do not propagate back into the
                // grabber that raised the callback.
                Logger?.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Same as AudioFrameCB1 but for stream 2, using audioProcessor1, with no VU meters.
        /// </summary>
        private void AudioFrameCB2(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (Audio_Effects_Enabled)
                {
                    ProcessAudio(ref this.audioProcessor1, e);
                }

                if (this.audioFrameEvent != null)
                {
                    this.audioFrameEvent(
                        this,
                        new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 2, e.SampleTime, e.AudioFormat));
                }
            }
            catch (Exception e2)
            {
                Logger?.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Stream 3, using audioProcessor2. The null-conditional Invoke reads the event once before
        /// raising it.
        /// </summary>
        private void AudioFrameCB3(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (Audio_Effects_Enabled)
                {
                    ProcessAudio(ref this.audioProcessor2, e);
                }

                this.audioFrameEvent?.Invoke(
                        this,
                        new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 3, e.SampleTime, e.AudioFormat));
            }
            catch (Exception e2)
            {
                Logger?.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Stream 4, using audioProcessor3, built the same way as AudioFrameCB3.
        /// </summary>
        private void AudioFrameCB4(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (Audio_Effects_Enabled)
                {
                    ProcessAudio(ref this.audioProcessor3, e);
                }

                this.audioFrameEvent?.Invoke(
                        this,
                        new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 4, e.SampleTime, e.AudioFormat));
            }
            catch (Exception e2)
            {
                Logger?.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Each call replaces motionDetectorMFP with a new detector built from the current
        /// Motion_Detection settings. The motion handler is attached to the new instance.
        /// </summary>
        private void AddMotionDetection()
        {
            // With null settings, any existing motionDetectorMFP is left as it is.
            if (Motion_Detection != null)
            {
                this.motionDetectorMFP = new MFPMotionDetector
                {
                    CHLColor = Motion_Detection.Highlight_Color,
                    CHLEnabled = Motion_Detection.Highlight_Enabled,
                    CHLThreshold = Motion_Detection.Highlight_Threshold,
                    CompareBlue = Motion_Detection.Compare_Blue,
                    CompareGreen = Motion_Detection.Compare_Green,
                    CompareGreyscale = Motion_Detection.Compare_Greyscale,
                    CompareRed = Motion_Detection.Compare_Red,
                    DropFrames = Motion_Detection.DropFrames_Enabled,
                    DropFramesThreshold = Motion_Detection.DropFrames_Threshold,
                    FrameInterval = Motion_Detection.FrameInterval,
                    MatrixX = Motion_Detection.Matrix_Width,
                    LinesY = Motion_Detection.Matrix_Height
                };

                motionDetectorMFP.OnMotion += dsMotionDetector_OnMotion;
            }
        }
    }
}
