namespace VisioForge.Types
{
    /// <summary>
    /// WMV encoding mode modes
    /// </summary>
    public enum VFWMVMode
    {
        /// <summary>
        /// External encoding profile
        /// </summary>
        ExternalProfile = 0,

        /// <summary>
        /// External encoding profile from text
        /// </summary>
        ExternalProfileFromText = 1,

        /// <summary>
        /// Internal encoding profile (need for settigs 
        /// </summary>
        InternalProfile = 2,

        /// <summary>
        /// Custom encoding settings
        /// </summary>
        CustomSettings = 3,
        
        /// <summary>
        /// Use V8 Systems profile
        /// </summary>
        V8SystemProfile = 4
    }
}
