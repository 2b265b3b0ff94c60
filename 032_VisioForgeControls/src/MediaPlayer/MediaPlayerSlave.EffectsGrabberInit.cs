/*
 * Sets up the player's video processing stages in the filter graph and routes the buffers they
 * produce. InitVideoEffects and InitSampleGrabber each add their stage to `filterGraph`, copy the
 * MotionDetection_* and ChromaKey_* properties into it, and hook the buffer and motion callbacks.
 * MotionDetection_Update and AForge_Motion_Detection_UpdateSettings later push changed property
 * values into objects that already exist. The AForge detector is rebuilt by
 * InitAForgeMotionDetection and fed frames through the two ProcessAForgeMotionDetection overloads.
 * The audio grabber callbacks wrap raw buffers with the matching stored audio format and pass them
 * to the VU meters and the audio frame event.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.AForge;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Renderer value compared with Video_Renderer in InitVideoEffects; only when they match is
        /// the 32-bit buffer handler subscribed and the last output flag passed as true.
        /// </summary>
        private const VFVideoRendererInternal BufferVideoRenderer = (VFVideoRendererInternal)4;

        /// <summary>
        /// Creates the Video Effects+ filter and applies motion detection and chroma key settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitVideoEffects()
        {
            try
            {
                // Both objects are stored in fields before Init runs, so on the early returns
                // below `videoEffects` stays non-null even though the filter is not in the graph;
                // MotionDetection_Update therefore checks IsVideoEffectsActive rather than relying
                // on the null check alone.
                this.videoEffects = new DSVideoEffectsPro();

                this.videoEffectsProcessor = new MFPVideoEffectsProcessor();

                if (!this.videoEffects.Init(this.filterGraph))
                {
                    this.logger.Error(
                    "Unable to add Video Effects filter. Usually that means that SDK is not deployed correctly. Please check Help file, Deployment aticle.");

                    return;
                }

                // A failed add ends setup here without motion or chroma key configuration and
                // without an error being logged by this method.
                if (!AddVideoEffectsFilter(this.videoEffects))
                {
                    return;
                }

                // The two branches differ only in the last output flag and in whether
                // OnBufferEvent32 is subscribed; the 24-bit handler is attached in both.
                if (this.Video_Renderer != BufferVideoRenderer)
                {
                    SetVideoEffectsOutputs(
                        this.videoEffects, this.Video_Effects_Enabled, false, false, true, false);
                    this.videoEffects.OnBufferEvent24 += this.VideoEffects_OnBufferEvent24;
                }
                else
                {
                    SetVideoEffectsOutputs(this.videoEffects, this.Video_Effects_Enabled, false, false, true, true);
                    this.videoEffects.OnBufferEvent24 += this.VideoEffects_OnBufferEvent24;
                    this.videoEffects.OnBufferEvent32 += this.VideoEffects_OnBufferEvent32;
                }

                this.videoEffects.MotionAppHandle = IntPtr.Zero;

                // This block copies the same property list that MotionDetection_Update copies, so
                // a new motion setting has to be added in both places to survive both initial
                // setup and later updates.
                SetMotionEnabled(this.videoEffects, this.MotionDetection_Enabled);
                this.videoEffects.MotionRed = this.MotionDetection_Compare_Red;
                this.videoEffects.MotionGreen = this.MotionDetection_Compare_Green;
                this.videoEffects.MotionBlue = this.MotionDetection_Compare_Blue;
                this.videoEffects.MotionGrayscale = this.MotionDetection_Compare_Greyscale;
                this.videoEffects.MotionCHLEnabled = this.MotionDetection_Highlight_Enabled;
                SetMotionHighlightColor(this.videoEffects, (int)this.MotionDetection_Highlight_Color);
                this.videoEffects.MotionCHLThreshold = this.MotionDetection_Highlight_Threshold;
                this.videoEffects.MotionMatrixWidth = this.MotionDetection_Matrix_Width;
                this.videoEffects.MotionMatrixHeight = this.MotionDetection_Matrix_Height;
                this.videoEffects.MotionFrameInterval = this.MotionDetection_FrameInterval;
                this.videoEffects.MotionDropFramesEnabled = this.MotionDetection_DropFrames_Enabled;
                this.videoEffects.MotionDropFramesThreshold = this.MotionDetection_DropFrames_Threshold;

                // Removing before adding keeps at most one subscription of this handler on the
                // instance, even if the handler was already attached.
                this.videoEffects.OnMotionEvent -= this.VideoEffects_OnMotionEvent;
                this.videoEffects.OnMotionEvent += this.VideoEffects_OnMotionEvent;

                // Runs after all motion properties are assigned, so the motion setup sees the
                // final settings rather than defaults.
                InitVideoEffectsMotion(this.videoEffects);

                if (this.ChromaKey_Enabled)
                {
                    // InitChromaKey also checks ChromaKey_Enabled, so this outer check only avoids
                    // the call.
                    this.InitChromaKey();
                }
            }
            catch
            {
                // Any exception during setup is logged and swallowed, so playback setup continues
                // with the effects filter only partly configured.
                LogError(this.logger, GetErrorText());
            }
        }

        /// <summary>
        /// Creates and configures the video sample grabber.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitSampleGrabber()
        {
            this.sampleGrabber = new DSSampleGrabber();

            // The result of Init is not checked; configuration below is gated only by InitIntf.
            this.sampleGrabber.Init(this.filterGraph);

            if (this.Video_Sample_Grabber_UseForVideoEffects)
            {
                // Replaces any processor already created by InitVideoEffects with a new instance
                // when the grabber is meant to drive video effects.
                this.videoEffectsProcessor = new MFPVideoEffectsProcessor();
            }

            if (this.sampleGrabber.InitIntf())
            {
                // The grabber is set to video at the current VideoWidth x VideoHeight, so these
                // must already hold the source dimensions when this runs.
                SetSampleGrabberMediaType(this.sampleGrabber, VFSampleGrabberMediaType.Video);
                SetSampleGrabberWidth(this.sampleGrabber, this.VideoWidth);
                SetSampleGrabberHeight(this.sampleGrabber, this.VideoHeight);

                // One-shot off with active on means every frame reaches SampleGrabber_OnBufferCB,
                // not just the first.
                SetSampleGrabberOneShot(this.sampleGrabber, false);
                SetSampleGrabberActive(this.sampleGrabber, true);

                // The media type is applied before the callback is hooked and before
                // ApplyParameters commits the remaining settings at the end of this block.
                this.sampleGrabber.SetMediaType();

                this.sampleGrabber.OnBufferCB -= this.SampleGrabber_OnBufferCB;
                this.sampleGrabber.OnBufferCB += this.SampleGrabber_OnBufferCB;

                this.sampleGrabber.MethodToCall = 1;
                this.sampleGrabber.MediaTypeFilled = false;

                this.sampleGrabber.ApplyParameters();
            }

            // Chroma key and motion detection are initialised whether or not InitIntf succeeded,
            // and exceptions here are not caught, unlike InitVideoEffects.
            if (this.ChromaKey_Enabled)
            {
                this.InitChromaKey();
            }

            if (this.MotionDetection_Enabled)
            {
                this.InitMotionDetection();
            }
        }

        /// <summary>
        /// Updates motion detection effect (if it enabled).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MotionDetection_Update()
        {
            // Two targets: when the effects filter object exists it alone is updated and the
            // method returns, so `motionDetector` is updated only when there is no effects filter.
            if (this.videoEffects != null)
            {
                // An existing but inactive filter ends the update without falling through to
                // `motionDetector`.
                if (!IsVideoEffectsActive(this.videoEffects))
                {
                    return;
                }

                SetMotionEnabled(this.videoEffects, this.MotionDetection_Enabled);
                this.videoEffects.MotionRed = this.MotionDetection_Compare_Red;
                this.videoEffects.MotionGreen = this.MotionDetection_Compare_Green;
                this.videoEffects.MotionBlue = this.MotionDetection_Compare_Blue;
                this.videoEffects.MotionGrayscale = this.MotionDetection_Compare_Greyscale;
                this.videoEffects.MotionCHLEnabled = this.MotionDetection_Highlight_Enabled;
                SetMotionHighlightColor(this.videoEffects, (int)this.MotionDetection_Highlight_Color);
                this.videoEffects.MotionCHLThreshold = this.MotionDetection_Highlight_Threshold;
                this.videoEffects.MotionMatrixWidth = this.MotionDetection_Matrix_Width;
                this.videoEffects.MotionMatrixHeight = this.MotionDetection_Matrix_Height;
                this.videoEffects.MotionFrameInterval = this.MotionDetection_FrameInterval;
                this.videoEffects.MotionDropFramesEnabled = this.MotionDetection_DropFrames_Enabled;
                this.videoEffects.MotionDropFramesThreshold = this.MotionDetection_DropFrames_Threshold;

                // Property assignments alone are not relied on; Motion_Update is called after all
                // of them so the filter picks up the new values together.
                this.videoEffects.Motion_Update();

                return;
            }

            if (this.motionDetector == null)
            {
                return;
            }

            // Same settings as the filter path, mapped onto the detector's own property names,
            // with some applied through helper setters.
            SetDetectorHighlightColor(this.motionDetector, this.MotionDetection_Highlight_Color);
            SetDetectorHighlightEnabled(this.motionDetector, this.MotionDetection_Highlight_Enabled);
            SetDetectorHighlightThreshold(this.motionDetector, this.MotionDetection_Highlight_Threshold);
            this.motionDetector.CompareBlue = this.MotionDetection_Compare_Blue;
            this.motionDetector.CompareGreen = this.MotionDetection_Compare_Green;
            this.motionDetector.CompareGreyscale = this.MotionDetection_Compare_Greyscale;
            this.motionDetector.CompareRed = this.MotionDetection_Compare_Red;
            this.motionDetector.DropFrames = this.MotionDetection_DropFrames_Enabled;
            this.motionDetector.DropFramesThreshold = this.MotionDetection_DropFrames_Threshold;
            SetDetectorFrameInterval(this.motionDetector, this.MotionDetection_FrameInterval);
            SetDetectorMatrixWidth(this.motionDetector, this.MotionDetection_Matrix_Width);
            SetDetectorMatrixHeight(this.motionDetector, this.MotionDetection_Matrix_Height);
        }

        /// <summary>
        /// Releases the AForge.NET motion detector and creates a new one, if it is enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitAForgeMotionDetection()
        {
            // Any existing detector is cleaned and dropped first, so every call starts from a
            // fresh detector or from none.
            if (this.aforgeMotionDetector != null)
            {
                this.aforgeMotionDetector.Clean();
                this.aforgeMotionDetector = null;
            }

            // With AForge detection disabled the method ends with `aforgeMotionDetector` null,
            // which also stops both ProcessAForgeMotionDetection overloads.
            if (!this.AForge_Motion_Detection_Enabled || this.aforgeMotionDetector != null)
            {
                return;
            }

            // The detector is fully configured in a local before being stored, so the field never
            // holds a half-configured instance.
            AFMotionDetector detector = new AFMotionDetector();

            detector.DetectorType = this.AForge_Motion_Detection_DetectorType;
            detector.DifferenceThreshold = this.AForge_Motion_Detection_DifferenceThreshold;
            detector.GridHeight = this.AForge_Motion_Detection_GridHeight;
            detector.GridWidth = this.AForge_Motion_Detection_GridWidth;
            detector.HighlightColor = this.AForge_Motion_Detection_HighlightColor;
            detector.HighlightMotionGrid = this.AForge_Motion_Detection_HighlightMotionGrid;
            detector.HighlightMotionRegions = this.AForge_Motion_Detection_HighlightMotionRegions;
            detector.KeepObjectsEdges = this.AForge_Motion_Detection_KeepObjectsEdges;
            detector.MinObjectsHeight = this.AForge_Motion_Detection_MinObjectsHeight;
            detector.MinObjectsWidth = this.AForge_Motion_Detection_MinObjectsWidth;
            detector.MotionAmountToHighlight = this.AForge_Motion_Detection_MotionAmountToHighlight;
            detector.ProcessorType = this.AForge_Motion_Detection_ProcessorType;
            detector.SuppressNoise = this.AForge_Motion_Detection_SuppressNoise;

            this.aforgeMotionDetector = detector;

            this.aforgeMotionDetector.OnMotionDetection -= this.AForgeMotionDetector_OnMotionDetection;
            this.aforgeMotionDetector.OnMotionDetection += this.AForgeMotionDetector_OnMotionDetection;

            // Init runs last, after the settings and the motion handler are in place.
            this.aforgeMotionDetector.Init();
        }

        /// <summary>
        /// Update settings for AForge.NET motion detection effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AForge_Motion_Detection_UpdateSettings()
        {
            // Only changes settings on an existing detector; it neither creates one nor calls Init
            // again, so a detector disabled or never built stays absent until
            // InitAForgeMotionDetection runs.
            if (this.aforgeMotionDetector == null)
            {
                return;
            }

            // Same property list as InitAForgeMotionDetection; keep both in step when adding a
            // setting.
            this.aforgeMotionDetector.DetectorType = this.AForge_Motion_Detection_DetectorType;
            this.aforgeMotionDetector.DifferenceThreshold = this.AForge_Motion_Detection_DifferenceThreshold;
            this.aforgeMotionDetector.GridHeight = this.AForge_Motion_Detection_GridHeight;
            this.aforgeMotionDetector.GridWidth = this.AForge_Motion_Detection_GridWidth;
            this.aforgeMotionDetector.HighlightColor = this.AForge_Motion_Detection_HighlightColor;
            this.aforgeMotionDetector.HighlightMotionGrid = this.AForge_Motion_Detection_HighlightMotionGrid;
            this.aforgeMotionDetector.HighlightMotionRegions = this.AForge_Motion_Detection_HighlightMotionRegions;
            this.aforgeMotionDetector.KeepObjectsEdges = this.AForge_Motion_Detection_KeepObjectsEdges;
            this.aforgeMotionDetector.MinObjectsHeight = this.AForge_Motion_Detection_MinObjectsHeight;
            this.aforgeMotionDetector.MinObjectsWidth = this.AForge_Motion_Detection_MinObjectsWidth;
            this.aforgeMotionDetector.MotionAmountToHighlight = this.AForge_Motion_Detection_MotionAmountToHighlight;
            this.aforgeMotionDetector.ProcessorType = this.AForge_Motion_Detection_ProcessorType;
            this.aforgeMotionDetector.SuppressNoise = this.AForge_Motion_Detection_SuppressNoise;
        }

        /// <summary>
        /// Passes a video frame to the AForge.NET motion detector.
        /// </summary>
        /// <param name="e">Video frame.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessAForgeMotionDetection(ref VideoFrameBufferEventArgs2 e)
        {
            // Both checks are needed: clearing AForge_Motion_Detection_Enabled at run time stops
            // frame processing at once while the detector itself stays allocated.
            if (this.aforgeMotionDetector == null)
            {
                return;
            }

            if (!this.AForge_Motion_Detection_Enabled)
            {
                return;
            }

            // Frame data comes from GetFrameBuffer and the pixel format from the event arguments,
            // whereas the sample grabber overload does the reverse.
            AForgeProcessFrame(this.aforgeMotionDetector, GetFrameBuffer(e), e.Width, e.Height, e.PixelFormat);
        }

        /// <summary>
        /// Passes a sample grabber frame to the AForge.NET motion detector.
        /// </summary>
        /// <param name="e">Grab buffer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessAForgeMotionDetection(ref SampleGrabberBufferCBEventArgs e)
        {
            if (this.aforgeMotionDetector == null)
            {
                return;
            }

            if (!this.AForge_Motion_Detection_Enabled)
            {
                return;
            }

            // The raw grabber buffer is passed directly, with the pixel format derived from the
            // arguments by GetPixelFormat.
            AForgeProcessFrame(this.aforgeMotionDetector, e.Buffer, e.Width, e.Height, GetPixelFormat(e));
        }

        /// <summary>
        /// Processes sample grabber async callbacks for audio.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Sample grabber event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AudioSampleGrabber_OnBufferCB(Object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // Empty buffers are skipped before any meter or subscriber sees them.
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // Each meter runs only if both its enable flag is set and its object exists, so
                // turning a flag off skips the meter without disposing it.
                if (this.Audio_VUMeter_Enabled && this.vuMeter != null)
                {
                    this.vuMeter.ComputeFFT(e.Buffer, e.BufferLen);
                }

                if (this.Audio_VUMeter_Pro_Enabled && this.vuMeterPro != null)
                {
                    // Arguments are built from `audioFormat` on each call; the trailing 1
                    // identifies this first audio stream, matching 2, 3 and 4 in the other grabber
                    // callbacks.
                    ProcessVUMeterPro(this.vuMeterPro, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, this.audioFormat.SampleRate, this.audioFormat.Channels, this.audioFormat.BitsPerSample, 1));
                }

                if (this.audioFrameBufferEvent != null)
                {
                    // A separate arguments object is created for subscribers rather than reusing
                    // the one given to the pro meter.
                    this.audioFrameBufferEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, this.audioFormat.SampleRate, this.audioFormat.Channels, this.audioFormat.BitsPerSample, 1));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Processes sample grabber async callbacks for audio.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Sample grabber event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AudioSampleGrabber2_OnBufferCB(Object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Second audio stream: only the audio frame event is raised, using `audioFormat2` and
            // stream number 2; the VU meters are fed from the first stream alone.
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.audioFrameBufferEvent != null)
                {
                    this.audioFrameBufferEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, this.audioFormat2.SampleRate, this.audioFormat2.Channels, this.audioFormat2.BitsPerSample, 2));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Processes sample grabber async callbacks for audio.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Sample grabber event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AudioSampleGrabber3_OnBufferCB(Object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Third audio stream, described by `audioFormat3` and tagged 3; exceptions are
            // swallowed as in the other audio callbacks.
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.audioFrameBufferEvent != null)
                {
                    this.audioFrameBufferEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, this.audioFormat3.SampleRate, this.audioFormat3.Channels, this.audioFormat3.BitsPerSample, 3));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Processes sample grabber async callbacks for audio.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Sample grabber event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AudioSampleGrabber4_OnBufferCB(Object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Fourth audio stream, described by `audioFormat4` and tagged 4; exceptions are
            // swallowed as in the other audio callbacks.
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.audioFrameBufferEvent != null)
                {
                    this.audioFrameBufferEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, this.audioFormat4.SampleRate, this.audioFormat4.Channels, this.audioFormat4.BitsPerSample, 4));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Subscribed by InitVideoEffects only when Video_Renderer equals BufferVideoRenderer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VideoEffects_OnBufferEvent32(Object sender, VideoFrameBufferEventArgs2 e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// Called from both InitVideoEffects and InitSampleGrabber; each enabled call builds a new
        /// key and replaces `chromaKey`, while a disabled call leaves any existing `chromaKey`
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitChromaKey()
        {
            if (this.ChromaKey_Enabled)
            {
                // All properties are set on the local before it is stored, so `chromaKey` is never
                // seen half-configured.
                MFPChromaKey key = new MFPChromaKey();

                key.ImageFilename = this.ChromaKey_ImageFilename;
                key.Color = this.ChromaKey_Color;
                key.ContrastHigh = this.ChromaKey_ContrastHigh;
                key.ContrastLow = this.ChromaKey_ContrastLow;

                this.chromaKey = key;
            }
        }
    }
}
