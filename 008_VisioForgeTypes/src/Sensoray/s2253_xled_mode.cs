namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// BLINK and SOLID follow the h/v lock. ON and OFF ignore it.
    /// </summary>
    public enum s2253_xled_mode
    {
        S2253_XLED_MODE_HVLOCK_BLINK = 0x00, // v and/or h lock error blinks
        S2253_XLED_MODE_HVLOCK_SOLID = 0x01, // h and v lock is solid on, off otherwise
        S2253_XLED_MODE_ON = 0x02, // always on
        S2253_XLED_MODE_OFF = 0x03 // always off
    }
}
