/*
 * Export dropdown entry that opens the IExportFullJobView.
 */
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class ExportFullJobActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public ExportFullJobActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            ParentActivity = typeof(ExportActivity);
            Name = "Export Full Job";
            Weight = 400;
            Perform = PerformActivity;
            // Assigned UnatainableSecurityResource in place of the base default, Common.Activity.
            SecurityResource = AbstractSecurityResource.Common.UnatainableSecurityResource;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IExportFullJobView>();
        }
    }
}
