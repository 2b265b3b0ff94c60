/*
 * Gathers job-detail settings from every IContainJobDetails that the core engine resolves and
 * groups them into category displays. Categories are merged by name and ordered by weight, and the
 * items within each category are ordered by their own weight.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class JobDetailsProvider : IProvideJobDetails
    {
        private ICoreEngine _engine;
        #region  Fields

        private IProvideSecurity _securityProvider;

        #endregion

        #region  Constructors and Destructors

        public JobDetailsProvider(IProvideSecurity securityProvider)
        {
            _securityProvider = securityProvider;
            _engine = CoreEngine.Instance;
        }

        #endregion

        #region  Public Methods and Operators
        public List<JobDetailsCategoryDisplay> GetCategories()
        {
            var categorDisplays = new List<JobDetailsCategoryDisplay>();
            var containSettingItemsList = _engine.ResolveAll<IContainJobDetails>();
            foreach (var containSettingItems in containSettingItemsList)
            {
                // Contributors that share a category name feed one display. The first
                // contributor's Category object is kept, so its Weight decides where that category
                // sorts. For example, two contributors under "General" give one display holding
                // both item lists.
                if (categorDisplays.All(display => display.Category.Name != containSettingItems.Category.Name))
                {
                    categorDisplays.Add(new JobDetailsCategoryDisplay { Category = containSettingItems.Category });
                }

                categorDisplays.First(display => display.Category.Name == containSettingItems.Category.Name)
                    .Items.AddRange(containSettingItems.GetSettings());
            }

            // List.Sort is not stable, so categories or items with equal weights may come out in
            // any order.
            categorDisplays.Sort(
                (display1, display2) => display1.Category.Weight.CompareTo(display2.Category.Weight));


            foreach (var display in categorDisplays)
            {
                display.Items.Sort((item1, item2) => item1.Weight.CompareTo(item2.Weight));
            }
            

            return categorDisplays;
        }

        #endregion
    }
}
