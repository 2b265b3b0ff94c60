/*
 * Domain event carrying a list of Eyeshot entities, stored by reference as given.
 */
using Falcon.Core.Engine;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;

namespace Falcon.Core.Events
{
    public class EyeshotEntitiesSelected : IDomainEvent
    {
        public List<Entity> Entities { get; set; }

        public EyeshotEntitiesSelected(List<Entity> entities)
        {
            this.Entities = entities;
        }
    }
}
