using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Entities
{
    /// <summary>
    /// A point taken by the laser; new measurements snap to these.
    /// </summary>
    [System.Serializable]
    public class CADMeasuredPoint : CADPoint
    {
        public CADMeasuredPoint(CADPoint point)
            : base(0, 0, 0)
        {
            // A stored point is read back with no constructor argument; its coordinates are set afterwards.
            if (point != null)
            {
                X = point.X;
                Y = point.Y;
                Z = point.Z;
            }
        }
    }
}
