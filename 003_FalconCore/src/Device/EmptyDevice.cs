/*
 * Implements IDevice with no hardware behind it: every command, nudge and laser switch does
 * nothing, Instantiate reports success, and the serial number is empty.
 */
namespace Falcon.Core.Device
{
    public class EmptyDevice : IDevice
    {
        public void TurnLaserOn() { }

        public void TurnLaserOff() { }

        public void SendCommand(DeviceCommand command) { }

        public string GetSerialNumber()
        {
            return string.Empty;
        }

        public bool Instantiate()
        {
            return true;
        }

        /// <summary>
        /// Never assigned here, so it always reads false.
        /// </summary>
        public bool LaserOn { get; private set; }

        public void Dispose() { }

        public void Nudge(NudgeDirection direction)
        {

        }

        public string GetDescription()
        {
            return "No Laser";
        }
        public void OrientLaser() { }
    }
}
