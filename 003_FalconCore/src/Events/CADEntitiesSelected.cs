/*
 * Domain event carrying a list of CAD entities, held by reference, so later changes to the list
 * are visible to handlers.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using System.Collections.Generic;

namespace Falcon.Core.Events
{
    public class CADEntitiesSelected : IDomainEvent
    {
        public List<CADEntity> Entities { get; set; }

        public CADEntitiesSelected(List<CADEntity> entities)
        {
            this.Entities = entities;
        }
    }
}
