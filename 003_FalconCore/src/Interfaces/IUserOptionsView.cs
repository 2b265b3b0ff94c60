/*
 * Options view holding setting category displays, with LoadScreen and SelectCategory, which takes
 * a SettingsCategory.
 */
using System.Collections.Generic;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Providers;

namespace Falcon.Core.Interfaces
{
    public interface IUserOptionsView
    {
        List<UserSettingCategoryDisplay> Categories { get; set; }
        void LoadScreen();
        void SelectCategory(SettingsCategory category);
    }
}
