using System;
using System.Timers;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Frame watcher.
    /// </summary>
    public class FrameWatcher : IDisposable
    {
        private DateTime _lastUpdate;

        private System.Timers.Timer _timer;

        private TimeSpan _interval;

        private EventHandler<EventArgs> _onDisconnect;

        private bool _started;

        private bool disposed;

        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>The interval.</value>
        public TimeSpan Interval
        {
            get { return this._interval; }
            set { this._interval = value; }
        }

        /// <summary>
        /// Called when [on disconnect].
        /// </summary>
        public event EventHandler<EventArgs> OnDisconnect
        {
            add { this._onDisconnect += value; }
            remove { this._onDisconnect -= value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is started.
        /// </summary>
        /// <value><c>true</c> if started; otherwise, <c>false</c>.</value>
        public bool Started
        {
            get { return this._started; }

            private set { this._started = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameWatcher"/> class.
        /// </summary>
        public FrameWatcher()
        {
            this.Interval = TimeSpan.FromSeconds(10);
        }

        private void FTimer_Tick(object sender, EventArgs e)
        {
            // _lastUpdate is never set by Start, so if Update has not been called it still holds
            // DateTime.MinValue and the first tick raises the notice at once.
            if (DateTime.Now - this._lastUpdate > this.Interval)
            {
                // Copy the delegate so a handler removed on another thread between the check and
                // the call cannot leave it null.
                var handler = this._onDisconnect;

                if (handler != null)
                {
                    handler(this, new EventArgs());
                }

                // Stop after the first notice so it fires once per silence; Update alone does not
                // restart checking, only a new Start does.
                this._timer.Enabled = false;
            }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            this._lastUpdate = DateTime.Now;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            this.Started = true;

            // Intervals under one second are raised to one second here, so the floor applies only
            // once monitoring starts.
            if (this.Interval.TotalMilliseconds < 1000)
            {
                this.Interval = TimeSpan.FromMilliseconds(1000); // 1 second
            }

            // Each Start builds a new timer without disposing any earlier one, so it should be
            // called once per instance.
            this._timer = new System.Timers.Timer();
            // Poll 25 times per Interval so a silence is noticed within about 4% of the limit; at
            // the default 10 s this ticks every 400 ms, at the 1 s floor every 40 ms.
            this._timer.Interval = (int)(this.Interval.TotalMilliseconds / 25);
            this._timer.Elapsed += new ElapsedEventHandler(FTimer_Tick);
            this._timer.Enabled = true;
        }

        /// <summary>
        /// Releases all resource used by the <see cref="FrameWatcher"/> object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
  
            this.Started = false;

            if (this._timer != null)
            {
                this._timer.Elapsed -= new ElapsedEventHandler(FTimer_Tick);
                this._timer.Enabled = false;
                this._timer.Dispose();
                this._timer = null;
            }

            this.disposed = true;
        }
    }
}
