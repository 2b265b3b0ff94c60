namespace VisioForge.MediaFramework
{
    using System;

    using Serilog;

    public partial class DeviceNotifier
    {
        private readonly ILogger logger;

        /// <summary>
        /// Watches for USB devices coming and going, compared with the devices
        /// <paramref name="mediaDevices"/> listed: the window registers for the system's device
        /// notices.
        /// </summary>
        public DeviceNotifier(MediaDevices mediaDevices, ILogger logger)
        {
            this._mediaDevices = mediaDevices;
            this.logger = logger;

            try
            {
                this.RegisterUsbDeviceNotification(this.Handle);
            }
            catch (Exception ex)
            {
                // Without the system's device notices no device events come.
                this.logger?.Error("Unable to register for device notifications: " + ex.Message);
            }
        }
    }
}
