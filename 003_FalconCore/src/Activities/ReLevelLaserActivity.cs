/*
 * Re-Level button for the directly connected laser. It is visible only when the current device
 * implements IPhotoEnabledDevice, and pressing it calls ReLevel on that device; any other device
 * is ignored.
 */
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ReLevelLaserActivity : LaserButtonActivity
    {
        private readonly IProvideDevice _device;
        public ReLevelLaserActivity(IProvideDevice device)
        {
            _device = device;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Laser;
            Name = @"Re-Level Direct Connect Disto 3D";
            Weight = 300;
        }

        private void PerformActivity()
        {
            // The device is read again on each press, so if it is no longer photo-enabled the
            // press does nothing.
            var photoEnabledDevice = _device.GetDevice() as IPhotoEnabledDevice;
            if (photoEnabledDevice != null)
            {
                photoEnabledDevice.ReLevel();
            }
        }

        public override bool ConditionalyShow()
        {
            var photoEnabledDevice = _device.GetDevice() as IPhotoEnabledDevice;
            return photoEnabledDevice != null;
        }
    }
}
