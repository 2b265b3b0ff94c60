using System;

namespace VisioForge.Shared.Helpers
{
    /// <summary>
    /// Process facts the filter loaders need.
    /// </summary>
    public static class DSHelper
    {
        /// <summary>
        /// True in a 64-bit process, which can load only 64-bit filter modules.
        /// </summary>
        public static bool IsX64App
        {
            get { return IntPtr.Size == 8; }
        }
    }
}
