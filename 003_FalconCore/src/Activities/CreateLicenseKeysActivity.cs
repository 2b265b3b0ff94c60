/*
 * Help-category button that opens ICreateLicenseKeysView and is guarded by the CreateLicenseKey
 * security resource.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class CreateLicenseKeysActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;

        public CreateLicenseKeysActivity(IViewLauncher viewLauncher)
        {
            _viewLauncher = viewLauncher;
            Category = ActivityCategory.Common.Help;
            Name = "Create License Keys";
            Weight = 105;
            Perform = PerformActivity;
            SecurityResource = AbstractSecurityResource.Common.CreateLicenseKey;
        }

        /// <summary>
        /// Overridden as an auto-property, so the base constructor's Common.Activity lands here.
        /// This constructor then replaces it with CreateLicenseKey.
        /// </summary>
        public override AbstractSecurityResource SecurityResource { get; set; }

        private void PerformActivity()
        {
            _viewLauncher.LaunchView<ICreateLicenseKeysView>();
        }
    }
}
