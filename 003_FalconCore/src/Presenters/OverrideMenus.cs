/*
 * Holds two override lists, one for categories and one for activities. Both are created empty, so
 * callers can add to them without checking for null.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class OverrideMenus : IOverrideMenus
    {
        public OverrideMenus()
        {
            CategoryOverrides = new List<ICategoryOverride>();
            MenuItemOverrides = new List<IActivityOverride>();
        }

        public List<ICategoryOverride> CategoryOverrides { get; set; }
        public List<IActivityOverride> MenuItemOverrides { get; set; }
    }
}
