/*
 * Per-frame sample-grabber callback that works on 24-bit RGB pixels in place, plus a helper that
 * builds wipe transition definitions. VideoFrameBufferCB24SG turns a 32-bit ARGB frame into a
 * 24-bit copy, flips it, and runs a fixed sequence over it: original-frame handler, overlay draw,
 * motion detection, timed effects, AForge hook, barcode reader, progress, buffer and bitmap
 * handlers, GPU effects, and a WPF copy. At the end it flips the buffer again and, for ARGB input,
 * writes the pixels back into the caller's buffer. Frames from the first stream get the full
 * sequence. Other streams get only the flips and their own effects. MadeWipeTransition turns a
 * Transition into a TransitionDefinition, adding only parameters that differ from their defaults.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    using VisioForge.Controls.VideoEdit.Timeline.Timeline;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    using Color = System.Drawing.Color;
    using RAWImageColorSpaceHelper = VisioForge.Controls.VideoCapture.VideoCaptureCore.RAWImageColorSpaceHelper;

    /// <summary>
    ///     Video editing library. Allows you to modify a source video by applying effects or watermarks to it. Output a new
    ///     video as a result.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Private fields

        /// <summary>
        /// Image stride.
        /// </summary>
        private int FImageStride;

        #endregion

        #region Private methods

        /// <summary>
        /// Processes one grabbed frame in place and never throws: any failure is sent to the
        /// logger. Fields such as processedFrameCount, grabbedFrameBuffer, lastProgressPercent and
        /// the reused unmanaged buffers carry state from one frame to the next.
        /// </summary>
        private void VideoFrameBufferCB24SG(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // Only first-stream frames count as raw output: they update the grabbed-frame
                // fields, progress and the user events. Second and third stream frames skip all of
                // that.
                var isRawOutput = e.SourceStream == VFVideoStreamType.First;

                // For 24-bit input this is the same object as e, so every later write to
                // bufferData.Buffer edits the caller's memory directly.
                var bufferData = e;

                // copy image to output format
                if (e.PixelFormat != PixelFormat.Format24bppRgb)
                {
                    // Any format other than 24bpp RGB or 32bpp ARGB leaves the frame untouched and
                    // skips all processing, including the frame count.
                    if (e.PixelFormat != PixelFormat.Format32bppArgb)
                    {
                        return;
                    }

                    // The copy keeps e's size, time and stream, but is marked 24bpp so every later
                    // stage treats it as RGB24.
                    bufferData = new SampleGrabberBufferCBEventArgs(e) { PixelFormat = PixelFormat.Format24bppRgb };

                    // The conversion buffer is allocated once at width*height*3 bytes and then
                    // reused. For example, 640x480 gives 921600 bytes.
                    if (this.rgb24Buffer == IntPtr.Zero)
                    {
                        this.rgb24Buffer = Marshal.AllocCoTaskMem(e.Width * e.Height * 3);
                    }

                    // Fills rgb24Buffer from the ARGB pixels. From here on, all processing edits
                    // rgb24Buffer rather than e.Buffer until the final write-back.
                    MFP.RGB32ToRGB24(e.Buffer, this.rgb24Buffer, e.Width, e.Height);

                    bufferData.Buffer = this.rgb24Buffer;
                    bufferData.BufferLen = e.Width * e.Height * 3;
                }

                int width;
                int height;
                int stride;
                PixelFormat pixelFormat;

                // The width, height, stride and pixel format set in either branch are used by the
                // effects pass and every later stage.
                if (isRawOutput)
                {
                    // This count is passed to each effect as its frame number, so only
                    // first-stream frames advance it.
                    this.processedFrameCount++;

                    // decoration user bitmap
                    if (this.dsGIFEncoder != null)
                    {
                        this.dsGIFEncoder.OnBuffer(sender, bufferData);
                    }

                    // Records the latest raw frame size in the grabbed and input fields, and its
                    // stride in FImageStride. The pixel format is always recorded as RGB24,
                    // because the frame was converted above.
                    width = this.grabbedFrameWidth = this.inputVideoWidth = bufferData.Width;
                    height = this.grabbedFrameHeight = this.inputVideoHeight = bufferData.Height;
                    stride = this.FImageStride = bufferData.Stride;
                    pixelFormat = this.grabbedPixelFormat = PixelFormat.Format24bppRgb;

                    // actualize buffer for effects
                    if (this.grabbedFrameBuffer == null || this.grabbedFrameBuffer.Length != bufferData.BufferLen)
                    {
                        // Reallocated only when the byte length changes, so frames of the same
                        // size reuse one managed array.
                        this.grabbedFrameBuffer = new byte[bufferData.BufferLen];
                    }

                    // This flip runs only when VMl3t5oERh is null. The flip at the end of the
                    // method runs on every frame.
                    if (this.VMl3t5oERh == null)
                    {
                        MFP.FlipHorizontalRGB24(bufferData.Buffer, bufferData.Width, bufferData.Height);
                    }

                    // Handlers here see the frame before any effect is applied. Their canUpdate
                    // flag is never read back.
                    if (this.videoFrameBufferOriginalEvent != null)
                    {
                        var canUpdate = false;
                        var frameBufferArgs = new VideoFrameBufferEventArgs(
                            bufferData.Buffer,
                            bufferData.BufferLen,
                            width,
                            height,
                            ImageHelper.GetStrideRGB(width, pixelFormat),
                            RAWImageColorSpaceHelper.ToColorSpace(pixelFormat),
                            this.Video_FrameRate,
                            bufferData.SampleTime,
                            bufferData.SampleTime,
                            bufferData.SampleTime,
                            ref canUpdate,
                            bufferData.SourceStream);

                        this.videoFrameBufferOriginalEvent(this, frameBufferArgs);
                    }

                    // Draws the 120x30 RGB24 image qYEWq049G at the top-left corner (0,0) of the
                    // frame, directly into the frame buffer.
                    if (this.JrdKAw1u1j > 0)
                    {
                        MFP.Draw_RGB24OnRGB24S(
                            this.qYEWq049G,
                            120,
                            30,
                            ImageHelper.GetStrideRGB24(120),
                            bufferData.Buffer,
                            width,
                            height,
                            stride,
                            0,
                            0);
                    }

                    // video frame detection
                    if (this.mfpDetector != null)
                    {
                        this.ProcessMotion(bufferData.Buffer);
                    }
                }
                else
                {
                    // Non-raw streams take their size, stride and format from the buffer as it
                    // arrives. They are flipped here on every frame.
                    width = bufferData.Width;
                    height = bufferData.Height;
                    stride = bufferData.Stride;
                    pixelFormat = bufferData.PixelFormat;

                    MFP.FlipHorizontalRGB24(bufferData.Buffer, bufferData.Width, bufferData.Height);
                }

                // effects
                if (this.Video_Effects_Enabled)
                {
                    // The whole effect pass runs under videoEffectsLock. Effects run in list
                    // order, each on the output of the previous one.
                    lock (this.videoEffectsLock)
                    {
                        for (var i = 0; i < this.videoEffectList.Count; i++)
                        {
                            // An effect applies only to the stream it was assigned to, so each
                            // frame sees only its own stream's effects.
                            if (!this.videoEffectList[i].Enabled || this.videoEffectList[i].Stream != bufferData.SourceStream)
                            {
                                continue;
                            }

                            // StartTime and StopTime are in milliseconds, while SampleTime is in
                            // seconds, hence the x1000. For example, SampleTime 2.5 gives 2500, so
                            // an effect with a 2000–3000 window applies and both bounds count as
                            // inside.
                            var inTimeRange = this.videoEffectList[i].StartTime <= bufferData.SampleTime * 1000 && this.videoEffectList[i].StopTime >= bufferData.SampleTime * 1000;
                            // An effect with both times set to zero applies to the whole timeline.
                            var alwaysOn = this.videoEffectList[i].StartTime == 0 && this.videoEffectList[i].StopTime == 0;
                            if (!inTimeRange && !alwaysOn)
                            {
                                continue;
                            }

                            try
                            {
                                MFPVideoEffectsProcessor processor;

                                // Each stream has its own effects processor. A processor that is
                                // null makes its stream's effects do nothing.
                                switch (this.videoEffectList[i].Stream)
                                {
                                    case VFVideoStreamType.First:
                                        processor = this.mfpEffectsProcessorFirst;
                                        break;
                                    case VFVideoStreamType.Second:
                                        processor = this.mfpEffectsProcessorSecond;
                                        break;
                                    case VFVideoStreamType.Third:
                                        processor = this.mfpEffectsProcessorThird;
                                        break;
                                    default:
                                        // This throw sits inside the per-effect try, so an unknown
                                        // stream value is only logged and the loop moves on to the
                                        // next effect.
                                        throw new ArgumentOutOfRangeException("Wrong VFVideoStreamType value.");
                                }

                                if (processor != null)
                                {
                                    processor.ProcessEffect(
                                        bufferData.Buffer,
                                        width,
                                        height,
                                        stride,
                                        this.videoEffectList[i],
                                        TimeSpan.FromSeconds(bufferData.SampleTime),
                                        this.processedFrameCount);
                                }
                            }
                            catch
                            {
                                // A failed effect is logged by its type and skipped. The remaining
                                // effects still run on this frame.
                                this.coreLogger?.Error(@"Unable to apply video effect: " + this.videoEffectList[i].GetEffectType().ToString());
                            }
                        }
                    }
                }

                if (isRawOutput)
                {
                    // Runs after the effects, so the AForge hook sees the processed frame.
                    this.OnAForgeData(ref bufferData);

                    // grabbedFrameBuffer now holds a managed copy of the processed frame. The
                    // barcode reader and the bitmap event read this copy.
                    Marshal.Copy(bufferData.Buffer, this.grabbedFrameBuffer, 0, bufferData.BufferLen);

                    if (this.vfBarcodeReader != null)
                    {
                        this.vfBarcodeReader.Process(this.grabbedFrameBuffer, width, height);
                    }

                    // position
                    if (this.Mode == VFVideoEditMode.Standard
                        && (this.dsMediaSeeking == null || this.GetOutputFormat() == VFVideoEditOutputFormat.AnimatedGIF)
                        && this.progressEvent != null)
                    {
                        var timeStamp = TimeSpan.FromSeconds(bufferData.SampleTime);
                        // Progress is the sample time as a share of the timeline length, truncated
                        // to a whole percent. For example, 30 s of a 120 s timeline gives 25.
                        var progress = (int)(timeStamp.TotalMilliseconds / this.timelineDuration.TotalMilliseconds * 100d);
                        // Progress is reported only when it rises, so repeated or backward
                        // timestamps do not re-raise it, and 0% is never sent.
                        if (progress > this.lastProgressPercent)
                        {
                            this.lastProgressPercent = progress;
                            if (this.lastProgressPercent > 0)
                            {
                                // BeginInvoke posts the report to the progress worker, so the
                                // frame thread does not wait for the progress handler.
                                this.progressEventWorker.BeginInvoke(
                                    new Action<int>(this.progressEventWorker.ProgressDelegateMethodFF),
                                    new object[] { progress });
                            }
                        }
                    }

                    // The handler gets a pointer to the live frame, so its edits go into the
                    // output. The managed copy is refreshed only if it sets UpdateData.
                    if (this.videoFrameBufferEvent != null)
                    {
                        var updateData = false;
                        var frameBufferArgs = new VideoFrameBufferEventArgs(
                            bufferData.Buffer,
                            bufferData.BufferLen,
                            width,
                            height,
                            ImageHelper.GetStrideRGB(width, pixelFormat),
                            RAWImageColorSpaceHelper.ToColorSpace(pixelFormat),
                            this.Video_FrameRate,
                            e.SampleTime,
                            e.SampleTime,
                            e.SampleTime,
                            ref updateData,
                            e.SourceStream);

                        this.videoFrameBufferEvent(this, frameBufferArgs);

                        if (frameBufferArgs.UpdateData)
                        {
                            Marshal.Copy(bufferData.Buffer, this.grabbedFrameBuffer, 0, bufferData.BufferLen);
                        }
                    }

                    if (this.videoFrameBitmapEvent != null)
                    {
                        try
                        {
                            // The cached bitmap is kept while size and format match. Otherwise it
                            // is disposed and recreated before the frame is copied into it.
                            if (this.grabbedFrameBitmap == null
                                || this.grabbedFrameBitmap.Width != width
                                || this.grabbedFrameBitmap.Height != height
                                || this.grabbedFrameBitmap.PixelFormat != pixelFormat)
                            {
                                if (this.grabbedFrameBitmap != null)
                                {
                                    this.grabbedFrameBitmap.Dispose();
                                    this.grabbedFrameBitmap = null;
                                }

                                this.grabbedFrameBitmap = new Bitmap(width, height, pixelFormat);
                            }

                            // The bitmap is filled from grabbedFrameBuffer, so it includes any
                            // refresh made after the buffer event above.
                            ImageHelper.ByteArrayToBitmap(this.grabbedFrameBuffer, width, height, pixelFormat, ref this.grabbedFrameBitmap, false);

                            bool dataModified = false;
                            var vframeBitmapArgs = new VideoFrameBitmapEventArgs(ref this.grabbedFrameBitmap, this.Video_FrameRate, ref dataModified, bufferData.SampleTime, bufferData.SampleTime, e.SourceStream);
                            this.videoFrameBitmapEvent(this, vframeBitmapArgs);
                            // Edits to the bitmap reach the output frame only when the handler
                            // sets UpdateData. Nothing refreshes grabbedFrameBuffer afterward.
                            if (vframeBitmapArgs.UpdateData)
                            {
                                ImageHelper.BitmapToIntPtr(this.grabbedFrameBitmap, bufferData.Buffer, width, height, pixelFormat);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.coreLogger?.Error($"OnVideoFrameBitmap: {ex}");
                        }
                    }

                    // GPU video effects
                    if (this.Video_Effects_GPU_Enabled || this.ChromaKey != null || this.tXvKaGk7fT.Count() > 0)
                    {
                        try
                        {
                            // Runs when GPU effects or a chroma key are set, or when tXvKaGk7fT
                            // holds entries. It works on the live buffer, and any failure is
                            // logged and skipped.
                            this.tXvKaGk7fT.ProcessRGB24(
                                bufferData.Buffer,
                                bufferData.BufferLen,
                                width,
                                height,
                                TimeSpan.FromSeconds(e.SampleTime));
                        }
                        catch (Exception ex)
                        {
                            this.coreLogger?.Error(ex.Message);
                        }
                    }

                    if (this.videoFrameBufferWPFEvent != null)
                    {
                        // Allocated once at the first frame's byte length and reused for later
                        // frames.
                        if (this.wpfFrameBuffer == IntPtr.Zero)
                        {
                            this.wpfFrameBuffer = Marshal.AllocCoTaskMem(bufferData.BufferLen);
                        }

                        // The WPF handler gets a separate copy. Nothing is copied back from it, so
                        // edits it makes never reach the output frame.
                        ImageHelper.CopyMemory(this.wpfFrameBuffer, bufferData.Buffer, bufferData.BufferLen);

                        var updateVFrameData = false;
                        var frameBufferArgs = new VideoFrameBufferEventArgs(
                            this.wpfFrameBuffer,
                            bufferData.BufferLen,
                            width,
                            height,
                            ImageHelper.GetStrideRGB(width, pixelFormat),
                            RAWImageColorSpaceHelper.ToColorSpace(pixelFormat),
                            this.Video_FrameRate,
                            e.SampleTime,
                            e.SampleTime,
                            e.SampleTime,
                            ref updateVFrameData,
                            e.SourceStream);

                        this.videoFrameBufferWPFEvent(this, frameBufferArgs);
                    }
                }

                // Flips the buffer again before it goes back downstream.
                MFP.FlipHorizontalRGB24(bufferData.Buffer, bufferData.Width, bufferData.Height);

                // For ARGB input, the processed 24-bit pixels are widened back into the caller's
                // e.Buffer, so the graph sees every edit.
                if (e.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    MFP.RGB24ToRGB32(this.rgb24Buffer, e.Buffer, e.Width, e.Height);
                }
            }
            catch (Exception ex)
            {
                this.coreLogger?.Error(ex, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Builds a wipe transition that always has a MaskNum. Border parameters are added only
        /// when they differ from their defaults: softness or width above zero, or a colour other
        /// than black.
        /// </summary>
        private static TransitionDefinition MadeWipeTransition(Transition transition)
        {
            TransitionDefinition transitionDefinition = new TransitionDefinition(StandardTransitions.SmtpWipeTransition);
            transitionDefinition.Parameters.Add(new Parameter("MaskNum", transition.GetMaskNumber()));
            if (transition.BorderSoftness > 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("BorderSoftness", transition.BorderSoftness));
            }
            if (transition.BorderWidth > 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("BorderWidth", transition.BorderWidth));
            }
            // The colour parameter is the long sum of 0xFF000000 and the signed ARGB value.
            if (transition.BorderColor != Color.Black)
            {
                transitionDefinition.Parameters.Add(new Parameter("BorderColor",
                    0xFF000000L + transition.BorderColor.ToArgb()));
            }

            var wipeCode = transition.GetWipeCode();
            // Only wipe codes from 101 to 131, inclusive, get offset, replicate and scale
            // parameters. Any other code returns with just the mask and border settings.
            if (wipeCode < 101 || wipeCode > 131)
            {
                return transitionDefinition;
            }

            // Offsets and replicate counts are added only when non-zero.
            if (transition.OffsetX != 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("OffsetX", transition.OffsetX));
            }
            if (transition.OffsetY != 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("OffsetY", transition.OffsetY));
            }
            if (transition.ReplicateX != 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("ReplicateX", transition.ReplicateX));
            }
            if (transition.ReplicateY != 0)
            {
                transitionDefinition.Parameters.Add(new Parameter("ReplicateY", transition.ReplicateY));
            }
            // A scale is added only if it differs from 1 by more than 0.01. For example, 1.005 is
            // left out and 1.02 is added.
            if (Math.Abs(transition.ScaleX - 1d) > 0.01)
            {
                transitionDefinition.Parameters.Add(new Parameter("ScaleX", transition.ScaleX));
            }
            if (Math.Abs(transition.ScaleY - 1d) > 0.01)
            {
                transitionDefinition.Parameters.Add(new Parameter("ScaleY", transition.ScaleY));
            }
            return transitionDefinition;
        }
    }
}
