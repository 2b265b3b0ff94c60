/*
 * Domain event carrying the newly created JobData, as passed to the constructor.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class JobDataCreated: IDomainEvent
    {
        public JobData JobData { get; set; }

        public JobDataCreated(JobData jobData)
        {
            JobData = jobData;
        }
    }
}
