/*
 * Builds a rectangular window outline from four measured points and keeps its four edge lines
 * flagged as ORD entities. The window's layer and visibility are applied to all four lines
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.ORD
{
    [Serializable]
    public class ORDWindow
    {
        private CADLine _left;
        private CADLine _right;
        private CADLine _top;
        private CADLine _bottom;

        /// <summary>
        /// Creates a new window, based on the previously measured points and the previously selected wall.
        /// </summary>
        public static ORDWindow Create(List<CADPoint> measuredPoints, ORDWall selectedWall, CADPlane floorPlane)
        {
            // Points 0 and 2 give the left and right X and Y, point 1 the top Z and point 3 the
            // bottom Z, so at least four points are needed. For example, p0 at (0,0), p2 at
            // (30,0), p1.Z 80 and p3.Z 20 give bottom-left (0,0,20) and top-right (30,0,80).
            var bottomLeft = new CADPoint(measuredPoints[0].X, measuredPoints[0].Y, measuredPoints[3].Z);
            var topLeft = new CADPoint(measuredPoints[0].X, measuredPoints[0].Y, measuredPoints[1].Z);
            var bottomRight = new CADPoint(measuredPoints[2].X, measuredPoints[2].Y, measuredPoints[3].Z);
            var topRight = new CADPoint(measuredPoints[2].X, measuredPoints[2].Y, measuredPoints[1].Z);

            var tempTopLine = new CADLine(topLeft, topRight);
            var tempBottomLine = new CADLine(bottomLeft, bottomRight);
            var tempLeftLine = new CADLine(bottomLeft, topLeft);
            var tempRightLine = new CADLine(bottomRight, topRight);

            // The offset along the wall is the straight distance from the wall's floor start to
            // the bottom-left corner projected onto the floor plane.
            var newProjPoint = bottomLeft.ToEyeshotPoint().ProjectToPlane(floorPlane.Points.ToEyeshotPlane()).ToCADPoint();
            var distFrom = selectedWall.FloorLine.Point1.DistanceFrom(newProjPoint);

            var window = new ORDWindow()
            {
                DistanceFromWallStart = distFrom,
                TopLine = tempTopLine,
                Bottomline = tempBottomLine,
                LeftLine = tempLeftLine,
                RightLine = tempRightLine
            };

            return window;
        }

        /// <summary>
        /// The flag is set in both the getter and the setter, so a line is marked as an ORD entity
        /// whether it is assigned here or read back.
        /// </summary>
        public CADLine RightLine { get { if (_right != null) _right.OrdEntity = true;  return _right; } set { _right = value; if (_right != null) _right.OrdEntity = true; } }
        public CADLine LeftLine { get { if (_left != null) _left.OrdEntity = true;  return _left; } set { _left = value; if (_left != null) _left.OrdEntity = true; } }
        public CADLine Bottomline { get { if (_bottom != null) _bottom.OrdEntity = true;  return _bottom; } set { _bottom = value; if (_bottom != null) _bottom.OrdEntity = true; } }
        public CADLine TopLine { get { if (_top != null) _top.OrdEntity = true; return _top; } set { _top = value; if (_top != null) _top.OrdEntity = true; } }
        public double DistanceFromWallStart { get; set; }
        public string Comment { get; set; }
        public string CurrentLayerId { get; set; }

        /// <summary>
        /// Gets all window entities.
        /// </summary>
        /// <returns>All window entities.</returns>
        public IEnumerable<CADEntity> GetEntities()
        {
            var entities = new List<CADEntity>
            {
                RightLine,
                LeftLine,
                TopLine,
                Bottomline
            };

            // Every line's LayerId is overwritten with CurrentLayerId, which is null if it was
            // never set. This is how a wall's UpdateEntityLayer reaches the lines.
            entities.ForEach(x => x.LayerId = CurrentLayerId);

            return entities;
        }

        /// <summary>
        /// Sets all window entities to be visible.
        /// </summary>
        /// <param name="visibility">The visibility value.</param>
        public void SetVisible(bool visibility)
        {
            RightLine.Visible = visibility;
            LeftLine.Visible = visibility;
            TopLine.Visible = visibility;
            Bottomline.Visible = visibility;
        }

        /// <summary>
        /// Gets the distance from the floor.
        /// </summary>
        /// <param name="ordDetails">ORDDetails.</param>
        /// <returns>The distance from the floor.</returns>
        public double GetDistanceFromFloor(ORDDetails ordDetails)
        {
            // Projects the bottom line's first point onto the floor plane taken from the details.
            // The distance between that point and its projection is the window bottom's height
            // above the floor.
            var projPoint = Bottomline.Point1.ToEyeshotPoint().ProjectToPlane(ordDetails.GetFloorPlane().Points.ToEyeshotPlane()).ToCADPoint();
            var dist = projPoint.DistanceFrom(Bottomline.Point1);

            return dist;
        }
    }
}
