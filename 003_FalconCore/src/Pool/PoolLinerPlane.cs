/*
 * Shared projection state: PlaneSet gates whether measurements are projected onto Plane and placed
 * on LayerId, and Clear returns all three to the unset state.
 */
using devDept.Geometry;

namespace Falcon.Core.Pool
{
    public class PoolLinerPlane : IPoolLinerPlane
    {
        public PoolLinerPlane()
        {
            PlaneSet = false;
        }

        public bool PlaneSet { get; set; }

        public Plane Plane { get; set; }

        public string LayerId { get; set; }

        public void Clear()
        {
            this.PlaneSet = false;
            this.Plane = null;
            this.LayerId = null;
        }
    }
}
