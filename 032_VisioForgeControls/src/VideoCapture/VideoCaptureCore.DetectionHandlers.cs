namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Threading.Tasks;

    using Accord.Vision.Detection;
    using Accord.Vision.Detection.Cascades;
    using Accord.Vision.Tracking;

    using AForge.Imaging;
    using AForge.Imaging.Filters;

    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    /// <summary>
    /// Handlers, graph steps and frame steps of the source, PIP, grabber and call proxy pieces that no piece declares (integration of the groups' work),
    /// written from their callers and in the way the player's engine of the same version does them.
    /// </summary>
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// A third-party DirectShow filter put into the video chain: by name (looked up among the registered
        /// filters) or by CLSID, before or after the effects.
        /// </summary>
        internal sealed class VideoFilterEntry
        {
            public string Name { get; set; }

            public Guid CLSID { get; set; }

            public bool BeforeEffects { get; set; }
        }

        /// <summary>
        /// The barcode reader found a code.
        /// </summary>
        private void BarcodeReader_OnBarcodeDetected(object sender, BarcodeEventArgs e)
        {
            this.onBarcodeDetected?.Invoke(this, e);
        }

        private void VU_OnAudioVUMeter(object sender, VUMeterEventArgs e)
        {
            this.onAudioVUMeter?.Invoke(this, e);
        }

        private void NA_audioVisualizer_OnAudioVolume(object sender, AudioLevelEventArgs e)
        {
            this.onAudioLevel?.Invoke(this, e);
        }

        private void NA_audioVisualizer_OnFFTCalculated(object sender, VUMeterFFTEventArgs e)
        {
            this.onAudioVUMeterFFT?.Invoke(this, e);
        }

        private void NA_audio_processor_OnMaximumCalculated(object sender, VUMeterMaxSampleEventArgs e)
        {
            this.onAudioVUMeterMaxSample?.Invoke(this, e);
        }

        private void AForge_MotionDetection(object sender, AFMotionDetectionEventArgs e)
        {
            if (this.onMotionDetected2 == null)
            {
                return;
            }

            var rectangles = e.ObjectRectangles;
            var grid = e.MotionGrid;
            this.onMotionDetected2(this, new MotionDetectionExEventArgs(e.Level, e.ObjectsCount, ref rectangles, ref grid));
        }

        private void MotionDetector_OnMotion(object sender, MotionDetectionEventArgs e)
        {
            this.onMotionDetected?.Invoke(this, e);
        }

        /// <summary>
        /// Each call replaces the detector with a new one built from the current Motion_Detection settings.
        /// </summary>
        private void AddMotionDetection()
        {
            if (this.Motion_Detection == null)
            {
                return;
            }

            this.mfpMotionDetector = new MFPMotionDetector
            {
                CHLColor = this.Motion_Detection.Highlight_Color,
                CHLEnabled = this.Motion_Detection.Highlight_Enabled,
                CHLThreshold = this.Motion_Detection.Highlight_Threshold,
                CompareBlue = this.Motion_Detection.Compare_Blue,
                CompareGreen = this.Motion_Detection.Compare_Green,
                CompareGreyscale = this.Motion_Detection.Compare_Greyscale,
                CompareRed = this.Motion_Detection.Compare_Red,
                DropFrames = this.Motion_Detection.DropFrames_Enabled,
                DropFramesThreshold = this.Motion_Detection.DropFrames_Threshold,
                FrameInterval = this.Motion_Detection.FrameInterval,
                MatrixX = this.Motion_Detection.Matrix_Width,
                LinesY = this.Motion_Detection.Matrix_Height,
            };

            this.mfpMotionDetector.OnMotion += this.MotionDetector_OnMotion;
        }

        /// <summary>
        /// A preview frame (of the size the frame step recorded) goes to the motion detector; a failure is logged
        /// and the frame goes on.
        /// </summary>
        private void ProcessMotion(IntPtr frame)
        {
            try
            {
                this.mfpMotionDetector?.RunFilter(frame, this._frameWidth, this._frameHeight);
            }
            catch (Exception ex)
            {
                this.logger?.Debug(ex.ToString());
            }
        }

        /// <summary>
        /// Detection and tracking take turns: a face found starts tracking on the next frame, a lost track sends
        /// the next frame back to detection. Detection runs on a 160x120 copy of the frame.
        /// </summary>
        private void ProcessFaceTracking(IntPtr buffer, int bufferLen, int width, int height, PixelFormat pixelFormat, TimeSpan timeStamp)
        {
            var settings = this.Face_Tracking;
            if (settings == null)
            {
                return;
            }

            if (Math.Abs(settings.ScaleFactor) < 0.01)
            {
                settings.ScaleFactor = 1.2f;
            }

            if (settings.MinimumWindowSize == 0)
            {
                settings.MinimumWindowSize = 25;
            }

            // Built once, with the settings of that call; the first frame is a detection.
            if (this.faceDetector == null)
            {
                this.faceDetector = new HaarObjectDetector(new FaceHaarCascade(), settings.MinimumWindowSize, (ObjectDetectorSearchMode)settings.SearchMode, settings.ScaleFactor, (ObjectDetectorScalingMode)settings.ScalingMode);
                this.faceTrackingDetecting = true;
            }

            if (this.camshiftTracker == null)
            {
                this.camshiftTracker = new Camshift
                {
                    Mode = (CamshiftMode)settings.ColorMode,
                    Conservative = true,
                    AspectRatio = 1.5f,
                };
            }

            long time = (long)timeStamp.TotalMilliseconds;
            bool cancel = false;

            lock (this.syncLock)
            {
                if (!this.faceTrackingDetecting)
                {
                    if (!this.faceTrackingTracking)
                    {
                        return;
                    }

                    using (var image = new UnmanagedImage(buffer, width, height, width * 3, pixelFormat))
                    {
                        this.camshiftTracker.ProcessFrame(image);
                        var tracked = this.camshiftTracker.TrackingObject;
                        if (tracked.IsEmpty)
                        {
                            this.camshiftTracker.Reset();
                            this.faceTrackingDetecting = true;
                        }

                        if (settings.Highlight)
                        {
                            new Accord.Imaging.Filters.RectanglesMarker(new[] { tracked.Rectangle }).ApplyInPlace(image);
                        }

                        this.onAFFaceDetected?.Invoke(this, new AFFaceDetectionEventArgs(new[] { tracked.Rectangle }, buffer, bufferLen, width, height, pixelFormat, time, time, ref cancel));
                    }

                    return;
                }

                this.faceTrackingDetecting = false;
                this.faceTrackingTracking = false;

                using (var frame = new UnmanagedImage(buffer, width, height, width * 3, pixelFormat))
                {
                    float scaleX = width / 160f;
                    float scaleY = height / 120f;
                    Rectangle[] faces = this.faceDetector.ProcessFrame(new ResizeNearestNeighbor(160, 120).Apply(frame));
                    if (faces.Length == 0)
                    {
                        this.faceTrackingDetecting = true;
                        return;
                    }

                    // Only the first face seeds the tracker; the handlers get every rectangle, in frame units.
                    Rectangle face = faces[0];
                    this.camshiftTracker.Reset();
                    var window = new Rectangle((int)((face.X + (face.Width / 2f)) * scaleX), (int)((face.Y + (face.Height / 2f)) * scaleY), 1, 1);
                    window.Inflate((int)(0.2f * face.Width * scaleX), (int)(0.4f * face.Height * scaleY));
                    this.camshiftTracker.SearchWindow = window;
                    this.camshiftTracker.ProcessFrame(frame);
                    if (settings.Highlight)
                    {
                        new Accord.Imaging.Filters.RectanglesMarker(new[] { window }).ApplyInPlace(frame);
                    }

                    for (int i = 0; i < faces.Length; i++)
                    {
                        faces[i] = new Rectangle((int)(faces[i].X * scaleX), (int)(faces[i].Y * scaleY), (int)(faces[i].Width * scaleX), (int)(faces[i].Height * scaleY));
                    }

                    this.onAFFaceDetected?.Invoke(this, new AFFaceDetectionEventArgs(faces, buffer, bufferLen, width, height, pixelFormat, time, time, ref cancel));
                    this.faceTrackingTracking = true;
                }
            }
        }

        /// <summary>
        /// The source's frame size changed: the renderer takes it (called on the host's thread).
        /// </summary>
        private void ScreenUpdateDelegateMethod()
        {
            if (this.dsMainScreen == null)
            {
                return;
            }

            this.Video_Renderer_Update(0, 0);
        }

        /// <summary>
        /// The RTSP source lost its connection: the capture is stopped and started again with the same settings.
        /// </summary>
        private static void RestartSourceIPCamera(VideoCaptureCore core)
        {
            if (core == null)
            {
                return;
            }

            core.logger?.Error("IP camera disconnected, restarting the source.");
            core.Stop();
            core.Start();
        }

        /// <summary>
        /// Sets one of the audio capture device's mixer values.
        /// </summary>
        /// <param name="value">The values (only the one named by <paramref name="type"/> is taken).</param>
        /// <param name="type">Which value to set.</param>
        public bool Audio_CaptureDevice_SetMixerValue(AudioMixerValues value, AudioMixerValueType type)
        {
            try
            {
                if (this.audioInput == null || value == null)
                {
                    return false;
                }

                switch (type)
                {
                    case AudioMixerValueType.MixLevel:
                        this.audioInput.VolumeSet(value.MixLevel);
                        break;
                    case AudioMixerValueType.Enabled:
                        this.audioInput.EnabledSet(value.Enabled);
                        break;
                    case AudioMixerValueType.Bass:
                        this.audioInput.BassSet(value.Bass);
                        break;
                    case AudioMixerValueType.Loudness:
                        this.audioInput.LoudnessSet(value.Loudness);
                        break;
                    case AudioMixerValueType.Mono:
                        this.audioInput.MonoSet(value.Mono);
                        break;
                    case AudioMixerValueType.Pan:
                        this.audioInput.PanSet(value.Pan);
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
                return false;
            }
        }
    }
}
