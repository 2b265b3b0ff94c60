using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Geometry
{
    /// <summary>
    ///     returns an extended object with the id of the corresponding entity if extending this entity to the reference
    ///     entity is possible
    ///     returns null otherwise
    /// </summary>
    public class ExtendOperations
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly CADEntitySelected _extend;
        private readonly CADEntitySelected _extendTo;
        /// <summary>
        /// -1 means no error; 1 means the unbounded shapes do not meet; 2 means they already meet
        /// or the extension would go the wrong way.
        /// </summary>
        public int ErrorType;

        public ExtendOperations(IManageCurrentPage manageCurrentPage, CADEntitySelected extend,
            CADEntitySelected extendTo)
        {
            _manageCurrentPage = manageCurrentPage;
            _extend = extend;
            _extendTo = extendTo;
            // ErrorType is set only when Extend returns null, so it should be read after a null
            // result.
            ErrorType = -1;
        }


        /// <summary>
        ///     The extend function, calls other functions, passing de appropriate values for each case
        /// </summary>
        public CADEntity Extend()
        {
            // get Eyeshot entities
            var extendEntityEye = _extend.Entity.ToEyeshotEntity() as ICurve;
            var extendToEntityEye = _extendTo.Entity.ToEyeshotEntity() as ICurve;

            //CASE: both entities are lines

            if (extendEntityEye is Line && extendToEntityEye is Line)
            {
                return ExtendLineLine();
            }

            //CASE: both entities are arcs
            if (extendEntityEye is Arc && extendToEntityEye is Arc)
            {
                return ExtendArcArc();
            }

            // Any mix that is not two lines or two arcs goes here, including a line with an arc in
            // either order.
            return ExtendLineArc();
        }


        /// <summary>
        ///     Extends a Line to a Line
        /// </summary>
        private CADEntity ExtendLineLine()
        {
            // get Eyeshot entities
            var extendEntityEye = (ICurve) _extend.Entity.ToEyeshotEntity();
            var extendToEntityEye = (ICurve) _extendTo.Entity.ToEyeshotEntity();

            // The check uses the original bounded lines, so touching shapes report ErrorType 2
            // before the unbounded test is tried.
            if (extendEntityEye.IntersectWith(extendToEntityEye).Length != 0) //Lines already intersect
            {
                ErrorType = 2;
                return null;
            }
            var varExtend = ExtendEntity(extendEntityEye).IntersectWith(ExtendEntity(extendToEntityEye));
            if (varExtend.Length == 0) // they are parallel, no extension can be done
            {
                ErrorType = 1;
                return null;
            }
            // The new line keeps the end farther from the meeting point and runs to the meeting
            // point, so the nearer end is the one that moves.
            var extendFurthestPoint = FurthestPoint(extendEntityEye, varExtend[0]);
            var cadExtended = new CADLine(extendFurthestPoint.ToCADPoint(), varExtend[0].ToCADPoint());
            var newSize = cadExtended.Length();
            var sizeToExtend = extendEntityEye.Length();    

            // If the meeting point lies behind the kept end or inside the line, the result is not
            // longer than the original; that counts as the wrong sense and gives ErrorType 2.
            if (newSize > sizeToExtend)
            {
                return cadExtended;
            }
            
                ErrorType = 2; //Extended line is with the wrong sense
                return null;
            
        }

        /// <summary>
        ///     Extends an Arc to an Arc
        /// </summary>
        private CADEntity ExtendArcArc()
        {
            // get Eyeshot entities
            var extendEntityEye = (ICurve) _extend.Entity.ToEyeshotEntity();
            var extendToEntityEye = (ICurve) _extendTo.Entity.ToEyeshotEntity();
            var exactEye = _extendTo.Exact.ToEyeshotPoint();

            var varExtend = ExtendEntity(extendEntityEye).IntersectWith(ExtendEntity(extendToEntityEye));
            // get furthest point and extend that one
            if (varExtend.Length == 0) // they are parallel, no extension can be done
            {
                ErrorType = 1;
                return null;
            }
            if (varExtend.Length == 1)
            {
                // The arc keeps its far end and mid point, so the new arc still passes through the
                // same circle and curves the same way.
                var extendFurthestPoint = FurthestPoint(extendEntityEye, varExtend[0]);
                var cadExtended = new CADArc(extendFurthestPoint.ToCADPoint(),
                    ((Arc) extendEntityEye).MidPoint.ToCADPoint(), varExtend[0].ToCADPoint());

                // Equal lengths are accepted here, while the line to line case needs the new
                // length to be strictly greater.
                if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                {
                    ErrorType = 2; //Extended Arc is with the wrong sense
                    return null;
                }
                return cadExtended;
            }
            //if we have more than one solution, we want to compute the one closest to the point we selected
            {
                // Two circles, or a line and a circle, can meet at two points; the one nearest the
                // click point on the target shape is used.
                var closestPoint = ClosestPointEntity(exactEye, varExtend);
                var extendFurthestPoint = FurthestPoint(extendEntityEye, closestPoint);
                var cadExtended = new CADArc(extendFurthestPoint.ToCADPoint(),
                    ((Arc) extendEntityEye).MidPoint.ToCADPoint(), closestPoint.ToCADPoint());


                if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                {
                    ErrorType = 2; //Extended Arc is with the wrong sense
                    return null;
                }
                return cadExtended;
            }
        }

        /// <summary>
        ///     Extends a Line to an Arc
        /// </summary>
        private CADEntity ExtendLineArc()
        {
            // get Eyeshot entities
            var extendEntityEye = (ICurve) _extend.Entity.ToEyeshotEntity();
            var extendToEntityEye = (ICurve) _extendTo.Entity.ToEyeshotEntity();
            var exactEye = _extendTo.Exact.ToEyeshotPoint();

            // The shape to be extended decides the result type: a line gives a new line, an arc
            // gives a new arc.
            if (extendEntityEye is Line)
            {

                // The meeting points come from the unbounded line and the full circle, so up to
                // two points are possible.
                var varExtend = ExtendEntity(extendEntityEye).IntersectWith(ExtendEntity(extendToEntityEye));
                if (varExtend.Length == 0) // they are parallel, no extension can be done
                {
                    ErrorType = 1;
                    return null;
                }
                if (varExtend.Length == 1)
                {
                    var extendFurthestPoint = FurthestPoint(extendEntityEye, varExtend[0]);
                    var cadExtended = new CADLine(extendFurthestPoint.ToCADPoint(), varExtend[0].ToCADPoint());
                    if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                    {
                        ErrorType = 2; //Extended Line is with the wrong sense
                        return null;
                    }
                    return cadExtended;
                }
                //if we have more than one solution, we want to compute the one closest to the point we selected
                {
                    var closestPoint = ClosestPointEntity(exactEye, varExtend);
                    var extendFurthestPoint = FurthestPoint(extendEntityEye, closestPoint);
                    var cadExtended = new CADLine(extendFurthestPoint.ToCADPoint(), closestPoint.ToCADPoint());

                    if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                    {
                        ErrorType = 2; //Extended Line is with the wrong sense
                        return null;
                    }
                    return cadExtended;
                }


            } 

                // Reached when the shape to extend is an arc and the target is a line; the same
                // nearest-point and wrong-sense rules apply.
                var varExtend1 = ExtendEntity(extendEntityEye).IntersectWith(ExtendEntity(extendToEntityEye));
                if (varExtend1.Length == 0) // they are parallel, no extension can be done
                {
                    ErrorType = 1;
                    return null;
                }
                if (varExtend1.Length == 1)
                {
                    var extendFurthestPoint = FurthestPoint(extendEntityEye, varExtend1[0]);

                    var cadExtended = new CADArc(extendFurthestPoint.ToCADPoint(),
                        ((Arc) extendEntityEye).MidPoint.ToCADPoint(), varExtend1[0].ToCADPoint());
                    if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                    {
                        ErrorType = 2; //Extended Arc is with the wrong sense
                        return null;
                    }
                    return cadExtended;
                }
            //if we have more than one solution, we want to compute the one closest to the point we selected
            {
                var closestPoint = ClosestPointEntity(exactEye, varExtend1);
                var extendFurthestPoint = FurthestPoint(extendEntityEye, closestPoint);
                var cadExtended = new CADArc(extendFurthestPoint.ToCADPoint(),
                ((Arc) extendEntityEye).MidPoint.ToCADPoint(), closestPoint.ToCADPoint());


                if (cadExtended.ToEyeshotEntity().Length() < extendEntityEye.Length())
                {
                    ErrorType = 2; //Extended Arc is with the wrong sense
                    return null;
                }
                return cadExtended;
            }
        }


        /// <summary>
        ///     Returns a line3d or a circle based of the cadEntities
        ///     it represents an unbounded entity
        /// </summary>
        private ICurve ExtendEntity(ICurve entity1) 
        {
            ICurve extendEntity;
            // The plane is read from the current page on every call, so both shapes in one
            // extension use the same page plane.
            var plane = _manageCurrentPage.GetJobData().CurrentPage.Plane;
            var newPlane = new Plane(plane[0].ToEyeshotPoint(), plane[1].ToEyeshotPoint(),
                plane[2].ToEyeshotPoint());
            if (entity1 is Line)
            {
                // The line is stretched 5000 units each way from its midpoint along its start
                // tangent, so a meeting point farther than that from the midpoint is not found and
                // is reported as parallel (ErrorType 1).
                var startPoint = ((Line) entity1).MidPoint - entity1.StartTangent*5000;
                var endPoint = ((Line) entity1).MidPoint + entity1.StartTangent*5000;
                // Both ends are projected onto the current page's plane so the two unbounded
                // curves lie in one plane and can meet; the 3D original is not changed here.
                extendEntity = new Line(newPlane.PointAt(newPlane.Project(startPoint)),
                    newPlane.PointAt(newPlane.Project(endPoint)));
            }
            else
            {
                // An arc is replaced by the full circle through its start, mid and end points, so
                // the meeting point may lie on the part of the circle beyond either arc end.
                extendEntity = new Circle(newPlane.PointAt(newPlane.Project(entity1.StartPoint)),
                    newPlane.PointAt(newPlane.Project(((Arc) entity1).MidPoint)),
                    newPlane.PointAt(newPlane.Project(entity1.EndPoint)));
            }
            return extendEntity;
        }

        /// <summary>
        /// Only lists of two or three points are handled; any other count returns null, and a null
        /// point also returns null.
        /// </summary>
        private static Point3D ClosestPointEntity(Point3D point, IReadOnlyList<Point3D> points)
        {
            if (points.Count == 3)
            {
                var distance1 = DistanceTo(points[0], point);
                var distance2 = DistanceTo(points[1], point);
                var distance3 = DistanceTo(points[2], point);
                if (Double.IsPositiveInfinity(distance1) || Double.IsPositiveInfinity(distance2) ||
                    Double.IsPositiveInfinity(distance3))
                {
                    return null;
                }
                Point3D closestPoint = null;
                // On a tie the earlier point wins, since the later checks use strict less-than;
                // for distances 4, 4 and 6 the first point is chosen.
                if (distance1 <= distance2 && distance1 <= distance3)
                {
                    closestPoint = points[0];
                }
                if (distance2 < distance1 && distance2 < distance3)
                {
                    closestPoint = points[1];
                }
                if (distance3 < distance1 && distance3 < distance2)
                {
                    closestPoint = points[2];
                }
                return closestPoint;
            }
            if (points.Count == 2)
            {
                var distance1 = DistanceTo(points[0], point);
                var distance2 = DistanceTo(points[1], point);
                if (Double.IsPositiveInfinity(distance1) || Double.IsPositiveInfinity(distance2))
                {
                    return null;
                }
                Point3D closestPoint = null;
                if (distance1 <= distance2)
                {
                    closestPoint = points[0];
                }
                if (distance2 < distance1)
                {
                    closestPoint = points[1];
                }
                return closestPoint;
            }
            return null;
        }

        /// <summary>
        ///     Returns the far away point, receiving an enitity and a point
        /// </summary>
        private static Point3D FurthestPoint(ICurve curve, Point3D point)
        {
            // Returns the start point when both ends are equally far from the given point.
            var distance1 = DistanceTo(curve.StartPoint, point);
            var distance2 = DistanceTo(curve.EndPoint, point);
            // A null input point gives null here; the caller then builds the new shape from a null
            // point.
            if (Double.IsPositiveInfinity(distance1) || Double.IsPositiveInfinity(distance2)) return null;
            return distance1 >= distance2 ? curve.StartPoint : curve.EndPoint;
        }

        /// <summary>
        ///     Distance between two points, returns infinity if one of them is null
        /// </summary>
        public static double DistanceTo(Point3D point1, Point3D point2)
        {
            // A null point is treated as infinitely far so callers can detect it with
            // IsPositiveInfinity instead of catching an exception.
            if (point1 == null || point2 == null)
            {
                return double.PositiveInfinity;
            }

            var x = point2.X - point1.X;
            var y = point2.Y - point1.Y;
            var z = point2.Z - point1.Z;
            // Plain Euclidean distance in 3D; for a difference of (3, 4, 0) it returns 5.
            return Math.Sqrt(x*x + y*y + z*z);
        }
    }
}
