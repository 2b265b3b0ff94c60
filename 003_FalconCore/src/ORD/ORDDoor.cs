/*
 * Models a door on an ORD wall as three lines, two sides and a horizontal line between them, plus
 * its distance from the wall's start. Create builds these from measured points and the selected
 * wall. Each line property marks its line as an ORD entity whenever it is set or read. GetEntities
 * stamps the door's current layer onto the lines before returning them. ORDFileWriter writes the
 * lengths of the horizontal and left lines for each door.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;
using devDept.Eyeshot.Entities;
using Falcon.Core.Entities;
using devDept.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
namespace Falcon.Core.ORD
{
    [Serializable]
    public class ORDDoor
    {
        /// <summary>
        /// Needs at least three measured points. Points 0 and 2 give the X and Y of the two sides,
        /// point 1 gives the height of the horizontal line, and the floor height comes from
        /// projecting point 0 onto the floor plane.
        /// </summary>
        public static ORDDoor Create(List<CADPoint> measuredPoints, ORDWall selectedWall, CADPlane floorPlane)
        {
            var pointOnFloor = measuredPoints[0].ToEyeshotPoint().ProjectToPlane(floorPlane.Points.ToEyeshotPlane()).ToCADPoint();

            var topLeft = new CADPoint(measuredPoints[0].X, measuredPoints[0].Y, pointOnFloor.Z);
            var bottomLeft = new CADPoint(measuredPoints[0].X, measuredPoints[0].Y, measuredPoints[1].Z);
            var topRight = new CADPoint(measuredPoints[2].X, measuredPoints[2].Y, pointOnFloor.Z);
            var bottomRight = new CADPoint(measuredPoints[2].X, measuredPoints[2].Y, measuredPoints[1].Z);

            // TopLine joins the two corners at point 1's height, and each side runs from floor
            // height up to that height. With the floor at Z 0 and point 1 at Z 2000, each side
            // line is 2000 long.
            var topLine = new CADLine(bottomLeft, bottomRight);
            var leftLine = new CADLine(topLeft, bottomLeft);
            var rightLine = new CADLine(topRight, bottomRight);

            // Straight-line distance from the start point of the wall's floor line to the
            // projected first point.
            var distancefromStart = selectedWall.FloorLine.Point1.DistanceFrom(pointOnFloor);

            return new ORDDoor()
            {
                DistanceFromWallStart = distancefromStart,
                TopLine = topLine,
                LeftLine = leftLine,
                RightLine = rightLine
            };
      }
        /// <summary>
        /// The getter and the setter both flag a non-null line, so a line that reaches the field
        /// without the setter, for example through field-based deserialization, still reads back as
        /// an ORD entity.
        /// </summary>
        private CADLine _right;
        public CADLine RightLine
        {
            get
            {
                if (_right != null)
                    _right.OrdEntity = true;
                return _right;
            }
            set
            {
                _right = value;
                if (_right != null)
                    _right.OrdEntity = true;
            }
        }

        private CADLine _left;
        public CADLine LeftLine
        {
            get
            {
                if (_left != null)
                    _left.OrdEntity = true;
                return _left;
            }
            set
            {
                _left = value;
                if (_left != null)
                    _left.OrdEntity = true;
            }
        }

        private CADLine _top;
        public CADLine TopLine
        {
            get
            {
                if(_top != null)
                    _top.OrdEntity = true;
                return _top;
            }
            set
            {
                _top = value; 
                if (_top != null)
                    _top.OrdEntity = true;             
            }
        }

        public double DistanceFromWallStart { get; set; }

        public string Comment { get; set; }
        public string CurrentLayerId { get; set; }

        /// <summary>
        /// Sets LayerId on the stored line objects themselves, so the door's CurrentLayerId
        /// replaces any layer given to a single line.
        /// </summary>
        public IEnumerable<CADEntity> GetEntities()
        {
            var returnValue = new List<CADEntity>() { RightLine, LeftLine, TopLine };
            returnValue.ForEach(x=>x.LayerId = CurrentLayerId);
            return returnValue;
        }

        public void SetVisible(bool visibility)
        {
            RightLine.Visible = visibility;
            LeftLine.Visible = visibility;
            TopLine.Visible = visibility;
        }
    }
}
