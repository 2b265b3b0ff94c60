/*
 * Offers two advanced actions as settings items: a keyword entry that changes user settings and a
 * command that raises UpdateFixturesEvent. GetSettings assigns the two delegate properties before
 * building the items, so they stay null until it has run once.
 */
using System.Collections.Generic;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities.Settings
{
    public class AdvancedSettings : IContainSettingItems
    {
        private readonly IUserSettingManager _userSettingManager;

        public AdvancedSettings(IUserSettingManager userSettings)
        {
            _userSettingManager = userSettings;
        }

        #region Implementation of IContainSettings

        public SettingsCategory Category
        {
            get { return SettingsCategory.Common.Advanced; }
        }

        public List<ISettingsItem> GetSettings()
        {
            var list = new List<ISettingsItem>();

            SetAdvancedOption = SetAdvancedOptionImp;
            UpdateFixtures = UpdateFixturesImp;

            list.Add(new DoNothingSettingItem<AdvancedSettings>(100, this, settings => settings.RemoveUpdates, settings => settings.SetAdvancedOption));
            list.Add(new DoNothingSettingItem<AdvancedSettings>(110, this, settings => settings.RemoveUpdates, settings => settings.UpdateFixtures));
            return list;
        }

        private void UpdateFixturesImp(object obj)
        {
            // The argument is ignored.
            DomainEvents.Raise(new UpdateFixturesEvent());
        }

        private bool SetAdvancedOptionImp(string setting)
        {
            // Keywords match exactly and case-sensitively. A match changes the shared user
            // settings object and returns true; anything else leaves it alone and returns false.
            // Only InternalUpdates can be switched back off here, while RemoveUpdates and
            // FakeLaser are only ever set to true.
            switch (setting)
            {
                case "InternalUpdates":
                    _userSettingManager.Settings.InternalUpdates = true;
                    return true;
                case "RemoveInternalUpdates":
                    _userSettingManager.Settings.InternalUpdates = false;
                    return true;
                case "NoUpdates":
                    _userSettingManager.Settings.RemoveUpdates = true;
                    return true;
                case "FakeLaser":
                    _userSettingManager.Settings.FakeLaser = true;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ValueLocation names AdvancedOption, the property that holds the typed keyword.
        /// </summary>
        [TextWithButton(Label = "Set Advanced Option:", ButtonLabel="Submit" , ValueLocation = "AdvancedOption")]
        public System.Func<string, bool> SetAdvancedOption { get; set; }

        [Button(Label="Update Fixtures")]
        public System.Action<object> UpdateFixtures { get; set; }

        public string AdvancedOption { get; set; }

        #endregion
    }
}
