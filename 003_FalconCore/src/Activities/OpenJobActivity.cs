/*
 * Open Job button in the File category. It loads nothing itself; it hands the work to
 * IOpenJobView, launched through the view launcher with an empty string argument.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using System.Windows.Forms;

namespace Falcon.Core.Activities
{
    public class OpenJobActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public OpenJobActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = ActivityCategory.Common.File;
            Weight = 200;
            Name = @"Open Job";
            Perform = PerformActivity;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IOpenJobView>("");
        }
    }
}
