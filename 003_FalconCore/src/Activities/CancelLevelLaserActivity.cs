/*
 * Laser button that cancels levelling on the current device, provided that device implements
 * IPhotoEnabledDevice.
 */
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class CancelLevelLaserActivity : LaserButtonActivity
    {
        private readonly IProvideDevice _device;

        public CancelLevelLaserActivity(IProvideDevice device)
        {
            _device = device;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Laser;
            Name = "Cancel Level Direct Connect Disto 3D";
            Weight = 310;
        }

        private void PerformActivity()
        {
            // The device is fetched again on each run. Any other device type leaves the action
            // doing nothing.
            var photoProcessEnableDevice = _device.GetDevice() as IPhotoEnabledDevice;
            if (photoProcessEnableDevice != null) photoProcessEnableDevice.CancelLevel();
        }

        /// <summary>
        /// Shown only when the device present at the time of the check implements
        /// IPhotoEnabledDevice, which is the same test the action uses.
        /// </summary>
        public override bool ConditionalyShow()
        {
            var photoProcessEnableDevice = _device.GetDevice() as IPhotoEnabledDevice;
            if (photoProcessEnableDevice != null) return true;
            return false;
        }
    }
}
