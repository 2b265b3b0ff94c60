using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace VisioForge.Shared
{
    /// <summary>
    /// Folders that filter modules and native libraries are loaded from before the default search path.
    /// </summary>
    public static class CustomRedist
    {
        private static readonly List<string> Paths = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether the redist folders are used.
        /// </summary>
        public static bool Enabled { get; set; }

        /// <summary>
        /// Gets the configured folders, in the order they are tried.
        /// </summary>
        public static string[] GetPaths()
        {
            lock (Paths)
            {
                return Paths.ToArray();
            }
        }

        /// <summary>
        /// Adds a folder to try; a folder already listed is not added twice.
        /// </summary>
        public static void ConfigureCustomRedist(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            lock (Paths)
            {
                if (!Paths.Contains(path))
                {
                    Paths.Add(path);
                }
            }
        }

        /// <summary>
        /// Looks for a "Redist" folder beside the application and adds it when present.
        /// </summary>
        public static bool ConfigureLocalRedist(out string redistPath)
        {
            redistPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Redist");
            if (!Directory.Exists(redistPath))
            {
                return false;
            }

            ConfigureCustomRedist(redistPath);
            return true;
        }

        /// <summary>
        /// Adds the NDI runtime folder named by the runtime's environment variable, when set.
        /// </summary>
        public static void ConfigureNDIRedist()
        {
            string ndi = Environment.GetEnvironmentVariable("NDI_RUNTIME_DIR_V4") ?? Environment.GetEnvironmentVariable("NDI_RUNTIME_DIR_V3");
            if (!string.IsNullOrEmpty(ndi) && Directory.Exists(ndi))
            {
                ConfigureCustomRedist(ndi);
            }
        }

        /// <summary>
        /// Adds the "VLC" subfolder of each configured folder that has one.
        /// </summary>
        public static void ConfigureVLCRedist()
        {
            foreach (var path in GetPaths())
            {
                string vlc = Path.Combine(path, "VLC");
                if (Directory.Exists(vlc))
                {
                    ConfigureCustomRedist(vlc);
                }
            }
        }

        /// <summary>
        /// Checks that every configured folder exists; with showMessage the missing ones are shown.
        /// </summary>
        public static bool CheckAll(bool showMessage, IWin32Window owner)
        {
            var missing = new List<string>();
            foreach (var path in GetPaths())
            {
                if (!Directory.Exists(path))
                {
                    missing.Add(path);
                }
            }

            if (missing.Count > 0 && showMessage)
            {
                MessageBox.Show(owner, "Redist folders not found:" + Environment.NewLine + string.Join(Environment.NewLine, missing));
            }

            return missing.Count == 0;
        }
    }
}
