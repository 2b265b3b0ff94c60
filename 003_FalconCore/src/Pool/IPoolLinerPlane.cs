/*
 * Holds a geometry Plane, whether it is set, and its layer id, plus a Clear call.
 */
using devDept.Geometry;

namespace Falcon.Core.Pool
{
    public interface IPoolLinerPlane
    {
        bool PlaneSet { get; set; }

        Plane Plane { get; set; }

        string LayerId { get; set; }

        void Clear();
    }
}
