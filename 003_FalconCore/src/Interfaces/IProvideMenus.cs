/*
 * Supplies the application menus as an IEnumerable of Menu.
 */
using System.Collections.Generic;
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.Interfaces
{
    public interface IProvideMenus
    {
        IEnumerable<Menu> GetMenus();
    }
}
