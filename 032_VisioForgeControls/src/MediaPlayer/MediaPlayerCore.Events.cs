namespace VisioForge.Controls.MediaPlayer
{
    using System;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Occurs when a DVD playback error is reported.
        /// </summary>
        public event EventHandler<DVDEventArgs> OnDVDPlaybackError;

        /// <summary>
        /// Raises the <see cref="E:OnDVDPlaybackError" /> event.
        /// </summary>
        /// <param name="e">The <see cref="DVDEventArgs"/> instance containing the event data.</param>
        private void InvokeOnDVDPlaybackError(DVDEventArgs e)
        {
            // With no subscribers the field is null, and invoking it would throw.
            if (this.OnDVDPlaybackError == null)
            {
                // With no subscribers, a reported DVD error is dropped without any other notice.
                return;
            }

            // Handlers run synchronously on the calling thread, in the order they subscribed, with
            // this player as the sender. If one handler throws, the handlers after it are skipped
            // and the exception reaches whoever raised the DVD error.
            this.OnDVDPlaybackError(this, e);
        }


        /// <summary>
        /// Occurs when DVD title changed.
        /// </summary>
        public event EventHandler<EventArgs> OnDVDTitleChanged;

        /// <summary>
        /// Raises the <see cref="E:OnDVDTitleChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void InvokeOnDVDTitleChanged(EventArgs e)
        {
            // With no subscribers the field is null, and invoking it would throw.
            if (this.OnDVDTitleChanged == null)
            {
                // A title change with no listeners is simply ignored.
                return;
            }

            // Handlers run synchronously on the calling thread, in subscription order, with this
            // player as the sender. The EventArgs is passed through unchanged, so handlers should
            // not expect title details in it. An exception in a handler skips later handlers and
            // reaches the caller.
            this.OnDVDTitleChanged(this, e);
        }


        /// <summary>
        /// Occurs when user wants to add a video effect.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;




        /// <summary>
        /// Occurs when unregistered version is used.
        /// </summary>
        public event EventHandler<LicenseEventArgs> OnLicenseRequired;


        /// <summary>
        /// Occurs when (new) audio frame is available.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer;




        /// <summary>
        /// Occurs when (new) video frame is available.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF;


        /// <summary>
        /// Occurs when YouTube video is played.
        /// </summary>
        public event EventHandler<YouTubeVideoPlaybackEventArgs> OnYouTubeVideoPlayback;


        /// <summary>
        /// Occurs when (new) video frame is available.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap;




        /// <summary>
        /// Occurs when audio VU meter is calculated.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter;


        /// <summary>
        /// Occurs when Professional VU meter calculated volume level.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioVUMeterProVolume;


        /// <summary>
        /// Occurs when Professional VU meter calculated FFT.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnAudioVUMeterProFFTCalculated;


        /// <summary>
        /// Occurs when Professional VU meter calculated maximum signal value.
        /// </summary>
        public event EventHandler<VUMeterMaxSampleEventArgs> OnAudioVUMeterProMaximumCalculated;

        /// <summary>
        /// Occurs when motion is detected.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotion;


        /// <summary>
        /// Occurs when network source stops.
        /// </summary>
        public event EventHandler<EventArgs> OnNetworkSourceStop;


        /// <summary>
        /// Occurs when playback is started.
        /// </summary>
        public event EventHandler<EventArgs> OnStart;




        /// <summary>
        /// Occurs when playback is resumed.
        /// </summary>
        public event EventHandler<EventArgs> OnResume;
    }
}
