/*
 * Analyses video frames for the media player and routes frame buffers into the shared 24-bit frame
 * path. ProcessFaceTracking alternates between two modes using two boolean fields: Haar-cascade
 * face detection on a 160x120 downscaled copy of the frame, and Camshift tracking on the full-size
 * frame. Detection seeds the tracker, and an empty tracking result switches back to detection.
 * Both modes raise faceDetectedEvent with rectangles in frame coordinates. Motion detection runs a
 * filter over a frame pointer and forwards its callback as motionDetectedEvent, while two buffer
 * callbacks pass frames to ProcessVideoFrame24.
 */
using System;
using System.Windows.Forms;
using VisioForge.Controls.MediaPlayer;
using AForge.Imaging;
using AForge.Imaging.Filters;
using VisioForge.MediaFramework.Classes;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Class MediaPlayerCore.
    /// Implements the <see cref="System.IDisposable" />
    /// Implements the <see cref="IMediaPlayerCore" />
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    /// <seealso cref="IMediaPlayerCore" />
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Instrumentation Methods

        /// <summary>
        /// Switches between detection and tracking: detection runs only while faceDetectionNeeded is true,
        /// and tracking runs only while it is false and faceTrackingReady is true.
        /// </summary>
        private void ProcessFaceTracking(IntPtr buffer, int bufferLen, int width, int height, System.Drawing.Imaging.PixelFormat pixelFormat, TimeSpan timeStamp)
        {
            // Without face tracking settings, no detector or tracker is created and the frame is
            // left as it is.
            if (Face_Tracking == null)
            {
                return;
            }

            // The float scale factor is compared against a 0.01 tolerance rather than exact zero,
            // and a near-zero value is replaced with 1.2.
            if (Math.Abs(Face_Tracking.ScaleFactor) < 0.01)
            {
                Face_Tracking.ScaleFactor = 1.2f;
            }

            if (Face_Tracking.MinimumWindowSize == 0)
            {
                Face_Tracking.MinimumWindowSize = 25;
            }

            // The detector is built lazily from the settings as they stand on the first frame, so
            // later changes to Face_Tracking are not applied while it exists.
            if (this.haarFaceDetector == null)
            {
                Accord.Vision.Detection.Cascades.FaceHaarCascade haarCascade = new Accord.Vision.Detection.Cascades.FaceHaarCascade();
                this.haarFaceDetector = new Accord.Vision.Detection.HaarObjectDetector(haarCascade, Face_Tracking.MinimumWindowSize, (Accord.Vision.Detection.ObjectDetectorSearchMode)Face_Tracking.SearchMode, Face_Tracking.ScaleFactor, (Accord.Vision.Detection.ObjectDetectorScalingMode)Face_Tracking.ScalingMode);
            }

            if (this.faceTracker == null)
            {
                this.faceTracker = new Accord.Vision.Tracking.Camshift()
                {
                    Mode = (Accord.Vision.Tracking.CamshiftMode)Face_Tracking.ColorMode,
                    Conservative = true,
                    AspectRatio = 1.5f
                };
            }

            // The lock serializes frame callbacks, because the two flags and the tracker's
            // internal state must change together for a frame.
            lock (this)
            {
                bool flag = false;
                {
                    if (!this.faceDetectionNeeded)
                    {
                        // When detection is not needed but no tracker has been seeded yet, the
                        // frame is skipped.
                        if (this.faceTrackingReady)
                        {
                            // The stride is taken as width * 3, which treats rows as 3 bytes per
                            // pixel with no padding.
                            using (UnmanagedImage trackedImage = new UnmanagedImage(buffer, width, height, width * 3, pixelFormat))
                            {
                                this.faceTracker.ProcessFrame(trackedImage);
                                Accord.Vision.Tracking.TrackingObject trackingObject = this.faceTracker.TrackingObject;
                                // An empty result resets the tracker and makes the next frame run
                                // detection again.
                                if (trackingObject.IsEmpty)
                                {
                                    this.faceTracker.Reset();
                                    this.faceDetectionNeeded = true;
                                }

                                if (Face_Tracking.Highlight)
                                {
                                    Accord.Imaging.Filters.RectanglesMarker rectanglesMarker = new Accord.Imaging.Filters.RectanglesMarker(new System.Drawing.Rectangle[]
                                    {
                                        trackingObject.Rectangle
                                    });

                                    if (rectanglesMarker != null)
                                    {
                                        rectanglesMarker.ApplyInPlace(trackedImage);
                                    }
                                }

                                if (this.faceDetectedEvent != null)
                                {
                                    // A tracked frame reports exactly one rectangle, and the frame
                                    // time in milliseconds is passed as both start and stop.
                                    System.Drawing.Rectangle faceRectangle = new System.Drawing.Rectangle(trackingObject.Rectangle.Left, trackingObject.Rectangle.Top,
                                        trackingObject.Rectangle.Width, trackingObject.Rectangle.Height);
                                    this.faceDetectedEvent(this,
                                        new AFFaceDetectionEventArgs(new[] { faceRectangle }, buffer, bufferLen, width, height,
                                            pixelFormat, (long)timeStamp.TotalMilliseconds, (long)timeStamp.TotalMilliseconds, ref flag));
                                }
                            }
                        }

                        return;
                    }

                    // Both flags are cleared first. If no face is found, only faceDetectionNeeded is set
                    // again, so detection retries on the next frame.
                    this.faceDetectionNeeded = false;
                    this.faceTrackingReady = false;

                    // Tracking works on the full-size frame, and detection works on a 160x120
                    // copy. The scale factors map detector coordinates back to the frame, so a
                    // 640x480 frame gives scale = 4 and scale2 = 4.
                    UnmanagedImage unmanagedImage = new UnmanagedImage(buffer, width, height, width * 3, pixelFormat);
                    float scale = width / 160f;
                    float scale2 = height / 120f;
                    UnmanagedImage image = new ResizeNearestNeighbor(160, 120).Apply(unmanagedImage);
                    System.Drawing.Rectangle[] array = this.haarFaceDetector.ProcessFrame(image);
                    if (array.Length == 0)
                    {
                        this.faceDetectionNeeded = true;
                        // Detection found nothing, so the full-size wrapper is released on this
                        // early exit, as it is at the end of the method.
                        unmanagedImage.Dispose();
                        return;
                    }

                    // Only the first face seeds the tracker. Listeners still get every rectangle,
                    // in frame coordinates.
                    System.Drawing.Rectangle r2 = array[0];
                    this.faceTracker.Reset();

                    // The search window starts as a 1x1 box at the face centre in frame
                    // coordinates, then grows by 20% of the face width and 40% of its height on
                    // each side. For a detection at (40,30,20,20) in a 640x480 frame, the centre
                    // is (200,160), and Inflate(16,32) gives a window at (184,128) of size 33x65.
                    System.Drawing.Rectangle r = new System.Drawing.Rectangle((int)((r2.X + r2.Width / 2f) * scale), (int)((r2.Y + r2.Height / 2f) * scale2), 1, 1);
                    r.Inflate((int)(0.2f * r2.Width * scale), (int)(0.4f * r2.Height * scale2));
                    this.faceTracker.SearchWindow = r;
                    // Processing the full frame with this window seeds the tracker. Only after
                    // this step is faceTrackingReady set, so the tracking branch never runs on an
                    // unseeded tracker.
                    this.faceTracker.ProcessFrame(unmanagedImage);

                    if (Face_Tracking.Highlight)
                    {
                        // The highlight here marks the tracker's search window, not the rectangle
                        // the detector returned.
                        Accord.Imaging.Filters.RectanglesMarker rectanglesMarker = new Accord.Imaging.Filters.RectanglesMarker(new System.Drawing.Rectangle[] { r });
                        rectanglesMarker.ApplyInPlace(unmanagedImage);
                    }

                    if (this.faceDetectedEvent != null)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            // Rectangles are rescaled in place only when there is a listener. For
                            // example, (40,30,20,20) becomes (160,120,80,80) at scale 4.
                            array[i] = new System.Drawing.Rectangle((int)(array[i].X * scale), (int)(array[i].Y * scale2), (int)(array[i].Width * scale), (int)(array[i].Height * scale2));
                        }

                        this.faceDetectedEvent(this,
                            new AFFaceDetectionEventArgs(array, buffer, bufferLen, width, height, pixelFormat, (long)timeStamp.TotalMilliseconds,
                                (long)timeStamp.TotalMilliseconds, ref flag));
                    }

                    this.faceTrackingReady = true;
                    unmanagedImage.Dispose();
                }
            }
        }

        private void ProcessMotion(IntPtr frame)
        {
            try
            {
                if (this.motionDetectorMFP == null)
                {
                    return;
                }

                // The filter gets only a pointer, so the frame size comes from lastFrameWidth and
                // lastFrameHeight, which must be set before this runs.
                this.motionDetectorMFP.RunFilter(frame, this.lastFrameWidth, this.lastFrameHeight);
            }
            catch (Exception ex)
            {
                // Filter exceptions are logged at debug level and swallowed, so a failing frame
                // does not escape the frame callback.
                Logger?.Debug(ex.ToString(), ex);
            }
        }

        private void ScreenUpdateDelegateMethod()
        {
            if (this.mainVideoRenderer == null)
            {
                return;
            }

            // Once a main renderer exists, the screen is refreshed by calling
            // Video_Renderer_Update with both arguments zero.
            this.Video_Renderer_Update(0, 0);
        }

        private void dsMotionDetector_OnMotion(object sender, MotionDetectionEventArgs e)
        {
            if (this.motionDetectedEvent == null)
            {
                return;
            }

            // The event is raised again with this control as sender and new arguments carrying the
            // same level and matrix.
            this.motionDetectedEvent(this, new MotionDetectionEventArgs(e.Level, e.Matrix));
        }

        private void VideoFrameBufferCB24(object sender, VideoFrameBufferEventArgs2 e)
        {
            // When a sample grabber exists and is set for video effects, frames from this callback
            // are ignored, and VideoFrameBufferCB24SG handles them instead.
            if (mainVideoSampleGrabber != null && Video_Sample_Grabber_UseForVideoEffects)
            {
                return;
            }

            // Start and stop times are converted from ticks and the stride is computed from the
            // width. The stream type comes from a DSVideoEffectsPro sender and falls back to Main
            // for any other sender.
            ProcessVideoFrame24(e.Buffer, e.BufferLen, false, e.Width, e.Height, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(e.Width), TimeSpan.FromTicks(e.StartTime), TimeSpan.FromTicks(e.StopTime), (sender as DSVideoEffectsPro)?.SourceStream ?? VFVideoStreamType.Main);
        }


        void VideoFrameBufferCB24SG(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Here the sample grabber supplies its own stride and stream, its start time is read
            // as seconds, and the stop time is always zero.
            ProcessVideoFrame24(e.Buffer, e.BufferLen, true, e.Width, e.Height, e.Stride, TimeSpan.FromSeconds(e.TimeStart), new TimeSpan(0), e.SourceStream);
        }

        #endregion
    }
}
