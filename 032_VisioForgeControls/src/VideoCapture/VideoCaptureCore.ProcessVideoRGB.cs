/*
 * Processes each RGB24 video frame for the preview, capture and streaming paths, changing the
 * native buffer in place. For preview frames it first updates connection state, frame counting,
 * frame-duration measurement and separate-capture file rotation, then returns early if the frame
 * is empty or capture is not running. Each frame then passes through a fixed order of steps:
 * optional flip, the before-effects callback, motion processing, CPU effects with cached
 * pre-rendered logos, OnAForgeData, the buffer and bitmap callbacks, GPU effects, a copied
 * after-effects callback, a managed snapshot, face tracking and a second flip. Merged logo buffers
 * live in the per-stream effects processors, and the two dictionaries record which frame size they
 * were rendered for.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Frame size, per stream, that the merged image logo buffers were last rendered for. When
        /// an incoming frame differs from the stored size, both buffers are freed and rebuilt.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<VFVideoStreamType, Size> _mergedImageLogosSize = new System.Collections.Generic.Dictionary<VFVideoStreamType, Size>();

        /// <summary>
        /// Frame size, per stream, that the merged text logo buffers were last rendered for. It is
        /// checked and updated the same way as the image logo sizes.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<VFVideoStreamType, Size> _mergedTextLogosSize = new System.Collections.Generic.Dictionary<VFVideoStreamType, Size>();

        /// <summary>
        /// Byte size of the native block behind _frameBufferCopy. It is compared with each frame's
        /// dataSize to decide whether the block must be reallocated.
        /// </summary>
        private int _frameBufferCopySize;

        /// <summary>
        /// Process video frame event.
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="dataSize">Data length</param>
        /// <param name="flip">Enables video flip</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        /// <param name="stride">Stride</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="timeStamp">Time stamp</param>
        /// <param name="streamType">Video stream type</param>
        private void ProcessVideoRGB(IntPtr data, int dataSize, bool flip, int width, int height, int stride, TimeSpan startTime, TimeSpan stopTime, TimeSpan timeStamp, VFVideoStreamType streamType)
        {
            // Any exception escaping the steps below is caught at the end and only logged at Debug
            // level, so the rest of that frame's processing is skipped.
            try
            {
                // Connection state, timing, separate capture, on-screen sizing and the
                // unregistered mark are all driven only by preview frames.
                bool isPreview = streamType == VFVideoStreamType.VideoPreview;

                // Marks a frame as in progress. It is cleared on the early return and at the
                // normal end of the method.
                _frameProcessing = true;
                _lastFrameTime = startTime;

                // Every frame handled here is treated as 24-bit RGB. This format is passed to all
                // callbacks, bitmap conversions and stride calculations below.
                PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
                _videoPixelFormat = pixelFormat;

                if (isPreview)
                {
                    _videoWidth = _frameWidth = width;
                    _videoHeight = _frameHeight = height;

                    // Raises OnSourceConnected once, on the first preview frame, with that frame's
                    // size and start time.
                    if (!_sourceConnected)
                    {
                        _sourceConnected = true;
                        OnSourceConnected?.Invoke(this, new SourceConnectedEventArgs(width, height, startTime));
                    }

                    _frameNumber++;

                    // The frame duration is measured once, from the gap between two preview start
                    // times, and then kept. Example: start times 0, 40 ms, 80 ms. The first frame
                    // stores 0, which still counts as unset. The second stores 40 ms. The third
                    // sets the duration to 80 − 40 = 40 ms.
                    if (_frameDuration == TimeSpan.Zero)
                    {
                        if (_previousFrameTime != TimeSpan.Zero)
                        {
                            _frameDuration = startTime - _previousFrameTime;
                        }

                        _previousFrameTime = startTime;
                    }

                    // The frame rate counter is started on the first preview frame it sees and
                    // updated on every later one.
                    if (_frameRateCounter != null)
                    {
                        if (_frameRateCounter.Started)
                        {
                            _frameRateCounter.Update();
                        }
                        else
                        {
                            _frameRateCounter.Start();
                        }
                    }

                    // File rotation needs a measured frame duration, because elapsed time is built
                    // by adding that duration once per preview frame rather than by reading a
                    // clock.
                    if (_separateCaptureActive && _frameDuration.TotalMilliseconds > 0)
                    {
                        // In time mode, a pause stops the elapsed time from growing, but the
                        // threshold is still checked. Example: at 40 ms per frame and a 60 s
                        // threshold, 1500 frames reach exactly 60 s, so the 1501st frame triggers
                        // the switch.
                        if (SeparateCapture_Mode == VFSeparateCaptureMode.ByTime)
                        {
                            if (!_separateCapturePaused)
                            {
                                _separateCaptureElapsed += _frameDuration;
                            }

                            // A new file name is generated here, on the frame thread. The switch
                            // to it is queued to the UI thread with BeginInvoke, so it happens
                            // after this frame returns.
                            if (_separateCaptureElapsed > SeparateCapture_TimeThreshold)
                            {
                                _separateCaptureFilename = GenerateSeparateCaptureFilename();
                                parentControl.BeginInvoke(new SeparateCaptureDelegate(SeparateCaptureDelegateMethod), new object[] { _separateCaptureFilename });
                                _separateCaptureElapsed = TimeSpan.Zero;
                            }
                        }
                        else if (SeparateCapture_Mode == VFSeparateCaptureMode.BySize && !_separateCapturePaused)
                        {
                            // In size mode, the elapsed time only limits how often the file is
                            // checked. At 40 ms per frame, 13 frames (520 ms) pass between size
                            // checks.
                            _separateCaptureElapsed += _frameDuration;

                            if (_separateCaptureElapsed.TotalMilliseconds > 500)
                            {
                                _separateCaptureElapsed = TimeSpan.Zero;

                                // Reads the current output file's length on disk and rotates only
                                // once it exceeds the size threshold.
                                var fileSizeOk = new FileInfo(_separateCaptureFilename).Length > SeparateCapture_FileSizeThreshold;
                                if (fileSizeOk)
                                {
                                    _separateCaptureFilename = GenerateSeparateCaptureFilename();
                                    parentControl.BeginInvoke(new SeparateCaptureDelegate(SeparateCaptureDelegateMethod), new object[] { _separateCaptureFilename });
                                }
                            }
                        }
                    }

                    // Empty data, a zero dimension or a non-working status ends preview processing
                    // here. By this point the counters, timing and separate-capture state have
                    // already been updated.
                    if (data == IntPtr.Zero || Status != VFVideoCaptureStatus.Work || width == 0 || height == 0)
                    {
                        _frameProcessing = false;
                        return;
                    }

                    // The managed snapshot array is reallocated only when the frame's byte size
                    // changes.
                    if (_frameData == null || _frameData.Length != dataSize)
                    {
                        _frameData = new byte[dataSize];
                    }

                    // Flips the native buffer before any callback or effect sees it. The same flip
                    // is repeated near the end of the method.
                    if (flip)
                    {
                        MFP.FlipHorizontalRGB24(data, width, height);
                    }

                    if (dsMainScreen != null)
                    {
                        // When the incoming size differs from the size the screen renderer was set
                        // to, the renderer is given the new size and the screen is refreshed.
                        if (dsMainScreen.VideoInWidth != width || dsMainScreen.VideoInHeight != height)
                        {
                            try
                            {
                                dsMainScreen.VideoInWidth = width;
                                dsMainScreen.VideoInHeight = height;

                                Control control = parentControl;
                                // Invoke blocks this frame thread until the UI thread has run the
                                // screen update. Any failure during the update is swallowed.
                                control?.Invoke(new ScreenUpdateDelegate(ScreenUpdateDelegateMethod), null);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }

                    if (licenseLevel > 0)
                    {
                        // The unregistered mark is 120×30 RGB24 and is drawn at the top-left corner of
                        // the preview frame.
                        MFP.Draw_RGB24OnRGB24S(_tvMatrix, 120, 30, ImageHelper.GetStrideRGB24(120), data, width, height, stride, 0, 0);
                    }
                }
                else if (flip)
                {
                    // Capture and streaming frames get the same initial flip, but none of the
                    // preview-only work.
                    MFP.FlipHorizontalRGB24(data, width, height);
                }

                // Before-effects handlers receive the live native pointer, so any pixels they
                // change are what the effects below work on.
                if (OnVideoFrameBufferBeforeEffects != null)
                {
                    bool updateData = false;
                    var args = new VideoFrameBufferEventArgs(data, dataSize, width, height, ImageHelper.GetStrideRGB(width, pixelFormat), RAWImageColorSpaceHelper.ToColorSpace(pixelFormat), _lockFrameBuffers, startTime, stopTime, timeStamp, ref updateData, streamType);
                    OnVideoFrameBufferBeforeEffects.Invoke(this, args);
                }

                // Motion processing runs only on preview frames and sees the frame before any CPU
                // effects are drawn.
                if (isPreview && mfpMotionDetector != null)
                {
                    ProcessMotion(data);
                }

                // Effects are applied while holding _videoEffectsLock, so the effect list and the
                // processors' logo buffers are not changed by other code using the same lock
                // mid-frame.
                if (Video_Effects_Enabled && videoEffectsList.Count > 0)
                {
                    lock (_videoEffectsLock)
                    {
                        // Static image logos can be rendered once into a 32-bit buffer covering
                        // the whole frame, which is then blended onto every frame. This avoids
                        // drawing each logo on every frame.
                        if (Video_Effects_MergeImageLogos)
                        {
                            MFPVideoEffectsProcessor imageProcessor;
                            // Each stream type has its own effects processor and its own cached
                            // logo buffers. Any other stream value throws, and the outer catch
                            // then abandons the frame.
                            switch (streamType)
                            {
                                case VFVideoStreamType.VideoPreview:
                                    imageProcessor = _previewEffectsProcessor;
                                    break;
                                case VFVideoStreamType.VideoCapture:
                                    imageProcessor = _captureEffectsProcessor;
                                    break;
                                case VFVideoStreamType.VideoStreaming:
                                    imageProcessor = _streamingEffectsProcessor;
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }

                            // Becomes true when at least one enabled, non-animated image logo
                            // targets this stream. Animated logos are never placed in the merged
                            // buffer.
                            bool mergeImageLogos = false;
                            for (int i = 0; i < videoEffectsList.Count; i++)
                            {
                                if (videoEffectsList[i].GetEffectType() != VFVideoEffectType.ImageLogo || !videoEffectsList[i].Enabled || videoEffectsList[i].Stream != streamType)
                                {
                                    continue;
                                }

                                var imageLogo = (VFVideoEffectImageLogo)videoEffectsList[i];
                                if (imageLogo.Animated)
                                {
                                    continue;
                                }

                                // A logo that reports NeedUpdate causes the stream's rendered and
                                // temporary buffers to be freed. The allocation step below then
                                // re-renders every merged logo.
                                if (imageLogo.NeedUpdate)
                                {
                                    if (imageProcessor.RenderedImageLogos != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(imageProcessor.RenderedImageLogos);
                                        imageProcessor.RenderedImageLogos = IntPtr.Zero;
                                    }

                                    if (imageProcessor.ImageMergeTempBuffer != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(imageProcessor.ImageMergeTempBuffer);
                                        imageProcessor.ImageMergeTempBuffer = IntPtr.Zero;
                                    }
                                }

                                if (imageLogo.Enabled)
                                {
                                    mergeImageLogos = true;
                                }
                            }

                            if (mergeImageLogos)
                            {
                                Size logoSize;
                                // A missing entry or a change in frame size also discards both
                                // buffers, because they are sized to the frame.
                                if (!_mergedImageLogosSize.TryGetValue(streamType, out logoSize) || logoSize.Width != width || logoSize.Height != height)
                                {
                                    if (imageProcessor.RenderedImageLogos != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(imageProcessor.RenderedImageLogos);
                                        imageProcessor.RenderedImageLogos = IntPtr.Zero;
                                    }

                                    if (imageProcessor.ImageMergeTempBuffer != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(imageProcessor.ImageMergeTempBuffer);
                                        imageProcessor.ImageMergeTempBuffer = IntPtr.Zero;
                                    }

                                    _mergedImageLogosSize[streamType] = new Size(width, height);
                                }

                                // Both buffers hold 32-bit pixels for the full frame. At four
                                // bytes per pixel, a 640×480 frame needs 640·4·480 = 1,228,800
                                // bytes each.
                                if (imageProcessor.ImageMergeTempBuffer == IntPtr.Zero)
                                {
                                    imageProcessor.ImageMergeTempBuffer = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB32(width) * height);
                                }

                                // Only a freshly allocated, and so empty, rendered buffer triggers
                                // drawing. Later frames reuse it unchanged until a size change or
                                // NeedUpdate frees it.
                                if (imageProcessor.RenderedImageLogos == IntPtr.Zero)
                                {
                                    imageProcessor.RenderedImageLogos = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB32(width) * height);

                                    for (int i = 0; i < videoEffectsList.Count; i++)
                                    {
                                        if (videoEffectsList[i].GetEffectType() != VFVideoEffectType.ImageLogo || !videoEffectsList[i].Enabled || videoEffectsList[i].Stream != streamType)
                                        {
                                            continue;
                                        }

                                        var imageLogo = (VFVideoEffectImageLogo)videoEffectsList[i];
                                        if (imageLogo.Animated)
                                        {
                                            continue;
                                        }

                                        // Each qualifying logo is drawn into the shared rendered
                                        // buffer in list order, using the temporary buffer as
                                        // scratch space.
                                        MFP.AddImageLogo(logger, imageProcessor.RenderedImageLogos, true, imageProcessor.ImageMergeTempBuffer, width, height, stride, ref imageLogo);
                                    }
                                }

                                // Blends the pre-rendered 32-bit logo layer onto the 24-bit frame
                                // at the top-left corner, covering the full frame size.
                                MFP.Draw_RGB32OnRGB24(imageProcessor.RenderedImageLogos, width, height, data, width, height, 0, 0, true);
                            }
                        }

                        // Text logos are merged by the same caching scheme as image logos, with
                        // separate buffers and a separate size dictionary.
                        if (Video_Effects_MergeTextLogos)
                        {
                            MFPVideoEffectsProcessor textProcessor;
                            switch (streamType)
                            {
                                case VFVideoStreamType.VideoPreview:
                                    textProcessor = _previewEffectsProcessor;
                                    break;
                                case VFVideoStreamType.VideoCapture:
                                    textProcessor = _captureEffectsProcessor;
                                    break;
                                case VFVideoStreamType.VideoStreaming:
                                    textProcessor = _streamingEffectsProcessor;
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }

                            // Unlike image logos, text logos are not filtered for animation. Every
                            // enabled text logo on this stream qualifies for merging.
                            bool mergeTextLogos = false;
                            for (int i = 0; i < videoEffectsList.Count; i++)
                            {
                                if (videoEffectsList[i].GetEffectType() != VFVideoEffectType.TextLogo || !videoEffectsList[i].Enabled || videoEffectsList[i].Stream != streamType)
                                {
                                    continue;
                                }

                                var textLogo = (VFVideoEffectTextLogo)videoEffectsList[i];
                                // A text logo reporting NeedUpdate forces the cached text layer to
                                // be freed and rebuilt.
                                if (textLogo.NeedUpdate)
                                {
                                    if (textProcessor.RenderedTextLogos != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(textProcessor.RenderedTextLogos);
                                        textProcessor.RenderedTextLogos = IntPtr.Zero;
                                    }

                                    if (textProcessor.TextMergeTempBuffer != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(textProcessor.TextMergeTempBuffer);
                                        textProcessor.TextMergeTempBuffer = IntPtr.Zero;
                                    }
                                }

                                if (textLogo.Enabled)
                                {
                                    mergeTextLogos = true;
                                }
                            }

                            if (mergeTextLogos)
                            {
                                Size logoSize;
                                if (!_mergedTextLogosSize.TryGetValue(streamType, out logoSize) || logoSize.Width != width || logoSize.Height != height)
                                {
                                    if (textProcessor.RenderedTextLogos != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(textProcessor.RenderedTextLogos);
                                        textProcessor.RenderedTextLogos = IntPtr.Zero;
                                    }

                                    if (textProcessor.TextMergeTempBuffer != IntPtr.Zero)
                                    {
                                        Marshal.FreeCoTaskMem(textProcessor.TextMergeTempBuffer);
                                        textProcessor.TextMergeTempBuffer = IntPtr.Zero;
                                    }

                                    _mergedTextLogosSize[streamType] = new Size(width, height);
                                }

                                if (textProcessor.TextMergeTempBuffer == IntPtr.Zero)
                                {
                                    textProcessor.TextMergeTempBuffer = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB32(width) * height);
                                }

                                if (textProcessor.RenderedTextLogos == IntPtr.Zero)
                                {
                                    // Text is rendered only when the buffer is rebuilt. The
                                    // timeStamp and frame number passed in are those of the frame
                                    // that triggered the rebuild.
                                    textProcessor.RenderedTextLogos = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB32(width) * height);

                                    for (int i = 0; i < videoEffectsList.Count; i++)
                                    {
                                        if (videoEffectsList[i].GetEffectType() != VFVideoEffectType.TextLogo || !videoEffectsList[i].Enabled || videoEffectsList[i].Stream != streamType)
                                        {
                                            continue;
                                        }

                                        var textLogo = (VFVideoEffectTextLogo)videoEffectsList[i];
                                        MFP.AddTextLogo(logger, textProcessor.RenderedTextLogos, true, textProcessor.TextMergeTempBuffer, width, height, ref textLogo, timeStamp, _frameNumber);
                                    }
                                }

                                // Draws the cached text layer over the frame, after any merged
                                // image logos.
                                MFP.Draw_RGB32OnRGB24(textProcessor.RenderedTextLogos, width, height, data, width, height, 0, 0, true);
                            }
                        }

                        // Per-frame effects run in list order, each on the same in-place buffer,
                        // so later effects see the output of earlier ones.
                        for (int i = 0; i < videoEffectsList.Count; i++)
                        {
                            var effect = videoEffectsList[i];
                            if (!effect.Enabled || effect.Stream != streamType)
                            {
                                continue;
                            }

                            // StartTime and StopTime are in milliseconds, compared with the
                            // frame's start time. Example: a window of 1000 to 5000 includes a
                            // frame at 3000 ms and skips one at 6000 ms. A window of 0 and 0
                            // applies the effect to every frame.
                            bool inTimeRange = effect.StartTime <= startTime.TotalMilliseconds && effect.StopTime >= startTime.TotalMilliseconds;
                            bool noTimeRange = effect.StartTime == 0 && effect.StopTime == 0;
                            if (!inTimeRange && !noTimeRange)
                            {
                                continue;
                            }

                            try
                            {
                                // Logo types already handled by the merged buffers are skipped
                                // here, so they are not drawn a second time.
                                if (Video_Effects_MergeImageLogos && effect.GetEffectType() == VFVideoEffectType.ImageLogo)
                                {
                                    continue;
                                }

                                if (Video_Effects_MergeTextLogos && effect.GetEffectType() == VFVideoEffectType.TextLogo)
                                {
                                    continue;
                                }

                                MFPVideoEffectsProcessor processor;
                                // The processor is chosen from the effect's own stream. Because of
                                // the filter above, this always matches the frame's stream.
                                switch (effect.Stream)
                                {
                                    case VFVideoStreamType.VideoPreview:
                                        processor = _previewEffectsProcessor;
                                        break;
                                    case VFVideoStreamType.VideoCapture:
                                        processor = _captureEffectsProcessor;
                                        break;
                                    case VFVideoStreamType.VideoStreaming:
                                        processor = _streamingEffectsProcessor;
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException();
                                }

                                // A stream whose processor has not been created simply skips the
                                // effect.
                                if (processor != null)
                                {
                                    processor.ProcessEffect(data, width, height, stride, effect, startTime, _frameNumber);
                                }
                            }
                            catch
                            {
                                // A failing effect is logged and skipped, and the remaining
                                // effects still run on this frame.
                                logger?.Error("Unable to apply video effect: " + effect.GetEffectType().ToString());
                            }
                        }
                    }
                }

                // Hands the frame, with CPU effects already applied, to OnAForgeData.
                OnAForgeData(data, width, height, pixelFormat);

                // Buffer handlers receive the live pointer after CPU effects. The stride given is
                // computed from width and pixel format, not the stride argument.
                if (OnVideoFrameBuffer != null)
                {
                    bool updateData = false;
                    var args = new VideoFrameBufferEventArgs(data, dataSize, width, height, ImageHelper.GetStrideRGB(width, pixelFormat), RAWImageColorSpaceHelper.ToColorSpace(pixelFormat), _lockFrameBuffers, startTime, stopTime, timeStamp, ref updateData, streamType);
                    OnVideoFrameBuffer.Invoke(this, args);
                }

                // The bitmap handler works on a reused Bitmap rather than the raw buffer. A
                // failure anywhere in this step is logged and does not stop the remaining steps.
                if (OnVideoFrameBitmap != null)
                {
                    try
                    {
                        // The cached bitmap is replaced only when the frame size or pixel format
                        // changes. The old bitmap is disposed first.
                        if (_frameBitmap == null || _frameBitmap.Width != width || _frameBitmap.Height != height || _frameBitmap.PixelFormat != pixelFormat)
                        {
                            if (_frameBitmap != null)
                            {
                                _frameBitmap.Dispose();
                                _frameBitmap = null;
                            }

                            _frameBitmap = new Bitmap(width, height, pixelFormat);
                        }

                        // Copies the current frame pixels into the cached bitmap before the
                        // handler is raised.
                        ImageHelper.ByteArrayToBitmap(data, width, height, pixelFormat, ref _frameBitmap);

                        bool updateData = false;
                        var ba = new VideoFrameBitmapEventArgs(ref _frameBitmap, _lockFrameBuffers, ref updateData, startTime, stopTime, streamType);

                        OnVideoFrameBitmap.Invoke(this, ba);

                        // Pixels are written back into the native frame only when the handler sets
                        // UpdateData. Otherwise drawing on the bitmap has no effect on the video.
                        if (ba.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(_frameBitmap, data, width, height, pixelFormat);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger?.Error(ex.Message);
                    }
                }

                // GPU effects run when GPU effects are enabled, chroma keying is set, or the DX
                // processor already holds effects. A null DX processor makes this step do nothing.
                if (Video_Effects_GPU_Enabled || ChromaKey != null || (dxVideoEffectsProcessor != null && dxVideoEffectsProcessor.Count() > 0))
                {
                    try
                    {
                        // GPU processing runs after all CPU effects and callbacks above, on the
                        // same buffer. Its errors are logged only at Debug level.
                        dxVideoEffectsProcessor?.ProcessRGB24(data, dataSize, width, height, startTime);
                    }
                    catch (Exception ex)
                    {
                        logger?.Debug(ex.Message);
                    }
                }

                if (OnVideoFrameBufferAfterEffects != null)
                {
                    // The copy buffer is allocated at the first frame's data size and grown when a
                    // larger frame arrives.
                    // After-effects handlers receive this copy, and nothing here writes it back
                    // into the frame.
                    if (_frameBufferCopy == IntPtr.Zero || _frameBufferCopySize < dataSize)
                    {
                        // The old block is freed before a larger one is allocated. When frames
                        // shrink, the larger block is kept.
                        if (_frameBufferCopy != IntPtr.Zero)
                        {
                            Marshal.FreeCoTaskMem(_frameBufferCopy);
                        }

                        _frameBufferCopy = Marshal.AllocCoTaskMem(dataSize);
                        _frameBufferCopySize = dataSize;
                    }

                    // Copies the full frame after GPU effects into the side buffer given to the
                    // after-effects handlers.
                    ImageHelper.CopyMemory(_frameBufferCopy, data, dataSize);

                    bool updateData = false;
                    var args = new VideoFrameBufferEventArgs(_frameBufferCopy, dataSize, width, height, ImageHelper.GetStrideRGB(width, pixelFormat), RAWImageColorSpaceHelper.ToColorSpace(pixelFormat), _lockFrameBuffers, startTime, stopTime, timeStamp, ref updateData, streamType);
                    OnVideoFrameBufferAfterEffects.Invoke(this, args);
                }

                // Checked again because the preview-only allocation above is not run for capture
                // or streaming frames.
                if (_frameData == null || _frameData.Length != dataSize)
                {
                    _frameData = new byte[dataSize];
                }

                // Takes a managed snapshot of the fully processed frame, before the second flip,
                // for the frame data processor.
                Marshal.Copy(data, _frameData, 0, dataSize);

                // The frame data processor receives the managed copy, so it cannot change the
                // native frame.
                if (_frameDataProcessor != null)
                {
                    _frameDataProcessor.Process(_frameData, width, height);
                }

                // Face tracking gets the native pointer of the processed frame, still in its
                // flipped orientation.
                if (Face_Tracking != null)
                {
                    ProcessFaceTracking(data, dataSize, width, height, pixelFormat, startTime);
                }

                // Flipping a second time mirrors the buffer back to the orientation it arrived in.
                // Any logos or effects drawn above are mirrored along with it.
                if (flip)
                {
                    MFP.FlipHorizontalRGB24(data, width, height);
                }

                // Cleared only on normal completion. An exception caught below leaves this flag as
                // it was set at the start.
                _frameProcessing = false;
            }
            catch (Exception e)
            {
                // Exceptions from any step not caught on its own, including an unknown stream
                // type, are logged here at Debug level.
                logger?.Debug(e.Message);
            }
        }
    }
}
