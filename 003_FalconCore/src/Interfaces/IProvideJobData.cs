/*
 * Provider of the current JobData, with separate SetJobData, LoadJobData and ClearJobData calls,
 * the current CADLayer, and two settable flags.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;

namespace Falcon.Core.Interfaces
{
    public interface IProvideJobData : IProvider
    {
        JobData GetJobData();
        void SetJobData(JobData jobData);
        void LoadJobData(JobData jobData);
        void ClearJobData();
        CADLayer GetCurrentLayer();
        bool CloseOnSave { get; set; }
        bool NewPageClicked { get; set; }
    }
}
