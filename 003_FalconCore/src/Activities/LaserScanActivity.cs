/*
 * Scan button that is shown only for devices implementing IPhotoEnabledDevice. Pressing it starts
 * the laser scan user operation; it does nothing if the current device is not photo-enabled.
 */
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class LaserScanActivity : LaserButtonActivity
    {
        private readonly IProvideDevice _device;
        
        public LaserScanActivity(IProvideDevice device)
        {
            _device = device;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Laser;
            Name = @"Scan";
            Weight = 400;
        }

        private void PerformActivity()
        {
            // The device is read again on each press instead of relying on ConditionalyShow, so a
            // device that is not photo-enabled makes the press a no-op.
            var photoEnabledDevice = _device.GetDevice() as IPhotoEnabledDevice;
            if (photoEnabledDevice != null)
            {
                DomainEvents.Raise(StartUserOperation.Create<ILaserScanUserOperation>());
            }
        }

        public override bool ConditionalyShow()
        {
            var photoEnabledDevice = _device.GetDevice() as IPhotoEnabledDevice;
            return photoEnabledDevice != null;
        }
    }
}
