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
            add { m7pWjwFsco += value; }
            // Removing a handler that was added twice takes out only its last occurrence; it still
            // runs once per remaining subscription.
            remove { m7pWjwFsco -= value; }
        }

        /// <summary>
        /// Occurs after the text is received from closed captions characters stream.
        /// </summary>
        public event EventHandler<ClosedCaptionsTextEventArgs> OnClosedCaptionsText
        {
            add { Dy8WPGlV3u += value; }
            remove { Dy8WPGlV3u -= value; }
        }

        /// <summary>
        /// Occurs each time when an error happened.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError
        {
            // These accessors use plain += and -= rather than the interlocked update a field-like
            // event gets. Subscribe and unsubscribe from one thread so that no change is lost.
            add { mxnWX3SbBC += value; }
            remove { mxnWX3SbBC -= value; }
        }

        /// <summary>
        /// Occurs each time a video device was detached from the system.
        /// </summary>
        public event EventHandler<EventArgs> OnDeviceLost
        {
            add { LmcWh98hqU += value; }
            remove { LmcWh98hqU -= value; }
        }

        /// <summary>
        /// Occurs when an audio frame can used to be stored into a memory buffer.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer
        {
            add { Ne9WKwiBlS += value; }
            remove { Ne9WKwiBlS -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame in its original form is available as an unmanaged buffer.
        /// </summary>
        public event EventHandler<VideoFrameBufferIntPtrEventArgs> OnVideoFrameBufferOriginal
        {
            // This event carries an unmanaged pointer rather than a managed copy.
            add { WRwWx7s8qr += value; }
            remove { WRwWx7s8qr -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            // OnVideoFrameBuffer, OnVideoFrameBuffer32 and OnVideoFrameBufferWPF share one
            // argument type but have separate backing fields. A handler on one is not called for
            // the others.
            add { rThWZNWaEQ += value; }
            remove { rThWZNWaEQ -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer32
        {
            add { safWFaTcF9 += value; }
            remove { safWFaTcF9 -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF
        {
            add { JCiWfStKw8 += value; }
            remove { JCiWfStKw8 -= value; }
        }

        /// <summary>
        /// Occurs when face detection reports a result through AFFaceDetectionEventArgs.
        /// </summary>
        public event EventHandler<AFFaceDetectionEventArgs> OnFaceDetected
        {
            add { lpuWATTrMQ += value; }
            remove { lpuWATTrMQ -= value; }
        }

        /// <summary>
        /// Occurs when original video format is used.
        /// </summary>
        public event EventHandler<VideoFrameRAWBufferEventArgs> OnVideoFrameBufferRAW
        {
            add { xdUW1epqdB += value; }
            remove { xdUW1epqdB -= value; }
        }

        /// <summary>
        /// Occurs when a new video frame can be taken from VideoFrameBitmapEventArgs.Bitmap property.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            add { UUeWkltWuN += value; }
            remove { UUeWkltWuN -= value; }
        }

        /// <summary>
        /// Occurs when a new still video frame can be taken from VideoFrameBufferEventArgs.Buffer property.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnStillVideoFrameBuffer
        {
            // Still-frame events have their own backing fields, apart from the live-frame events.
            // Subscribing to OnVideoFrameBuffer does not deliver still frames.
            add { LamWrXNOI7 += value; }
            remove { LamWrXNOI7 -= value; }
        }

        /// <summary>
        /// Occurs when a new still video frame can be taken from VideoFrameBitmapEventArgs.Bitmap property.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnStillVideoFrameBitmap
        {
            // The still-frame bitmap and buffer events are stored separately, so each must be
            // subscribed on its own.
            add { XU7WMomplU += value; }
            remove { XU7WMomplU -= value; }
        }

        /// <summary>
        /// Occurs when audio level is obtained.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter
        {
            add { NCbWRaX5Zq += value; }
            remove { NCbWRaX5Zq -= value; }
        }

        /// <summary>
        /// This event raised for updating audio VU Meter control.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioVUMeterProVolume
        {
            // The two VU meter events and this one each keep their own handler list with their own
            // argument types.
            add { WweWUjvNxY += value; }
            remove { WweWUjvNxY -= value; }
        }

        /// <summary>
        /// This event raised for updating audio VU Meter control with FFT data.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnAudioVUMeterProFFTCalculated
        {
            // FFT results arrive only to handlers on this event, not to OnAudioVUMeter or
            // OnAudioVUMeterProVolume.
            add { HKxWSTDUcC += value; }
            remove { HKxWSTDUcC -= value; }
        }

        #endregion
    }
}
