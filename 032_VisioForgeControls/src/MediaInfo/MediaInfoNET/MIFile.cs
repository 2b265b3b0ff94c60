using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// Class representing file information
    /// </summary>
    public class MIFile
    {
        /// <summary>
        /// Full name (folder + name + extension)
        /// </summary>
        public string File;

        /// <summary>
        /// File name
        /// </summary>
        public string Name;

        /// <summary>
        /// Containing folder
        /// </summary>
        public string ParentFolder;

        /// <summary>
        /// Title of movie
        /// </summary>
        public string Title;

        /// <summary>
        /// File extension
        /// </summary>
        public string Extension;

        /// <summary>
        /// Takes object rather than string, so the cast throws InvalidCastException for any
        /// non-string argument; a null argument is cast to null and reports true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyText(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        /// <summary>
        /// A null argument passes the cast but ToLower then throws NullReferenceException; lowering
        /// follows the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object value)
        {
            return ((string)value).ToLower();
        }

        /// <summary>
        /// Returns null for a root path such as "C:\" and throws on an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFolderName(object value)
        {
            return Path.GetDirectoryName((string)value);
        }

    }
}
