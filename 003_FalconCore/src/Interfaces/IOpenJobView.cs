/*
 * Job picker view. SetData fills the list, SelectedJob gives the choice, and DeleteJob carries a
 * delete request.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Presenters;

namespace Falcon.Core.Interfaces
{
    public interface IOpenJobView
    {
        JobNameAndId SelectedJob { get; }

        bool SupportDelete { get; set; }

        void SetData(List<JobNameAndId> existingJobs);

        event EventHandler<DeleteJobArgs> DeleteJob;
    }
}
