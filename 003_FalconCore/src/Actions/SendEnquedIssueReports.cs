/*
 * Once user settings are loaded, sends any queued issue reports on a new thread so that event
 * handling is not blocked.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.Threading;

namespace Falcon.Core.Actions
{
    public class SendEnquedIssueReports : Handles<UserSettingsLoaded>
    {
        private readonly IHandleQuededIssueReports _quededIssueReports;

        public SendEnquedIssueReports(IHandleQuededIssueReports quededIssueReports)
        {
            _quededIssueReports = quededIssueReports;
        }

        public void Handle(UserSettingsLoaded args)
        {
            Thread thread = new Thread(new ThreadStart((() => _quededIssueReports.SendQueudedIssues())));
            // A new Thread is a foreground thread by default, so it can keep the process alive
            // until sending finishes.
            thread.Start();
        }
    }
}
