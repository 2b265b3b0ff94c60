/*
 * Connects the video-effects DirectShow filter to the player's graph, copies motion-detection and
 * chroma-key settings into it, and handles the callbacks raised by that filter and by the four
 * audio sample grabbers. AddVideoEffects creates dsVideoEffects against dsFilterGraph, subscribes
 * the frame and motion handlers, pushes the current property values and then attaches every effect
 * held in FEffectList. MotionDetection_Update and AForge_Motion_Detection_UpdateSettings later
 * copy changed properties onto those live objects. FrameBufferCB24 is the main video path: it
 * records frame size and format, feeds the AForge detector, copies the frame into
 * FCurrentFrameBuffer and raises VideoFrameBuffer and VideoFrameBitmap. FrameBufferCB32 acts only
 * with the MadVR renderer, copying frames into WPFMap, while the audio callbacks tag each buffer
 * with its stream index 1 to 4 before raising AudioFrameBuffer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;
using Point = System.Drawing.Point;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Media player - slave
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Video Effects
        /// <summary>
        /// Used internally to add Video Effects filter to graph
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddVideoEffects()
        {
            // res becomes true only after every step has finished. The explicit returns below
            // report an initialization failure without logging, while any exception is caught,
            // logged with a generic message and also reported as false.
            var res = false;
            try
            {
                // The filter is stored in the field before initialization, so the update methods
                // and callbacks in this class all reach this same instance.
                dsVideoEffects = new DSVideoEffectsPro();

                if (!InitVideoEffectsPro(dsVideoEffects, this.dsFilterGraph))
                {
                    return false;
                }

                if (!InitVideoEffectsProInterface(dsVideoEffects))
                {
                    return false;
                }

                // Only the last flag passed to ApplyMotionFlags differs between the branches. It
                // is true for MadVR, which is also the only case where FrameBufferCB32 is
                // subscribed; every other renderer gets the 24-bit callback alone.
                if (this.Video_Renderer == VFVideoRenderer.MadVR)
                {
                    ApplyMotionFlags(dsVideoEffects, this.Video_Effects_Enabled, false, false, true, true);
                    dsVideoEffects.OnBufferEvent24 += FrameBufferCB24;
                    dsVideoEffects.OnBufferEvent32 += FrameBufferCB32;
                }
                else
                {
                    ApplyMotionFlags(dsVideoEffects, this.Video_Effects_Enabled, false, false, true, false);
                    dsVideoEffects.OnBufferEvent24 += FrameBufferCB24;
                }

                dsVideoEffects.MotionAppHandle = IntPtr.Zero;

                // These are the same motion properties that MotionDetection_Update copies. Values
                // set before the filter exists are therefore applied here when the graph is built.
                dsVideoEffects.MotionEnabled = this.MotionDetection_Enabled;
                dsVideoEffects.MotionRed = this.MotionDetection_Compare_Red;
                dsVideoEffects.MotionGreen = this.MotionDetection_Compare_Green;
                dsVideoEffects.MotionBlue = this.MotionDetection_Compare_Blue;

                dsVideoEffects.MotionGrayscale = this.MotionDetection_Compare_Greyscale;
                dsVideoEffects.MotionCHLEnabled = this.MotionDetection_Highlight_Enabled;
                dsVideoEffects.MotionCHLColor = this.MotionDetection_Highlight_Color;
                dsVideoEffects.MotionCHLThreshold = this.MotionDetection_Highlight_Threshold;
                dsVideoEffects.MotionMatrixWidth = this.MotionDetection_Matrix_Width;
                dsVideoEffects.MotionMatrixHeight = this.MotionDetection_Matrix_Height;

                dsVideoEffects.MotionFrameInterval = this.MotionDetection_FrameInterval;
                dsVideoEffects.MotionDropFrames = this.MotionDetection_DropFrames_Enabled;
                dsVideoEffects.MotionDropFramesThreshold = this.MotionDetection_DropFrames_Threshold;

                // Removing the handler before adding it keeps exactly one MotionCB registration on
                // the filter.
                dsVideoEffects.OnMotionEvent -= MotionCB;
                dsVideoEffects.OnMotionEvent += MotionCB;
                // Motion_Update runs after all Motion* values are assigned and after the handler
                // is attached, so it applies the complete set in one batch.
                dsVideoEffects.Motion_Update();

                dsVideoEffects.ChromaThresholdHigh = this.FChromaKeyContrastHigh;
                dsVideoEffects.ChromaThresholdLow = this.FChromaKeyContrastLow;
                dsVideoEffects.ChromaColorMode = this.FChromaKeyColor;
                dsVideoEffects.ChromaImageFilename = this.ChromaKey_ImageFilename;
                // UpdateChroma is called only after both thresholds, the color mode and the image
                // filename are set.
                UpdateChroma(dsVideoEffects);

                // Effects already held in FEffectList are attached to the new filter's effects
                // interface in list order. An empty list adds nothing.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    AddEffectHandler(GetEffectsInterface(dsVideoEffects), FEffectList[i].smp);
                }

                res = true;
            }
            catch
            {
                // Only the generic resource message is logged, not the exception itself, and res
                // stays false.
                Logger.Error(Resources.Resources.Unable_to_create_effects_filter);
            }

            return res;
        }

        /// <summary>
        /// Used internally to update motion detection settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MotionDetection_Update()
        {
            // Does nothing until AddVideoEffects has created the filter and its interface is
            // available. Until then the new values live only in the player properties, and
            // AddVideoEffects picks them up from there.
            if (dsVideoEffects != null)
            {
                if (dsVideoEffects.IntfAvailable)
                {
                    dsVideoEffects.MotionEnabled = this.MotionDetection_Enabled;
                    dsVideoEffects.MotionGrayscale = this.MotionDetection_Compare_Greyscale;
                    dsVideoEffects.MotionRed = this.MotionDetection_Compare_Red;
                    dsVideoEffects.MotionGreen = this.MotionDetection_Compare_Green;
                    dsVideoEffects.MotionBlue = this.MotionDetection_Compare_Blue;

                    dsVideoEffects.MotionFrameInterval = this.MotionDetection_FrameInterval;
                    dsVideoEffects.MotionDropFrames = this.MotionDetection_DropFrames_Enabled;
                    dsVideoEffects.MotionDropFramesThreshold = this.MotionDetection_DropFrames_Threshold;

                    dsVideoEffects.MotionCHLEnabled = this.MotionDetection_Highlight_Enabled;
                    dsVideoEffects.MotionCHLColor = this.MotionDetection_Highlight_Color;
                    dsVideoEffects.MotionCHLThreshold = this.MotionDetection_Highlight_Threshold;
                    dsVideoEffects.MotionMatrixWidth = this.MotionDetection_Matrix_Width;
                    dsVideoEffects.MotionMatrixHeight = this.MotionDetection_Matrix_Height;

                    // Motion_Update is called last, so the filter picks up every value assigned
                    // above at once.
                    dsVideoEffects.Motion_Update();
                }
            }
        }

        /// <summary>
        /// Used internally to create AForge.NET motion detector
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddAForgeMotionDetector()
        {
            // Any existing detector is cleaned and released first, so calling this again rebuilds
            // the detector from the current settings. If detection is disabled, FAFMotDet is left
            // null, and OnAForgeData then skips every frame.
            if (FAFMotDet != null)
            {
                FAFMotDet.Clean();
                FAFMotDet = null;
            }

            if (AForge_Motion_Detection_Enabled)
            {
                // Every AForge_Motion_Detection_* setting is copied once at creation. Later
                // changes reach the detector only through AForge_Motion_Detection_UpdateSettings.
                FAFMotDet = new AFMotionDetector
                         {
                             DetectorType = AForge_Motion_Detection_DetectorType,
                             DifferenceThreshold = AForge_Motion_Detection_DifferenceThreshold,
                             GridHeight = AForge_Motion_Detection_GridHeight,
                             GridWidth = AForge_Motion_Detection_GridWidth,
                             HighlightColor = AForge_Motion_Detection_HighlightColor,
                             HighlightMotionGrid = AForge_Motion_Detection_HighlightMotionGrid,
                             HighlightMotionRegions = AForge_Motion_Detection_HighlightMotionRegions,
                             KeepObjectsEdges = AForge_Motion_Detection_KeepObjectsEdges,
                             MinObjectsHeight = AForge_Motion_Detection_MinObjectsHeight,
                             MinObjectsWidth = AForge_Motion_Detection_MinObjectsWidth,
                             MotionAmountToHighlight = AForge_Motion_Detection_MotionAmountToHighlight,
                             ProcessorType = AForge_Motion_Detection_ProcessorType,
                             SuppressNoise = AForge_Motion_Detection_SuppressNoise
                         };

                // The unsubscribe is a no-op on a new instance. It guarantees that
                // AFMotionDetected is registered exactly once.
                FAFMotDet.OnMotionDetection -= AFMotionDetected;
                FAFMotDet.OnMotionDetection += AFMotionDetected;
                // InitMotionDetector runs after the handler is attached, so no detection event can
                // be missed.
                InitMotionDetector(FAFMotDet);
            }
        }

        /// <summary>
        /// Used internally to update AForge.NET motion detector settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AForge_Motion_Detection_UpdateSettings()
        {
            // This method only updates a detector that already exists and never creates one.
            // Turning detection on after the graph was built needs AddAForgeMotionDetector.
            if (FAFMotDet != null)
            {
                FAFMotDet.DetectorType = AForge_Motion_Detection_DetectorType;
                FAFMotDet.DifferenceThreshold = AForge_Motion_Detection_DifferenceThreshold;
                FAFMotDet.GridHeight = AForge_Motion_Detection_GridHeight;
                FAFMotDet.GridWidth = AForge_Motion_Detection_GridWidth;
                FAFMotDet.HighlightColor = AForge_Motion_Detection_HighlightColor;
                FAFMotDet.HighlightMotionGrid = AForge_Motion_Detection_HighlightMotionGrid;
                FAFMotDet.HighlightMotionRegions = AForge_Motion_Detection_HighlightMotionRegions;
                FAFMotDet.KeepObjectsEdges = AForge_Motion_Detection_KeepObjectsEdges;
                FAFMotDet.MinObjectsHeight = AForge_Motion_Detection_MinObjectsHeight;
                FAFMotDet.MinObjectsWidth = AForge_Motion_Detection_MinObjectsWidth;
                FAFMotDet.MotionAmountToHighlight = AForge_Motion_Detection_MotionAmountToHighlight;
                FAFMotDet.ProcessorType = AForge_Motion_Detection_ProcessorType;
                FAFMotDet.SuppressNoise = AForge_Motion_Detection_SuppressNoise;
            }
        }
        #endregion

        #region COM callback

        /// <summary>
        /// Called from FrameBufferCB24 on each 24-bit frame. The frame is passed by reference to
        /// the detector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAForgeData(ref VideoFrameBufferEventArgs2 data)
        {
            if (this.FAFMotDet != null)
            {
                // The enabled flag is checked on every frame, so clearing it pauses processing
                // without destroying the detector.
                if (AForge_Motion_Detection_Enabled)
                {
                    FAFMotDet.ProcessFrame(ref data);
                }
            }
        }

        /// <summary>
        /// Handles audio stream 1, the only stream that also drives the VU meter, and only while
        /// Audio_VUMeter_Enabled is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AudioFrameCB1(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // A null buffer is ignored entirely, so neither the meter nor subscribers see that
            // sample.
            if (e.Buffer != IntPtr.Zero)
            {
                if (this.dsVUMeter != null)
                {
                    if (this.Audio_VUMeter_Enabled)
                    {
                        this.dsVUMeter.ComputeFFT(e.Buffer, e.BufferLen);
                    }
                }

                if (AudioFrameBuffer != null)
                {
                    // Sample rate, channels and bit depth are read from the matching grabber
                    // rather than from the event. The 1 identifies the stream to subscribers.
                    var args = new AudioFrameBufferEventArgs(e.Buffer,
                                                            e.BufferLen,
                                                            dsAudioSampleGrabber1.SampleRate,
                                                            dsAudioSampleGrabber1.Channels,
                                                            dsAudioSampleGrabber1.BitsPerSample,
                                                            1, e.SampleTime, e.AudioFormat);
                    AudioFrameBuffer(this, args);
                }
            }
        }

        /// <summary>
        /// Same as stream 1 but without the VU meter. The format comes from grabber 2 and the
        /// stream index is 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AudioFrameCB2(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (e.Buffer != IntPtr.Zero)
            {
                if (AudioFrameBuffer != null)
                {
                    var args = new AudioFrameBufferEventArgs(e.Buffer,
                                                            e.BufferLen,
                                                            dsAudioSampleGrabber2.SampleRate,
                                                            dsAudioSampleGrabber2.Channels,
                                                            dsAudioSampleGrabber2.BitsPerSample,
                                                            2, e.SampleTime, e.AudioFormat);
                    AudioFrameBuffer(this, args);
                }
            }
        }

        /// <summary>
        /// Stream 3 variant. The format comes from grabber 3 and the index is 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AudioFrameCB3(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (e.Buffer != IntPtr.Zero)
            {
                if (AudioFrameBuffer != null)
                {
                    var args = new AudioFrameBufferEventArgs(e.Buffer,
                                                            e.BufferLen,
                                                            dsAudioSampleGrabber3.SampleRate,
                                                            dsAudioSampleGrabber3.Channels,
                                                            dsAudioSampleGrabber3.BitsPerSample,
                                                            3, e.SampleTime, e.AudioFormat);
                    AudioFrameBuffer(this, args);
                }
            }
        }

        /// <summary>
        /// Stream 4 variant. The format comes from grabber 4 and the index is 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AudioFrameCB4(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (e.Buffer != IntPtr.Zero)
            {
                if (AudioFrameBuffer != null)
                {
                    var args = new AudioFrameBufferEventArgs(e.Buffer,
                                                            e.BufferLen,
                                                            dsAudioSampleGrabber4.SampleRate,
                                                            dsAudioSampleGrabber4.Channels,
                                                            dsAudioSampleGrabber4.BitsPerSample,
                                                            4, e.SampleTime, e.AudioFormat);
                    AudioFrameBuffer(this, args);
                }
            }
        }

        /// <summary>
        /// Subscribed only for MadVR. It copies raw 32-bit frames into the shared WPFMap and then
        /// signals WPF handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrameBufferCB32(object sender, VideoFrameBufferEventArgs2 e)
        {
            // Any exception is swallowed, and that frame is simply skipped.
            try
            {
                if (e.Buffer != IntPtr.Zero)
                {
                    if (Video_Renderer == VFVideoRenderer.MadVR)
                    {
                        // Frames that arrive while the player is neither playing nor paused are
                        // dropped. A zero WPFMap also drops them.
                        if ((this.Status == VisioForge.Types.VFMediaPlayerStatus.Playing) | (this.Status == VisioForge.Types.VFMediaPlayerStatus.Paused))
                        {
                            if (this.WPFMap != IntPtr.Zero)
                            {
                                // Copies the whole frame into the shared WPF map without a bounds
                                // check. The mapping must be at least e.BufferLen bytes long.
                                DSHelper.CopyMemory(this.WPFMap, e.Buffer, e.BufferLen);

                                // Handlers are signalled only after the copy has finished, so they
                                // read a complete frame from WPFMap.
                                if (WPFNewFrameArrivedHandlers != null)
                                {
                                    WPFNewFrameArrivedHandlers(this, new EventArgs());
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Main 24-bit frame path. Any exception outside the inner bitmap block is swallowed and
        /// that frame is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrameBufferCB24(object sender, VideoFrameBufferEventArgs2 e)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // Width, height and pixel format are stored in fields for use elsewhere, and kept
                // in locals for this call.
                var w = FCurrentFrameWidth = e.Width;
                var h = FCurrentFrameHeight = e.Height;
                var pf = FCurrentFrameFormat = e.PixelFormat;

                // When dsVMREventID is positive, the raw frame is also drawn into the graph
                // through DrawUncImage at fixed coordinates.
                if (dsVMREventID > 0)
                {
                    DSHelper.DrawUncImage(dsFilterGraph, 120, 30, e.Buffer, w, h);
                }

                // The AForge detector receives the frame before it is copied. The copy and the
                // events below therefore see the buffer in whatever state detection leaves it.
                OnAForgeData(ref e);

                // The managed array is reused across frames and reallocated only when the frame
                // size changes. For example, 640x480 RGB24 with no padding needs 921600 bytes each
                // time.
                if (FCurrentFrameBuffer == null || FCurrentFrameBuffer.Length != e.BufferLen)
                {
                    FCurrentFrameBuffer = new byte[e.BufferLen];
                }

                // Copies the whole frame (e.BufferLen bytes) into the array sized to match.
                Marshal.Copy(e.Buffer, FCurrentFrameBuffer, 0, e.BufferLen);

                // When neither event has subscribers, the work ends here after the copy.
                if ((this.VideoFrameBitmap != null) || (this.VideoFrameBuffer != null))
                {
                    if (this.VideoFrameBuffer != null)
                    {
                        bool dontSaveAFrame = false;
                        // Stride is derived as BufferLen / height, for example 921600 / 480 = 1920
                        // = 640 × 3. Start and stop times in 100-ns units are divided by 10000 to
                        // give milliseconds. A zero height would throw here, and the outer catch
                        // would swallow it.
                        this.VideoFrameBuffer(this, new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, w, h, e.BufferLen / h, RAWImageColorSpace.RGB24, 0, e.StartTime / 10000, e.StopTime / 10000, ref dontSaveAFrame, VFVideoStreamType.Unknown));
                    }

                    if (this.VideoFrameBitmap != null)
                    {
                        bool dontSaveAFrame = false;

                        try
                        {

                            // FCurrentFrame is reused across frames. It is disposed and recreated
                            // only when width, height or pixel format changes, for example after
                            // switching to a stream of a different resolution.
                            if (FCurrentFrame != null)
                            {
                                if ((FCurrentFrame.Width != w) || (FCurrentFrame.Height != h) || (FCurrentFrame.PixelFormat != pf))
                                {
                                    FCurrentFrame.Dispose();
                                    FCurrentFrame = null;
                                }
                            }

                            if (FCurrentFrame == null)
                            {
                                FCurrentFrame = new Bitmap(w, h, pf);
                            }

                            // The bitmap is filled from FCurrentFrameBuffer, the managed copy made
                            // above, and not from the native buffer.
                            VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(FCurrentFrameBuffer, w, h, pf, ref FCurrentFrame, true);
                            // Subscribers receive the shared bitmap by reference. It is
                            // overwritten on the next frame, so handlers that keep the image must
                            // clone it.
                            this.VideoFrameBitmap(this, new VideoFrameBitmapEventArgs(ref FCurrentFrame, ref dontSaveAFrame));
                        }
                        catch (Exception ex)
                        {
                            // Bitmap callback failures are logged only in debug mode and otherwise
                            // pass silently.
                            if (Debug_Mode)
                            {
                                Logger.Error("Video callback failed: " + ex.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        #region COM callback (Motion)

        /// <summary>
        /// Raised by the effects filter. It copies the native buffer into FMotionBuffer and reports
        /// it to MotionDetected together with the similarity value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MotionCB(object sender, MotionDetectionInternalEventArgs e)
        {
            try
            {
                // An empty or null buffer ends the callback without raising MotionDetected.
                if (e.BufferLen == 0)
                {
                    return;
                }

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // The array is reused and reallocated only when the length changes. Subscribers
                // get it by reference, and the next callback overwrites it.
                if (FMotionBuffer == null || FMotionBuffer.Length != e.BufferLen)
                {
                    FMotionBuffer = new byte[e.BufferLen];
                }

                Marshal.Copy(e.Buffer, FMotionBuffer, 0, e.BufferLen);
                if (MotionDetected != null)
                {
                    MotionDetected(this, new MotionDetectionEventArgs(e.Similarity, ref FMotionBuffer));
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
