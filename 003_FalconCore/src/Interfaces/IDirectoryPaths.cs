/*
 * Folder lookups and job-file helpers: list images under a path, parse a job file into a name and
 * id, and check a job name by path.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IDirectoryPaths
    {
        string TemplateProFolder();

        string AutoSaveFolder();

        List<JobImage> GetImages(string path);

        JobNameAndId ParseJobFile(string path, bool autoSave);

        void IfJobNameValid(string path);
    }
}
