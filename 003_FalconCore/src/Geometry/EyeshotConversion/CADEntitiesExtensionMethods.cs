/*
 * Converts Falcon's CAD entities to Eyeshot entities and back, and edits CAD entities in place
 * through that round trip. ToEyeshotEntity chooses an Eyeshot type by testing the CAD type in
 * turn. ApplyPlaneRotation sends an entity to Eyeshot, rotates it, converts it back with the
 * Eyeshot-side ToCADEntity, and copies the result into the original with Apply. Point and plane
 * helpers build Eyeshot Point3D and Plane values from CADPoints, and a plane is always built from
 * the first three points of a list.
 */
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Assertions;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Utility;

using Arc = devDept.Eyeshot.Entities.Arc;
using Line = devDept.Eyeshot.Entities.Line;
using Math = System.Math;
using Point = devDept.Eyeshot.Entities.Point;
using Entity = devDept.Eyeshot.Entities.Entity;

namespace Falcon.Core.Geometry.EyeshotConversion
{
    public static class CADEntitiesExtensionMethods
    {
        /// <summary>
        /// Straight-line distance between the two end points; e.g. (0,0,0) to (3,4,0) gives 5.
        /// </summary>
        public static double Length(this CADLine line)
        {
            return Distance(line.Point1, line.Point2);
        }

