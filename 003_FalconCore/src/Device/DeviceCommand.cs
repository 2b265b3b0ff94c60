namespace Falcon.Core.Device
{
    /// <summary>
    /// Each member has an explicit byte value, so reordering members keeps the codes, but editing a
    /// value changes the code.
    /// </summary>
    public enum DeviceCommand
    {
        /// <summary>
        /// 0x31
        /// </summary>
        LaserOn = 0x31,
        /// <summary>
        /// 0x32
        /// </summary>
        LaserOff = 0x32,
        /// <summary>
        /// 0x33
        /// </summary>
        ClearLaser = 0x33,
        /// <summary>
        /// 0x34
        /// </summary>
        TakeMeasurement = 0x34,
        /// <summary>
        /// 0x62
        /// </summary>
        Unknown1 = 0x62,
        /// <summary>
        /// 0x63
        /// </summary>
        Unknown2 = 0x63,
        /// <summary>
        /// 0x64
        /// </summary>
        Diagnostic = 0x64,
        /// <summary>
        /// 0x76
        /// </summary>
        FirmwareVersion = 0x76
    }
}
