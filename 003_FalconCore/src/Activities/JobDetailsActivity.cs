/*
 * An Edit button named "Job Details" with weight 110 that opens the job details view when
 * performed. The constructor wires Perform to the private method, and the class does not override
 * ConditionallyEnable.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class JobDetailsActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public JobDetailsActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Edit;
            Name = "Job Details";
            Weight = 110;
        }

        void PerformActivity()
        {
            _viewLauncher.LaunchView<IJobDetailsView>();
        }
    }
}
