/*
 * Builds the menu structure from the activities the core engine resolves. Activities are grouped
 * by category, and the categories are ordered by weight. Within each group, only top-level
 * activities that the security provider does not hide are kept, sorted by weight and then by name.
 * Each kept activity becomes a MenuItem, which also receives the full activity list, the security
 * provider and the message display. Categories left with no items are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.Security;
using Falcon.Core.Engine;

namespace Falcon.Core.Interfaces
{
    public class MenuProvider : IProvideMenus
    {
        private readonly IProvideSecurity _securityProvider;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly ICoreEngine _engine;

        public MenuProvider(IProvideSecurity securityProvider, IDisplayUserMessage displayUserMessage)
        {
            _securityProvider = securityProvider;
            _displayUserMessage = displayUserMessage;
            _engine = CoreEngine.Instance;
        }

        /// <summary>
        /// Returns a list of menu objects in a hierarchical collection containing all required information
        /// to display a fully functional user menu.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Menu> GetMenus()
        {
            var activities = _engine.ResolveAllActivities();
            var distinctCategories = activities.Select(x => x.Category).Distinct().ToList();
            var sortedDistinct = distinctCategories.OrderBy(x => x.Weight).ToList();

            var menus = new List<Menu>();
            foreach (var distinctCategory in sortedDistinct)
            {
                var menu = new List<MenuItem>();
                // The object casts make this a reference comparison, so an activity matches only
                // when its category is the very instance in the distinct list.
                foreach (var activity in activities.Select(x => x).Where(x => (object)x.Category == (object)distinctCategory && x.ParentActivity == null).OrderBy(x => x.Weight).ThenBy(x => x.Name))
                {
                    // Only Hidden excludes an activity here; any other access level still gets a
                    // menu item.
                    if (_securityProvider.GetAccessLevel(activity.SecurityResource) == AccessLevel.Hidden)
                        continue;

                    menu.Add(new MenuItem(activity, activities, _securityProvider, _displayUserMessage));
                }

                if (menu.Count == 0) 
                    continue; // no allowed activities in this category

                menus.Add(new Menu(distinctCategory, menu));
            }

            return menus;
        }
    }
}
