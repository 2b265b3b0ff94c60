/*
 * Same shape as IJobDetailsItem, except that ReadValue and WriteValue take an IUserSettingManager
 * and the object property is named Instnace.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities.Settings
{
    public interface ISettingsItem
    {
        int Weight { get; set; }
        string JobDetailsSettingsExpression { get; }
        string SettingCollectorExpression { get; }
        object Instnace { get; }
        void ReadValue(IUserSettingManager userSettings);
        void WriteValue(IUserSettingManager userSettings);
    }
}
