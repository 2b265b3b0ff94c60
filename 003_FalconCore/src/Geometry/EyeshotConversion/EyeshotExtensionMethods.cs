/*
 * Converts Eyeshot entities, curves and layers into Falcon's CAD types, the reverse of the
 * CAD-side conversions, and adds point and disposal helpers. ToCADEntity tests the Eyeshot type in
 * a fixed order. It builds lines from their end points, and it builds arcs, circles and general
 * curves as three-point CADArc or CADCircle values. CurveToCADEntity does the same dispatch for
 * ICurve values. Unsupported types throw.
 */
using System;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Assertions;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Line = devDept.Eyeshot.Entities.Line;
using Math = System.Math;
using Point = devDept.Eyeshot.Entities.Point;
using Entity = devDept.Eyeshot.Entities.Entity;


namespace Falcon.Core.Geometry.EyeshotConversion
{
    public static class EyeshotExtensionMethods
    {
        /// <summary>
        /// Casts the curve to each supported class and hands it to ToCADEntity, so both entry
        /// points give the same CAD result for the same curve.
        /// </summary>
        public static CADEntity CurveToCADEntity(this ICurve eyeshotEntity)
        {
            eyeshotEntity.AssertNotNull("ICurve cannot be null");

            var line = eyeshotEntity as Line;
            var arc = eyeshotEntity as Arc;
            var circle = eyeshotEntity as Circle;
            var curve = eyeshotEntity as Curve;

            if (line != null)
                return line.ToCADEntity();
            if (arc != null)
                return arc.ToCADEntity();
            if (circle != null)
                return circle.ToCADEntity();
            if (curve != null)
                return curve.ToCADEntity();

            throw new Exception($"Unknown ICurve of type {eyeshotEntity.GetType().Name}");
        }

        public static CADLayer ToCADLayer(this Layer layer)
        {
            // The colour is looked up in the DXF colour table from the layer's colour, and Dashed
            // is true whenever any line type name is set.
            return new CADLayer
            {
                DXFColorCode = CADColors.Instance.FindByColor(layer.Color),
                Name = layer.Name,
                Visible = layer.Visible,
                Dashed = layer.LineTypeName != null,
            };

        }

        public static CADEntity ToCADEntity(this Entity eyeshotEntity)
        {
            eyeshotEntity.AssertNotNull("Entity cannot be null");

            var line = eyeshotEntity as Line;
            var arc = eyeshotEntity as Arc;
            var curve = eyeshotEntity as Curve;
            var circle = eyeshotEntity as Circle;
            var text = eyeshotEntity as Text;
            var point = eyeshotEntity as Point;

            if (line != null)
            {
                return new CADLine(new CADPoint(line.StartPoint.X, line.StartPoint.Y, line.StartPoint.Z),
                                   new CADPoint(line.EndPoint.X, line.EndPoint.Y, line.EndPoint.Z));
            }
            if (arc != null)
            {
                return new CADArc(arc.StartPoint.ToCADPoint(), arc.MidPoint.ToCADPoint(), arc.EndPoint.ToCADPoint());
            }
            // The circle is stored as the three points at curve parameters 0, 0.5 and 1.
            if (circle != null)
                return new CADCircle(circle.PointAt(0).ToCADPoint(), circle.PointAt(0.5).ToCADPoint(), circle.PointAt(1).ToCADPoint());

            if (curve != null)
            {
                // A general curve is reduced to a three-point arc through its start, the point at
                // parameter 0.1 and its end, so any shape between those points is lost.
                return new CADArc(curve.StartPoint.ToCADPoint(), curve.PointAt(0.1).ToCADPoint(), curve.EndPoint.ToCADPoint());
            }

            if (text != null)
            {
                // Only the insertion point is kept; the string, size and alignment are not carried
                // over.
                return new CADText(text.InsertionPoint.X, text.InsertionPoint.Y, text.InsertionPoint.Z);
            }

            if (point != null)
            {
                return point.ToCADPoint();
            }

            throw new Exception($"Eyeshot Entity of type {eyeshotEntity.GetType().Name} is not supported. Most likely removed from previous versions of the software. Should import correctly.");
        }

        public static CADPoint ToCADPoint(this Point3D point)
        {
            point.AssertNotNull("Point cannont be null");

            return new CADPoint(point.X, point.Y, point.Z);
        }

        public static CADPoint ToCADPoint(this devDept.Eyeshot.Entities.Point point)
        {
            point.AssertNotNull("Point cannont be null");

            return new CADPoint(point.StartPoint.X, point.StartPoint.Y, point.StartPoint.Z);
        }

        /// <summary>
        /// Rounds each coordinate in place to 12 decimals and returns the same instance, e.g. an X
        /// of 1.0000000000004 becomes 1.0. A null input gives a null result.
        /// </summary>
        public static Point3D NormalizePoint(this Point3D point)
        {
            //Prevents strange errors when entity is null for some reason
            if (point == null)
                return null;

            point.X = Math.Round(point.X, 12);
            point.Y = Math.Round(point.Y, 12);
            point.Z = Math.Round(point.Z, 12);

            return point;
        }

        /// <summary>
        /// Disposes the object when it implements IDisposable and does nothing otherwise. Any
        /// exception from Dispose is written to the console and then rethrown.
        /// </summary>
        public static void DisposeEyeshotEntity(this object eyeshotEntity)
        {
            var disposable = eyeshotEntity as IDisposable;
            try
            {
                if (disposable != null) { disposable.Dispose(); }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }

        }
    }
}
