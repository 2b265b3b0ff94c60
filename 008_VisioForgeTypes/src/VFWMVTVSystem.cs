namespace VisioForge.Types
{
    /// <summary>
    /// WMV encoding TV system TVSystems, not for custom encoding settings
    /// </summary>
    public enum VFWMVTVSystem
    {
        /// <summary>
        /// PAL TV system
        /// </summary>
        PAL = 0,

        /// <summary>
        /// NTSC DV system
        /// </summary>
        NTSC,

        /// <summary>
        /// Other - for set framerate manually, not for custom encoding settings
        /// </summary>
        Other,

        // The editor's name (so spelt)
        Undefinded = Other
    }
}
