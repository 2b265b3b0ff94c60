using System;
using System.IO;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 文件与目录操作
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// 删除文件
        /// </summary>
        public static void FileDelete(string fileName)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);
        }

        /// <summary>
        /// 删除目录
        /// </summary>
        public static void DirDelete(string dir, bool recursive)
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, recursive);
        }

        /// <summary>
        /// 把源目录的文件（含子目录）移到目标目录，覆盖同名文件；keepSource 为 true 时只复制
        /// </summary>
        public static void DirMove(string sourceDir, string targetDir, bool keepSource, Action<string> fileMoved)
        {
            foreach (string file in Directory.GetFiles(sourceDir, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(sourceDir.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string target = Path.Combine(targetDir, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
                if (!keepSource)
                    File.Delete(file);
                if (fileMoved != null)
                    fileMoved(target);
            }
            if (!keepSource)
                Directory.Delete(sourceDir, true);
        }
    }
}
