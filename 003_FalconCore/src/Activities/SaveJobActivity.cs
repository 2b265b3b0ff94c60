/*
 * A File button named "Save Job" that opens the full job export view. This is the same view the
 * dirty-job close prompt opens when the user answers Yes. It is enabled only while the job has a
 * current page.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class SaveJobActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;
        private readonly IProvideJobData _provideJobData;

        public SaveJobActivity(IViewLauncher viewLauncher, IProvideJobData provideJobData)
        {
            _viewLauncher = viewLauncher;
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.File;
            Weight = 300;
            Name = "Save Job";
            Perform = PerformActivity;
        }

        void PerformActivity()
        {
            _viewLauncher.LaunchView<IExportFullJobView>();
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage != null;
        }
    }
}
