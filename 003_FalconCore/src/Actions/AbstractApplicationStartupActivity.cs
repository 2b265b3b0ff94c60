/*
 * Base for startup steps that handle ApplicationStartup. Handle first posts the subclass's
 * GetDescription text to the splash screen status and then runs HandleStartup, so each step is
 * announced before its work begins.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;

namespace Falcon.Core.Actions
{
    public abstract class AbstractApplicationStartupActivity : Handles<ApplicationStartup>
    {
        public IUpdateSplashScreenStatus SplashScreenStatus;
        public abstract void HandleStartup(ApplicationStartup args);

        public abstract string GetDescription();

        protected AbstractApplicationStartupActivity(IUpdateSplashScreenStatus splashScreenStatus)
        {
            SplashScreenStatus = splashScreenStatus;
        }

        public void Handle(ApplicationStartup args)
        {
            SplashScreenStatus.Update(GetDescription());
            HandleStartup(args);
        }
    }
}
