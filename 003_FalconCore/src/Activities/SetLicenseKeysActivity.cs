/*
 * License Keys button under Help that opens the license keys view through the view launcher.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class SetLicenseKeysActivity : ButtonActivity
    {
        private IViewLauncher _viewLauncher;

        public SetLicenseKeysActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = ActivityCategory.Common.Help;
            Name = "License Keys";
            Weight = 100;
            Perform = PerformActivity;
            // SecurityResource can be assigned here because it is overridden with a setter below.
            // It is fixed to Unrestricted for this button.
            SecurityResource = AbstractSecurityResource.Common.Unrestricted;
        }

        public override AbstractSecurityResource SecurityResource { get; set; }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<ISetLicenseKeysView>();
        }
    }
}
