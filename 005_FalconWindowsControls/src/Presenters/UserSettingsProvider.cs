using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;

namespace Falcon.Windows.Controls.Presenters
{
    /// <summary>
    /// Gathers the setting items of every registered setting collector into categories, in category and
    /// item weight order.
    /// </summary>
    public class UserSettingsProvider : IProvideUserSettings
    {
        private readonly ICoreEngine _engine;

        public UserSettingsProvider()
        {
            _engine = CoreEngine.Instance;
        }

        public List<UserSettingCategoryDisplay> GetCategories()
        {
            var categoryDisplays = new List<UserSettingCategoryDisplay>();
            foreach (var containSettingItems in _engine.ResolveAll<IContainSettingItems>())
            {
                var display = categoryDisplays.FirstOrDefault(x => x.Category.Name == containSettingItems.Category.Name);
                if (display == null)
                {
                    display = new UserSettingCategoryDisplay { Category = containSettingItems.Category };
                    categoryDisplays.Add(display);
                }
                display.Items.AddRange(containSettingItems.GetSettings());
            }

            categoryDisplays = categoryDisplays.OrderBy(x => x.Category.Weight).ToList();
            foreach (var display in categoryDisplays)
                display.Items = display.Items.OrderBy(x => x.Weight).ToList();
            return categoryDisplays;
        }
    }
}
