/*
 * Subscribes to application exit; its handler takes no action.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;

namespace Falcon.Core.Presenters
{
    public class ViewportDisposal : Handles<ApplicationExit>
    {
        public void Handle(ApplicationExit args)
        {
        }
    }
}
