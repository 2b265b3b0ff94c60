/*
 * Copies the capture mode carried by each CaptureModeChanged event into the current page manager,
 * so the manager always holds the most recently raised mode.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class CaptureModeChangeAction : Handles<CaptureModeChanged>
    {
        private readonly IManageCurrentPage _currentPageManager;

        public CaptureModeChangeAction(IManageCurrentPage currentPageManager)
        {
            _currentPageManager = currentPageManager;
        }

        public void Handle(CaptureModeChanged args)
        {
            _currentPageManager.CurrentCaptureMode = args.Mode;
        }
    }
}
