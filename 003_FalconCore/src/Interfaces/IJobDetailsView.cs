/*
 * View holding job-detail category displays, with a LoadScreen call.
 */
using System.Collections.Generic;
using Falcon.Core.Providers;

namespace Falcon.Core.Interfaces
{
    public interface IJobDetailsView
    {
        List<JobDetailsCategoryDisplay> Categories { get; set; }
        void LoadScreen();
    }
}
