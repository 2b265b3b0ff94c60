/*
 * Handles each decoded RGB24 video frame for the player and forwards motion-detector results.
 * ProcessVideoFrame24 records frame size and timing and can flip the buffer. It then passes the
 * same unmanaged buffer through the enabled stages: reverse-playback cache, motion and face
 * tracking, CPU effects, AForge, barcode reading, buffer and bitmap events, GPU effects and a WPF
 * copy. Earlier stages change the pixels that later stages see, so their order matters.
 * lastFrameBytes keeps a managed copy of the frame, and frameInProgress is set while a frame is
 * being processed. MotionCB copies the detector's native matrix into a reused byte array and
 * raises the motion event.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;
using RAWImageColorSpaceHelper = VisioForge.Controls.VideoCapture.VideoCaptureCore.RAWImageColorSpaceHelper;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Object that implements open, play and pause operations for media file or stream.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Renders incoming video data.
        /// </summary>
        /// <param name="data">Pointer to received data.</param>
        /// <param name="dataSize">Data size.</param>
        /// <param name="flip">If True, flip image.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="stride">Image stride.</param>
        /// <param name="startTime">Frame start time.</param>
        /// <param name="stopTime">Frame stop time.</param>
        /// <param name="streamType">Video stream type.</param>
        private void ProcessVideoFrame24(IntPtr data, int dataSize, bool flip, int width, int height, int stride, TimeSpan startTime, TimeSpan stopTime, VFVideoStreamType streamType)
        {
            try
            {
                // This check runs before the counter is increased, so it sees the number of frames
                // already received. When that number is 1, the player pauses, rewinds to zero and
                // clears the flag, so this happens only once.
                if (Play_PauseAtFirstFrame && receivedFrameCount == 1)
                {
                    Pause();
                    Position_Set_Time(TimeSpan.Zero);
                    Play_PauseAtFirstFrame = false;
                }

                frameInProgress = true;
                receivedFrameCount++;

                // Dropped frames still increase the counter. A null buffer, a paused status or a
                // zero width or height ends the call with frameInProgress cleared again.
                if (data == IntPtr.Zero || Status == VFMediaPlayerStatus.Pause || width == 0 || height == 0)
                {
                    frameInProgress = false;
                    return;
                }

                currentVideoWidth = lastFrameWidth = width;
                currentVideoHeight = lastFrameHeight = height;
                System.Drawing.Imaging.PixelFormat format = lastFramePixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;

                // The frame duration is learned once from two start times. The first non-zero
                // start is kept, and the next start minus it becomes frameDuration; for example,
                // 40 ms and then 80 ms gives 40 ms. A start of zero keeps firstFrameStartTime at
                // zero, so learning waits for a non-zero start.
                if (frameDuration == TimeSpan.Zero)
                {
                    if (firstFrameStartTime == TimeSpan.Zero)
                    {
                        firstFrameStartTime = startTime;
                    }
                    else
                    {
                        frameDuration = startTime - firstFrameStartTime;
                    }
                }

                // A missing stop time is filled in from the learned duration, so it equals
                // startTime until the duration is known.
                if (stopTime == TimeSpan.Zero)
                {
                    stopTime = startTime + frameDuration;
                }

                // The managed copy is reallocated only when the frame's byte count changes and is
                // reused otherwise.
                if (lastFrameBytes == null)
                {
                    lastFrameBytes = new byte[dataSize];
                }
                else
                {
                    if (lastFrameBytes.Length != dataSize)
                    {
                        lastFrameBytes = new byte[dataSize];
                    }
                }

                // With flip set, the buffer is turned in place before any stage and turned back at
                // the end, so the caller gets its original orientation plus whatever the stages
                // drew.
                if (flip)
                {
                    VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(data, width, height);
                }

                // When the frame size changes, the renderer's input size is updated and a screen
                // update is posted asynchronously through LGpTAhTo2r. A failure here is only
                // logged, and the frame goes on.
                if (mainVideoRenderer != null && (mainVideoRenderer.VideoInWidth != width || mainVideoRenderer.VideoInHeight != height))
                {
                    try
                    {
                        this.mainVideoRenderer.VideoInWidth = width;
                        this.mainVideoRenderer.VideoInHeight = height;

                        LGpTAhTo2r?.BeginInvoke(new MediaPlayerCore_OnFrame_OneArgDelegate(ScreenUpdateDelegateMethod));
                    }
                    catch (Exception e)
                    {
                        this.Logger?.Debug(e.Message, e);
                    }
                }

                // While VJeqTTr5yg is above zero, a 120 by 30 RGB24 image held in JVMq1JVmhR is
                // drawn into the frame at its origin.
                if (VJeqTTr5yg > 0)
                {
                    VisioForge.Shared.MFP.MFP.Draw_RGB24OnRGB24S(this.JVMq1JVmhR, 120, 30, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(120), data, width, height, stride, 0, 0);
                }

                // With reverse playback on, the cache is created on first use and the frame is
                // stored before any effect changes it.
                if (reversePlaybackEnabled)
                {
                    if (frameCache == null)
                    {
                        this.FrameCacheAdd();
                    }

                    this.FrameCacheFill(data);
                }

                if (motionDetectorMFP != null)
                {
                    ProcessMotion(data);
                }

                if (Face_Tracking != null)
                {
                    ProcessFaceTracking(data, dataSize, width, height, format, startTime);
                }

                if (mfpEffectsProcessor != null && Video_Effects_Enabled)
                {
                    // The effects processor draws on DirectShow's bottom-up frames (as the effects
                    // filter's are): a grabber frame, turned top-down above, is turned back for it.
                    if (flip)
                    {
                        VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(data, width, height);
                    }

                    // The lock keeps the effect list from changing while it is walked. An enabled
                    // effect runs when its millisecond range includes the frame start, or when
                    // both times are zero; for example, 1000 to 5000 covers a frame at 2500 ms. A
                    // failing effect is logged, and the remaining effects still run.
                    lock (videoEffectsLock)
                    {
                        for (int i = 0; i < addedVideoEffects.Count; i++)
                        {
                            IVFVideoEffect effect = addedVideoEffects[i];
                            if (effect.Enabled && ((effect.StartTime <= startTime.TotalMilliseconds && effect.StopTime >= startTime.TotalMilliseconds) || (effect.StartTime == 0 && effect.StopTime == 0)))
                            {
                                try
                                {
                                    mfpEffectsProcessor.Process(data, width, height, stride, effect, startTime, receivedFrameCount);
                                }
                                catch
                                {
                                    this.Logger?.Debug("Unable to apply video effect: " + effect.GetEffectType().ToString());
                                }
                            }
                        }
                    }

                    if (flip)
                    {
                        VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(data, width, height);
                    }
                }

                // AForge handlers see the frame after CPU effects, in the flipped orientation when
                // flip is set.
                OnAForgeData(data, width, height, format);

                // The copy is taken after effects, so barcode reading and the bitmap event work on
                // the processed pixels.
                Marshal.Copy(data, lastFrameBytes, 0, dataSize);
                if (frameBarcodeReader != null)
                {
                    frameBarcodeReader.Process(lastFrameBytes, width, height);
                }

                if (videoFrameBufferEvent != null)
                {
                    bool preventDefault = false;

                    VideoFrameBufferEventArgs bufferArgs = new VideoFrameBufferEventArgs(data, dataSize, width, height, stride, RAWImageColorSpaceHelper.ToColorSpace(format), this.currentVideoFrameRate, startTime, stopTime, startTime, ref preventDefault, streamType);
                    videoFrameBufferEvent(this, bufferArgs);
                    // UpdateData means the handler wrote into data, so lastFrameBytes is copied
                    // again to match the changed buffer.
                    if (bufferArgs.UpdateData)
                    {
                        Marshal.Copy(data, lastFrameBytes, 0, dataSize);
                    }
                }

                if (this.rUMTJIIpsd != null)
                {
                    try
                    {
                        // The bitmap is kept between frames and replaced only when the width,
                        // height or pixel format changes. The old bitmap is disposed first.
                        if (lastFrameBitmap == null || lastFrameBitmap.Width != width || lastFrameBitmap.Height != height || lastFrameBitmap.PixelFormat != format)
                        {
                            if (lastFrameBitmap != null)
                            {
                                lastFrameBitmap.Dispose();
                                lastFrameBitmap = null;
                            }

                            lastFrameBitmap = new Bitmap(width, height, format);
                        }

                        VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(lastFrameBytes, width, height, format, ref lastFrameBitmap, false);

                        bool preventDefault = false;
                        VideoFrameBitmapEventArgs bitmapArgs = new VideoFrameBitmapEventArgs(ref lastFrameBitmap, this.currentVideoFrameRate, ref preventDefault, startTime, stopTime, streamType);
                        rUMTJIIpsd(this, bitmapArgs);

                        // When the handler sets UpdateData, the bitmap's pixels are written back
                        // into the unmanaged buffer, so GPU effects and the WPF event see those
                        // changes.
                        if (bitmapArgs.UpdateData)
                        {
                            VisioForge.Shared.MFP.ImageHelper.BitmapToIntPtr(lastFrameBitmap, data, width, height, format);
                        }
                    }
                    catch (Exception bitmapEx)
                    {
                        this.Logger?.Debug("OnVideoFrameBitmap: " + bitmapEx.Message);
                    }
                }

                // GPU processing runs when GPU effects are enabled, a chroma key is set or
                // dxEffectsProcessor holds any effect. Its errors are logged at Error level rather
                // than Debug.
                if (Video_Effects_GPU_Enabled || ChromaKey != null || dxEffectsProcessor.Count() > 0)
                {
                    try
                    {
                        dxEffectsProcessor.ProcessRGB24(data, dataSize, width, height, startTime);
                    }
                    catch (Exception gpuProcEx)
                    {
                        this.Logger?.Error(gpuProcEx.Message);
                    }
                }

                if (this.videoFrameBufferWPFEvent != null)
                {
                    // WPF handlers receive a separate unmanaged copy rather than the frame buffer
                    // itself. The copy is allocated once and then resized to each frame's byte
                    // count.
                    if (videoFrameBufferCopy == IntPtr.Zero)
                    {
                        videoFrameBufferCopy = Marshal.AllocCoTaskMem(dataSize);
                    }
                    else
                    {
                        videoFrameBufferCopy = Marshal.ReAllocCoTaskMem(videoFrameBufferCopy, dataSize);
                    }

                    VisioForge.Shared.WIN32.Win32API.CopyMemory(videoFrameBufferCopy, data, dataSize);

                    bool preventDefault = false;
                    VideoFrameBufferEventArgs e8 = new VideoFrameBufferEventArgs(videoFrameBufferCopy, dataSize, width, height, stride, RAWImageColorSpaceHelper.ToColorSpace(format), this.currentVideoFrameRate, startTime, stopTime, startTime, ref preventDefault, streamType);
                    videoFrameBufferWPFEvent(this, e8);
                }

                // Restores the caller's orientation after the last stage has run.
                if (flip)
                {
                    VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(data, width, height);
                }

                frameInProgress = false;
            }
            catch (Exception e2)
            {
                // Exceptions are logged at Debug level and not rethrown, so the frame source never
                // sees a failure from this method.
                this.Logger?.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Copies the motion detector's native matrix into a managed array and raises
        /// motionDetectedEvent with that array and the similarity value. An empty length or a null
        /// buffer is ignored, and any exception is swallowed.
        /// </summary>
        private void MotionCB(object sender, MotionDetectionInternalEventArgs e)
        {
            try
            {
                if (e.BufferLen == 0)
                {
                    return;
                }

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // The array is reused while its length matches, so a handler that keeps it will
                // see its contents overwritten by later calls.
                if (motionMatrixBytes == null || motionMatrixBytes.Length != e.BufferLen)
                {
                    motionMatrixBytes = new byte[e.BufferLen];
                }

                Marshal.Copy(e.Buffer, motionMatrixBytes, 0, e.BufferLen);
                motionDetectedEvent?.Invoke(this, new MotionDetectionEventArgs(e.Similarity, motionMatrixBytes));
            }
            catch
            {
            }
        }
    }
}
