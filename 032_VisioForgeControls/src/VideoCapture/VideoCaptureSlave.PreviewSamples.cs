/*
 * Runs the per-frame hooks of the capture wrapper on raw preview samples. Preview frames are
 * copied into a reused managed buffer and an optional bitmap so that subscribers can read or
 * rewrite them. Still frames take the same route but with new copies for each call, and face
 * frames alternate between Haar detection on a 160x120 copy and Camshift tracking on the full
 * frame. Chroma keying and motion detection are built once while the graph is set up, then applied
 * in place to each frame pointer. Most handlers swallow their exceptions, so a failing subscriber
 * never stops the capture callback.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using Accord.Imaging.Filters;
    using Accord.Vision.Detection;
    using Accord.Vision.Detection.Cascades;
    using Accord.Vision.Tracking;

    using AForge.Imaging;

    using NLog;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;
    using AForge.Imaging.Filters;

    using Rectangle = System.Drawing.Rectangle;

    /// <summary>
    /// Wrapper for video capture.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Event handlers

        #region Source

        /// <summary>
        /// Buffer callback.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void source_OnPreviewSample(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // With no buffer or bitmap subscribers the frame is left alone and nothing is
                // copied or allocated.
                if (onVideoFrameBufferHandlers == null && onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                CheckBuffer(e, "PIP8");

                if (e.Buffer == IntPtr.Zero || Status != VFVideoCaptureStatus.Start || e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                SuppressOSD28bpp(e.Buffer, e.Width, e.Height);

                // The managed copy is reused between frames and only reallocated when the sample
                // length changes, so steady capture allocates nothing per frame.
                if (previewFrameBuffer == null || previewFrameBuffer.Length != e.BufferLen)
                {
                    previewFrameBuffer = new byte[e.BufferLen];
                }

                if (onVideoFrameBufferHandlers != null || onVideoFrameBitmapHandlers != null)
                {
                    Marshal.Copy(e.Buffer, previewFrameBuffer, 0, e.BufferLen);
                }

                if (onVideoFrameBufferHandlers != null)
                {
                    bool needsFlipping = false;

                    // The timestamp is multiplied by 1000 here and for the bitmap callback below,
                    // so both callbacks get milliseconds.
                    VideoFrameBufferEventArgs ve = new VideoFrameBufferEventArgs(ref previewFrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, (int)(e.TimeStart * 1000), 0, ref needsFlipping, e.SourceName);
                    // The handler gets the array by reference and may replace it, and the bitmap
                    // below is built from whatever this array then holds.
                    onVideoFrameBufferHandlers(this, ve);
                    // Changes reach the native frame only when a handler sets UpdateData;
                    // otherwise edits stay in the managed copy. For example, a TimeStart of 2.5 is
                    // reported as 2500.
                    if (ve.UpdateData)
                    {
                        Marshal.Copy(previewFrameBuffer, 0, e.Buffer, e.BufferLen);
                    }
                }

                if (onVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        if (previewFrameBitmap != null)
                        {
                            // The cached bitmap is kept while width, height and 24-bit RGB format
                            // still match, and disposed and rebuilt when any of them differs.
                            if (previewFrameBitmap.Height != e.Height || previewFrameBitmap.PixelFormat != PixelFormat.Format24bppRgb || previewFrameBitmap.Width != e.Width)
                            {
                                previewFrameBitmap.Dispose();
                                previewFrameBitmap = null;
                            }
                        }

                        if (previewFrameBitmap == null)
                        {
                            previewFrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(previewFrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref previewFrameBitmap);

                        bool needsFlipping = false;
                        VideoFrameBitmapEventArgs ve = new VideoFrameBitmapEventArgs(ref previewFrameBitmap, ref needsFlipping, (long)(e.TimeStart * 1000), (long)(e.SampleTime * 1000), e.SourceName);

                        onVideoFrameBitmapHandlers(this, ve);

                        if (ve.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(previewFrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Bitmap handler errors are logged and skipped, so the second
                        // SuppressOSD28bpp call below still runs.
                        _logger.Error(string.Concat("PIP8: ", exception.Message));
                    }
                }

                SuppressOSD28bpp(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void source_OnPreviewSampleFaceDetection(SampleGrabberBufferCBEventArgs e)
        {
            // Values near zero fall back to a scale factor of 1.2, and a zero minimum window falls
            // back to 25.
            if (Math.Abs(FaceTracking_ScaleFactor) < 0.01)
            {
                FaceTracking_ScaleFactor = 1.2f;
            }

            if (FaceTracking_MinimumWindowSize == 0)
            {
                FaceTracking_MinimumWindowSize = 25;
            }

            // The detector and tracker are built on the first call only, so later changes to the
            // FaceTracking settings do not reach them.
            if (haarFaceDetector == null)
            {
                HaarCascade cascade = new FaceHaarCascade();
                haarFaceDetector = new HaarObjectDetector(cascade, FaceTracking_MinimumWindowSize, (ObjectDetectorSearchMode)FaceTracking_SearchMode, FaceTracking_ScaleFactor, (ObjectDetectorScalingMode)FaceTracking_ScalingMode);
            }

            if (camshiftFaceTracker == null)
            {
                camshiftFaceTracker = new Camshift
                {
                    Mode = (CamshiftMode)FaceTracking_ColorMode,
                    Conservative = true,
                    AspectRatio = 1.5f
                };
            }

            // The lock keeps the two flags consistent when frames arrive on different threads.
            // With both flags false the frame passes unchanged.
            lock (this)
            {
                if (faceDetectionPending)
                {
                    faceDetectionPending = false;
                    faceTrackingActive = false;

                    // The image wraps the native buffer directly with a stride of width*3, so rows
                    // must be packed 24-bit pixels and any drawing on it changes the delivered
                    // frame.
                    UnmanagedImage image = new UnmanagedImage(e.Buffer, e.Width, e.Height, e.Width * 3, e.PixelFormat);

                    // Detection runs on a 160x120 copy, and these factors map results back. For
                    // example, a 640x480 frame gives scaleX = scaleY = 4.
                    float scaleX = e.Width / 160f;
                    float scaleY = e.Height / 120f;

                    AForge.Imaging.Filters.ResizeNearestNeighbor resizeFilter = new AForge.Imaging.Filters.ResizeNearestNeighbor(160, 120);

                    Rectangle[] result = haarFaceDetector.ProcessFrame(resizeFilter.Apply(image));

                    if (result.Length > 0)
                    {
                        // discover only ONE face
                        Rectangle face = result[0];

                        camshiftFaceTracker.Reset();

                        // found start point for camshift
                        Rectangle adjusted = new Rectangle((int)((face.X + face.Width / 2.0f) * scaleX), (int)((face.Y + face.Height / 2.0f) * scaleY), 1, 1);
                        // The tracker starts from a 1x1 box at the face centre grown by 20% of
                        // width and 40% of height per side. A face at (40,30,20,20) gives centre
                        // (200,160), then Inflate(16,32) yields (184,128,33,65).
                        adjusted.Inflate((int)(0.2f * face.Width * scaleX), (int)(0.4f * face.Height * scaleY));

                        // start tracking with camshift
                        camshiftFaceTracker.SearchWindow = adjusted;
                        // The first Camshift pass runs on the full-size frame, not the resized
                        // copy, which is why the window was scaled up.
                        camshiftFaceTracker.ProcessFrame(image);

                        if (FaceTracking_Highlight)
                        {
                            Rectangle[] tmp = new Rectangle[1];
                            tmp[0] = adjusted;

                            // The marker draws the starting search window, not the detected face
                            // rectangle.
                            Accord.Imaging.Filters.RectanglesMarker marker = new Accord.Imaging.Filters.RectanglesMarker(tmp);
                            marker.ApplyInPlace(image);
                        }

                        if (onFaceDetectedHandlers != null)
                        {
                            bool cancel = false;

                            // The rectangles are mapped from the 160x120 detection space back to
                            // frame coordinates, matching the ones reported from tracking.
                            Rectangle[] scaled = new Rectangle[result.Length];
                            for (int i = 0; i < result.Length; i++)
                            {
                                scaled[i] = new Rectangle((int)(result[i].X * scaleX), (int)(result[i].Y * scaleY), (int)(result[i].Width * scaleX), (int)(result[i].Height * scaleY));
                            }

                            // Every detected face is reported even though only the first is
                            // tracked, and the times are cast to int without scaling.
                            this.onFaceDetectedHandlers(this, new AFFaceDetectionEventArgs(scaled, e.Buffer, e.BufferLen, e.Width, e.Height, e.PixelFormat, (int)e.TimeStart, (int)e.TimeStart, ref cancel));
                        }

                        // enable tracking in next round
                        this.faceTrackingActive = true;
                    }
                    else
                    {
                        // nothing found, detect again next time
                        faceDetectionPending = true;
                    }
                }
                else if (this.faceTrackingActive)
                {
                    UnmanagedImage image = new UnmanagedImage(e.Buffer, e.Width, e.Height, e.Width * 3, e.PixelFormat);

                    // Each tracking pass continues from the window left by the previous frame.
                    camshiftFaceTracker.ProcessFrame(image);

                    var obj = camshiftFaceTracker.TrackingObject;

                    // An empty tracking result resets Camshift and sends the next frame back to
                    // detection, but the highlight and notification below still run for this frame.
                    if (obj.IsEmpty)
                    {
                        camshiftFaceTracker.Reset();
                        faceDetectionPending = true;
                    }

                    if (FaceTracking_Highlight)
                    {
                        var result = new Rectangle[1];
                        result[0] = obj.Rectangle;

                        Accord.Imaging.Filters.RectanglesMarker marker = new Accord.Imaging.Filters.RectanglesMarker(result);
                        marker.ApplyInPlace(image);
                    }

                    if (onFaceDetectedHandlers != null) //tracking done notification
                    {
                        bool cancel = false;

                        // Only the single tracked rectangle is reported, already in frame
                        // coordinates.
                        Rectangle adjusted = new Rectangle(obj.Rectangle.Left, obj.Rectangle.Top, obj.Rectangle.Width, obj.Rectangle.Height);

                        this.onFaceDetectedHandlers(this, new AFFaceDetectionEventArgs(new Rectangle[] { adjusted }, e.Buffer,
                            e.BufferLen, e.Width, e.Height, e.PixelFormat, (int)e.SampleTime, (int)e.TimeStart, ref cancel));
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void source_OnPreviewSampleProvider(object sender, SampleGrabberBufferCBEventArgs e)
        {
            bool needsFlip = false;

            try
            {
                // Unlike the preview handler, this one checks the frame and status before its
                // subscribers.
                if (e.Buffer == IntPtr.Zero || Status != VFVideoCaptureStatus.Start || e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                if (onStillVideoFrameBufferHandlers == null && onStillVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // Width, height and pixel format come from the sample itself, so this path is not
                // tied to 24-bit RGB.
                int width = e.Width;
                int height = e.Height;
                PixelFormat format = e.PixelFormat;

                // A new array is allocated for each still frame and is not kept after the call.
                byte[] rgbBuffer = new byte[e.BufferLen];
                Marshal.Copy(e.Buffer, rgbBuffer, 0, e.BufferLen);

                if (onStillVideoFrameBufferHandlers != null)
                {
                    bool nf = false;
                    // Buffer subscribers get zero timestamps and an empty source name.
                    VideoFrameBufferEventArgs ve = new VideoFrameBufferEventArgs(ref rgbBuffer, width, height, format, 0, 0, ref nf, string.Empty);
                    onStillVideoFrameBufferHandlers(this, ve);
                    if (ve.UpdateData)
                    {
                        Marshal.Copy(rgbBuffer, 0, e.Buffer, e.BufferLen);
                    }
                }

                if (onStillVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        Bitmap imgPreview;
                        imgPreview = new Bitmap(width, height, format);

                        ImageHelper.ByteArrayToBitmap(rgbBuffer, width, height, format, ref imgPreview, true);

                        needsFlip = false;
                        // Both timestamps are SampleTime cast to long, with no millisecond
                        // scaling.
                        VideoFrameBitmapEventArgs ve = new VideoFrameBitmapEventArgs(ref imgPreview, ref needsFlip, (long)e.SampleTime, (long)e.SampleTime, string.Empty);
                        onStillVideoFrameBitmapHandlers(this, ve);

                        if (ve.UpdateData)
                        {
                            // The bitmap is flipped vertically before it is written back into the
                            // native buffer.
                            imgPreview.RotateFlip(RotateFlipType.RotateNoneFlipY);
                            ImageHelper.BitmapToIntPtr(imgPreview, e.Buffer, width, height, format);
                        }

                        imgPreview.Dispose();
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(string.Concat("PIP8: ", exception.Message));
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Video

        /// <summary>
        /// The main_ capture added chroma key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void main_Video_AddChromaKey()
        {
            LogGraphStep("AddChromaKey", "Main");

            // When disabled, nothing is created and chromaKeyFilter keeps whatever it held before.
            if (ChromaKey_Enabled)
            {
                // The settings are copied once here, so later changes to the ChromaKey properties
                // need this step to run again.
                chromaKeyFilter = new MFPChromaKey
                {
                    ImageFilename = ChromaKey_ImageFilename,
                    Color = ChromaKey_Color,
                    ContrastHigh = ChromaKey_ContrastHigh,
                    ContrastLow = ChromaKey_ContrastLow
                };
            }
        }

        /// <summary>
        /// The main video add motion detection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void main_Video_AddMotionDetection()
        {
            LogGraphStep("AddMotionDetection", "Main");

            if (MotionDetection_Enabled)
            {
                // The ChromaKey and MotionDetection properties are read once here, so later
                // changes take effect only when the graph is rebuilt.
                previewMotionDetector = new MFPMotionDetector
                {
                    CHLColor = MotionDetection_Highlight_Color,
                    CHLEnabled = MotionDetection_Highlight_Enabled,
                    CHLThreshold = MotionDetection_Highlight_Threshold,
                    CompareBlue = MotionDetection_Compare_Blue,
                    CompareGreen = MotionDetection_Compare_Green,
                    CompareGreyscale = MotionDetection_Compare_Greyscale,
                    CompareRed = MotionDetection_Compare_Red,
                    DropFrames = MotionDetection_DropFrames_Enabled,
                    DropFramesThreshold = MotionDetection_DropFrames_Threshold,
                    FrameInterval = MotionDetection_FrameInterval,
                    MatrixX = MotionDetection_Matrix_Width,
                    LinesY = MotionDetection_Matrix_Height
                };

                // Motion reports from the detector are relayed to FireMotionEvent through
                // source_OnMotion.
                previewMotionDetector.OnMotion += source_OnMotion;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void source_OnMotion(object sender, MotionDetectionEventArgs e)
        {
            if (this.FireMotionEvent != null)
            {
                // The matrix is cloned so that subscribers get their own copy, separate from the
                // detector's array.
                this.FireMotionEvent(this, new MotionDetectionEventArgs(e.Level, (byte[])e.Matrix.Clone()));
            }
        }
        #endregion

        #endregion

        #region Chroma key

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void streamBufferRecorder_Source_OnPreviewSampleChroma(IntPtr e)
        {
            try
            {
                // The filter is applied only when chroma keying was enabled during graph setup.
                // The frame size comes from lastFrameWidth and lastFrameHeight, so those must
                // match the buffer behind the pointer.
                if (chromaKeyFilter != null)
                {
                    this.chromaKeyFilter.ApplyInPlace(e, this.lastFrameWidth, this.lastFrameHeight);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void streamBuffer_Source_OnPreviewSampleMotionDetection(IntPtr e)
        {
            // Exceptions from the detector are swallowed, so a bad frame only skips motion
            // analysis for that frame.
            try
            {
                if (previewMotionDetector != null)
                {
                    this.previewMotionDetector.RunFilter(e, this.lastFrameWidth, this.lastFrameHeight);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Overlays

        /// <summary>
        /// The screen update delegate method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScreenUpdateDelegateMethod()
        {
            // Without a main screen renderer the update request is ignored.
            if (dsMainScreen != null)
            {
                Video_Renderer_Update();
            }
        }

        #endregion
    }
}
