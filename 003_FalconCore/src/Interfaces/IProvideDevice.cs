/*
 * Provider of an IDevice, read by GetDevice and set by SetDevice.
 */
using Falcon.Core.Device;

namespace Falcon.Core.Interfaces
{
    public interface IProvideDevice : IProvider
    {
        IDevice GetDevice();
        void SetDevice(IDevice device);
    }
}
