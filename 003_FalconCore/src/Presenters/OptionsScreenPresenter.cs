/*
 * Fills the options view from the laser provider and the user settings, shows it, then writes the
 * chosen values back. Laser choices are the keys of the provider's dictionary, and unit choices
 * are the names from UnitOfMeasure. The selections are read right after View.ShowView returns, so
 * the view must not return until the user has made their choices.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class OptionsScreenPresenter : IPresenter<IOptionsScreen>
    {
        private readonly IUserSettingManager _userSettingManager;
        private readonly IProvideAvailableLasers _laserProvider;

        public OptionsScreenPresenter(IOptionsScreen view, IUserSettingManager userSettingManager, IProvideAvailableLasers laserProvider)
        {
            _userSettingManager = userSettingManager;
            _laserProvider = laserProvider;

            View = view;
        }

        public IOptionsScreen View { get; private set; }

        public object Parameters
        {
            private get;
            set;
        }

        public void ShowView()
        {
            View.AvailableLaserConnections = new List<string>();

            var laserTypes = _laserProvider.AvailableLaserTypes;
            foreach (var laser in laserTypes.Keys)
            {
                View.AvailableLaserConnections.Add(laser);
            }

            View.CurrentLaserConnection = _userSettingManager.Settings.LaserConnection.ToString();

            var linearUnits = new List<string>();
            UnitOfMeasure.GetAvailableUnits().ForEach(x => linearUnits.Add(x.Name));
            View.AvailableLinearUnits = linearUnits;
            View.CurrentLinearUnit = UnitOfMeasure.GetUnit(_userSettingManager.Settings.Units.LinearUnitOfMeasureId).Name;

            View.AddCustomSetting = AddCustomSetting;

            View.ShowView();

            // The chosen connection name is used as a key into the same dictionary that supplied
            // the list, so a name not in it throws KeyNotFoundException.
            _userSettingManager.Settings.LaserConnection = laserTypes[View.CurrentLaserConnection];
            // Units are matched back by display name, and First throws if no unit has that name.
            _userSettingManager.Settings.Units.LinearUnitOfMeasureId = UnitOfMeasure.GetAvailableUnits().First(x => x.Name == View.CurrentLinearUnit).Id;
        }

        /// <summary>
        /// Only "InternalUpdates" has an effect, switching that setting on; any other string is
        /// ignored.
        /// </summary>
        private void AddCustomSetting(string setting)
        {
            switch (setting)
            {
                case "InternalUpdates":
                    _userSettingManager.Settings.InternalUpdates = true;
                    break;
            }
        }
    }
}
