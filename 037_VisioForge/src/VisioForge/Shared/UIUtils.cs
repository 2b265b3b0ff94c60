namespace VisioForge.Shared
{
    using System.ComponentModel;
    using System.Diagnostics;

    /// <summary>
    /// User interface state of the running program.
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// True inside a forms designer, where the engine shows no dialogs.
        /// </summary>
        public static bool IsInDesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime
                || Process.GetCurrentProcess().ProcessName.Equals("devenv", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
