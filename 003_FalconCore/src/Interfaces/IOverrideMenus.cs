/*
 * Holds settable lists of ICategoryOverride and IActivityOverride objects.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IOverrideMenus
    {
        List<ICategoryOverride> CategoryOverrides { get; set; }
        List<IActivityOverride> MenuItemOverrides { get; set; }
    }
}
