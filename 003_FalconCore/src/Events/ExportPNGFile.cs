/*
 * Export request with two constructors. One fills page and job; the other fills only an image and
 * leaves Page and Job unset. Handlers must therefore check which fields were given.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class ExportPNGFile : AbstractExportFile
    {
        public ExportPNGFile(string path, string fileName, JobPage page, JobData job)
        {
            Path = path;
            FileName = fileName;
            Page = page;
            Job = job;
        }

        public ExportPNGFile(string path, string fileName, JobImage image): base()
        {
            Path = path;
            FileName = fileName;
            Image = image;
        }

        public JobImage Image { get; set; }
    }
}
