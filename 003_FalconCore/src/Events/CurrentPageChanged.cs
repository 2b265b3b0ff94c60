/*
 * Domain event whose BestFit flag stays false unless set.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class CurrentPageChanged:IDomainEvent
    {
        public bool BestFit { get; set; }
    }
}
