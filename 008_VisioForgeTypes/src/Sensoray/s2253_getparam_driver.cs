namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// Driver keys start at 8192, above every s2253_parameter value (0 to 96), so the two sets
    /// never overlap.
    /// </summary>
    public enum s2253_getparam_driver
    {
        S2253_DRIVER_VERSION = 8192,	// builtin version date, is a MMDDYYYY decimal value as string (e.g. "8122011")
        S2253_DRIVER_USB_STOPS = 8192 + 1 // URBs stopped because of driver data timeout (i.e. bandwidth condition)
    }
}
