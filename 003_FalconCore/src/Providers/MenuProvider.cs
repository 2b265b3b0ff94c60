/*
 * Builds the application menus from every activity the core engine resolves. It raises
 * BeforeMenusDrawn with the override collection, applies item overrides to each activity and
 * collects the distinct categories. It then applies category overrides, orders categories by
 * weight and drops the integration categories that user settings leave disabled. Each remaining
 * category becomes a Menu of its top-level activities, ordered by weight then name. Activities the
 * security provider marks Hidden are skipped, and so are categories left with no items.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.Security;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;


namespace Falcon.Core.Providers
{
    public class MenuProvider: IProvideMenus
    {
        private readonly IProvideSecurity _securityProvider;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IOverrideMenus _menuOverrides;
        private readonly IUserSettingManager _userSettings;
        private readonly ICoreEngine _engine;

        public MenuProvider(IProvideSecurity securityProvider, IDisplayUserMessage displayUserMessage, IOverrideMenus menuOverrides, IUserSettingManager userSettings)
        {
            _securityProvider = securityProvider;
            _displayUserMessage = displayUserMessage;
            _menuOverrides = menuOverrides;
            _userSettings = userSettings;
            // The engine comes from the CoreEngine singleton, not from the constructor arguments.
            _engine = CoreEngine.Instance;
        }

        public IEnumerable<Menu> GetMenus()
        {
            // The override collection goes out with the event, and overrides are read only after
            // the event has been raised.
            DomainEvents.Raise(new BeforeMenusDrawn(_menuOverrides));
            var activities = _engine.ResolveAllActivities();
            OverrideActivities(activities);


            var activityCategories = activities.Select(x => x.Category).Distinct().ToList();
            // Overrides run on the distinct list, so each category object is passed once to each
            // category override.
            OverrideCategories(activityCategories);
            var distinctCategories = activityCategories.OrderBy(x => x.Weight).ToList();

            // Remove ORD actvities from the menu if the user does not have the CabinetVision integration complete.
            if (_userSettings.Settings.Integrations.CabinetVisionEnabled == false)
                distinctCategories.RemoveAll(x => x == ORD.ORDActivities.Common.ORD);

            // Same rule as for CabinetVision: a disabled integration removes its category before
            // any menu is built.
            if (_userSettings.Settings.Integrations.A2020Enabled == false)
                distinctCategories.RemoveAll(x => x == ORD.a2020Activities.Common.a2020);

            if(_userSettings.Settings.Integrations.MicrovellumEnabled == false)
                distinctCategories.RemoveAll(x => x == ORD.MicrovellumActivities.Common.Microvellum);

            var menus = new List<Menu>();
            foreach (var distinctCategory in distinctCategories)
            {
                var menuItems = new List<MenuItem>();
                // Only activities with no parent become top-level items; MenuItem gets the full
                // activity array to find children.
                foreach (var activity in activities
                    .Select(x => x)
                    .Where(x => x.Category == distinctCategory && x.ParentActivity == null)
                    .OrderBy(x => x.Weight)
                    .ThenBy(x => x.Name))
                {
                    // Only Hidden is filtered out here; every other access level still produces an
                    // item, and MenuItem receives the security provider.
                    if (_securityProvider.GetAccessLevel(activity.SecurityResource) == AccessLevel.Hidden)
                    {
                        //Do not show any menu items that the current user does not have permissions to
                        continue;
                    }

                    var item = new MenuItem(activity, activities, _securityProvider,_displayUserMessage);
                    menuItems.Add(item);
                }
                if (menuItems.Count == 0)
                {
                    // Ensures there are no empty menus when using security.
                    continue;
                }
                menus.Add(new Menu(distinctCategory, menuItems));
            }

            return menus;
        }

        /// <summary>
        /// Every category override is applied to every category in collection order, so a later
        /// override can overwrite an earlier one's changes.
        /// </summary>
        private void OverrideCategories(List<ActivityCategory> activityCategories)
        {
            foreach (var overrideCategory in _menuOverrides.CategoryOverrides)
            {
                foreach (var activityCategory in activityCategories)
                {
                   overrideCategory.PerformOverride(activityCategory);
                }
            }
        }

        /// <summary>
        /// Same nested order as for categories: each item override is applied to every activity.
        /// </summary>
        private void OverrideActivities(IActivity[] activities)
        {
            foreach (var overrideItem in _menuOverrides.MenuItemOverrides)
            {
                foreach (var activity in activities)
                {
                    overrideItem.PerformOverride(activity);
                }
            }
        }
    }
}
