/*
 * Export request built on AbstractExportFile. It fills path, file name, page and job, and adds a
 * flag for removing control points.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class ExportDWGFile : AbstractExportFile
    {
        public ExportDWGFile(string path, string fileName, JobPage page, JobData job, bool removeControlPoints)
        {
            Path = path;
            FileName = fileName;
            Page = page;
            Job = job;
            RemoveControlPoints = removeControlPoints;
        }

        public bool RemoveControlPoints { get; set; }
    }
}
