/*
 * Domain event whose Settings property stays null unless assigned after construction.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class UserSettingsChanged : IDomainEvent
    {
        public UserSettings Settings { get; set; }

        public UserSettingsChanged()
        {
        }
    }
}
