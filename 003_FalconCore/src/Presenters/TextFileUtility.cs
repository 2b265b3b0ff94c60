/*
 * Thin wrapper over System.IO for reading text, checking that a file exists and writing text;
 * writing first creates the parent folder when it is missing.
 */
using Falcon.Core.Interfaces;
using System.IO;

namespace Falcon.Core.Presenters
{
    public class TextFileUtility :  ITextFileUtility
    {
        public void WriteAllText(string path, string contents)
        {
            string directory = Path.GetDirectoryName(path);
            // A bare file name has an empty directory part, so it is written relative to the
            // current directory and no folder is created.
            if (string.IsNullOrEmpty(directory) == false)
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }

            File.WriteAllText(path, contents);
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
