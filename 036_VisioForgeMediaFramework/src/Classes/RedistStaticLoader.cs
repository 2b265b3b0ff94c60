namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Static, so both settings are shared across the process; Path starts null and Enabled starts
    /// false.
    /// </summary>
    public static class RedistStaticLoader
    {
        /// <summary>
        /// Path to redist directory
        /// </summary>
        public static string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Enables automatic redist load
        /// </summary>
        public static bool Enabled
        {
            get;
            set;
        }
    }
}
