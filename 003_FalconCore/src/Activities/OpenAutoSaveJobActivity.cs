/*
 * Adds a file-category toolbox button that launches the open-job view through the view launcher,
 * passing "AutoSave" as its argument. No job data is read or loaded by this class itself.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class OpenAutoSaveJobActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public OpenAutoSaveJobActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = ActivityCategory.Common.File;
            Weight = 210;
            Name = "Open Auto Save Job";
            Perform = PerformActivity;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IOpenJobView>("AutoSave");
        }
    }
}
