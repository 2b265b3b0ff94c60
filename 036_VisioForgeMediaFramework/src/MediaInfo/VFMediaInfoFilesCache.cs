namespace VisioForge.MediaFramework.MediaInfo
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Media info of files, each file read once.
    /// </summary>
    public class VFMediaInfoFilesCache
    {
        private readonly Dictionary<string, VFMediaInfoReader> items = new Dictionary<string, VFMediaInfoReader>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Info of the file, read on first request.
        /// </summary>
        public VFMediaInfoReader GetInfo(string filename, bool allowLibMediaInfoUsage)
        {
            if (!this.items.TryGetValue(filename, out var info))
            {
                info = new VFMediaInfoReader(filename);
                info.ReadFileInfo(allowLibMediaInfoUsage);
                this.items[filename] = info;
            }

            return info;
        }

        public void Clear()
        {
            this.items.Clear();
        }
    }
}
