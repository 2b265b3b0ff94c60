/*
 * Base CAD entity carrying a layer id and visibility and ORD flags; it is visible by default and
 * yields no points unless a subclass overrides GetPoints.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Utility;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class CADEntity
    {
        public string LayerId { get; set; }

        public virtual IEnumerable<CADPoint> GetPoints()
        {
            yield break;
        }

        public bool Visible { get; set; }
        public bool OrdEntity { get; set; }

        public CADEntity()
        {
            Visible = true;
        }
    }
}
