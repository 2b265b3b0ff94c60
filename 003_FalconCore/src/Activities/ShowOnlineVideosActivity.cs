/*
 * Online Videos button under Help that launches the white-label OnlineVideosURL. Its security
 * resource depends on that URL: null or empty gives UnatainableSecurityResource, and any other
 * value gives Unrestricted.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ShowOnlineVideosActivity : ButtonActivity
    {
        private readonly ILaunchExternalApplication _externalApplication;
        private readonly IProvideWhiteLabeling _whiteLabeling;
        private readonly IViewLauncher _viewLauncher;


        public ShowOnlineVideosActivity(ILaunchExternalApplication externalApplication, IProvideWhiteLabeling whiteLabeling)
        {
            _externalApplication = externalApplication;
            _whiteLabeling = whiteLabeling;
            Category = ActivityCategory.Common.Help;
            Name = "Online Videos";
            Weight = 201;
            Perform = PerformActivity;
            // The resource is chosen once, at construction, from the OnlineVideosURL read at that
            // moment.
            if (!string.IsNullOrEmpty(_whiteLabeling.OnlineVideosURL))
            {
                SecurityResource = AbstractSecurityResource.Common.Unrestricted;
            }
            else
            {
                SecurityResource = AbstractSecurityResource.Common.UnatainableSecurityResource;
            }
        }

        public override AbstractSecurityResource SecurityResource { get; set; }

        private void PerformActivity()
        {
            // The URL is passed to Launch exactly as the white-labeling provides it.
            _externalApplication.Launch(_whiteLabeling.OnlineVideosURL);
        }
    }
}
