/*
 * A plane defined by a list of points, with a name and an id that is a new Guid string unless
 * overwritten. A static constructor builds two shared reference planes with fixed ids.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Utility;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class CADPlane
    {
        public CADPlane()
        {
            Id = Guid.NewGuid().ToString();
        }

        public CADPlane(List<CADPoint> points, string planeName) : this()
        {
            Points = points;
            Name = planeName;
        }

        public string Name { get; set; }
        public string Id { get; set; }

        public List<CADPoint> Points { get; set; }

        private CADPoint _midPoint;
        public CADPoint MidPoint
        {
            get {
                // Computed once from the first three points and cached, so later changes to Points
                // do not update it; with fewer than three points the first read throws.
                if (_midPoint == null)
                {
                    _midPoint = Points[0].MidPoint(Points[1]);
                    _midPoint = _midPoint.MidPoint(Points[2]);
                }

                return _midPoint;
            }
        }

        static CADPlane()
        {
            var points = new List<CADPoint>
                         {
                             new CADPoint(0,0,0),
                             new CADPoint(10,10,0),
                             new CADPoint(20,0,0)
                         };

            // All three points have z = 0, so this plane lies in XY; the fixed id replaces the
            // Guid assigned by the constructor.
            HorizontalPlane = new CADPlane(points, "Horizontal Plane");
            HorizontalPlane.Id = "Horizontal-Plane";

            var planePoints = new List<CADPoint>
                              {
                                  new CADPoint(0,0,0),
                                  new CADPoint(0,10,10),
                                  new CADPoint(0,0,20)
                              };

            // All three points have x = 0, so this plane lies in YZ.
            VerticalPlane = new CADPlane(planePoints, "Vertical Plane");
            VerticalPlane.Id = "Vertical-Plane";
        }

        public static CADPlane HorizontalPlane { get; set; }

        public static CADPlane VerticalPlane { get; set; }
    }
}
