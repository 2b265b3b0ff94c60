/*
 * Event data naming a downloaded update's version and whether to install it.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;

namespace Falcon.Core.Interfaces
{
    public class UpdateAvailable : IDomainEvent
    {
        public string UpdateVersionNumber { get; set; }
        public bool Install { get; set; }

        
    }

}
