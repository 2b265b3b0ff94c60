/*
 * Contract for a source that supplies the job-detail items belonging to one JobDetailsCategory.
 */
using System.Collections.Generic;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities.Settings
{
    public interface IContainJobDetails
    {
        JobDetailsCategory Category { get; }
        List<IJobDetailsItem> GetSettings();
    }
}
