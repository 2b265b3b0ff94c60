/*
 * Event that hands its handlers an IOverrideMenus instance, which can be replaced after
 * construction.
 */
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Events
{
    public class BeforeMenusDrawn : IDomainEvent
    {
        public BeforeMenusDrawn(IOverrideMenus menuOverrides)
        {
            MenuOverrides = menuOverrides;
        }

        public IOverrideMenus MenuOverrides { get; set; }
    }
}