        /// <summary>
        /// Euclidean distance in three dimensions, the same formula as Distance below but callable
        /// as an extension on a point.
        /// </summary>
        public static double DistanceFrom(this CADPoint point1, CADPoint point2)
        {
            return Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2) +
                             Math.Pow(point1.Z - point2.Z, 2));
        }

        public static double Distance(CADPoint point1, CADPoint point2)
        {
            return Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2) +
                             Math.Pow(point1.Z - point2.Z, 2));
        }

        /// <summary>
        /// Rotates the entity so the plane through the first three given points maps onto the XY
        /// plane. The entity is changed in place: its geometry is replaced by copies taken from the
        /// rotated result, so references that callers hold stay valid.
        /// </summary>
        public static void ApplyPlaneRotation(this CADEntity cadEntity, List<CADPoint> point)
        {
            var transformation = new Transformation();
            transformation.Rotation(point.ToEyeshotPlane(), Plane.XY);

            // A separate Eyeshot entity is built and transformed, so the CAD object is untouched
            // until Apply copies the result back.
            var entity = cadEntity.ToEyeshotEntity();
            entity.TransformBy(transformation);

            var newCadEntity = entity.ToCADEntity();

            cadEntity.Apply(newCadEntity);
        }

        /// <summary>
        /// Maps each supported CAD type to its Eyeshot counterpart and throws for any other type.
        /// All casts are tried first and then tested in order, so a type that matches more than one
        /// cast takes the first branch.
        /// </summary>
        public static Entity ToEyeshotEntity(this CADEntity cadEntity)
        {
            cadEntity.AssertNotNull("CADEntity cannot be null");

            var dim = cadEntity as CADDimension;
            var line = cadEntity as CADLine;
            var arc = cadEntity as CADArc;
            var circle = cadEntity as CADCircle;
            var point = cadEntity as CADPoint;
            var text = cadEntity as CADText;
            var coloredPoint = cadEntity as CADColoredPoint;

            // Text is tested before plain points: ToEyeshotPoint is a CADPoint extension called on
            // text, so text would also pass the point branch and lose its string.
            if (text != null)
            {
                var entity = new devDept.Eyeshot.Entities.Text(text.ToEyeshotPoint(), text.Text, text.Size)
                {
                    Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter
                };

                if (text.AnglesSet == true)
                {
                    // A fixed reference plane lying in XY. The vertical angle turns the text about
                    // the sum of this plane's X and Y axes, and then the horizontal angle turns it
                    // about the Z axis, both around the insertion point.
                    Plane plane = new Plane(new Point3D(0, 0, 0), new Point3D(10, 10, 0), new Point3D(29, 0, 0));

                    entity.Rotate((double)text.VerticalAngle.ToRadians(), plane.AxisX + plane.AxisY, text.ToEyeshotPoint());
                    entity.Rotate((double)text.HorizontalAngle.ToRadians(), plane.AxisZ, text.ToEyeshotPoint());
                }

                if (text.SetTextToPlane == true)
                {
                    // text.Plane must hold at least three points.
                    var plane1 = new Point3D(text.Plane[0].X, text.Plane[0].Y, text.Plane[0].Z);
                    var plane2 = new Point3D(text.Plane[1].X, text.Plane[1].Y, text.Plane[1].Z);
                    var plane3 = new Point3D(text.Plane[2].X, text.Plane[2].Y, text.Plane[2].Z);

                    Plane textPlane = new Plane(plane1, plane2, plane3);
                    // The insertion point is read before the plane is replaced and written back
                    // afterwards with Z lowered by one unit, e.g. (5, 2, 0) becomes (5, 2, -1).
                    var x = entity.InsertionPoint.X;
                    var y = entity.InsertionPoint.Y;
                    var z = entity.InsertionPoint.Z;
                    entity.Plane = textPlane;
                    entity.InsertionPoint = new Point3D(x, y, z - 1);
                }

                // Selected text is drawn as a billboard.
                if (text is ISelectedText)
                    entity.Billboard = true;

                return entity;
            }
            if (dim != null)
            {
                // The dimension lies on the plane through the first three PlanePoints, and
                // OffsetPoint and TextSize are passed as they stand.
                var plane = dim.PlanePoints.ToEyeshotPlane();
                var entity = new LinearDim(plane, dim.Point1.ToEyeshotPoint(), dim.Point2.ToEyeshotPoint(), dim.OffsetPoint.ToEyeshotPoint(), dim.TextSize)
                {
                    TextOverride = dim.TextOverride,
                };

                // Upside-down dimension text is always set back upright.
                if (entity.UpsideDown)
                    entity.UpsideDown = false;

                return entity;
            }
            if (line != null)
                return new Line(line.Point1.ToEyeshotPoint(), line.Point2.ToEyeshotPoint());
            if (arc != null)
                return new Arc(arc.StartPoint.ToEyeshotPoint(), arc.MidPoint.ToEyeshotPoint(), arc.EndPoint.ToEyeshotPoint());
            if (circle != null)
                return new Circle(circle.Point1.ToEyeshotPoint(), circle.Point2.ToEyeshotPoint(), circle.Point3.ToEyeshotPoint());
            if (point != null)
            {
                return new Point(point.ToEyeshotPoint());
            }
            // Coloured points become plain Eyeshot points, and only their coordinates are carried
            // over.
            if (coloredPoint != null)
            {
                return new Point(new Point3D(coloredPoint.X, coloredPoint.Y, coloredPoint.Z));
            }

            throw new Exception(string.Format("Unable to convert object of type {0} to Eyeshot entity", cadEntity.GetType()));
        }

        /// <summary>
        /// Fresh copy of the coordinates, so the result shares no object with the source.
        /// </summary>
        public static CADPoint NewPoint(this CADPoint point)
        {
            point.AssertNotNull("CADPoint cannot be null");

            return new CADPoint(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Overwrites the geometry of cadEntity with copies of templateToApply's geometry, matched
        /// on the target's type. The template is cast to that same type, so a template of another
        /// type throws InvalidCastException. Points are copied with NewPoint, so target and
        /// template never share a point instance.
        /// </summary>
        public static void Apply(this CADEntity cadEntity, CADEntity templateToApply)
        {
            cadEntity.AssertNotNull("CADEntity cannot be null");
            cadEntity.AssertNotNull("CADEntity cannot be null");

            var line = cadEntity as CADLine;
            var arc = cadEntity as CADArc;
            var circle = cadEntity as CADCircle;
            var point = cadEntity as CADPoint;
            var text = cadEntity as CADText;

            MethodExtensionMethods.AssertAreNotAllNull($"Unkown CADEnity of type {cadEntity.GetType().Name}", line, arc, circle, point);

            if (line != null)
            {
                var template = (CADLine)templateToApply;
                line.Point1 = template.Point1.NewPoint();
                line.Point2 = template.Point2.NewPoint();
            }

            if (arc != null)
            {
                var template = (CADArc)templateToApply;
                arc.StartPoint = template.StartPoint.NewPoint();
                arc.MidPoint = template.MidPoint.NewPoint();
                arc.EndPoint = template.EndPoint.NewPoint();
            }

            if (circle != null)
            {
                var template = (CADCircle)templateToApply;
                circle.Point1 = template.Point1.NewPoint();
                circle.Point2 = template.Point2.NewPoint();
                circle.Point3 = template.Point3.NewPoint();
            }

            // Points take only the coordinates. Text is also a CADPoint, so a text target passes
            // this branch and then the next one.
            if (point != null)
            {
                var template = (CADPoint)templateToApply;
                point.X = template.X;
                point.Y = template.Y;
                point.Z = template.Z;
            }

            if (text != null)
            {
                var template = (CADText)templateToApply;
                text.X = template.X;
                text.Y = template.Y;
                text.Z = template.Z;
            }
        }

        /// <summary>
        /// New Point3D with the same coordinates, built after a not-null assertion.
        /// </summary>
        public static Point3D ToEyeshotPoint(this CADPoint point)
        {
            point.AssertNotNull("Point cannont be null");

            return new Point3D(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// The argument itself is transformed by TransformBy and then returned, so the caller's
        /// Point3D is the one that gets projected.
        /// </summary>
        public static Point3D ProjectToPlane(this Point3D point, Plane plane)
        {
            point.AssertNotNull("Point cannont be null");
            point.AssertNotNull("Plane cannont be null");

            var planeTransformation = new Transformation();
            planeTransformation.PlanarProjection(plane);
            point.TransformBy(planeTransformation);

            return point;
        }

        /// <summary>
        /// Builds a plane through the first three points. The list must hold at least three, or the
        /// indexer throws, and any further points are ignored.
        /// </summary>
        public static Plane ToEyeshotPlane(this List<CADPoint> points)
        {
            points.AssertNotNull("Points cannont be null");

            var x = points[0].ToEyeshotPoint();
            var y = points[1].ToEyeshotPoint();
            var z = points[2].ToEyeshotPoint();
           
            var plane = new Plane(x, y, z);

            return plane;
        }
    }
}
