using System;
using DirectShowLib;

namespace VisioForge.Shared.Helpers
{
    /// <summary>
    /// Helpers for filters, pins and device lists.
    /// </summary>
    public static partial class FilterHelper
    {
        /// <summary>
        /// Releases the monikers of an enumerated device list.
        /// </summary>
        /// <param name="devices">The devices.</param>
        public static void Clear(DsDevice[] devices)
        {
            if (devices == null)
            {
                return;
            }

            foreach (var device in devices)
            {
                device?.Dispose();
            }
        }
    }
}
