/*
 * Exposes the player's playback, DVD, filter, frame, VU meter, motion, start, stop and WPF
 * notifications as public events, and its video size and main screen renderer as read-only
 * properties. Each public event hands add and remove straight to a backing event of the class, so
 * a subscriber lands on that backing event's invocation list. The Invoke helpers for DVD chapter,
 * domain, error and title changes and for Start all raise the same way: copy the backing delegate
 * into a local, test it for null, then call it with this as sender. The properties only return
 * stored fields.
 */
namespace VisioForge.MediaPlayer
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Events

        [Description("Fires when the DVD chapter changes during playback. This event can only be used when playing DVD CDs, it can not be used with DVD images."), Category("Notifications")]
        public event EventHandler<EventArgs> OnDVDChapterChanged
        {
            // Handlers attached here go onto DVDChapterChanged, so they run whenever DVDChapterChanged is
            // raised, either through InvokeOnDVDChapterChanged or by any other code that raises
            // DVDChapterChanged.
            add { this.DVDChapterChanged += value; }
            remove { this.DVDChapterChanged -= value; }
        }

        /// <summary>
        /// NoInlining keeps this helper as a separate method instead of letting it be merged into
        /// its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeOnDVDChapterChanged(EventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread after the null
            // check cannot cause a null call. Delegates are immutable, so the local keeps the
            // invocation list as it stood at this read.
            var onDVDChapterChanged = this.DVDChapterChanged;

            // With no subscribers the backing event is null and the call is skipped, so raising
            // with nobody attached does nothing.
            if (onDVDChapterChanged != null)
            {
                // Handlers run synchronously on the calling thread in the order they were added.
                // An exception from one of them skips the rest and propagates to whoever called
                // this helper.
                onDVDChapterChanged(this, e);
            }
        }

        [Description("Fires when the Digital-Versatile-Disc (DVD) drive changes its domain during playback; this is a DVD VFW Trigger Event; the parameter specifies the DSDVDDomain the change made by the DVD player."), Category("Notifications")]
        public event EventHandler<DVDDomainChangedEventArgs> OnDVDDomainChanged
        {
            // Handlers attached here land on DvdDomainChanged and receive the
            // DVDDomainChangedEventArgs instance that InvokeOnDVDDomainChanged is given,
            // unchanged.
            add { this.DvdDomainChanged += value; }
            remove { this.DvdDomainChanged -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeOnDVDDomainChanged(DVDDomainChangedEventArgs e)
        {
            var onDVDDomainChanged = this.DvdDomainChanged;

            if (onDVDDomainChanged != null)
            {
                // The same snapshot, check and call sequence as the chapter helper, so the null
                // and exception behaviour match.
                onDVDDomainChanged(this, e);
            }
        }

        public event EventHandler<DVDParentalLevelChangedEventArgs> OnDVDParentalLevelChanged
        {
            // Subscribers run whenever DvdParentalLevelChanged is raised, with that raise's
            // DVDParentalLevelChangedEventArgs.
            add { this.DvdParentalLevelChanged += value; }
            remove { this.DvdParentalLevelChanged -= value; }
        }

        [Description("Fires when DVD subsystem generated an error (ErrorDescription property holds the error information)"), Category("Notifications")]
        public event EventHandler<DVDEventArgs> OnDVDPlaybackError
        {
            add { this.DVDPlaybackError += value; }
            remove { this.DVDPlaybackError -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeOnDVDPlaybackError(DVDEventArgs e)
        {
            // This uses the same copy-then-check pattern, so DVDPlaybackError handlers receive
            // DVDEventArgs unchanged.
            var onDVDPlaybackError = this.DVDPlaybackError;

            if (onDVDPlaybackError != null)
            {
                onDVDPlaybackError(this, e);
            }
        }

        [Description("Fires when the Digital-Versatile-Disc (DVD) drive changes its title."), Category("Notifications")]
        public event EventHandler<EventArgs> OnDVDTitleChanged
        {
            // Handlers attached here go onto DVDTitleChanged, so they share one invocation list with
            // anything else subscribed to DVDTitleChanged.
            add { this.DVDTitleChanged += value; }
            remove { this.DVDTitleChanged -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeOnDVDTitleChanged(EventArgs e)
        {
            // This reads DVDTitleChanged, the same backing event that OnDVDTitleChanged attaches to.
            var onDVDTitleChanged = this.DVDTitleChanged;

            if (onDVDTitleChanged != null)
            {
                onDVDTitleChanged(this, e);
            }
        }

        [Description("Fires when a filter has been connected."), Category("Notifications")]
        public event EventHandler<FilterEventArgs> OnFilterAdded
        {
            // Handlers go onto FilterEvent, so they run on every raise of FilterEvent with
            // whatever FilterEventArgs it carries.
            add { this.FilterEvent += value; }
            remove { this.FilterEvent -= value; }
        }

        [Description("Fires when DirectShow error occured. ErrorsEventArgs contains error message and error code."), Category("Notifications")]
        public event EventHandler<ErrorsEventArgs> OnError
        {
            // Subscribing the same handler twice makes it run twice per raise of errorHandler. One
            // remove drops only the last added copy, and removing a handler that was never added
            // does nothing.
            add { this.errorHandler += value; }
            remove { this.errorHandler -= value; }
        }

        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer
        {
            // Handlers attached here run whenever AudioFrameBuffer is raised and share its
            // invocation list with other subscribers of AudioFrameBuffer.
            add { this.AudioFrameBuffer += value; }
            remove { this.AudioFrameBuffer -= value; }
        }

        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            // Handlers attached here run whenever VideoFrameBuffer is raised, receiving its
            // VideoFrameBufferEventArgs.
            add { this.VideoFrameBuffer += value; }
            remove { this.VideoFrameBuffer -= value; }
        }

        [Description("Fires when new bitmap is ready."), Category("Notifications")]
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            // Forwards to VideoFrameBitmap, a separate backing event from VideoFrameBuffer, so
            // handlers here run only when VideoFrameBitmap is raised.
            add { this.VideoFrameBitmap += value; }
            remove { this.VideoFrameBitmap -= value; }
        }

        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter
        {
            // Handlers attached here run whenever VuMeterUpdated is raised.
            add { this.VuMeterUpdated += value; }
            remove { this.VuMeterUpdated -= value; }
        }

        [Description("Fires when the player has detected motion."), Category("Notifications")]
        public event EventHandler<MotionDetectionEventArgs> OnMotion
        {
            // Handlers attached here run whenever MotionDetected is raised.
            add { this.MotionDetected += value; }
            remove { this.MotionDetected -= value; }
        }

        [Description("Fires when the player is started (when the p:MediaFilePlayer.Start Method or p:MediaFilePlayer.Play Method is called)."), Category("Notifications")]
        public event EventHandler<EventArgs> OnStart
        {
            // Handlers attached here go onto Started, which InvokeOnStart raises. Because
            // InvokeOnStart is public, callers outside this class can also fire OnStart.
            add { this.Started += value; }
            remove { this.Started -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeOnStart(EventArgs e)
        {
            // This reads Started, the same backing event that OnStart attaches to.
            var onStart = this.Started;

            // If nothing is attached to Started, calling InvokeOnStart has no effect.
            if (onStart != null)
            {
                onStart(this, e);
            }
        }
        
        [Description("Fires when the player has stopped (when the p:MediaFilePlayer.Stop Method is called)."), Category("Notifications")]
        public event EventHandler<StopEventArgs> OnStop
        {
            // Handlers go onto Stopped and receive its StopEventArgs. No raise helper for Stopped
            // is defined alongside this event.
            add { this.Stopped += value; }
            remove { this.Stopped -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the height of the video (pixels).
        /// </summary>
        [Description("Gets the height of the video (pixels)."), Category("Video")]
        public int VideoHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter does nothing beyond returning FVideoHeight, so the result is whatever
                // value was last stored in that field.
                return this.FVideoHeight;
            }
        }

        /// <summary>
        /// Gets the width of the video (pixels).
        /// </summary>
        [Description("Gets the width of the video (pixels)."), Category("Video")]
        public int VideoWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter only returns FVideoWidth, so width and height are read independently
                // and reflect their fields at the moment of each read.
                return this.FVideoWidth;
            }
        }

        /// <summary>
        /// Gets the main screen.
        /// </summary>
        [Description("Gets the main screen."), Category("Rendering")]
        public DSScreenRenderer MainScreen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns dsMainScreen with no creation or null check, so the property is null
                // whenever that field is.
                return this.dsMainScreen;
            }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> OnWPFFillParameters
        {
            // Handlers attached here go onto WPFFillParameters, so they run whenever WPFFillParameters is raised.
            add { this.WPFFillParameters += value; }
            remove { this.WPFFillParameters -= value; }
        }

        /// <summary>
        /// Unlike the other events, this public name has no On prefix. It forwards to
        /// WPFPropertiesChangedHandlers, so it is a different event from OnWPFFillParameters.
        /// </summary>
        public event EventHandler<EventArgs> WPFPropertiesChanged
        {
            // Handlers attached here go onto WPFPropertiesChangedHandlers, so they run whenever it is raised.
            add { this.WPFPropertiesChangedHandlers += value; }
            remove { this.WPFPropertiesChangedHandlers -= value; }
        }

        #endregion
    }
}
