/*
 * Full-screen presenter for user options. ShowView loads the setting categories, announces itself
 * as the full-screen operation and shows the screen. When given ShowOptionsThenCallBack
 * parameters, it also selects the requested category. FinishedCallback saves every item back to
 * the settings manager on success, then runs any callback.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Interfaces;
using System;
using Falcon.Core.Providers;

namespace Falcon.Core.Presenters
{
    public class UserOptionsPresenter : IPresenter<IUserOptionsView>, IFullScreenUserOperation
    {
        readonly IProvideUserSettings _settingsProvider;
        readonly IUserSettingManager _userSettings;

        public UserOptionsPresenter(IUserOptionsView view, IProvideUserSettings settingsProvider, IUserSettingManager userSettings)
        {
            this._settingsProvider = settingsProvider;
            this._userSettings = userSettings;
            View = view;
        }

        public IUserOptionsView View { get; private set; }
        public object Parameters {private get; set; }
        public void ShowView()
        {
            // Categories are assigned before LoadScreen so that the screen loads with them.
            View.Categories = _settingsProvider.GetCategories();

            DomainEvents.Raise(new FullScreenUserOperationChanged(this));

            View.LoadScreen();

            // Any other parameter type, or none, leaves ShowAndCallback null and no category
            // preselected.
            ShowAndCallback = Parameters as ShowOptionsThenCallBack;
            if(ShowAndCallback != null)
            {
                View.SelectCategory(ShowAndCallback.Category);
            }
        }

        public ShowOptionsThenCallBack ShowAndCallback { get; set; }

        public object GetView()
        {
            return View;
        }
        
        public bool ShowOkCancel
        {
            get { return true; }
        }

        public bool SkipClearScreen { get; set; }

        public bool ShowBrowseAutoSaveDir
        {
            get { return false; }
        }

        public void FinishedCallback(bool success)
        {
            if (success)
            {
                // Each item writes its own value into the manager; nothing is written when the
                // user cancels.
                foreach (UserSettingCategoryDisplay categoryDisplay in View.Categories)
                {
                    foreach (var settingsItem in categoryDisplay.Items)
                    {
                        settingsItem.WriteValue(_userSettings);
                    }
                }

                // Raised once, after all items are written, carrying the manager's settings
                // object.
                DomainEvents.Raise(new UserSettingsChanged
                {
                    Settings = _userSettings.Settings
                });
            }

            // Runs whether or not the options were accepted, and SkipClearScreen is then set to
            // true.
            if(ShowAndCallback != null)
            {
                ShowAndCallback.Callback(this);

                SkipClearScreen = true;
            }
        }
    }



    /// <summary>
    /// Parameters for opening the options at a given category and being called back with the
    /// presenter when it finishes.
    /// </summary>
    public class ShowOptionsThenCallBack
    {
        public Entities.Settings.SettingsCategory Category { get; set; }

        public Action<object> Callback { get; set; }
    }
}
