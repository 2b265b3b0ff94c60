using System.Collections.Generic;
using Falcon.Core.Entities.Settings;

namespace Falcon.Core.Providers
{
    /// <summary>
    /// One category of the job details screen with its items.
    /// </summary>
    public class JobDetailsCategoryDisplay
    {
        public JobDetailsCategoryDisplay()
        {
            Items = new List<IJobDetailsItem>();
        }

        public JobDetailsCategory Category { get; set; }

        public List<IJobDetailsItem> Items { get; set; }
    }

    /// <summary>
    /// One category of the user options screen with its items.
    /// </summary>
    public class UserSettingCategoryDisplay
    {
        public UserSettingCategoryDisplay()
        {
            Items = new List<ISettingsItem>();
        }

        public SettingsCategory Category { get; set; }

        public List<ISettingsItem> Items { get; set; }
    }
}
