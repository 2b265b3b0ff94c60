/*
 * When the main view loads, shows a one-button notice about reporting issues. The notice appears
 * while either the install dialog counter or the update dialog counter is still below its maximum,
 * and afterwards both counters in the user settings are incremented.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.Windows.Forms;

namespace Falcon.Core.Actions
{
    public class ReportIssueNotification : Handles<MainViewLoaded>
    {
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IUserSettingManager _userSettingManager;

        public ReportIssueNotification(IDisplayUserMessage displayUserMessage,
            IUserSettingManager userSettingManager)
        {
            _displayUserMessage = displayUserMessage;
            _userSettingManager = userSettingManager;
        }

        public void Handle(MainViewLoaded args)
        {
            if (_userSettingManager.Settings.CurrentInstallDialogRuns <
                _userSettingManager.Settings.MaxInstallDialogRuns ||
                _userSettingManager.Settings.CurrentUpdateDialogRuns <
                _userSettingManager.Settings.MaxUpdateDialogRuns)
            {
                _displayUserMessage.DisplayStandardMessage("Report Issue",
                    "We are always looking for ways to improve our software. If you run into any issues, click on \"Help\" -> \"Report Issue\" to send us information that can help our developers.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Both counters move even if only one was below its limit. For example, install 0
                // of 1 and update 5 of 5 shows the notice once; install then becomes 1 and update
                // 6, and the notice stops.
                _userSettingManager.Settings.CurrentInstallDialogRuns++;
                _userSettingManager.Settings.CurrentUpdateDialogRuns++;

            }
        }
    }
}
