namespace VisioForge.MediaPlayer
{
    using System.Collections.Generic;

    /// <summary>
    /// The obfuscator's helpers that the player's code calls. The predicates are fixed answers the
    /// code's branches are built around (one table for all of them, read from the call sites: each
    /// lets its method run on). The string table is hidden: its data is not part of the sources and
    /// is not decoded here, so each string is a reference to its entry ("#id"), not its text.
    /// </summary>
    internal static class AppFeatures
    {
        internal static class FeatureGate
        {
            private static readonly HashSet<int> True = new HashSet<int> { 4, 52, 100, 104, 108, 116, 136, 272 };

            public static bool eWgirByVv(int id) => True.Contains(id);

            public static bool Check(int id) => True.Contains(id);

            public static bool GetFlag(int id) => True.Contains(id);

            public static bool IsEnabled(int id) => True.Contains(id);

            public static bool IsDisabled(int id) => True.Contains(id);

            public static bool IsRestricted(int id) => True.Contains(id);

            public static string GetString(int id) => "#" + id;
        }
    }
}
