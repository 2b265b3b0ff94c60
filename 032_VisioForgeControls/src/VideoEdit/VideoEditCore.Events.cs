using System;

using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Events

        #region Filter

        /// <summary>
        ///     Called when filter was added to graph.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;
        #endregion

        #region Progress

        /// <summary>
        ///     Called to report progress on an action.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress;
        #endregion

        #region Error

        /// <summary>
        ///     Called when error event is fired.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError;
        #endregion

        #region FFMPEG events

        /// <summary>
        ///     Called FFMPEG progress report event.
        /// </summary>
        public event EventHandler<FFMPEGInfoEventArgs> OnFFMPEGInfo;
        #endregion

        #region Licensing

        /// <summary>
        ///     Event called when license key is requred.
        /// </summary>
        public event EventHandler<LicenseEventArgs> OnLicenseRequired;
        #endregion

        #region Audio frame buffer

        /// <summary>
        ///     Called when audio frame buffer is ready.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer;
        #endregion

        #region Audio VUMeter

        /// <summary>
        ///     Called when VU Meter sound levels captured and ready to display.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter;

        /// <summary>
        ///     Called when VU Meter sound levels captured and ready to display.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioVUMeterProVolume;

        /// <summary>
        ///     Event that is triggered when FFT spectrum has been calculated.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnAudioVUMeterProFFTCalculated;

        /// <summary>
        ///     Event that is triggered when maximum sample has been calculated.
        /// </summary>
        public event EventHandler<VUMeterMaxSampleEventArgs> OnAudioVUMeterProMaximumCalculated;
        #endregion

        #region Video frame buffer

        /// <summary>
        ///     Called when video frame buffer is ready.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer;

        /// <summary>
        /// Occurs when video frame buffer is ready for further processing (returns original video frame).
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferOriginal;

        /// <summary>
        /// Occurs when video frame buffer (WPF) is ready for further processing (returns original video frame).
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF;

        /// <summary>
        ///     Occurs when video frame bitmap is ready for further processing.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap;
        #endregion

        #region Motion detection

        /// <summary>
        ///     Event occurs when motion is detected in live source.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotionDetection;
        #endregion

        #region Maintenace

        /// <summary>
        ///     Called when playback or encoding started.
        /// </summary>
        public event EventHandler<EventArgs> OnStart;
        #endregion

        #region Barcode reader event

        /// <summary>
        ///     A function that is called when a barcode is detected on the screen and the Barcode property is set to true.
        /// </summary>
        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected;
        #endregion

        #region Subtitles events

        /// <summary>
        ///     Event fired when subtitles supported by video file
        /// </summary>
        public event EventHandler<SubtitlesSettingsEventArgs> OnSubtitlesSettings;
        #endregion

        #region Video Edit control

        /// <summary>
        /// Video edit has stopped.
        /// </summary>
        public event EventHandler<VideoEditStopEventArgs> OnStop;
        #endregion

        #endregion

        /// <summary>
        /// Hands a frame to aforgeDetector only when both aforgeDetector and Motion_DetectionEx are set. If
        /// either is null, the frame is dropped silently and nothing is raised or reported.
        /// </summary>
        private void OnAForgeData(ref VideoFrameBufferEventArgs data)
        {
            if (this.aforgeDetector != null)
            {
                if (this.Motion_DetectionEx != null)
                {
                    // Data, width, height and colorspace are all read from the same frame, so the
                    // size and format always describe that buffer. The colorspace goes through
                    // ToPixelFormat so that both overloads call Process with the same kind of
                    // format argument.
                    this.aforgeDetector.ProcessFrame(data.Frame.Data, data.Frame.Width, data.Frame.Height, data.Frame.ColorSpace.ToPixelFormat());
                }
            }
        }

        /// <summary>
        /// Same rule as the frame buffer overload: nothing reaches aforgeDetector unless both it and
        /// Motion_DetectionEx are non-null.
        /// </summary>
        private void OnAForgeData(ref SampleGrabberBufferCBEventArgs data)
        {
            if (this.aforgeDetector != null)
            {
                if (this.Motion_DetectionEx != null)
                {
                    // The sample grabber arguments already carry a pixel format, so no conversion
                    // is needed here. The buffer is passed as received, with the width and height
                    // from the same arguments.
                    this.aforgeDetector.ProcessFrame(data.Buffer, data.Width, data.Height, data.PixelFormat);
                }
            }
        }
    }
}
