/*
 * Creates directories and, on request, removes job-related file types from a directory that
 * already exists, so it can be reused.
 */
using System.IO;
using System.Linq;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class ManageFileSystem : IManageFileSystem
    {
        public void CreateDirectory(string path)
        {
            CreateDirectory(path, false);
        }

        /// <summary>
        /// An existing directory is left in place. clearExisting deletes only files with the listed
        /// endings in its top level; subdirectories and other files stay.
        /// </summary>
        public void CreateDirectory(string path, bool clearExisting)
        {
            if (Directory.Exists(path))
            {
                if (clearExisting)
                {
                    ClearDirectory(path);
                }
            }
            else
            {
                var di = Directory.CreateDirectory(path);
            }
        }

        private static void ClearDirectory(string path)
        {
            // Matches on the lower-cased end of the full path, with no dot required. For example,
            // "Plan.PNG" becomes "plan.png" and is deleted, while "report.txt" is kept. The list
            // is built in full before any deletion starts.
            var files = Directory
                .GetFiles(path, "*.*").Where(file => file.ToLower().EndsWith("lptp") 
                                                || file.ToLower().EndsWith("json")
                                                    || file.ToLower().EndsWith("falcon")
                                                        || file.ToLower().EndsWith("png")
                                                            || file.ToLower().EndsWith("dwg")
                                                                || file.ToLower().EndsWith("dxf")
                                                                    || file.ToLower().EndsWith("ord")
                                                                       || file.ToLower().EndsWith("2020.xml")).ToList();
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }
    }
}
