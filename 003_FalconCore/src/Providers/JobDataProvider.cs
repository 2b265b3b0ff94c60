/*
 * Owns the current JobData and announces changes to it through domain events. GetJobData creates
 * an empty job on first use and raises JobDataCreated, CurrentPageChanged and JobDataSet.
 * LoadJobData swaps in another job, raises JobDataSet and then CurrentPageChanged, and reports a
 * status message. SetJobData replaces the job without raising any events.
 */
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

using Falcon.Core.UserOperations;

using Newtonsoft.Json;

namespace Falcon.Core.Providers
{
    using System;

    [Serializable]
    public class JobDataProvider : IProvideJobData, IProvider
    {
        #region  Fields

        private readonly IProvideStatus _statusProvider;

        private JobData _jobData;

        public bool CloseOnSave { get; set; }

        public bool NewPageClicked { get; set; }

        #endregion

        #region  Constructors and Destructors

        public JobDataProvider(IProvideStatus statusProvider)
        {
            _statusProvider = statusProvider;
            CloseOnSave = false;
            NewPageClicked = false;
        }

        /// <summary>
        /// Leaves the status provider unset; only the other constructor supplies one.
        /// </summary>
        public JobDataProvider()
        {

        }

        #endregion

        #region  Public Methods and Operators

        public JobData GetJobData()
        {
            if (_jobData == null)
            {
                // _jobData is assigned before the events are raised, so a handler that calls back
                // into GetJobData gets this same instance instead of creating another.
                _jobData = new JobData();
                DomainEvents.Raise(new JobDataCreated(_jobData));
                DomainEvents.Raise(new CurrentPageChanged());
                DomainEvents.Raise(new JobDataSet());
            }
            return _jobData;
        }

        public void SetJobData(JobData jobData)
        {
            _jobData = jobData;
        }

        public CADLayer GetCurrentLayer()
        {
            // If no layer matches CurrentLayerId, a fresh default CADLayer is returned, and it is
            // not added to the job.
            var layer =
                GetJobData().Layers.FirstOrDefault(x => x.Id == GetJobData().CurrentLayerId);

            if (layer == null)
            {
                var defaultLayer = new CADLayer();
                return defaultLayer;
            }

            return layer;
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="jobData">The job data.</param>
        public void LoadJobData(JobData jobData)
        {
            try
            {
                // ClearJobData passes in the job that GetJobData has just created, so this branch
                // only reports a new job, because the creation events were already raised there.
                if (ReferenceEquals(jobData, _jobData))
                {
                    _statusProvider.UpdateStatus("New job created.");

                    return;
                }

                _jobData = jobData;
                DomainEvents.Raise(new JobDataSet());
                DomainEvents.Raise(new CurrentPageChanged());
                _statusProvider.UpdateStatus("Job loaded.");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Clearing and then loading forces a fresh empty job. GetJobData raises the creation
        /// events, and LoadJobData takes the same-reference path.
        /// </summary>
        public void ClearJobData()
        {
            _jobData = null;
            LoadJobData(GetJobData());
        }

        #endregion
    }
}
