/*
 * Contract for a laser measuring device: set up through Instantiate, control the laser, send
 * commands, query identity, and finally Dispose.
 */
namespace Falcon.Core.Device
{
    public interface IDevice
    {
        void TurnLaserOn();
        void TurnLaserOff();
        void SendCommand(DeviceCommand command);
        string GetSerialNumber();
        bool Instantiate();
        bool LaserOn { get; }
        void Dispose();
        string GetDescription();
        void OrientLaser();
    }
}
