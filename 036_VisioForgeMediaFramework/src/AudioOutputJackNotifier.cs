namespace VisioForge.MediaFramework
{
    using System;
    using System.Windows.Forms;
    using VisioForge.Shared;
    using MFP = VisioForge.Shared.MFP;

    /// <summary>
    /// The audio output jack changed notifier.
    /// </summary>
    public class AudioOutputJackNotifier : IDisposable
    {
        /// <summary>
        /// Initial device
        /// </summary>
        private VFMMDevice? devInitial;

        /// <summary>
        /// Device filter.
        /// </summary>
        private readonly string devicefilter;

        /// <summary>
        /// Timer for polling
        /// </summary>
        private Timer tmrPull;

        /// <summary>
        /// Check interval
        /// </summary>
        private int _checkInterval;

        /// <summary>
        /// Is disposed flag.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Gets or sets check jack change interval (polling) in milliseconds.
        /// </summary>
        public int CheckInterval
        {
            get
            {
                return this._checkInterval;
            }

            set
            {
                this._checkInterval = value;

                // Before a timer exists the value is only stored.
                if (this.tmrPull != null)
                {
                    this.tmrPull.Interval = value;
                }
            }
        }

        /// <summary>
        /// Event is generated if jacks state is changed 
        /// (e.g. headphone connected/disconnected). Devicefilter is applied.
        /// </summary>
        public event EventHandler<AudioOutputJackNotifierChangedEventArgs> OnJacksChanged;

        /// <summary>
        /// Disposes instance.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                if (this.tmrPull != null)
                {
                    this.tmrPull.Dispose();
                    this.tmrPull = null;
                }

                this.m_disposed = true;
            }
        }

        /// <summary>
        /// Start monitoring for jacks change.
        /// </summary>
        /// <seealso cref="OnJacksChanged"/><seealso cref="CheckInterval"/>
        public void Start()
        {
            // This dereferences tmrPull with no null check, so it throws after Dispose has set the
            // timer to null.
            this.tmrPull.Enabled = true;
        }

        /// <summary>
        /// Stop monitoring for jacks change.
        /// </summary>
        /// <seealso cref="OnJacksChanged"/><seealso cref="CheckInterval"/>
        public void Stop()
        {
            this.tmrPull.Enabled = false;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="AudioOutputJackNotifier"/> is reclaimed by garbage collection.
        /// </summary>
        ~AudioOutputJackNotifier()
        {
            // Only the timer is released, and only the disposing path is meaningful, so the
            // finalizer does the same work as Dispose.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Callback for device list monitoring
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void tmrPull_Tick(object sender, EventArgs e)
        {
            VFMMDeviceList list;
            VFMMDevice? device;

            // Enumerates active audio output devices
            // matching <c>devicefilter</c> if applied
            list = Enumerate(this.devicefilter);

            // No rendering devices found
            if (list.DeviceCount == 0)
            {
                // With no devices the saved state is kept, so a change is reported against the
                // last device seen before they vanished.
                return;
            }

            // Get first device
            device = list.Devices[0];

            // The first tick only records a baseline; events fire only from the second tick on.
            if (this.devInitial.HasValue)
            {
                // Compare JACK states
                if (!DeviceEquals(device.Value, this.devInitial.Value))
                {
                    // Fire change event
                    var handler = this.OnJacksChanged;
                    // The handler is copied first so an unsubscribe on another thread between the
                    // check and the call does no harm.
                    if (handler != null)
                    {
                        handler(this, new AudioOutputJackNotifierChangedEventArgs(
                            device.Value, this.devInitial.Value));
                    }
                }
            }

            // Save state
            this.devInitial = device;
        }
        
        /// <summary>
        /// Devices the equals.
        /// </summary>
        /// <param name="deviceA">The device A.</param>
        /// <param name="deviceB">The device B.</param>
        /// <returns>
        /// True is jacks states are equal
        /// </returns>
        private static bool DeviceEquals(VFMMDevice deviceA, VFMMDevice deviceB)
        {
            // Devices are compared only by their jack states, in order, so the same jacks reported
            // in a different order count as a change.
            if (deviceA.JacksCount != deviceB.JacksCount)
            {
                return false;
            }

            for (var i = 0; i < deviceA.JacksCount; i++)
            {
                if (!deviceA.Jacks[i].Equals(deviceB.Jacks[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Enumerate rendering devices with matching <c>devicefilter</c>.
        /// </summary>
        /// <param name="deviceNameFilter">Device filter</param>
        /// <returns>MMDevice list</returns>
        public static VFMMDeviceList Enumerate(string deviceNameFilter = null)
        {
            VFMMDeviceList list;

            // Any nonzero result gives a default list, which the tick handler treats as having no
            // devices.
            if (MFP.MFP.MMDeviceUtils_GetList(out list, deviceNameFilter) != 0)
            {
                return default(VFMMDeviceList);
            }

            return list;
        }
    }
}
