/*
 * Domain event carrying a ViewType, left at its default unless set.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class UpdateViewArgs : IDomainEvent
    {
        public ViewType ViewType { get; set; }
    }
}
