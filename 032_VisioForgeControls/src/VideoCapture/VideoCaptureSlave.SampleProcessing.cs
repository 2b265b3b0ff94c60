/*
 * Handles per-frame callbacks from sample grabbers on the main video source and two
 * picture-in-picture sources. Each callback receives a native RGB24 buffer and edits it in place
 * before it continues downstream. The main callback also drives separate-capture file rotation by
 * time or by file size and resizes the preview. It then runs effects, filters, barcode reading and
 * face tracking before giving the frame to subscribed buffer, bitmap, WPF and 32-bit handlers.
 * Managed buffers, bitmaps and a native 32-bit block are kept in fields and reused across frames,
 * and they are reallocated when the frame size changes. Handlers' edits reach the native buffer
 * only when they set UpdateData.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Class describes SubCapture object
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region DSMedia Callback
        /// <summary>
        /// Main-source callback. It sets mainSampleInProgress for the length of the call and
        /// updates the separate-capture bookkeeping on every sample. Then, for captured frames that
        /// have a buffer and a nonzero size, it runs the processing chain on e.Buffer. If any step
        /// throws, the outer catch ends the call silently, so neither the closing flip nor the
        /// reset of mainSampleInProgress runs for that sample.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSampleProcessing(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                this.mainSampleInProgress = true;

                // Tags the frame so that handlers shared with the PIP callbacks, which set "PIP1"
                // and "PIP2", can tell which source a frame came from.
                e.SourceName = "Main";

                // The frame interval is learned from the first two samples only. The first sample
                // stores its time in milliseconds, and the second stores the difference. For
                // example, 1.000 s and then 1.040 s give firstSampleTimeMs = 1000 and frameIntervalMs = 40.
                // Once frameIntervalMs is nonzero, this block never runs again. If the first two
                // samples share a time, the difference stays 0 and learning continues.
                if (this.frameIntervalMs == 0)
                {
                    // A first sample stamped at exactly 0 s leaves firstSampleTimeMs at 0, so the
                    // next sample is taken as the first instead. With samples at 0.000, 0.040 and
                    // 0.080 s, firstSampleTimeMs becomes 40 and frameIntervalMs becomes 40 on the
                    // third sample.
                    if (this.firstSampleTimeMs == 0)
                    {
                        this.firstSampleTimeMs =
                            (int)(e.SampleTime * 1000);
                    }
                    else
                    {
                        // The (int) cast truncates each time to whole milliseconds before the
                        // subtraction, so 1.0004 s and 1.0409 s give 1000 and 1040, an interval of
                        // 40.
                        this.frameIntervalMs =
                            (int)(e.SampleTime * 1000) -
                            firstSampleTimeMs;
                    }
                }

                // Rotation starts only once an interval is known, because elapsed time is counted
                // by adding frameIntervalMs per sample rather than by reading a clock. This
                // bookkeeping runs before the capture status check below, so it is applied to
                // every sample, captured or not.
                if (this.separateCaptureRunning && this.frameIntervalMs > 0)
                {
                    if (SeparateCapture_Mode ==
                        VFSeparateCaptureMode.TimeInterval ||
                        SeparateCapture_Mode ==
                        VFSeparateCaptureMode.FileSize)
                    {
                        if (SeparateCapture_Mode ==
                            VFSeparateCaptureMode.TimeInterval)
                        {
                            if (!this.separateCapturePaused)
                            {
                                // Paused samples add no time, but the threshold check below still
                                // runs. With a 40 ms interval and a threshold of 10000, the switch
                                // happens on the 251st counted sample, because 10040 is the first
                                // total strictly above 10000.
                                this.separateCaptureElapsedMs += frameIntervalMs;
                            }

                            if (this.separateCaptureElapsedMs >
                                SeparateCapture_TimeThreshold)
                            {
                                // The timestamp comes from the wall clock, not from the sample
                                // time, so two switches within the same second would produce the
                                // same name.
                                var date = DateTime.Now;
                                var newdatestr = date.ToString("yyyy-MM-dd HH-mm-ss");

                                // The path is built by hand from the directory, base name, a
                                // space, the timestamp and the extension. With Output_Filename
                                // "C:\rec\cam.mp4" at 2:05:09 PM, this gives "C:\rec\cam
                                // 2024-01-31 14-05-09.mp4". The "HH" pattern is a 24-hour clock.
                                var filename = Path.GetDirectoryName(this.Output_Filename) +
                                               "\\" +
                                               Path.GetFileNameWithoutExtension(Output_Filename) +
                                               " " +
                                               newdatestr +
                                               Path.GetExtension(Output_Filename);
                                // Keeps the first character and collapses doubled backslashes in
                                // the rest. When the directory is a root such as "C:\", the join
                                // above yields "C:\\cam ..." and this turns it into "C:\cam ...".
                                // A leading "\\" of a network path survives because its first
                                // backslash is set aside.
                                filename = filename.Substring(0, 1) + filename.Substring(1).Replace("\\\\", "\\");

                                // The stored name is the file whose length the FileSize branch
                                // reads.
                                separateCaptureFilename = filename;

                                // In this mode the switch is called directly on the callback
                                // thread, while the FileSize branch hands it to vfEventWorker
                                // asynchronously.
                                this.SeparateCapture_ChangeFilenameOnTheFly(filename);

                                // Reset to zero after the switch, so any time above the threshold
                                // is dropped and not carried over: a total of 10040 becomes 0, not
                                // 40.
                                this.separateCaptureElapsedMs = 0;
                            }
                        }
                        else
                        {
                            if (!this.separateCapturePaused)
                            {
                                // In FileSize mode the counter only paces the disk check, and
                                // paused samples neither count nor trigger a check.
                                this.separateCaptureElapsedMs += this.frameIntervalMs;

                                // The file length is read about once per half second of counted
                                // frame time. With a 40 ms interval that is every 13th sample,
                                // when the total first reaches 520.
                                if (this.separateCaptureElapsedMs > 500)
                                {
                                    // Reset before the file is read, so a throw from FileInfo
                                    // still restarts the pacing for the next half second.
                                    this.separateCaptureElapsedMs = 0;

                                    // separateCaptureFilename must name an existing file here, because
                                    // FileInfo.Length throws when the file is absent. The outer
                                    // catch would then swallow the whole frame.
                                    FileInfo file = new FileInfo(separateCaptureFilename);

                                    // The comparison is strict, so a file exactly at the threshold
                                    // does not trigger a switch.
                                    if (file.Length >
                                        SeparateCapture_FileSizeThreshold)
                                    {
                                        var date = DateTime.Now;
                                        var newdatestr =
                                            date.ToString("yyyy-MM-dd HH-mm-ss");
                                        // The new name is built the same way as in the
                                        // time-interval branch: directory, base name, a space, the
                                        // timestamp and the extension.
                                        var str = 
                                            Path.GetDirectoryName(Output_Filename) +
                                            "\\" +
                                            Path.GetFileNameWithoutExtension(
                                                Output_Filename
                                                ) +
                                            " " +
                                            newdatestr +
                                            Path.GetExtension(
                                                Output_Filename
                                                );

                                        // Updated at once, before the asynchronous switch runs, so
                                        // the next size check already reads the new name.
                                        this.separateCaptureFilename = str;

                                        // BeginInvoke posts SeparateCaptureDelegateMethod with the
                                        // new name to vfEventWorker and returns without waiting,
                                        // so the callback does not wait for the switch.
                                        this.vfEventWorker.BeginInvoke(
                                            new SeparateCaptureDelegate(
                                                this.
                                                    SeparateCaptureDelegateMethod
                                                ),
                                            str
                                            );
                                    }
                                }
                            }
                        }
                    }
                }

                // Frames are processed only while the status is Captured. This return also clears
                // mainSampleInProgress, and it comes before the first flip, so the buffer needs no
                // restoring.
                if (e.Buffer == IntPtr.Zero ||
                    Status != VFVideoCaptureStatus.Captured ||
                    e.Width == 0 ||
                    e.Height == 0)
                {
                    mainSampleInProgress = false;
                    return;
                }

                int w, h;

                // The chained assignments record the size of the latest frame that passed the
                // check above in the lastFrame and outputVideo fields.
                w = lastFrameWidth =
                    outputVideoWidth =
                    e.Width;

                h = lastFrameHeight =
                    outputVideoHeight =
                    e.Height;

                // The frame is treated as 24-bit RGB throughout, and every handler event, bitmap
                // and conversion below uses this format.
                this.lastFramePixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                PixelFormat format = PixelFormat.Format24bppRgb;

                // Reused across frames and reallocated only when the native length changes, so a
                // stream of steady size allocates once.
                if (this.mainFrameBuffer == null ||
                    this.mainFrameBuffer.Length !=
                    e.BufferLen)
                {
                    this.mainFrameBuffer =
                        new byte[e.BufferLen];
                }

                // Flipped here and again near the end. Two flips cancel, so the buffer leaves in
                // its incoming layout, and every step between them sees the flipped one.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(
                    e.Buffer,
                    e.Width,
                    e.Height);

                if (this.dsMainScreen != null)
                {
                    // The renderer is told about a new input size only when the size changes. The
                    // redraw is posted with BeginInvoke, so the callback does not wait for
                    // videoRendererWindow, and the empty catch keeps a failed resize from dropping
                    // the frame.
                    if (this.dsMainScreen.VideoInWidth != w ||
                        this.dsMainScreen.VideoInHeight != h)
                    {
                        try
                        {
                            this.dsMainScreen.VideoInWidth = w;

                            this.dsMainScreen.VideoInHeight = h;

                            if (this.videoRendererWindow != null)
                            {
                                this.videoRendererWindow.BeginInvoke(
                                    new ScreenUpdateDelegate(
                                        this.
                                            ScreenUpdateDelegateMethod));
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (this._trialMode > 0)
                {
                    // Runs only when _trialMode is positive. It works on the flipped native buffer
                    // before any handler or effect sees it.
                    YS2DkM7z2ajR3Jx4gnf(this.tvMatrix, 120, 30, e.Buffer, w, h, 0, 0);
                }

                // These subscribers get the native pointer itself, before effects and filters, so
                // anything they write goes straight into the frame. The timestamp is truncated to
                // int milliseconds, so 12.3456 s becomes 12345.
                if (this.onVideoFrameBufferOriginalHandlers != null)
                {
                    var ev =
                        new VideoFrameBufferIntPtrEventArgs(
                            e.Buffer,
                            e.BufferLen,
                            w,
                            h,
                            format,
                            (long)(int)(e.SampleTime * 1000),
                            0,
                            e.SourceName
                            );

                    this.onVideoFrameBufferOriginalHandlers(this, ev);
                }

                // Chroma key, motion detection, effects and filters run in place on e.Buffer in
                // this order, and only when Video_Sample_Grabber_UseForVideoEffects is set.
                if (this.Video_Sample_Grabber_UseForVideoEffects)
                {
                    if (this.chromaKeyFilter != null)
                    {
                        #region Chromakey

                        streamBufferRecorder_Source_OnPreviewSampleChroma(e.Buffer);

                        #endregion
                    }

                    if (this.previewMotionDetector != null)
                    {
                        #region Motion detector
                        streamBuffer_Source_OnPreviewSampleMotionDetection(e.Buffer);

                        #endregion
                    }

                    if (this.mfpEffectsProcessor != null &&
                        this.Video_Effects_Enabled)
                    {
                        #region Video Effects
                        

                        // Effects run in list order, each on the output of the one before it.
                        for (int i = 0; i < videoEffectList.Count; i++)
                        {
                            if (videoEffectList[i].Enabled)
                            {
                                // An effect applies when the sample time in milliseconds lies
                                // inside its StartTime to StopTime window, ends included, or when
                                // both values are 0, which makes it always on. For StartTime 5000
                                // and StopTime 10000, a sample at 7.5 s (7500) gets the effect and
                                // one at 10.001 s does not.
                                if ((videoEffectList[i].StartTime <=
                                     e.SampleTime * 1000 &&
                                     videoEffectList[i].StopTime
                                     >= e.SampleTime * 1000) ||
                                    ((videoEffectList[i].StartTime == 0 &&
                                      videoEffectList[i].StopTime == 0))
                                    )
                                {
                                    try
                                    {
                                        mfpEffectsProcessor.ProcessEffect(e.Buffer, w, h, 0, videoEffectList[i], TimeSpan.FromMilliseconds((int)(e.SampleTime * 1000)), 0);
                                    }
                                    catch
                                    {
                                        // A failing effect is logged and skipped, and the loop
                                        // goes on to the next one.
                                        _logger.Error("Unable to apply video effect: " + videoEffectList[i].Type);
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    // ApplyFilters takes e by reference and runs after the effects list.
                    ApplyFilters(ref e);
                }

                // The managed copy is taken after all in-place processing, so the barcode reader
                // and the buffer handlers below see the processed frame.
                Marshal.Copy(
                    e.Buffer,
                    this.mainFrameBuffer,
                    0,
                    e.BufferLen);

                if (this.Video_Sample_Grabber_UseForVideoEffects)
                {
                    #region Barcode reader
                    // Runs on the managed copy, after effects and filters, and only under the same
                    // flag as the effects.
                    if (this.barcodeReaderVF != null)
                    {
                        this.barcodeReaderVF.Process(
                                            this.mainFrameBuffer, 
                                            w,
                                            h); 
                    }
                    #endregion
                }

                // Face tracking depends only on FaceTracking_Enabled, not on
                // Video_Sample_Grabber_UseForVideoEffects, and it receives the event args rather
                // than the managed copy.
                if (this.FaceTracking_Enabled)
                {
                    #region FaceTracking
                    source_OnPreviewSampleFaceDetection(e);

                    #endregion
                }

                // Handlers receive the managed copy by reference. Their edits reach the native
                // frame only if UpdateData ends up set, and then the whole array is copied back
                // over e.Buffer.
                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool updateData = false;
                    var ev =
                        new VideoFrameBufferEventArgs(
                            ref this.mainFrameBuffer,
                            w,
                            h,
                            format,
                            (long)(int)(e.SampleTime * 1000),
                            0,
                            ref updateData,
                            e.SourceName);

                    this.onVideoFrameBufferHandlers(this, ev);

                    if (ev.UpdateData)
                    {
                        Marshal.Copy(
                            this.mainFrameBuffer,
                            0,
                            e.Buffer,
                            e.BufferLen
                            );
                    }
                }

                if (this.onVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        // The bitmap is kept across frames and rebuilt only when its size or
                        // format differs. The old bitmap is disposed first, so its resources are
                        // released before the new one is allocated.
                        if (this.mainFrameBitmap == null ||
                            this.mainFrameBitmap.Width !=
                            w ||
                            this.mainFrameBitmap.Height != h ||
                            this.mainFrameBitmap.PixelFormat !=
                            format
                            )
                        {

                            if (this.mainFrameBitmap != null)
                            {
                                this.mainFrameBitmap.Dispose();
                                this.mainFrameBitmap = null;
                            }

                            this.mainFrameBitmap =
                                new Bitmap(w, h, format);
                        }

                        // Filled from mainFrameBuffer, which holds any changes the buffer handlers
                        // made, even if they left UpdateData unset.
                        VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(this.mainFrameBuffer, w,
                            h, format, ref mainFrameBitmap);

                        var ya = false;

                        // Unlike the buffer events, this timestamp skips the int cast, and the
                        // same value is passed twice.
                        var ev =
                            new VideoFrameBitmapEventArgs(
                                ref mainFrameBitmap,
                                ref ya,
                                (long)(e.SampleTime *
                                  1000),
                                (long)(e.SampleTime *
                                  1000),
                                e.SourceName
                                );

                        this.onVideoFrameBitmapHandlers(this, ev);

                        if (ev.UpdateData)
                        {
                            // Writes the bitmap straight into the native buffer. mainFrameBuffer
                            // is not updated here.
                            VisioForge.Shared.MFP.ImageHelper.BitmapToIntPtr(this.mainFrameBitmap, e.Buffer, w, h, format);
                        }
                    }
                    catch (Exception exx)
                    {
                        // Bitmap errors are logged, and the rest of the chain still runs.
                        _logger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.rY0f3ubpwi() + exx.Message);
                    }
                }

                if (this.onVideoFrameBufferWPFHandlers != null)
                {
                    // The managed copy is refreshed because the bitmap handler above may have
                    // rewritten e.Buffer. Without this, onVideoFrameBufferWPFHandlers would receive the earlier
                    // frame.
                    Marshal.Copy(
                        e.Buffer,
                        this.mainFrameBuffer,
                        0,
                        e.BufferLen
                        );

                    // WPF handlers get 0 for both timestamps.
                    bool updateData = false;
                    var ev =
                        new VideoFrameBufferEventArgs(
                            ref this.mainFrameBuffer,
                            w,
                            h,
                            format,
                            0,
                            0,
                            ref updateData,
                            e.SourceName);

                    this.onVideoFrameBufferWPFHandlers(this, ev);

                    if (ev.UpdateData)
                    {
                        Marshal.Copy(
                            this.mainFrameBuffer,
                            0,
                            e.Buffer,
                            e.BufferLen);
                    }
                }

                // && binds tighter than ||. This block runs when GPU processing is enabled with
                // dsOpenCL set, or whenever onVideoFrameBuffer32Handlers is set.
                if (OpenCL_Enabled && this.dsOpenCL != null ||
                    this.onVideoFrameBuffer32Handlers != null)
                {
                    // The 32-bit stage keeps a managed array and a native block, each w*h*4 bytes:
                    // for 640x480 that is 1,228,800 bytes. The managed array is reallocated
                    // whenever its length differs.
                    if (this.rgb32FrameBuffer == null ||
                        this.rgb32FrameBuffer.Length !=
                        w * h * 4)
                    {
                        this.rgb32FrameBuffer =
                            new byte[w * h * 4];
                    }

                    if (
                        this.rgb32FramePointer == IntPtr.Zero ||
                        this.rgb32FrameSize != w * h * 4
                        )
                    {
                        // On a size change the old native block is freed before a new one is
                        // allocated, so one block is held at a time, and it persists across
                        // frames.
                        if (this.rgb32FramePointer != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(this.rgb32FramePointer);
                        }

                        this.rgb32FrameSize = w * h * 4;
                        this.rgb32FramePointer =
                            Marshal.AllocHGlobal(
                                this.rgb32FrameSize);
                    }

                    // Converts the processed RGB24 frame into the native block, then copies it
                    // into the managed array that OpenCL and the 32-bit handlers use.
                    VisioForge.Shared.MFP.MFP.RGB24ToRGB32(e.Buffer, rgb32FramePointer, w, h);
                    Marshal.Copy(rgb32FramePointer, rgb32FrameBuffer, 0,
                        rgb32FrameSize);

                    if (OpenCL_Enabled &&
                        this.dsOpenCL != null)
                    {
                        // CheckBuffers is given the managed array and the frame size on every
                        // sample, before any processing.
                        this.dsOpenCL.CheckBuffers(
                            rgb32FrameBuffer,
                            new System.Drawing.Size(
                                e.Width,
                                e.Height));

                        // With no OpenCL effects, ProcessImage and its conversion back are
                        // skipped, and this stage leaves e.Buffer unchanged.
                        if (dsOpenCL.Effects.Count() > 0)
                        {
                            dsOpenCL.ProcessImage(
                                rgb32FrameBuffer,
                                e.Buffer,
                                e.Width,
                                e.Height
                                );

                            // When there are no 32-bit handlers, the managed 32-bit array is
                            // pushed back through the native block and converted to RGB24 into
                            // e.Buffer here. Otherwise that conversion waits until after the
                            // handlers below.
                            if (this.onVideoFrameBuffer32Handlers == null)
                            {
                                Marshal.Copy(
                                    rgb32FrameBuffer,
                                    0,
                                    this.rgb32FramePointer,
                                    rgb32FrameSize);

                                VisioForge.Shared.MFP.MFP.RGB32ToRGB24(this.rgb32FramePointer, e.Buffer, w, h);
                            }
                        }
                    }

                    if (this.onVideoFrameBuffer32Handlers != null)
                    {
                        bool updateData = false;
                        // The 32-bit event reports Format32bppArgb and passes the sample time in
                        // milliseconds twice.
                        var ev =
                            new VideoFrameBufferEventArgs(
                                ref this.rgb32FrameBuffer,
                                w,
                                h,
                                PixelFormat.Format32bppArgb,
                                (long)(e.SampleTime * 1000),
                                (long)(e.SampleTime * 1000),
                                ref updateData,
                                e.SourceName);

                        this.onVideoFrameBuffer32Handlers(
                            this, ev);

                        // The frame is written back when a handler sets UpdateData, and also
                        // whenever OpenCL is enabled with dsOpenCL set, whether or not a handler
                        // asked for it.
                        if (ev.UpdateData ||
                            OpenCL_Enabled &&
                            this.dsOpenCL != null)
                        {
                            Marshal.Copy(
                                this.rgb32FrameBuffer,
                                0,
                                this.rgb32FramePointer,
                                rgb32FrameSize);

                            VisioForge.Shared.MFP.MFP.RGB32ToRGB24(this.rgb32FramePointer, e.Buffer, w, h);
                        }
                    }
                }

                // Undoes the flip from the start, so the frame moves downstream in its incoming
                // layout.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(
                    e.Buffer,
                    e.Width,
                    e.Height);

                this.mainSampleInProgress = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// PIP1 callback. It is a lighter pipeline with no effects, preview resizing or separate
        /// capture, and it serves only the shared buffer and bitmap handlers. The sender parameter
        /// is named e and the event args o. It returns at once when neither handler list has
        /// subscribers, so an idle PIP source costs no copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPIP1SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            try
            {
                if (this.onVideoFrameBufferHandlers == null &&
                    this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // Set before the checks so that handlers shared with the main callback can tell
                // this source apart.
                o.SourceName = "PIP1";

                // Returns before the flip, so the buffer needs no restoring.
                if (o.Buffer == IntPtr.Zero ||
                    Status != VFVideoCaptureStatus.Captured ||
                    o.Width == 0 ||
                    o.Height == 0)
                    return;

                // Flipped here and restored by the same call at the end.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(
                    o.Buffer,
                    o.Width,
                    o.Height);

                // pip1FrameBuffer is separate from the main buffer and from PIP2's, so the three
                // callbacks never write the same managed array.
                if (this.pip1FrameBuffer == null ||
                    this.pip1FrameBuffer.Length !=
                    o.BufferLen)
                {
                    this.pip1FrameBuffer =
                        new byte[o.BufferLen];
                }

                // Given the early return at the top, this condition holds whenever execution
                // reaches it, so the frame is always copied here.
                if (this.onVideoFrameBufferHandlers != null ||
                    this.onVideoFrameBitmapHandlers != null)
                {
                    Marshal.Copy(
                        o.Buffer,
                        this.pip1FrameBuffer,
                        0,
                        o.BufferLen);
                }

                // Same write-back rule as on the main path: edits reach o.Buffer only if
                // UpdateData is set.
                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool updated = false;
                    var ev =
                        new VideoFrameBufferEventArgs(
                            ref this.pip1FrameBuffer,
                            o.Width,
                            o.Height,
                            PixelFormat.Format24bppRgb,
                            (long)(int)(o.SampleTime * 1000),
                            0,
                            ref updated,
                            o.SourceName
                            );

                    this.onVideoFrameBufferHandlers(
                        this,
                        ev);

                    if (ev.UpdateData)
                    {
                        Marshal.Copy(
                            this.pip1FrameBuffer,
                            0,
                            o.Buffer,
                            o.BufferLen
                            );
                    }
                }

                if (this.onVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        // Reused across frames. Because the format is fixed, the bitmap is
                        // disposed and rebuilt only when the PIP frame size changes.
                        if (this.pip1FrameBitmap == null ||
                            this.pip1FrameBitmap.Width !=
                            o.Width ||
                            this.pip1FrameBitmap.Height !=
                            o.Height ||
                            this.pip1FrameBitmap.PixelFormat !=
                            PixelFormat.Format24bppRgb
                            )
                        {
                            if (this.pip1FrameBitmap != null)
                            {
                                this.pip1FrameBitmap.Dispose();
                                this.pip1FrameBitmap = null;
                            }

                            this.pip1FrameBitmap = new Bitmap(
                                o.Width, o.Height,
                                PixelFormat.Format24bppRgb);
                        }

                        // Built from pip1FrameBuffer after the buffer handlers have run, so it
                        // carries their edits even if UpdateData stayed false.
                        VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(
                            this.pip1FrameBuffer,
                            o.Width,
                            o.Height,
                            PixelFormat.Format24bppRgb,
                            ref pip1FrameBitmap
                            );

                        var y = false;

                        VideoFrameBitmapEventArgs ev =
                            new VideoFrameBitmapEventArgs(
                                ref pip1FrameBitmap,
                                ref y,
                                (long)(o.SampleTime *
                                  1000),
                                (long)(o.SampleTime *
                                  1000),
                                o.SourceName
                                );

                        this.onVideoFrameBitmapHandlers(
                            this,
                            ev);

                        if (ev.UpdateData)
                        {
                            // Bitmap edits are written into the native buffer. pip1FrameBuffer is
                            // not refreshed, and nothing later in this call reads it.
                            VisioForge.Shared.MFP.ImageHelper.BitmapToIntPtr(
                                this.pip1FrameBitmap,
                                o.Buffer,
                                o.Width,
                                o.Height,
                                PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged, and the closing flip still runs.
                        _logger.Error(
                            AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.
                                rY0f3ubpwi() + ex.Message);
                    }
                }

                // Restores the incoming layout before the frame moves on.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// PIP2 callback. It follows the same flow as OnPIP1SampleProcessing but uses its own pip2
        /// buffer and bitmap, so the two picture-in-picture sources never share storage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPIP2SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            try
            {
                if (this.onVideoFrameBufferHandlers == null &&
                    this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // The tag lets shared handlers tell this frame apart from "Main" and "PIP1"
                // frames.
                o.SourceName = "PIP2";

                // Returns before any flip or copy when the frame is empty or capture is not
                // running.
                if (o.Buffer == IntPtr.Zero ||
                    Status != VFVideoCaptureStatus.Captured ||
                    o.Width == 0 ||
                    o.Height == 0)
                    return;

                // Flipped here and flipped back at the end of the try block.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(
                    o.Buffer,
                    o.Width,
                    o.Height);

                // Reallocated only when the native length changes.
                if (this.pip2FrameBuffer == null ||
                    this.pip2FrameBuffer.Length !=
                    o.BufferLen)
                {
                    this.pip2FrameBuffer =
                        new byte[o.BufferLen];
                }

                // As in PIP1, the early return at the top means this copy always runs once
                // execution gets here.
                if (this.onVideoFrameBufferHandlers != null ||
                    this.onVideoFrameBitmapHandlers != null)
                {
                    Marshal.Copy(
                        o.Buffer,
                        pip2FrameBuffer,
                        0,
                        o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool updated = false;
                    var ev =
                        new VideoFrameBufferEventArgs(
                            ref this.pip2FrameBuffer,
                            o.Width,
                            o.Height,
                            PixelFormat.Format24bppRgb,
                            (long)(int)(o.SampleTime * 1000),
                            0,
                            ref updated,
                            o.SourceName
                            );

                    this.onVideoFrameBufferHandlers(this, ev);

                    // Handler edits are copied back over o.Buffer only when UpdateData is set.
                    if (ev.UpdateData)
                    {
                        Marshal.Copy(
                            this.pip2FrameBuffer,
                            0, o.Buffer,
                            o.BufferLen);
                    }
                }

                if (this.onVideoFrameBitmapHandlers != null)
                {
                    try
                    {
                        // The bitmap is rebuilt only when the PIP2 frame size changes, with the
                        // previous one disposed first.
                        if (this.pip2FrameBitmap == null ||
                            this.pip2FrameBitmap.Width !=
                            o.Width ||
                            this.pip2FrameBitmap.Height !=
                            o.Height ||
                            this.pip2FrameBitmap.PixelFormat !=
                            PixelFormat.Format24bppRgb)
                        {
                            if (this.pip2FrameBitmap != null)
                            {
                                this.pip2FrameBitmap.Dispose();
                                this.pip2FrameBitmap = null;
                            }

                            this.pip2FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // Filled from pip2FrameBuffer, including any edits the buffer handlers
                        // made to it.
                        VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(
                            this.pip2FrameBuffer,
                            o.Width,
                            o.Height,
                            PixelFormat.Format24bppRgb,
                            ref pip2FrameBitmap
                            );

                        bool u = false;

                        VideoFrameBitmapEventArgs ev =
                            new VideoFrameBitmapEventArgs(
                                ref this.pip2FrameBitmap,
                                ref u,
                                (long)(o.SampleTime * 1000),
                                (long)(o.SampleTime * 1000),
                                o.SourceName
                                );

                        this.onVideoFrameBitmapHandlers(
                            this,
                            ev);

                        // Bitmap edits are written straight into the native buffer.
                        if (ev.UpdateData)
                        {
                            VisioForge.Shared.MFP.ImageHelper.BitmapToIntPtr(
                                this.pip2FrameBitmap,
                                o.Buffer,
                                o.Width,
                                o.Height,
                                PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged, and processing continues to the closing flip.
                        _logger.Error(
                            M05dVYHkQWykylpwUmO() + ex.Message);
                    }
                }

                // Restores the incoming layout of the PIP2 frame.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(
                    o.Buffer,
                    o.Width,
                    o.Height);
            }
            catch
            {
            }
        }
        #endregion
    }
}
