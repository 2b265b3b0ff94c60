namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Windows.Forms;

    using VisioForge.Types;
    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// Simple slave media player for displaying media.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    { 
        #region Events

        #region Video output

        /// <summary>
        /// OnVideoFrameBuffer event is fired when new video frame is ready for displaying;
        /// also this event provide access to the video frame in the internal buffer.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF
        {
            add { this._onVideoFrameBufferWPF += value; }
            remove { this._onVideoFrameBufferWPF -= value; }
        }

        /// <summary>
        /// OnVideoFrameBitmap event is fired when new video frame is ready for displaying;
        /// this event returns Bitmap object only.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            add { this._onVideoFrameBitmap += value; }
            remove { this._onVideoFrameBitmap -= value; }
        }

        #endregion

        #region Audio output

        /// <summary>
        /// OnAudioVUMeter event fires when new audio VU meter information is available.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter
        {
            add { this._onAudioVUMeter += value; }
            remove { this._onAudioVUMeter -= value; }
        }

        /// <summary>
        /// Occurs when VU Meter Professional (Prov version of VU Meter) data is available.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioVUMeterProVolume
        {
            add { this._onAudioVUMeterProVolume += value; }
            remove { this._onAudioVUMeterProVolume -= value; }
        }

        /// <summary>
        /// Occurs when VU Meter Professional (Prov version of VU Meter) FFT data is available.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnAudioVUMeterProFFTCalculated
        {
            add { this._onAudioVUMeterProFFTCalculated += value; }
            remove { this._onAudioVUMeterProFFTCalculated -= value; }
        }

        /// <summary>
        /// Occurs when VU Meter Professional (Prov version of VU Meter) maximum sample data is available.
        /// </summary>
        public event EventHandler<VUMeterMaxSampleEventArgs> OnAudioVUMeterProMaximumCalculated
        {
            add { this._onAudioVUMeterProMaximumCalculated += value; }
            remove { this._onAudioVUMeterProMaximumCalculated -= value; }
        }

        #endregion

        #region Video Capture

        /// <summary>
        /// Occurs when video motion detection triggered.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotion
        {
            add { this._onMotion += value; }
            remove { this._onMotion -= value; }
        }

        #endregion

        #region Network output

        /// <summary>
        /// Occurs when network output stop event happened.
        /// </summary>
        public event EventHandler<EventArgs> OnNetworkSourceStop
        {
            add { this._onNetworkSourceStop += value; }
            remove { this._onNetworkSourceStop -= value; }
        }

        #endregion

        /// <summary>
        /// Occurs when media playback is started.
        /// </summary>
        /// <remarks><para>This event allows you to retrieve current media information. You may do this manually using GetCurrentMediaInfo method.</para></remarks>
        public event EventHandler<EventArgs> OnStart
        {
            add { this._onStart += value; }
            remove { this._onStart -= value; }
        }

        /// <summary>
        /// Raises the OnStart event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InvokeOnStart(EventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null check and the call cannot leave a null to invoke.
            var eh = this._onStart;
            eh?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when media playback is stopped.
        /// </summary>
        public event EventHandler<StopEventArgs> OnStop
        {
            add { this._onStop += value; }
            remove { this._onStop -= value; }
        }

        /// <summary>
        /// Gets the video height.
        /// </summary>
        /// <value>Video height.</value>
        public int VideoHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._videoheight;
            }
        }

        /// <summary>
        /// Gets the video width.
        /// </summary>
        /// <value>Video width.</value>
        public int VideoWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._videowidth;
            }
        }

        /// <summary>
        /// Gets the main screen parameters (such as resolution).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DSScreen MainScreen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._mainscreen;
            }
        }

        /// <summary>
        /// Occurs when AForge.Net Motion Detection event happens.
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection
        {
            add { this._onAForgeMotionDetection += value; }
            remove { this._onAForgeMotionDetection -= value; }
        }

        #region Barcode

        /// <summary>
        /// Occurs when a barcode event happened.
        /// </summary>
        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected
        {
            add { this._onBarcodeDetected += value; }
            remove { this._onBarcodeDetected -= value; }
        }


        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Updates the host renderer.
        /// Need manually call when renderer is changed.
        /// </summary>
        /// <param name="hostControl">Host control.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateHost(Control hostControl)
        {
            // The old host is released before the field is replaced, so the release works on the
            // control it was set up for; the new host is initialised only after it is stored.
            this.ReleaseHost();
            this._hostControl = hostControl;
            this.InitHost();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEngineError(object sender, ErrorsEventArgs args)
        {
            // The flag is set before the subscriber check, so an error is recorded even when
            // nobody listens.
            ErrorHappen = true;

            // With no subscribers there is nothing to deliver, and no marshalling is attempted.
            if (this._onErrorEvent == null)
            {
                return;
            }

            // Any exception from marshalling or from a handler stops here, so it never reaches the
            // engine callback that raised the error.
            try
            {
                if (this._hostControl != null)
                {
                    // Control.Invoke needs a created window handle; without one it throws, so the
                    // handle is checked first.
                    if (this._hostControl.IsHandleCreated)
                    {
                        // Control.Invoke blocks until RaiseError has run on the host control's
                        // thread.
                        this._hostControl.Invoke(new Action<ErrorsEventArgs>(this.RaiseError), new object[] { args });
                        return;
                    }

                    // The host exists but has no handle yet, so handlers run on the calling thread
                    // instead.
                    this._onErrorEvent.Invoke(this, args);
                    return;
                }

                try
                {
                    // With no host control, this object is the second choice for marshalling to
                    // another thread.
                    if (this._graphEventWorker != null)
                    {
                        this._graphEventWorker.Invoke(new Action<ErrorsEventArgs>(this.RaiseError), new object[] { args });
                        return;
                    }
                }
                catch
                {
                    // If marshalling through it throws, subscribers still get the error on the
                    // calling thread.
                    this._onErrorEvent.Invoke(this, args);
                    return;
                }

                // Neither target was available, so handlers run on the calling thread.
                this._onErrorEvent.Invoke(this, args);
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseError(ErrorsEventArgs e)
        {
            // Handlers may have been removed between the queued call and its run on the host
            // thread, so the check is repeated here.
            if (this._onErrorEvent == null)
            {
                return;
            }

            this._onErrorEvent.Invoke(this, e);
        }

        /// <summary>
        /// Error routine.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>           
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Error(string level, string message)
        {
            if (this._onErrorEvent == null)
            {
                return;
            }

            // When the flag is false, only "Error" and "Warn" get through and "Debug" is dropped.
            // The comparison is case-sensitive. When the flag is true, a level other than the
            // three below passes this check but matches no branch, so nothing is raised.
            if (!this._debug_mode_enabled && level != "Error" && level != "Warn")
            {
                return;
            }

            if (level == "Debug")
            {
                // Unlike the engine error path, these messages are raised with a null sender and
                // on the calling thread, with no marshalling.
                this._onErrorEvent.Invoke(null, new ErrorsEventArgs(DebugLevel.Debug, message));
            }
            else if (level == "Error")
            {
                this._onErrorEvent.Invoke(null, new ErrorsEventArgs(DebugLevel.Error, message));
            }
            else if (level == "Warn")
            {
                this._onErrorEvent.Invoke(null, new ErrorsEventArgs(DebugLevel.Warning, message));
            }
        }

        #endregion
    }
}
