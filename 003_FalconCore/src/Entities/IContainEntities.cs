/*
 * Contract for a holder of CAD entities that can list them, show or hide them all, remove one, or
 * give one a new layer id.
 */
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Entities
{
    public interface IContainEntities
    {
        IEnumerable<CADEntity> GetEntities();
        void SetVisible(bool visibility);
        void RemoveEntity(CADEntity entity);
        void UpdateEntityLayer(CADEntity entity, string layerId);
    }
}
