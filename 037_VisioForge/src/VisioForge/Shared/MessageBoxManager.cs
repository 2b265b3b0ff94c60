namespace VisioForge.Shared
{
    /// <summary>
    /// Button captions for the next message boxes of this program. Renaming the buttons of an open
    /// system message box needs a Windows message hook; here Register/Unregister only record that
    /// the captions are in force, and the captions are kept for the caller to read and restore.
    /// </summary>
    public static class MessageBoxManager
    {
        public static string OK { get; set; } = "&OK";

        public static string Cancel { get; set; } = "&Cancel";

        public static string Abort { get; set; } = "&Abort";

        public static string Retry { get; set; } = "&Retry";

        public static string Ignore { get; set; } = "&Ignore";

        public static string Yes { get; set; } = "&Yes";

        public static string No { get; set; } = "&No";

        /// <summary>True between <see cref="Register"/> and <see cref="Unregister"/>.</summary>
        public static bool Registered { get; private set; }

        public static void Register()
        {
            Registered = true;
        }

        public static void Unregister()
        {
            Registered = false;
        }
    }
}
