/*
 * Holds the currently connected measuring device and hands out an EmptyDevice placeholder when
 * none is set. SetDevice stores the device and raises LaserConnected with its description. A
 * system suspend, seen through the power-mode subscription made in the constructor, disposes the
 * device and drops it.
 */
using Falcon.Core.Device;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Microsoft.Win32;

namespace Falcon.Core.Providers
{
    public class DeviceProvider : IProvideDevice, IProvider
    {
        #region  Fields

        private IDevice _device;

        #endregion

        #region  Constructors and Destructors

        public DeviceProvider()
        {
            SystemEvents.PowerModeChanged += PowerModeChanged;
        }

        #endregion

        private void PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // On suspend the device is disposed and the reference cleared, so GetDevice returns an
            // empty device afterwards.
            if (e.Mode == PowerModes.Suspend)
            {
                if (_device != null)
                {
                    try
                    {
                        // Dispose errors are written to the console, and the reference is still
                        // cleared afterwards.
                        _device.Dispose();
                    }
                    catch(System.Exception exception)
                    {
                        System.Console.WriteLine(exception);
                    }
                    _device = null;
                }
            }
        }

        #region  Public Methods and Operators

        /// <summary>
        /// While no device is held, each call returns a new EmptyDevice, so callers never receive
        /// null.
        /// </summary>
        public IDevice GetDevice()
        {
            if (_device == null)
            {
                return new EmptyDevice();
            }
            return _device;
        }

        /// <summary>
        /// Passing null clears the device without raising any event.
        /// </summary>
        public void SetDevice(IDevice device)
        {
            _device = device;
            if (device != null)
            {
                DomainEvents.Raise(new LaserConnected(device.GetDescription()));
            }
        }

        #endregion
    }
}
