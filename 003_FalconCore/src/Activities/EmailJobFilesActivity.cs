/*
 * Export dropdown entry that opens the full-job email view once an email address is set in user
 * settings. If no address is set, it first opens the options view on the EMail category. It
 * resumes in ShowControlCallback when that view calls back. ShowControl re-checks the address and
 * shows an information message instead of the email view if the address is still empty.
 */
using Falcon.Core.Entities.Settings;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;

namespace Falcon.Core.Activities
{
    public class EmailJobFilesActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;
        private readonly IUserSettingManager _userSetting;
        private readonly IDisplayUserMessage _userMessage;

        public EmailJobFilesActivity(IViewLauncher viewLauncher, IUserSettingManager userSetting,
            IDisplayUserMessage userMessage)
        {
            _viewLauncher = viewLauncher;
            _userSetting = userSetting;
            _userMessage = userMessage;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            ParentActivity = typeof (ExportActivity);
            Name = "To Email";
            Weight = 500;
            Perform = PerformActivity;
        }

        private void PerformActivity()
        {
            if (string.IsNullOrEmpty(_userSetting.Settings.SendEmailSettings.EmailAddress))
            {
                _viewLauncher.LaunchView<IUserOptionsView>(new ShowOptionsThenCallBack()
                {
                    Category = SettingsCategory.Common.EMail,
                    Callback = ShowControlCallback
                });
            }
            else
            {
                ShowControl(this);
            }
        }

        private void ShowControlCallback(object obj)
        {
            ShowControl(obj);
            // After the message or view, an address that is still empty also raises an empty
            // StartUserOperation event.
            if (EMailNotSet()) Falcon.Core.Engine.DomainEvents.Raise(Events.StartUserOperation.CreateEmpty());
        }

        private void ShowControl(object obj)
        {
            if (EMailNotSet()) _userMessage.DisplayMessage("Please set email settings in options before emailing job files", DisplayMessageImage.Information, true);else _viewLauncher.LaunchView<IEmailFullJobView>();
        }

        /// <summary>
        /// Reads the setting afresh on each call, so changes made in the options view are seen.
        /// Null and empty both count as not set.
        /// </summary>
        private bool EMailNotSet()
        {
            return string.IsNullOrEmpty(_userSetting.Settings.SendEmailSettings.EmailAddress);
        }
    }
}
