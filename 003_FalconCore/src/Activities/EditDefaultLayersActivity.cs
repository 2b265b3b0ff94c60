/*
 * Edit-category button that opens the layer view and passes it the argument "Default".
 */
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;

namespace Falcon.Core.Activities
{
    public class EditDefaultLayersActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public EditDefaultLayersActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Edit;
            // This name is in AbstractActivity's exempt list, so reading Perform raises no empty
            // StartUserOperation event.
            Name = "Edit Default Layers";
            Weight = 500;
            Perform = PerformActivity;
        }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<ILayerView>("Default");
        }
    }
}
