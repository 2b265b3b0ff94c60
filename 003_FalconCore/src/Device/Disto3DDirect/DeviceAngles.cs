namespace Falcon.Core.Device.Disto3DDirect
{
    /// <summary>
    /// Where the device points, in degrees. With HorizontalMove set, MoveHorizontal is a relative
    /// step from the current position instead of the absolute HorizontalAngle.
    /// </summary>
    public class DeviceAngles
    {
        public double HorizontalAngle { get; set; }

        public double VerticalAngle { get; set; }

        public bool HorizontalMove { get; set; }

        public double MoveHorizontal { get; set; }
    }
}
