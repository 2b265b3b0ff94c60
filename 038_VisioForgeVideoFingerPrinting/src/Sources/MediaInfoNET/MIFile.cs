/*
 * Splits a path into full path, file name, title without extension, lower-cased extension and
 * parent folder; a null or empty path leaves all five fields null.
 */
using System.IO;

namespace VisioForge.VideoFingerPrinting.Sources.MediaInfoNET
{
    public class MIFile
    {
        #region Fields
        public string File;
        public string Name;
        public string ParentFolder;
        public string Title;
        public string Extension;
        #endregion

        #region Constructors

        public MIFile(string SourceFile)
        {
            if (string.IsNullOrEmpty(SourceFile))
                return;

            File = SourceFile;
            Name = Path.GetFileName(SourceFile);
            Title = Path.GetFileNameWithoutExtension(SourceFile);
            // E.g. C:\v\Clip.MP4 gives Name Clip.MP4, Title Clip, Extension .mp4, ParentFolder
            // C:\v.
            Extension = Path.GetExtension(SourceFile).ToLower();
            ParentFolder = Path.GetDirectoryName(SourceFile);
        }

        #endregion
    }
}
