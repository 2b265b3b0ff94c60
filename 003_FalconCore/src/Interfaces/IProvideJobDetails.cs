/*
 * Supplies the job-detail category displays.
 */
using System.Collections.Generic;
using Falcon.Core.Providers;

namespace Falcon.Core.Interfaces
{
    public interface IProvideJobDetails
    {
        List<JobDetailsCategoryDisplay> GetCategories();
    }
}
