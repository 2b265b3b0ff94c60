/*
 * Describes a file offered for export, keyed by the id of the job, page or image it came from, and
 * builds one from each of those. File names are the given name plus a dot and the extension
 * FileType supplies. The subtype records whether a PNG page is a page image or an image is a
 * camera image.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public class ViewFile
    {
        public ViewFile(string id, string fileName, FileType fileType)
        {
            // New entries start marked for export, with no subtype.
            Export = true;
            Id = id;
            FileName = fileName;
            FileType = fileType;
            Subtype = FileSubType.None;
        }

        public bool Export { get; set; }
        public string FileName { get; set; }
        public FileType FileType { get; set; }
        public string Id { get; set; }
        public FileSubType Subtype { get; set; }
        public string FileTypeDescription {
            get { return FileType.FileTypeDescription(); }
        }
    }

    public static class ViewFileExtensions
    {
        public static ViewFile CreateViewFile(this JobData jobData)
        {
            return CreateViewFile(jobData.Id, jobData.JobName, FileType.TemplatePro);
        }

        public static ViewFile CreateViewFile(this JobPage page, FileType fileType)
        {
            var viewFile = CreateViewFile(page.Id, page.Name, fileType);
            if (fileType == FileType.PNG)
            {
                viewFile.Subtype = FileSubType.PageImage;
            }
            return viewFile;
        }

        public static ViewFile CreateViewFile(this JobImage image, string name, FileType fileType)
        {
            var viewFile = CreateViewFile(image.Id, name, fileType);
            // Every image entry is CameraImage whatever its file type, unlike pages, which get a
            // subtype only for PNG.
            viewFile.Subtype = FileSubType.CameraImage;
            return viewFile;
        }

        static ViewFile CreateViewFile(string id, string name, FileType fileType)
        {
            return new ViewFile(id, string.Format("{0}.{1}", name, fileType.FileTypeExtension()), fileType);
        }
    }
}
