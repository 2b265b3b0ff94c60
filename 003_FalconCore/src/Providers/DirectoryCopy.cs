using System.IO;

namespace Falcon.Core.Providers
{
    public static class DirectoryCopy
    {
        #region  Public Methods and Operators
        /// <summary>
        /// Always copies recursively. Throws if a destination file already exists, since files are
        /// copied without overwrite.
        /// </summary>
        public static void CopyTo(this DirectoryInfo info, string destDirName)
        {
            CopyTo(info.FullName, destDirName, true);
        }

        private static void CopyTo(string sourceDirName, string destDirName, bool copySubDirs)
        {

            // Get the subdirectories for the specified directory.
            var dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: " + sourceDirName);
            }

            // Subdirectories are listed before the destination is created, so copying into a
            // folder inside the source does not recurse into the new copy at this level.
            DirectoryInfo[] dirs = dir.GetDirectories();
            // If the destination directory does not exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Overwrite false: an existing file with the same name raises IOException and
                // stops the copy part way.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    CopyTo(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        #endregion
    }
}
