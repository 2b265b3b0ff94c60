using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VisioForge.Controls.UI
{
    /// <summary>
    /// Class extending <see cref="System.Windows.Forms.Screen" /> class.
    /// </summary>
    public static class ScreenExtensions
    {
        /// <summary>
        /// Gets the monitor handle that contains the point.
        /// </summary>
        /// <param name="pt">Point.</param>
        /// <param name="dwFlags">Flags.</param>
        [DllImport("User32.dll")]
        private static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

        /// <summary>
        /// Gets DPI for monitor.
        /// </summary>
        /// <param name="hmonitor">Monitor handle.</param>
        /// <param name="dpiType">DPI type.</param>
        /// <param name="dpiX">DPI X.</param>
        /// <param name="dpiY">DPI Y.</param>
        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor, [In] DpiType dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// Gets the DPI value for the screen.
        /// </summary>
        /// <param name="screen">Screen.</param>
        /// <param name="dpiType">Type of DPI to retrieve.</param>
        /// <param name="dpiX">DPI X.</param>
        /// <param name="dpiY">DPI Y.</param>
        public static void GetDpi(this Screen screen, DpiType dpiType, out uint dpiX, out uint dpiY)
        {
            var version = System.Environment.OSVersion.Version;
            // Only OS version 6.2 and later query the monitor; older versions take the fixed
            // fallback below.
            if ((version.Major > 6) || ((version.Major == 6) && (version.Minor >= 2)))
            {
                // Offsetting one pixel into the bounds places the point inside this screen rather
                // than on its edge.
                var point = new System.Drawing.Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
                // Flag 2 returns the nearest monitor, so a handle comes back even if the point
                // lies on no monitor.
                var num = MonitorFromPoint(point, 2 /*MONITOR_DEFAULTTONEAREST*/);
                try
                {
                    var hr = GetDpiForMonitor(num, dpiType, out dpiX, out dpiY);
                    return;
                }
                catch (EntryPointNotFoundException)
                {
                    // The per-monitor DPI function is not exported here; use the fallback below.
                }
            }

            // 96 DPI is the Windows baseline for 100% scaling, and both axes get the same value.
            dpiX = 96;
            dpiY = 96;
        }
    }
}
