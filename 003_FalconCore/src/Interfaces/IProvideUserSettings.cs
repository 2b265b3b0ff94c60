/*
 * Supplies the user-setting category displays.
 */
using System.Collections.Generic;
using Falcon.Core.Providers;

namespace Falcon.Core.Interfaces
{
    public interface IProvideUserSettings
    {
        List<UserSettingCategoryDisplay> GetCategories();
    }
}
