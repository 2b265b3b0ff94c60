namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// Four uints make 16 bytes. Field order and widths must match the native block exactly.
    /// </summary>
    public struct s2253_mfg_info
    {
        public uint model_no; // usb         
        public uint reserved1; // reserved
        public uint features; // supported features as bit masks
        public uint serial_no; // serial number  
    }
}
