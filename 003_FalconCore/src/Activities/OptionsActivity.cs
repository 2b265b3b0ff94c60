/*
 * Defines an activity that opens the options screen through the view launcher when performed. The
 * constructor sets Perform to that launch and files the activity under the common edit category
 * with weight 100.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.Security;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class OptionsActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public OptionsActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Edit;
            Name = "Options";
            Weight = 100;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IOptionsScreen>();
        }
    }
}
