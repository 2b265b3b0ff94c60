using System;
using System.IO;
using System.Reflection;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Presenters
{
    /// <summary>
    /// The program's version (of the started program, else of this assembly) and its folders: the
    /// program folder, and Falcon, Falcon\secure and Falcon\tooling under the user's application data,
    /// each created on first use and ending in a separator.
    /// </summary>
    [Serializable]
    public class VersionInformationProvider : IProvideVersionInformation
    {
        public string VersionNumber
        {
            get { return (Assembly.GetEntryAssembly() ?? GetType().Assembly).GetName().Version.ToString(); }
        }

        public string CurrentDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public string UserDataDirectory
        {
            get { return Folder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Falcon")); }
        }

        public string SecretDataDirectory
        {
            get { return Folder(Path.Combine(UserDataDirectory, "secure")); }
        }

        public string ToolingDirectory
        {
            get { return Folder(Path.Combine(UserDataDirectory, "tooling")); }
        }

        /// <summary>
        /// Compares the numeric parts of the two versions; text around the version (as in an update
        /// file name) is ignored.
        /// </summary>
        public bool IsNewerVersion(string providedVersionNumber)
        {
            Version provided, current;
            if (!Version.TryParse(Digits(providedVersionNumber), out provided) || !Version.TryParse(Digits(VersionNumber), out current))
                return false;
            return provided > current;
        }

        private static string Digits(string text)
        {
            if (text == null) return string.Empty;
            var start = 0;
            while (start < text.Length && !char.IsDigit(text[start])) start++;
            var end = start;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.')) end++;
            return text.Substring(start, end - start).TrimEnd('.');
        }

        private static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }
    }
}
