// Graph steps and frame handlers of MediaPlayerSlave that its build (BuildGraphAndRun, CreateDVDSource, the audio chain) calls
// and no piece declared, written from their calls; 020's PlayMainPlus steps and the left-out EffectsGrabberInit piece (the same steps
// of another version) are the model.
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave
    {
        private long frameNumber;

        /// <summary>
        /// Adds the video sample grabber the effects work through (Video_Sample_Grabber_UseForVideoEffects): every
        /// frame passes OnVideoGrabberFrame.
        /// </summary>
        private void AddVideoGrabberFilter()
        {
            _videoSampleGrabber = new DSSampleGrabber();
            _videoSampleGrabber.Init(_playerGraph);

            if (!_videoSampleGrabber.InitIntf())
            {
                ClassLogger.Error("Unable to init the video sample grabber.");
                return;
            }

            _videoSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
            _videoSampleGrabber.OneShot = false;
            _videoSampleGrabber.SetMediaType();

            _videoSampleGrabber.OnBufferCB -= OnVideoGrabberFrame;
            _videoSampleGrabber.OnBufferCB += OnVideoGrabberFrame;

            _videoSampleGrabber.MethodToCall = 1;
            _videoSampleGrabber.MediaTypeFilled = false;
            _videoSampleGrabber.ApplyParameters();
        }

        /// <summary>
        /// Adds the Video Effects filter: its 24-bit frames pass OnVideoEffectsFrame, and its motion detection gets
        /// the MotionDetection_* settings.
        /// </summary>
        private void AddVideoEffectsProFilter()
        {
            try
            {
                _videoEffectsPro = new DSVideoEffectsPro();

                if (!_videoEffectsPro.Init(_playerGraph) || !_videoEffectsPro.InitIntf())
                {
                    ClassLogger.Error("Unable to add Video Effects filter.");
                    return;
                }

                _videoEffectsPro.SetEnabled(Video_Effects_Enabled, MotionDetection_Enabled, false, true, false);
                _videoEffectsPro.OnBufferEvent24 -= OnVideoEffectsFrame;
                _videoEffectsPro.OnBufferEvent24 += OnVideoEffectsFrame;

                _videoEffectsPro.MotionAppHandle = IntPtr.Zero;
                _videoEffectsPro.MotionEnabled = MotionDetection_Enabled;
                _videoEffectsPro.MotionRed = MotionDetection_Compare_Red;
                _videoEffectsPro.MotionGreen = MotionDetection_Compare_Green;
                _videoEffectsPro.MotionBlue = MotionDetection_Compare_Blue;
                _videoEffectsPro.MotionGrayscale = MotionDetection_Compare_Greyscale;
                _videoEffectsPro.MotionCHLEnabled = MotionDetection_Highlight_Enabled;
                _videoEffectsPro.MotionCHLColor = (int)MotionDetection_Highlight_Color;
                _videoEffectsPro.MotionCHLThreshold = MotionDetection_Highlight_Threshold;
                _videoEffectsPro.MotionMatrixWidth = MotionDetection_Matrix_Width;
                _videoEffectsPro.MotionMatrixHeight = MotionDetection_Matrix_Height;
                _videoEffectsPro.MotionFrameInterval = MotionDetection_FrameInterval;
                _videoEffectsPro.MotionDropFrames = MotionDetection_DropFrames_Enabled;
                _videoEffectsPro.MotionDropFramesThreshold = MotionDetection_DropFrames_Threshold;

                _videoEffectsPro.OnMotionEvent -= OnVideoEffectsMotion;
                _videoEffectsPro.OnMotionEvent += OnVideoEffectsMotion;
                _videoEffectsPro.Motion_Update();
            }
            catch (Exception ex)
            {
                ClassLogger.Error("Unable to add Video Effects filter: " + ex.Message);
            }
        }

        /// <summary>
        /// The frame helpers the effects chain feeds: a fresh AForge.NET motion detector when it is enabled (none
        /// otherwise), the chroma key and the effects processor.
        /// </summary>
        private void InitFrameProcessors()
        {
            if (afMotionDetector != null)
            {
                afMotionDetector.Clean();
                afMotionDetector = null;
            }

            if (AForge_Motion_Detection_Enabled)
            {
                afMotionDetector = new AFMotionDetector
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
                    SuppressNoise = AForge_Motion_Detection_SuppressNoise,
                };

                afMotionDetector.OnMotionDetection += (sender, e) => _onAForgeMotionDetection?.Invoke(this, e);
                afMotionDetector.Init();
            }

            if (ChromaKey_Enabled)
            {
                _mfpChromaKey = new MFPChromaKey { ImageFilename = ChromaKey_ImageFilename, Color = ChromaKey_Color, ContrastHigh = ChromaKey_ContrastHigh, ContrastLow = ChromaKey_ContrastLow };
            }

            if (mfpVideoEffectsProcessor == null)
            {
                mfpVideoEffectsProcessor = new MFPVideoEffectsProcessor();
            }
        }

        private void OnVideoGrabberFrame(object sender, SampleGrabberBufferCBEventArgs e) => OnVideoFrame(e.Buffer, e.BufferLen, e.Width, e.Height, e.SampleTime);

        private void OnVideoEffectsFrame(object sender, VideoFrameBufferEventArgs2 e) => OnVideoFrame(e.Buffer, e.BufferLen, e.Width, e.Height, e.StartTime / 10000000.0);

        /// <summary>
        /// One RGB24 frame of the effects chain: the effects, the chroma key and the AForge.NET detector work on it in
        /// place, the reverse playback cache (set up on the first frame) and the frame grab (Frame_Get*) keep it, and OnVideoFrameBuffer gets it.
        /// </summary>
        private void OnVideoFrame(IntPtr buffer, int bufferLen, int width, int height, double time)
        {
            try
            {
                if (buffer == IntPtr.Zero || width == 0 || height == 0)
                {
                    return;
                }

                _lastFrameWidth = width;
                _lastFrameHeight = height;
                _lastFramePixelFormat = PixelFormat.Format24bppRgb;
                frameNumber++;

                if (Video_Effects_Enabled && mfpVideoEffectsProcessor != null)
                {
                    foreach (var effect in _videoEffectList.ToArray())
                    {
                        if (effect.Enabled)
                        {
                            mfpVideoEffectsProcessor.Process(buffer, width, height, 0, effect, TimeSpan.FromSeconds(time), frameNumber);
                        }
                    }
                }

                if (ChromaKey_Enabled)
                {
                    _mfpChromaKey?.ApplyInPlace(buffer, width, height);
                }

                if (AForge_Motion_Detection_Enabled)
                {
                    afMotionDetector?.ProcessFrame(buffer, width, height, PixelFormat.Format24bppRgb);
                }

                if (ReversePlayback_Enabled)
                {
                    if (_reversePlaybackCache == null)
                    {
                        ReversePlayback_InitCache();
                    }

                    if (_reversePlaybackCache != null)
                    {
                        ReversePlayback_FillCache(buffer);
                    }
                }

                if (_lastFrameBuffer == null || _lastFrameBuffer.Length != bufferLen)
                {
                    _lastFrameBuffer = new byte[bufferLen];
                }

                Marshal.Copy(buffer, _lastFrameBuffer, 0, bufferLen);

                if (_onVideoFrameBuffer != null)
                {
                    bool updateData = false;
                    long timeMs = (long)(time * 1000);
                    _onVideoFrameBuffer(this, new VideoFrameBufferEventArgs(buffer, bufferLen, width, height, bufferLen / height, RAWImageColorSpace.RGB24, _frameRate, timeMs, timeMs, ref updateData, VFVideoStreamType.Unknown));
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    ClassLogger.Error("Video frame callback failed: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Motion found by the effects filter: its matrix copied, with the level the filter gives.
        /// </summary>
        private void OnVideoEffectsMotion(object sender, MotionDetectionInternalEventArgs e)
        {
            if (e.Buffer == IntPtr.Zero || e.BufferLen <= 0)
            {
                return;
            }

            var matrix = new byte[e.BufferLen];
            Marshal.Copy(e.Buffer, matrix, 0, e.BufferLen);
            _onMotion?.Invoke(this, new MotionDetectionEventArgs(e.Similarity, matrix));
        }

        /// <summary>
        /// The audio sample grabbers' frames (one handler a stream, CreateAudioSampleGrabbers): the first feeds the VU
        /// meters, each goes to OnAudioFrameBuffer with its stream number.
        /// </summary>
        private void OnAudioGrabberFrame1(object sender, SampleGrabberBufferCBEventArgs e) => OnAudioFrame(e, _audioSampleGrabber1, 1);

        private void OnAudioGrabberFrame2(object sender, SampleGrabberBufferCBEventArgs e) => OnAudioFrame(e, _audioSampleGrabber2, 2);

        private void OnAudioGrabberFrame3(object sender, SampleGrabberBufferCBEventArgs e) => OnAudioFrame(e, _audioSampleGrabber3, 3);

        private void OnAudioGrabberFrame4(object sender, SampleGrabberBufferCBEventArgs e) => OnAudioFrame(e, _audioSampleGrabber4, 4);

        private void OnAudioFrame(SampleGrabberBufferCBEventArgs e, DSSampleGrabber grabber, int stream)
        {
            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                var args = new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, grabber.SampleRate, grabber.Channels, grabber.BitsPerSample, stream, e.SampleTime, e.AudioFormat);

                if (stream == 1 && Audio_VUMeter_Enabled)
                {
                    _dsVUMeter?.ComputeFFT(e.Buffer, e.BufferLen);
                }

                if (stream == 1 && Audio_VUMeter_Pro_Enabled)
                {
                    _vuMeterPro?.ProcessFrame(args);
                }

                _onAudioFrameBuffer?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    ClassLogger.Error("Audio frame callback failed: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Keeps the video in step with the host control: on resize and move the renderer takes the new size, on
        /// paint it repaints (InitVideoRenderer calls this before each renderer is set up; removed first, so never twice).
        /// </summary>
        private void HookHostEvents()
        {
            if (_hostControl == null)
            {
                return;
            }

            _hostControl.Resize -= OnHostResizeMove;
            _hostControl.Move -= OnHostResizeMove;
            _hostControl.Paint -= OnHostPaint;

            _hostControl.Resize += OnHostResizeMove;
            _hostControl.Move += OnHostResizeMove;
            _hostControl.Paint += OnHostPaint;
        }

        private void OnHostResizeMove(object sender, EventArgs e) => Video_Renderer_Update();

        private void OnHostPaint(object sender, PaintEventArgs e)
        {
            if (Status != VFMediaPlayerStatus.Free)
            {
                _mainscreen?.UpdateRenderer(_playerGraph);
            }
        }
    }
}
