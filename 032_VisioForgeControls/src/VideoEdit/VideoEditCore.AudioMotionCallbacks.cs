/*
 * Handles the audio sample-grabber and motion-detection callbacks of the video edit core. Each of
 * the four audio callbacks drops invalid frames, raises audioFrameEvent tagged with its stream
 * number 1 to 4, and runs effects through its own audioProcessor field. Only the first stream also
 * feeds the VU meters and reports decode progress. MotionCB copies the native motion matrix into a
 * reused managed array and raises motionDetectionEvent, while ProcessMotion passes grabbed frames
 * to mfpDetector. Exceptions in these handlers are logged and swallowed instead of propagating to
 * the caller.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework;

    using DirectShowLib;
    using VisioForge.Shared.MFP;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.MediaFramework.Classes;

    using VisioForge.MediaFramework.DSP;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// Low-level class. Do not use.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Raises audio frames (1st channel).
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AudioFrameCB1(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // A frame with a null buffer, a zero sample rate or zero channels is dropped before
            // any listener, effect, meter or progress step sees it.
            if (e.Buffer == IntPtr.Zero)
            {
                return;
            }

            if (e.SampleRate == 0)
            {
                return;
            }

            if (e.Channels == 0)
            {
                return;
            }

            try
            {
                // Copying the delegate to a local keeps a handler removed on another thread
                // between the null check and the call from causing a null invocation.
                var frameEvent = audioFrameEvent;
                if (frameEvent != null)
                {
                    // The value 1 tags the frame as coming from the first audio stream; the other
                    // callbacks pass 2, 3 and 4.
                    frameEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 1, e.SampleTime, e.AudioFormat));
                }

                if (Audio_Effects_Enabled)
                {
                    // The processor field is passed by ref, so ProcessAudio may assign
                    // audioProcessor0 itself.
                    ProcessAudio(ref audioProcessor0, e);
                }

                if (Audio_VUMeter_Enabled && audioVUMeter != null)
                {
                    audioVUMeter.ComputeFFT(e.Buffer, e.BufferLen);
                }

                if (Audio_VUMeter_Pro_Enabled && proVUMeter != null)
                {
                    // The pro meter takes sample rate, channels and bits per sample from
                    // audioSampleGrabber0 rather than from e, unlike the frame event above.
                    proVUMeter.ProcessFrame(new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, audioSampleGrabber0.SampleRate, audioSampleGrabber0.Channels, audioSampleGrabber0.BitsPerSample, 1, e.SampleTime, e.AudioFormat));
                }

                // When skipAudioProgress is set, listeners, effects and meters have still run; only
                // progress reporting is skipped.
                if (skipAudioProgress)
                {
                    return;
                }

                // Progress comes from this stream only in Decode mode, and only when dsMediaSeeking is
                // null or the output format is FFMPEG_EXE.
                if (Mode == VFVideoEditMode.Decode && (dsMediaSeeking == null || GetOutputFormat() == VFVideoEditOutputFormat.FFMPEG_EXE))
                {
                    if (progressEvent != null)
                    {
                        var time = TimeSpan.FromSeconds(e.SampleTime);

                        // A sample time of 30 s with timelineDuration at 120 s gives 30000 / 120000 *
                        // 100 = 25.
                        int percent = (int)(time.TotalMilliseconds / timelineDuration.TotalMilliseconds * 100);
                        // The cast truncates toward zero, so a sample time of 0.5 s on a 120 s
                        // timeline gives 0.41, which becomes 0 and is not reported.
                        if (percent > 0)
                        {
                            // The percentage is handed off through BeginInvoke instead of a direct
                            // call, so this callback does not wait for the progress handler to
                            // finish.
                            progressEventWorker.BeginInvoke(new ProgressDelegate(progressEventWorker.ProgressDelegateMethodFF), percent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged at Debug level, and only when a logger exists; it
                // is never rethrown to the sample grabber that invoked the callback.
                if (coreLogger != null)
                {
                    coreLogger.Debug(ex, ex.Message);
                }
            }
        }

        /// <summary>
        /// Raises audio frames (2nd channel).
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AudioFrameCB2(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // The second stream runs only the frame event and effects; it feeds no meters and
            // reports no progress.
            if (e.Buffer == IntPtr.Zero)
            {
                return;
            }

            if (e.SampleRate == 0)
            {
                return;
            }

            if (e.Channels == 0)
            {
                return;
            }

            try
            {
                var frameEvent = audioFrameEvent;
                if (frameEvent != null)
                {
                    frameEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 2, e.SampleTime, e.AudioFormat));
                }

                if (Audio_Effects_Enabled)
                {
                    // Each stream keeps a separate processor field, here audioProcessor1, so
                    // effect state is not shared between streams.
                    ProcessAudio(ref audioProcessor1, e);
                }
            }
            catch (Exception ex)
            {
                if (coreLogger != null)
                {
                    coreLogger.Debug(ex, ex.Message);
                }
            }
        }

        /// <summary>
        /// Raises audio frames (3rd channel).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void AudioFrameCB3(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // Here the validity checks sit inside the try block, but they behave the same as
                // in the first two callbacks because the comparisons cannot throw.
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (e.SampleRate == 0)
                {
                    return;
                }

                if (e.Channels == 0)
                {
                    return;
                }

                var frameEvent = audioFrameEvent;
                if (frameEvent != null)
                {
                    frameEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 3, e.SampleTime, e.AudioFormat));
                }

                if (Audio_Effects_Enabled)
                {
                    ProcessAudio(ref audioProcessor2, e);
                }
            }
            catch (Exception ex)
            {
                if (coreLogger != null)
                {
                    coreLogger.Debug(ex, ex.Message);
                }
            }
        }

        /// <summary>
        /// Raises audio frames (4th channel).
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AudioFrameCB4(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // The combined condition drops the same frames as the separate early returns in the
            // other callbacks.
            if ((e.Buffer != IntPtr.Zero) && (e.SampleRate != 0) && (e.Channels != 0))
            {
                try
                {
                    var frameEvent = audioFrameEvent;
                    if (frameEvent != null)
                    {
                        frameEvent(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 4, e.SampleTime, e.AudioFormat));
                    }

                    if (Audio_Effects_Enabled)
                    {
                        ProcessAudio(ref audioProcessor3, e);
                    }
                }
                catch (Exception ex)
                {
                    if (coreLogger != null)
                    {
                        coreLogger.Debug(ex, ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Motion detect callback.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MotionCB(object sender, MotionDetectionInternalEventArgs e)
        {
            // A zero-length buffer returns before the pointer is checked, so no array is allocated
            // for it.
            if (e.BufferLen == 0)
            {
                return;
            }

            try
            {
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // The array is reallocated only when the length changes. The same instance is
                // passed to every event, so a handler that keeps a reference sees it overwritten
                // by the next callback.
                if (motionMatrix == null || motionMatrix.Length != e.BufferLen)
                {
                    motionMatrix = new byte[e.BufferLen];
                }
             
                // Copies exactly BufferLen bytes from native memory, which fills the array because
                // its length was just matched to BufferLen.
                Marshal.Copy(e.Buffer, motionMatrix, 0, e.BufferLen);

                if (motionDetectionEvent != null)
                {
                    // Similarity is passed through from the internal event unchanged, together
                    // with the copied matrix.
                    motionDetectionEvent(this, new MotionDetectionEventArgs(e.Similarity, motionMatrix));
                }
            }
            catch (Exception ex)
            {
                if (coreLogger != null)
                {
                    // Motion failures are logged at Error level, while the audio callbacks log at
                    // Debug.
                    coreLogger.Error(ex, ex.Message);
                }
            }
        }

        /// <summary>
        /// Handles video frames from file. Handler is used for motion detection.
        /// </summary>
        /// <param name="frame">
        /// The frame.
        /// </param>
        private void ProcessMotion(nint frame)
        {
            try
            {
                // No detection runs while mfpDetector is null.
                mfpDetector?.RunFilter(frame, grabbedFrameWidth, grabbedFrameHeight);
            }
            catch (Exception e)
            {
                if (coreLogger != null)
                {
                    // Detector failures are logged at Debug level and swallowed, so a bad frame
                    // does not stop later frames from being processed.
                    coreLogger.Debug(e, e.Message);
                }
            }
        }
    }
}
