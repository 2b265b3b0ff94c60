/*
 * Contract for a source that supplies the user-setting items belonging to one SettingsCategory.
 */
using System.Collections.Generic;

namespace Falcon.Core.Entities.Settings
{
    public interface IContainSettingItems
    {
        SettingsCategory Category { get; }
        List<ISettingsItem> GetSettings();
    }
}
