/*
 * Choose Layer button in the Edit category that opens the layer view through the view launcher,
 * with no argument.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using System.Windows.Forms;

namespace Falcon.Core.Activities
{
    public class SelectLayerActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;
        public SelectLayerActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = ActivityCategory.Common.Edit;
            Name = @"Choose Layer";
            Weight = 400;
            Perform = PerformActivity;
            // Set to true, so unlike the CAD buttons in this folder this one also appears in the
            // toolbox.
            DisplayInToolBox = true;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<ILayerView>();
        }
    }
}
