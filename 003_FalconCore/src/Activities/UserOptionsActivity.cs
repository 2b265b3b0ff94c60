/*
 * Options button in the Edit category. It opens the user options view through the view launcher
 * and does nothing else itself.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using System.Windows.Forms;

namespace Falcon.Core.Activities
{
    public class UserOptionsActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;
        public UserOptionsActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Edit;
            Name = @"Options";
            Weight = 100;
        }

        /// <summary>
        /// Opens IUserOptionsView with no argument; any settings change is left to that view.
        /// </summary>
        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IUserOptionsView>();
        }
    }
}
