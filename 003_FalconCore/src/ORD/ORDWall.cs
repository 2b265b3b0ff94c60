/*
 * Models one measured wall as a floor line and a ceiling line carrying windows, doors and
 * fixtures, and turns it into CAD entities for display. GetEntities gathers the outline from
 * GetWallOutline and then each opening's entities, filling in any fixture's missing wall position
 * on the way. Visibility is applied to every part, either directly or by testing the floor line
 * against a plane. Removal and layer changes find the owning opening by searching its entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Raven.Abstractions.Extensions;

namespace Falcon.Core.ORD
{
    [Serializable]
    public class ORDWall : CADEntity
    {
        public CADLine FloorLine { get; set; }
        public CADLine CeilingLine { get; set; }

        public double WallThickness { get; set; }

        public List<ORDWindow> Windows { get; set; }

        public int WallNumber { get; set; }

        public List<ORDDoor> Doors { get; set; }

        public List<ORDFixture> Fixtures { get; set; } 

        public ORDWall(CADLine floorLine, CADLine ceilingLine)
        {
            FloorLine = floorLine;
            CeilingLine = ceilingLine;
            // A new wall starts with a thickness of 4 and empty opening lists, so the loops below
            // do not meet a null list.
            WallThickness = 4;
            Windows = new List<ORDWindow>();
            Doors = new List<ORDDoor>();
            Fixtures = new List<ORDFixture>();
        }

        /// <summary>
        /// Gets all of the windows, doors, fixtures and wall outline for this wall.
        /// </summary>
        /// <returns>A list of all the walls entities.</returns>
        public IEnumerable<CADEntity> GetEntities()
        {
            var entities = new List<CADEntity>();

            var wallOutline = GetWallOutline().ToList();

            // The outline's first entity is FloorLine, so the side lines and the number text,
            // which GetWallOutline builds fresh, take the floor line's current visibility.
            var visibility = wallOutline[0].Visible;

            foreach (var entity in wallOutline)
            {
                entity.Visible = visibility;
            }

            entities.AddRange(wallOutline);

            foreach (var window in Windows)
            {
                entities.AddRange(window.GetEntities());
            }

            foreach (var door in Doors)
            {
                entities.AddRange(door.GetEntities());
            }

            foreach (var fixture in Fixtures)
            {
                // A fixture's position is worked out once and stored, so later calls reuse it. It
                // is the point at parameter DistanceFromLeft along a line from the floor start to
                // the floor end, raised by DistanceFromFloor in Z.
                if (fixture.PointOnWall == null)
                {
                    var line = new devDept.Eyeshot.Entities.Line(FloorLine.Point1.ToEyeshotPoint(), FloorLine.Point2.ToEyeshotPoint());
                    var offset = line.PointAt(fixture.DistanceFromLeft);
                    offset.Z += fixture.DistanceFromFloor;

                       fixture.PointOnWall = offset.ToCADPoint();
                }

                entities.AddRange(fixture.GetEntities());
            }

            return entities;
        }

        public void SetVisible(bool visibility)
        {
            foreach (var window in Windows)
            {
                window.SetVisible(visibility);
            }

            foreach (var door in Doors)
            {
                door.SetVisible(visibility);
            }

            foreach (var fixture in Fixtures)
            {
                fixture.SetVisible(visibility);
            }

            FloorLine.Visible = visibility;
            CeilingLine.Visible = visibility;
        }

        public void SetVisibleIfOnPlane(List<CADPoint> planePoints)
        {
            var plane = new devDept.Geometry.Plane(planePoints[0].ToEyeshotPoint(), planePoints[1].ToEyeshotPoint(), planePoints[2].ToEyeshotPoint());
            // The floor line counts as on the plane within a tolerance of 0.1, and that result
            // drives every part of the wall. The cast requires the converted floor line to
            // implement ICurve, and planePoints must hold at least three points.
            var visibility = ((devDept.Eyeshot.Entities.ICurve)(object)FloorLine.ToEyeshotEntity()).IsInPlane(plane,0.1);

            foreach (var window in Windows)
            {
                window.SetVisible(visibility);
            }

            foreach (var door in Doors)
            {
                door.SetVisible(visibility);
            }

            foreach (var fixture in Fixtures)
            {
                fixture.SetVisible(visibility);
            }

            FloorLine.Visible = visibility;
            CeilingLine.Visible = visibility;
        }

        /// <summary>
        /// Gets the height of the wall.
        /// </summary>
        /// <returns>The height of the wall.</returns>
        public double GetHeight()
        {
            // Measures only between the start points of the floor and ceiling lines, so it gives
            // the wall height when the ceiling start lies straight above the floor start.
            return FloorLine.Point1.DistanceFrom(CeilingLine.Point1);
        }

        /// <summary>
        /// Gets the thickness of the wall.
        /// </summary>
        /// <returns>The thickness of the wall.</returns>
        public double GetThickness()
        {
            return WallThickness;
        }

        /// <summary>
        /// Gets the angle of the wall.
        /// </summary>
        /// <returns>The angle of the wall.</returns>
        public double GetAngle()
        {
            // The reference line runs 10 units along +X from the floor start. For example, a floor
            // line from (0,0) to (0,10) gives angleA 0 and angleB 90, so the wall angle is -90
            // degrees.
            var yAxisLine = new CADLine(FloorLine.Point1, new CADPoint(FloorLine.Point1.X + 10, FloorLine.Point1.Y, 0));
            var angle = UnAdjustedAngleBetween(yAxisLine, FloorLine, FloorLine.Point1);
            return angle;
        }

        /// <summary>
        /// Gets the CalculationBetween angle of line1 and line2 using a CADPoint as the origin. Originally from
        /// http://stackoverflow.com/questions/3146762/calculating-clockwise-vs-counter-clockwise-angle-between-2-vectors-in-c-sharp?rq=1
        /// </summary>
        public static double UnAdjustedAngleBetween(CADLine line1, CADLine line2, CADPoint intersection)
        {
            // For each line, the end farther from the intersection is used, so the result does not
            // depend on which end the line was drawn from.
            var relevantPoint1 = line1.Point1.DistanceFrom(intersection) > line1.Point2.DistanceFrom(intersection) ? line1.Point1 : line1.Point2;
            var relevantPoint2 = line2.Point1.DistanceFrom(intersection) > line2.Point2.DistanceFrom(intersection) ? line2.Point1 : line2.Point2;

            // Create the vectors from the intersection point to the relevant points on each line
            var vectorA = new CADPoint(relevantPoint1.X - intersection.X, relevantPoint1.Y - intersection.Y, 0);
            var vectorB = new CADPoint(relevantPoint2.X - intersection.X, relevantPoint2.Y - intersection.Y, 0);

            var angleA = Math.Atan2(vectorA.Y, vectorA.X) * 180 / Math.PI;
            var angleB = Math.Atan2(vectorB.Y, vectorB.X) * 180 / Math.PI;

            // The difference is not normalised and can range from -360 to 360 degrees. Z is
            // ignored because both vectors are flattened onto the XY plane.
            var angle = angleA - angleB;

            return angle;
        }

        /// <summary>
        /// Gets the wall's boundary lines and adds a text entity.
        /// </summary>
        public IEnumerable<CADEntity> GetWallOutline()
        {
            // Each call changes the wall's own floor and ceiling lines, moving them to the wall's
            // layer and flagging them as ORD entities.
            FloorLine.LayerId = LayerId;
            CeilingLine.LayerId = LayerId;

            var leftWallSideLine = new CADLine(FloorLine.Point1, CeilingLine.Point1) { LayerId = LayerId };
            var rightWallSideLine = new CADLine(FloorLine.Point2, CeilingLine.Point2) { LayerId = LayerId };

            // The midpoint of the line joining the two side-line midpoints is the centre of the
            // wall face, where the wall number is placed.
            var topLine = new CADLine(leftWallSideLine.GetMidPoint(), rightWallSideLine.GetMidPoint());
            var midLine = new CADLine(FloorLine.GetMidPoint(), CeilingLine.GetMidPoint());

            var text = new CADText(topLine.GetMidPoint().X, topLine.GetMidPoint().Y, topLine.GetMidPoint().Z);
                text.Text = WallNumber.ToString();
                text.Size = 6;
                text.AnglesSet = true;
                text.HorizontalAngle = GetAngle();
                text.VerticalAngle = 90;
                text.LayerId = LayerId;

            FloorLine.OrdEntity = true;
            CeilingLine.OrdEntity = true;
            leftWallSideLine.OrdEntity = true;
            rightWallSideLine.OrdEntity = true;

            var entities = new List<CADEntity>
            {
                FloorLine,
                CeilingLine,
                leftWallSideLine,
                rightWallSideLine,
                text
            };


            return entities;
        }

        /// <summary>
        /// Gets the walls plane points for a plane to be calculated.
        /// </summary>
        /// <returns>The points of the plane which this wall exists on.</returns>
        public List<CADPoint> GetWallPlanePoints()
        {
            // Floor start, ceiling midpoint and floor end are three points on the wall face, in
            // the form SetVisibleIfOnPlane takes.
            return new List<CADPoint> { FloorLine.Point1, CeilingLine.GetMidPoint(), FloorLine.Point2 };
        }

        public void RemoveEntity(CADEntity entity)
        {
            // An opening is dropped when any of its entities matches the given one, so removing a
            // single line removes the whole window or door.
            Windows.RemoveAll(x => x.GetEntities().Contains(entity));
            Doors.RemoveAll(x => x.GetEntities().Contains(entity));
            Fixtures.RemoveAll(x => x.Contains(entity));
        }

        public void UpdateEntityLayer(CADEntity entity, string layerId)
        {
            // Only the opening's CurrentLayerId changes here. A window's lines take the new layer
            // the next time its GetEntities runs.
            Windows.Where(x => x.GetEntities().Contains(entity)).ForEach(x => x.CurrentLayerId = layerId);
            Doors.Where(x => x.GetEntities().Contains(entity)).ForEach(x => x.CurrentLayerId = layerId);
            Fixtures.Where(x => x.Contains(entity)).ForEach(x => x.CurrentLayerId = layerId);
        }
    }
}
