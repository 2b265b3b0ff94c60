using System;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// VideoCaptureSlave provides live video and audio capture and processing from installed video and audio capture devices.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Events

        /// <summary>
        /// Occurs when the closed captions data is received from the video device.
        /// </summary>
        public event EventHandler<ClosedCaptionsBufferEventArgs> OnClosedCaptionsBuffer
        {
            // Each accessor forwards to its own private delegate field, so raising the event means
            // invoking that field. A null handler changes nothing. Removing a handler that was
            // never added is a no-op.
            add { onClosedCaptionsBufferHandlers += value; }
            // Removing a handler that was added twice takes out only its last occurrence; it still
            // runs once per remaining subscription.
            remove { onClosedCaptionsBufferHandlers -= value; }
        }

        /// <summary>
        /// Occurs after the text is received from closed captions characters stream.
        /// </summary>
        public event EventHandler<ClosedCaptionsTextEventArgs> OnClosedCaptionsText
        {
            add { onClosedCaptionsTextHandlers += value; }
            remove { onClosedCaptionsTextHandlers -= value; }
        }

        /// <summary>
        /// Occurs each time when an error happened.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError
        {
            // These accessors use plain += and -= rather than the interlocked update a field-like
            // event gets. Subscribe and unsubscribe from one thread so that no change is lost.
            add { onErrorHandlers += value; }
            remove { onErrorHandlers -= value; }
        }

        /// <summary>
        /// Occurs each time a video device was detached from the system.
        /// </summary>
        public event EventHandler<EventArgs> OnDeviceLost
        {
            add { onDeviceLostHandlers += value; }
            remove { onDeviceLostHandlers -= value; }
        }

        /// <summary>
        /// Occurs when an audio frame can used to be stored into a memory buffer.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer
        {
            add { onAudioFrameBufferHandlers += value; }
            remove { onAudioFrameBufferHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame in its original form is available as an unmanaged buffer.
        /// </summary>
        public event EventHandler<VideoFrameBufferIntPtrEventArgs> OnVideoFrameBufferOriginal
        {
            // This event carries an unmanaged pointer rather than a managed copy.
            add { onVideoFrameBufferOriginalHandlers += value; }
            remove { onVideoFrameBufferOriginalHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            // OnVideoFrameBuffer, OnVideoFrameBuffer32 and OnVideoFrameBufferWPF share one
            // argument type but have separate backing fields. A handler on one is not called for
            // the others.
            add { onVideoFrameBufferHandlers += value; }
            remove { onVideoFrameBufferHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer32
        {
            add { onVideoFrameBuffer32Handlers += value; }
            remove { onVideoFrameBuffer32Handlers -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF
        {
            add { onVideoFrameBufferWPFHandlers += value; }
            remove { onVideoFrameBufferWPFHandlers -= value; }
        }

        /// <summary>
        /// Occurs when face detection reports a result through AFFaceDetectionEventArgs.
        /// </summary>
        public event EventHandler<AFFaceDetectionEventArgs> OnFaceDetected
        {
            add { onFaceDetectedHandlers += value; }
            remove { onFaceDetectedHandlers -= value; }
        }

        /// <summary>
        /// Occurs when original video format is used.
        /// </summary>
        public event EventHandler<VideoFrameRAWBufferEventArgs> OnVideoFrameBufferRAW
        {
            add { onVideoFrameBufferRAWHandlers += value; }
            remove { onVideoFrameBufferRAWHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBitmapEventArgs.Bitmap property.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            add { onVideoFrameBitmapHandlers += value; }
            remove { onVideoFrameBitmapHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new still video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnStillVideoFrameBuffer
        {
            // Still-frame events have their own backing fields, apart from the live-frame events.
            // Subscribing to OnVideoFrameBuffer does not deliver still frames.
            add { onStillVideoFrameBufferHandlers += value; }
            remove { onStillVideoFrameBufferHandlers -= value; }
        }

        /// <summary>
        /// Occurs when a new still video frame can be taken from VideoFrameBitmapEventArgs.Bitmap property.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnStillVideoFrameBitmap
        {
            // The still-frame bitmap and buffer events are stored separately, so each must be
            // subscribed on its own.
            add { onStillVideoFrameBitmapHandlers += value; }
            remove { onStillVideoFrameBitmapHandlers -= value; }
        }

        /// <summary>
        /// Occurs when audio level is obtained.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter
        {
            add { onAudioVUMeterHandlers += value; }
            remove { onAudioVUMeterHandlers -= value; }
        }

        /// <summary>
        /// This event raised for updating audio VU Meter control.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioVUMeterProVolume
        {
            // The two VU meter events and this one each keep their own handler list with their own
            // argument types.
            add { onAudioVUMeterProVolumeHandlers += value; }
            remove { onAudioVUMeterProVolumeHandlers -= value; }
        }

        /// <summary>
        /// This event raised for updating audio VU Meter control with FFT data.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnAudioVUMeterProFFTCalculated
        {
            // FFT results arrive only to handlers on this event, not to OnAudioVUMeter or
            // OnAudioVUMeterProVolume.
            add { onAudioVUMeterProFFTCalculatedHandlers += value; }
            remove { onAudioVUMeterProFFTCalculatedHandlers -= value; }
        }

        #endregion
    }
}
