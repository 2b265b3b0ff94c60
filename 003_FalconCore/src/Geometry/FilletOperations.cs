/*
 * Trims, chamfers or rounds the corner where two selected curves, each a line or an arc, meet. The
 * public Fillet method converts both selections to Eyeshot curves and dispatches on the fillet
 * type and the curve kinds. Every chamfer and radius path first runs the matching Sharp method,
 * which trims or extends both curves to a shared corner point. It then hands the two cornered
 * curves to Eyeshot's Curve.Chamfer or Curve.Fillet. Each step that fails sets the shared
 * ErrorType field and returns null. The point stored with each selection decides which piece of a
 * split curve is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.Geometry
{
    public class FilletOperations
    {
        /// <summary>
        /// Used only by ExtendEntities, to read the current page's plane so that extended curves
        /// can be projected onto it.
        /// </summary>
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly CADEntitySelected _selected1;
        private readonly CADEntitySelected _selected2;
        /// <summary>
        /// Chooses the branch taken in Fillet: Sharp only makes the corner, while Chamfer and
        /// Radius also add a connecting curve.
        /// </summary>
        private readonly FilletType _filletType;
        /// <summary>
        /// Passed as the distance argument of every Curve.Chamfer and Curve.Fillet call. Sharp
        /// corners ignore it.
        /// </summary>
        private readonly double _amount;
        /// <summary>
        /// When true, ExtendEntities builds extensions directly in 3D through ExtendEntitiesForOrd
        /// and skips the projection onto the page plane.
        /// </summary>
        private readonly bool _OrdMode;
        /// <summary>
        /// Holds -1 while no failure has happened, 0 when the fillet type matched no branch in
        /// Fillet, and 1 when a geometric step failed. Only the constructor resets it to -1. The
        /// Chamfer and Radius wrappers test it right after their Sharp step, so a reading shows the
        /// outcome of one Fillet call only on a fresh instance.
        /// </summary>
        public int ErrorType;

        /// <summary>
        /// Stores the inputs without checking them. All geometry work is deferred to Fillet.
        /// </summary>
        public FilletOperations(IManageCurrentPage manageCurrentPage, 
            CADEntitySelected selected1, 
            CADEntitySelected selected2,
            FilletType filletType,
            double amount,
            bool OrdMode)
        {
            _manageCurrentPage = manageCurrentPage;
            _selected1 = selected1;
            _selected2 = selected2;
            _filletType = filletType;
            _amount = amount;
            _OrdMode = OrdMode;
            ErrorType = -1;
        }

        /// <summary>
        /// Returns the replacement entities: two trimmed curves for Sharp, or two curves plus the
        /// connecting piece for Chamfer and Radius. The MiddleSelected route can return two or
        /// three entities. Returns null on failure, and ErrorType then gives the reason.
        /// </summary>
        public List<CADEntity> Fillet()
        {
            // The 'as' cast turns any converted entity that does not implement ICurve into null,
            // and no later step checks for that.
            var entity1 = _selected1.Entity.ToEyeshotEntity() as ICurve;
            var entity2 = _selected2.Entity.ToEyeshotEntity() as ICurve;

            if (_filletType == FilletType.Sharp)
            {
                if (entity1 is Line && entity2 is Line)
                {
                    return SharpLineLine(entity1, entity2);
                }

                if (entity1 is Arc && entity2 is Arc)
                {
                    return SharpArcArc(entity1, entity2);
                }

                // Any pair that is not line+line or arc+arc lands here, so the mixed method also
                // receives a line and an arc in either order.
                return SharpLineArc(entity1, entity2);
            }

            if (_filletType == FilletType.Chamfer)
            {
                if (entity1 is Line && entity2 is Line)
                {
                    return ChamferLineLine(entity1, entity2);
                }

                if (entity1 is Arc && entity2 is Arc)
                {
                    return ChamferArcArc(entity1, entity2);
                }

                return ChamferLineArc(entity1, entity2);
            }

            if (_filletType == FilletType.Radius)
            {
                if (entity1 is Line && entity2 is Line)
                {
                    return RadiusLineLine(entity1, entity2);
                }

                if (entity1 is Arc && entity2 is Arc)
                {
                    return RadiusArcArc(entity1, entity2);
                }

                return RadiusLineArc(entity1, entity2);
            }

            // Reached only for a FilletType value other than Sharp, Chamfer or Radius.
            ErrorType = 0;
            return null;
        }

        /// <summary>
        /// Brings two lines to a common corner. If the segments already cross, each is cut at the
        /// crossing and the side holding its pick point is kept. If not, both are extended,
        /// intersected, and each original line is stretched or shortened to that point.
        /// </summary>
        private List<CADEntity> SharpLineLine(ICurve original1, ICurve original2)
        {
            // This intersects the finite segments, so parallel or non-touching lines give an empty
            // array and fall into the extension branch below.
            var intersection = original1.IntersectWith(original2);
            if (!IntersectionsIsValid(intersection))
            {
                ErrorType = 1;
                return null;
            }

            var exact1 = Exact(_selected1.Exact);
            var exact2 = Exact(_selected2.Exact);
           
            // Both pick points are needed, because SubCurveAtPoint returns null for a null point
            // and the later steps would then dereference it.
            if (exact1 == null || exact2 == null)
            {
                ErrorType = 1;
                return null;
            }

            ICurve newCurve1;
            ICurve newCurve2;

            // Example: line A (0,0)-(4,0) and line B (10,-5)-(10,5) do not touch, so both are
            // extended and meet at (10,0).
            if (intersection.Length == 0)
            {
                // Index 0 of the result corresponds to original1 and index 1 to original2.
                // ExtendEntities keeps that order.
                var entities = ExtendEntities(original1, original2);
                var extended1 = entities[0];
                var extended2 = entities[1];

                // Parallel extended lines give no intersection, and that is reported as error 1.
                intersection = extended1.IntersectWith(extended2);
                if (!IntersectionsIsValid(intersection) || intersection.Length == 0)
                {
                    ErrorType = 1;
                    return null;
                }

                //For line 1
                var selectedPart = SubCurveAtPoint(intersection, extended1, Exact(_selected1.Exact));
                // The extended line is split at the corner, and the piece holding the pick shows
                // which side of the corner the user kept. This step tests which of the original
                // endpoints fall in that piece.
                var bool1 = IsPointOnLine(original1.StartPoint, selectedPart);
                var bool2 = IsPointOnLine(original1.EndPoint, selectedPart);
                // Both endpoints lie on the kept side, so the line is stretched. In the example,
                // with the pick at (2,0), the kept piece runs from about (-4995,0) to (10,0). Both
                // (0,0) and (4,0) are in it, the endpoint farther from (10,0) is (0,0), and the
                // result is (0,0)-(10,0).
                if (bool1 && bool2)
                {
                    var endPoint = FurthestPoint(original1, intersection[0]);
                    newCurve1 = new Line(endPoint, intersection[0]);
                }
                else if (bool1)
                {
                    // Only the start is on the kept side, so the line runs from its start to the
                    // corner and the end beyond the corner is dropped.
                    newCurve1 = new Line(original1.StartPoint, intersection[0]);
                }
                else
                {
                    newCurve1 = new Line(original1.EndPoint, intersection[0]);
                }

                //line 2
                selectedPart = SubCurveAtPoint(intersection, extended2, Exact(_selected2.Exact));
                bool1 = IsPointOnLine(original2.StartPoint, selectedPart);
                bool2 = IsPointOnLine(original2.EndPoint, selectedPart);

                if (bool1 && bool2)
                {
                    var endPoint = FurthestPoint(original2, intersection[0]);
                    newCurve2 = new Line(endPoint, intersection[0]);
                }
                else if (bool1)
                {
                    newCurve2 = new Line(original2.StartPoint, intersection[0]);
                }
                else
                {
                    newCurve2 = new Line(original2.EndPoint, intersection[0]);
                }
            }
            else
            {
                // The segments already cross, so splitting each at the crossing and keeping the
                // piece under the pick point gives the trimmed curves directly.
                newCurve1 = SubCurveAtPoint(intersection, original1, Exact(_selected1.Exact));
                newCurve2 = SubCurveAtPoint(intersection, original2, Exact(_selected2.Exact));
            }
                    
            return new List<CADEntity> {newCurve1.CurveToCADEntity(), newCurve2.CurveToCADEntity()};
        }

        /// <summary>
        /// Brings two arcs to a common corner. With fewer than two real crossings, both arcs are
        /// extended to full circles and the circle crossing nearer the picks is used. With two
        /// crossings, the result depends on whether either pick lies between them.
        /// </summary>
        private List<CADEntity> SharpArcArc(ICurve original1, ICurve original2)
        {
            var intersections = original1.IntersectWith(original2);
            if (!IntersectionsIsValid(intersections))
            {
                ErrorType = 1;
                return null;
            }

            var exact1 = Exact(_selected1.Exact);
            var exact2 = Exact(_selected2.Exact);

            if (exact1 == null || exact2 == null)
            {
                ErrorType = 1;
                return null;
            }

            ICurve newCurve1;
            ICurve newCurve2;

            // Zero or one crossing means the arcs are either apart or touch at a single point, and
            // in both cases the full circles are intersected instead.
            if (intersections.Length == 0 || intersections.Length == 1)
            {
                var entities = ExtendEntities(original1, original2);
                var extended1 = entities[0];
                var extended2 = entities[1];

                intersections = extended1.IntersectWith(extended2);
                // Exactly two circle crossings are required. Tangent or disjoint circles fail with
                // error 1.
                if (!IntersectionsIsValid(intersections) || intersections.Length != 2)
                {
                    ErrorType = 1;
                    return null;
                }

                // Each crossing is scored by its average distance to the two pick points. Example:
                // with distances 2 and 4 to the first crossing and 6 and 8 to the second, the
                // scores are 3 and 7, so the first wins. On a tie the first crossing is also used.
                var inter1 = (DistanceTo(intersections[0], Exact(_selected1.Exact)) + DistanceTo(intersections[0], Exact(_selected2.Exact))) / 2;
                var inter2 = (DistanceTo(intersections[1], Exact(_selected1.Exact)) + DistanceTo(intersections[1], Exact(_selected2.Exact))) / 2;

                if (inter1 <= inter2)
                {
                    // SubCurveAtPoint returns null only for a null pick, which was ruled out
                    // above. So the else branch serves as a fallback that uses the whole original
                    // arc.
                    var selectedSubArc = SubCurveAtPoint(new[] { intersections[0] }, original1, Exact(_selected1.Exact));
                    if (selectedSubArc != null)
                    {
                        var endPoint = FurthestPoint(selectedSubArc, intersections[0]);
                        // The arc is rebuilt from the chosen crossing, through the midpoint of the
                        // kept piece, to that piece's endpoint farther from the crossing. This
                        // extends the arc to the corner while keeping its bulge on the picked
                        // side.
                        newCurve1 = new Arc(intersections[0], ((Arc)selectedSubArc).MidPoint, endPoint);
                    }
                    else
                    {
                        var endPoint = FurthestPoint(original1, intersections[0]);
                        newCurve1 = new Arc(intersections[0], ((Arc)original1).MidPoint, endPoint);
                    }

                    selectedSubArc = SubCurveAtPoint(new[] { intersections[0] }, original2, Exact(_selected2.Exact));
                    if (selectedSubArc != null)
                    {
                        var endPoint = FurthestPoint(selectedSubArc, intersections[0]);
                        newCurve2 = new Arc(intersections[0], ((Arc)selectedSubArc).MidPoint, endPoint);
                    }
                    else
                    {
                        var endPoint = FurthestPoint(original2, intersections[0]);
                        newCurve2 = new Arc(intersections[0], ((Arc)original2).MidPoint, endPoint);
                    }
                }
                else
                {
                    var selectedSubArc = SubCurveAtPoint(new[] { intersections[1] }, original1, Exact(_selected1.Exact));
                    if (selectedSubArc != null)
                    {
                        var endPoint = FurthestPoint(selectedSubArc, intersections[1]);
                        newCurve1 = new Arc(intersections[1], ((Arc)selectedSubArc).MidPoint, endPoint);
                    }
                    else
                    {
                        var endPoint = FurthestPoint(original1, intersections[1]);
                        newCurve1 = new Arc(intersections[1], ((Arc)original1).MidPoint, endPoint);
                    }

                    selectedSubArc = SubCurveAtPoint(new[] { intersections[1] }, original2, Exact(_selected2.Exact));
                    if (selectedSubArc != null)
                    {
                        var endPoint = FurthestPoint(selectedSubArc, intersections[1]);
                        newCurve2 = new Arc(intersections[1], ((Arc)selectedSubArc).MidPoint, endPoint);
                    }
                    else
                    {
                        var endPoint = FurthestPoint(original2, intersections[1]);
                        newCurve2 = new Arc(intersections[1], ((Arc)original2).MidPoint, endPoint);
                    }
                }
            }
            else
            {
                // SelectedMiddle is true when a curve's pick lies on the piece between the two
                // crossings rather than on an outer piece.
                var bool1 = SelectedMiddle(intersections, original1, Exact(_selected1.Exact));
                var bool2 = SelectedMiddle(intersections, original2, Exact(_selected2.Exact));

                // Neither pick is in the middle, so each arc is simply cut at both crossings and
                // the outer piece under its pick is kept.
                if (!bool1 && !bool2)
                {
                    newCurve1 = SubCurveAtPoint(intersections, original1, Exact(_selected1.Exact));
                    newCurve2 = SubCurveAtPoint(intersections, original2, Exact(_selected2.Exact));
                }
                else if (bool1 != bool2)
                {
                    if (!bool1)
                    {
                        newCurve1 = SubCurveAtPoint(intersections, original1, Exact(_selected1.Exact));
                    }
                    else
                    {
                        // For the curve picked in its middle, only the crossing nearer its pick is
                        // used to split it, so the kept piece runs from that crossing and includes
                        // the picked middle part. On a tie the first crossing is used.
                        var dist1 = DistanceTo(intersections[0], Exact(_selected1.Exact));
                        var dist2 = DistanceTo(intersections[1], Exact(_selected1.Exact));

                        if (dist1 <= dist2)
                        {
                            newCurve1 = SubCurveAtPoint(new List<Point3D> { intersections[0] }, original1, Exact(_selected1.Exact));
                        }
                        else
                        {
                            newCurve1 = SubCurveAtPoint(new List<Point3D> { intersections[1] }, original1, Exact(_selected1.Exact));
                        }
                    }

                    if (!bool2)
                    {
                        newCurve2 = SubCurveAtPoint(intersections, original2, Exact(_selected2.Exact));
                    }
                    else
                    {
                        var dist1 = DistanceTo(intersections[0], Exact(_selected2.Exact));
                        var dist2 = DistanceTo(intersections[1], Exact(_selected2.Exact));

                        if (dist1 <= dist2)
                        {
                            newCurve2 = SubCurveAtPoint(new List<Point3D> { intersections[0] }, original2, Exact(_selected2.Exact));
                        }
                        else
                        {
                            newCurve2 = SubCurveAtPoint(new List<Point3D> { intersections[1] }, original2, Exact(_selected2.Exact));
                        }
                    }

                }
                else
                {
                    // Both picks are in their middles, and that case is handled by splitting each
                    // curve halfway between the crossings.
                    return MiddleSelected(original1, original2, FilletType.Sharp);
                }
            }

            return new List<CADEntity> {newCurve1.CurveToCADEntity(), newCurve2.CurveToCADEntity()};
        }

        /// <summary>
        /// Brings a line and an arc to a common corner. Because the inputs can come in either
        /// order, they are first sorted into a line and an arc. In most paths the line is trimmed
        /// first, and then the arc is trimmed against the new line.
        /// </summary>
        private List<CADEntity> SharpLineArc(ICurve original1, ICurve original2)
        {
            ICurve newLine, newArc;
            Point3D exactLine, exactArc;

            // Pick points travel with their curves, so after sorting, exactLine always belongs to
            // the line and exactArc to the arc.
            if (original1 is Line)
            {
                newLine = original1;
                newArc = original2;
                exactLine = Exact(_selected1.Exact);
                exactArc = Exact(_selected2.Exact);
            }
            else
            {
                newArc = original1;
                newLine = original2;
                exactArc = Exact(_selected1.Exact);
                exactLine = Exact(_selected2.Exact);
            }

            if (exactLine == null || exactArc == null)
            {
                ErrorType = 1;
                return null;
            }

            var intersection = newArc.IntersectWith(newLine);
            if (!IntersectionsIsValid(intersection))
            {
                ErrorType = 1;
                return null;
            }

            ICurve newLine2;
            List<Point3D> exactPnts;

            // Zero or one crossing: the arc becomes a full circle and the line becomes a long
            // line, and the line is then cut at one of their crossings.
            if (intersection.Length == 0 || intersection.Length == 1)
            {
                var entities = ExtendEntities(newArc, newLine);

                intersection = entities[1].IntersectWith(entities[0]);
                if (!IntersectionsIsValid(intersection) || intersection.Length == 0)
                {
                    ErrorType = 1;
                    return null;
                }
                
                ICurve extended;
                // The Line check is needed because the extended pair follows the arc-then-line
                // order passed to ExtendEntities, so the line sits at index 1 there.
                if(entities[0] is Line)
                    extended = entities[0];
                else
                    extended = entities[1];

                // With two crossings, the one nearer the line's pick is used. ClosestPointEntity
                // keeps the first point on a tie.
                exactPnts = new List<Point3D> {intersection.Length == 1 ? intersection[0] : ClosestPointEntity(exactLine, intersection)};
                var selectedPart = SubCurveAtPoint(exactPnts, extended, exactLine);
                
                // The same endpoint test as in SharpLineLine decides whether the line is stretched
                // from its far end, or runs from its start or its end to the crossing.
                var bool1 = IsPointOnLine(newLine.StartPoint, selectedPart);
                var bool2 = IsPointOnLine(newLine.EndPoint, selectedPart);

                if (bool1 && bool2)
                {
                    var endPoint = FurthestPoint(newLine, exactPnts[0]);
                    newLine2 = new Line(endPoint, exactPnts[0]);
                }
                else if (bool1)
                {
                    newLine2 = new Line(newLine.StartPoint, exactPnts[0]);
                }
                else
                {
                    newLine2 = new Line(newLine.EndPoint, exactPnts[0]);
                }
            }
            else
            {
                // SelectedMiddle is given original1 and original2 in their input order, not the
                // sorted line and arc, so bool1 always refers to the first selection.
                var bool1 = SelectedMiddle(intersection, original1, Exact(_selected1.Exact));
                var bool2 = SelectedMiddle(intersection, original2, Exact(_selected2.Exact));

                if (!bool1 && !bool2)
                {
                    // The line is cut at both crossings and the piece under its pick is kept. The
                    // test below checks, axis by axis, whether that piece's midpoint falls between
                    // the two crossings.
                    var originalLine = SubCurveAtPoint(intersection, newLine, exactLine);
                    if (IsPointOnLine(((Line) originalLine).MidPoint, new Line(intersection[0], intersection[1])))
                    {
                        newLine2 = originalLine;
                    }
                    else
                    {
                        // When the kept piece lies outside the crossings, the original line
                        // endpoint on that side is found, and the new line runs from it to the
                        // crossing nearest it.
                        var endPoint = FurthestPoint(originalLine, intersection[0]);
                        exactPnts = new List<Point3D> {newLine.StartPoint, newLine.EndPoint};
                        var exactPnt = ClosestPointEntity(endPoint, exactPnts);
                        var closest = ClosestPointEntity(exactPnt, intersection);
                        newLine2 = new Line(exactPnt, closest);
                    }
                }
                else if (bool1 != bool2)
                {
                    // Here newLine2 and newArc are simply the trimmed pieces of the first and
                    // second selection, whatever their kinds.
                    if (!bool1)
                    {
                        newLine2 = SubCurveAtPoint(intersection, original1, Exact(_selected1.Exact));
                    }
                    else
                    {
                        var dist1 = DistanceTo(intersection[0], Exact(_selected1.Exact));
                        var dist2 = DistanceTo(intersection[1], Exact(_selected1.Exact));

                        if (dist1 <= dist2)
                        {
                            newLine2 = SubCurveAtPoint(new List<Point3D> { intersection[0] }, original1, Exact(_selected1.Exact));
                        }
                        else
                        {
                            newLine2 = SubCurveAtPoint(new List<Point3D> { intersection[1] }, original1, Exact(_selected1.Exact));
                        }
                    }

                    if (!bool2)
                    {
                        newArc = SubCurveAtPoint(intersection, original2, Exact(_selected2.Exact));
                    }
                    else
                    {
                        var dist1 = DistanceTo(intersection[0], Exact(_selected2.Exact));
                        var dist2 = DistanceTo(intersection[1], Exact(_selected2.Exact));

                        if (dist1 <= dist2)
                        {
                            newArc = SubCurveAtPoint(new List<Point3D> { intersection[0] }, original2, Exact(_selected2.Exact));
                        }
                        else
                        {
                            newArc = SubCurveAtPoint(new List<Point3D> { intersection[1] }, original2, Exact(_selected2.Exact));
                        }
                    }
                    
                    // This branch returns its pieces in selection order and skips the arc trimming
                    // below. The other paths return the line first and the arc second.
                    return new List<CADEntity> {newLine2.CurveToCADEntity(), newArc.CurveToCADEntity()};
                }
                else
                {
                    return MiddleSelected(original1, original2, FilletType.Sharp);
                }
            }

            // The arc is now trimmed against the already-trimmed line instead of the original one.
            intersection = newLine2.IntersectWith(newArc);
            if (!IntersectionsIsValid(intersection))
            {
                ErrorType = 1;
                return null;
            }

            ICurve newArc2;
            // Zero or one crossing: the original line and the arc are extended again, and two
            // crossings are then required.
            if (intersection.Length == 0 || intersection.Length == 1)
            {
                var entities = ExtendEntities(newLine, newArc);
                var extended1 = entities[0];
                var extended2 = entities[1];

                intersection = extended1.IntersectWith(extended2);
                if (!IntersectionsIsValid(intersection) || intersection.Length != 2)
                {
                    ErrorType = 1;
                    return null;
                }

                // The crossing nearer the line's pick becomes the arc's end, consistent with the
                // corner chosen for the line.
                exactPnts = new List<Point3D> { ClosestPointEntity(exactLine, intersection) };

                // The arc is rebuilt from the corner, through the midpoint of the piece holding
                // the arc pick, to that piece's farther end, as in SharpArcArc.
                var selectedSubArc = SubCurveAtPoint(exactPnts, newArc, exactArc);
                if (selectedSubArc != null)
                {
                    var endPoint = FurthestPoint(selectedSubArc, exactPnts[0]);
                    newArc2 = new Arc(exactPnts[0], ((Arc)selectedSubArc).MidPoint, endPoint);
                }
                else
                {
                    var endPoint = FurthestPoint(newArc, exactPnts[0]);
                    newArc2 = new Arc(exactPnts[0], ((Arc)newArc).MidPoint, endPoint);
                }
            }
            else
            {
                // With two crossings against the trimmed line, the arc is cut at both and the
                // piece under its pick is kept.
                newArc2 = SubCurveAtPoint(intersection, newArc, exactArc);
            }

            return new List<CADEntity> { newLine2.CurveToCADEntity(), newArc2.CurveToCADEntity() };
        }

        /// <summary>
        /// Builds a sharp corner first and then puts a chamfer across it. The result is the two
        /// trimmed lines plus the chamfer segment.
        /// </summary>
        private List<CADEntity> ChamferLineLine(ICurve original1, ICurve original2)
        {
            // The error check must come before indexing curvesTemp, because a failed Sharp step
            // returns null and sets ErrorType.
            var curvesTemp = SharpLineLine(original1, original2);
            if (ErrorType != -1)
            {
                return null;
            }

            // The entities are converted back to Eyeshot lines so that the library chamfer can act
            // on them.
            var curves = new List<ICurve> { (Line)curvesTemp[0].ToEyeshotEntity(), (Line)curvesTemp[1].ToEyeshotEntity() };

            var curvesFilleted = ChamferCurves(curves);
            if(curvesFilleted == null)
            {
                return null;
            }

            return new List<CADEntity> { curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity() };
        }

        /// <summary>
        /// Like ChamferLineLine, except that when the two cornered arcs still cross twice, the
        /// chamfer is applied through MiddleSelected instead of directly.
        /// </summary>
        private List<CADEntity> ChamferArcArc(ICurve original1, ICurve original2)
        {
            var curvesTemp = SharpArcArc(original1, original2);
            if (ErrorType != -1)
            {
                return null;
            }

            var curves = new List<ICurve> { curvesTemp[0].ToEyeshotEntity() as ICurve, curvesTemp[1].ToEyeshotEntity() as ICurve };
            var intersections = curves[0].IntersectWith(curves[1]);

            // Two crossings after the Sharp step mean that one corner of the pair is still
            // ambiguous. MiddleSelected resolves it and applies the chamfer there.
            if (intersections.Length != 2)
            {
                var curvesFilleted = ChamferCurves(curves);
                if (curvesFilleted == null)
                {
                    return null;
                }

                return new List<CADEntity> { curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity() };
            }
            else
            {
                return MiddleSelected(curves[0], curves[1], _filletType);
            }
        }

        /// <summary>
        /// Same flow as ChamferArcArc, starting from the line-and-arc sharp corner. The converted
        /// pair follows the order that SharpLineArc returned.
        /// </summary>
        private List<CADEntity> ChamferLineArc(ICurve original1, ICurve original2)
        {
            var curvesTemp = SharpLineArc(original1, original2);
            if (ErrorType != -1)
            {
                return null;
            }

            var curves = new List<ICurve> { curvesTemp[0].ToEyeshotEntity() as ICurve, curvesTemp[1].ToEyeshotEntity() as ICurve };
            var intersections = curves[0].IntersectWith(curves[1]);

            if (intersections.Length != 2)
            {
                var curvesFilleted = ChamferCurves(curves);
                if (curvesFilleted == null)
                {
                    return null;
                }

                return new List<CADEntity> { curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity() };
            }
            else
            {
                return MiddleSelected(curves[0], curves[1], _filletType);
            }
        }

        /// <summary>
        /// Builds a sharp corner and rounds it with an arc of radius _amount, returning both lines
        /// and the fillet arc.
        /// </summary>
        private List<CADEntity> RadiusLineLine(ICurve original1, ICurve original2)
        {
            var curvesTemp = SharpLineLine(original1, original2);
            if(ErrorType != -1)
            {
                return null;
            }

            var curves = new List<ICurve> {(Line) curvesTemp[0].ToEyeshotEntity(), (Line) curvesTemp[1].ToEyeshotEntity()};

            var curvesFilleted = RadiusCurves(curves);
            if(curvesFilleted == null)
            {
                return null;
            }

            return new List<CADEntity> {curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity()};
        }

        /// <summary>
        /// Same flow as ChamferArcArc, but it rounds the corner with an arc instead of cutting it.
        /// </summary>
        private List<CADEntity> RadiusArcArc(ICurve original1, ICurve original2)
        {
            var curvesTemp = SharpArcArc(original1, original2);
            if (ErrorType != -1)
            {
                return null;
            }

            var curves = new List<ICurve> { curvesTemp[0].ToEyeshotEntity() as ICurve, curvesTemp[1].ToEyeshotEntity() as ICurve };
            var intersections = curves[0].IntersectWith(curves[1]);

            if (intersections.Length != 2)
            {
                var curvesFilleted = RadiusCurves(curves);
                if (curvesFilleted == null)
                {
                    return null;
                }

                return new List<CADEntity> { curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity() };
            }
            else
            {
                return MiddleSelected(curves[0], curves[1], _filletType);
            }
        }

        /// <summary>
        /// Same flow as ChamferLineArc, but it rounds the corner with an arc instead of cutting it.
        /// </summary>
        private List<CADEntity> RadiusLineArc(ICurve original1, ICurve original2)
        {
            var curvesTemp = SharpLineArc(original1, original2);
            if (ErrorType != -1)
            {
                return null;
            }

            var curves = new List<ICurve> { curvesTemp[0].ToEyeshotEntity() as ICurve, curvesTemp[1].ToEyeshotEntity() as ICurve };
            var intersections = curves[0].IntersectWith(curves[1]);

            if (intersections.Length != 2)
            {
                var curvesFilleted = RadiusCurves(curves);
                if (curvesFilleted == null)
                {
                    return null;
                }

                return new List<CADEntity> { curvesFilleted[0].CurveToCADEntity(), curvesFilleted[1].CurveToCADEntity(), curvesFilleted[2].CurveToCADEntity() };
            }
            else
            {
                return MiddleSelected(curves[0], curves[1], _filletType);
            }
        }

        /// <summary>
        /// Tries Curve.Chamfer up to four times, stepping the first two boolean arguments through
        /// false/false, true/false, false/true and true/true and stopping at the first success. The
        /// last two arguments are always true. Error 1 is set only after all four attempts fail.
        /// </summary>
        private List<ICurve> ChamferCurves(IReadOnlyList<ICurve> curves)
        {
            var worked = Curve.Chamfer(curves[0], curves[1], _amount, false, false, true, true, out var chamfered);

            if (!worked)
            {
                worked = Curve.Chamfer(curves[0], curves[1], _amount, true, false, true, true, out chamfered);
                if (!worked)
                {
                    worked = Curve.Chamfer(curves[0], curves[1], _amount, false, true, true, true, out chamfered);
                    if (!worked)
                    {
                        worked = Curve.Chamfer(curves[0], curves[1], _amount, true, true, true, true, out chamfered);
                        if (!worked)
                        {
                            ErrorType = 1;
                            return null;
                        }
                    }
                }
            }
            
            // Returns the same two curve objects that were passed in, not copies, followed by the
            // new chamfer curve, so callers read the corner curves from indices 0 and 1 and the
            // chamfer from index 2.
            return new List<ICurve> { curves[0], curves[1], chamfered };
        }

        /// <summary>
        /// Tries Curve.Fillet with the same four-step sequence of flags as ChamferCurves. It
        /// returns the two input curve objects and the fillet curve, or sets error 1 and returns
        /// null when every attempt fails.
        /// </summary>
        private List<ICurve> RadiusCurves(IReadOnlyList<ICurve> curves)
        {
            var worked = Curve.Fillet(curves[0], curves[1], _amount, false, false, true, true, out var filleted);

            if (!worked)
            {
                worked = Curve.Fillet(curves[0], curves[1], _amount, true, false, true, true, out filleted);
                if (!worked)
                {
                    worked = Curve.Fillet(curves[0], curves[1], _amount, false, true, true, true, out filleted);
                    if (!worked)
                    {
                        worked = Curve.Fillet(curves[0], curves[1], _amount, true, true, true, true, out filleted);
                        if (!worked)
                        {
                            ErrorType = 1;
                            return null;
                        }
                    }
                }
            }

            return new List<ICurve> {curves[0], curves[1], filleted};
        }

        /// <summary>
        /// Handles two curves that cross twice when the corner lies between the crossings. Each
        /// curve is halved at the middle of its span between the crossings. The pair of halves
        /// meeting at the chosen crossing is trimmed and optionally chamfered or rounded, and then
        /// each result is rejoined with its untouched other half.
        /// </summary>
        private List<CADEntity> MiddleSelected(ICurve original1, ICurve original2, FilletType type)
        {
            var intersections = original1.IntersectWith(original2);
            
            Point3D intersection;

            // The chosen crossing is the one with the smaller average distance to both picks, the
            // same scoring used in SharpArcArc. On a tie the first crossing is chosen.
            var inter1 = (DistanceTo(intersections[0], Exact(_selected1.Exact)) + DistanceTo(intersections[0], Exact(_selected2.Exact))) / 2;
            var inter2 = (DistanceTo(intersections[1], Exact(_selected1.Exact)) + DistanceTo(intersections[1], Exact(_selected2.Exact))) / 2;

            if (inter1 <= inter2)
            {
                intersection = intersections[0];
            }
            else
            {
                intersection = intersections[1];
            }

            // Index 0 is treated as the lower half and index 1 as the upper half of each curve.
            var curves = SplitCurveBetweenIntersections(original1, intersections);
            var originalPiece1Lower = curves[0];
            var originalPiece1Upper = curves[1];

            curves = SplitCurveBetweenIntersections(original2, intersections);
            var originalPiece2Lower = curves[0];
            var originalPiece2Upper = curves[1];

            // Three of the four half pairings are tested to see which meets at the chosen
            // crossing. If none does, the remaining pairing of lower half 1 with upper half 2 is
            // assumed.
            var intersection1 = originalPiece1Lower.IntersectWith(originalPiece2Lower);
            var intersection2 = originalPiece1Upper.IntersectWith(originalPiece2Upper);
            var intersection3 = originalPiece1Upper.IntersectWith(originalPiece2Lower);

            List<ICurve> filletedCurves;
            ICurve filletedPart = null;
            // The class's Equals compares coordinates rounded to 5 decimals, so small floating
            // error between separately computed crossings does not break the match.
            if (intersection1.Length != 0 && Equals(intersection, intersection1[0]))            
            {
                // Each half is cut at the crossings, and the piece under its pick point is kept
                // before the corner treatment.
                var original1Lower = SubCurveAtPoint(intersections, originalPiece1Lower, Exact(_selected1.Exact));
                var original2Lower = SubCurveAtPoint(intersections, originalPiece2Lower, Exact(_selected2.Exact));
                if (type == FilletType.Chamfer)
                {
                    var temp = ChamferCurves(new List<ICurve> { original1Lower, original2Lower });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Lower = temp[0];
                    original2Lower = temp[1];
                    filletedPart = temp[2];
                }
                else if (type == FilletType.Radius)
                {
                    var temp = RadiusCurves(new List<ICurve> { original1Lower, original2Lower });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Lower = temp[0];
                    original2Lower = temp[1];
                    filletedPart = temp[2];
                }

                // The treated halves are joined back to the untreated halves of the same curves,
                // giving one curve per original.
                filletedCurves = RejoinCurves(original1Lower, originalPiece1Upper, original2Lower, originalPiece2Upper);
            }
            else if (intersection2.Length != 0 && Equals(intersection, intersection2[0]))
            {
                var original1Upper = SubCurveAtPoint(intersections, originalPiece1Upper, Exact(_selected1.Exact));
                var original2Upper = SubCurveAtPoint(intersections, originalPiece2Upper, Exact(_selected2.Exact));
                if (type == FilletType.Chamfer)
                {
                    var temp = ChamferCurves(new List<ICurve> { original1Upper, original2Upper });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Upper = temp[0];
                    original2Upper = temp[1];
                    filletedPart = temp[2];
                }
                else if (type == FilletType.Radius)
                {
                    var temp = RadiusCurves(new List<ICurve> { original1Upper, original2Upper });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Upper = temp[0];
                    original2Upper = temp[1];
                    filletedPart = temp[2];
                }

                filletedCurves = RejoinCurves(originalPiece1Lower, original1Upper, originalPiece2Lower, original2Upper);
            }
            else if (intersection3.Length != 0 && Equals(intersection, intersection3[0]))
            {
                var original1Upper = SubCurveAtPoint(intersections, originalPiece1Upper, Exact(_selected1.Exact));
                var original2Lower = SubCurveAtPoint(intersections, originalPiece2Lower, Exact(_selected2.Exact));
                if (type == FilletType.Chamfer)
                {
                    var temp = ChamferCurves(new List<ICurve> { original1Upper, original2Lower });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Upper = temp[0];
                    original2Lower = temp[1];
                    filletedPart = temp[2];
                }
                else if (type == FilletType.Radius)
                {
                    var temp = RadiusCurves(new List<ICurve> { original1Upper, original2Lower });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Upper = temp[0];
                    original2Lower = temp[1];
                    filletedPart = temp[2];
                }

                filletedCurves = RejoinCurves(originalPiece1Lower, original1Upper, original2Lower, originalPiece2Upper);
            }
            else
            {
                var original1Lower = SubCurveAtPoint(intersections, originalPiece1Lower, Exact(_selected1.Exact));
                var original2Upper = SubCurveAtPoint(intersections, originalPiece2Upper, Exact(_selected2.Exact));
                if (type == FilletType.Chamfer)
                {
                    var temp = ChamferCurves(new List<ICurve> { original1Lower, original2Upper });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Lower = temp[0];
                    original2Upper = temp[1];
                    filletedPart = temp[2];
                }
                else if (type == FilletType.Radius)
                {
                    var temp = RadiusCurves(new List<ICurve> { original1Lower, original2Upper });
                    if (temp == null)
                    {
                        return null;
                    }
                    original1Lower = temp[0];
                    original2Upper = temp[1];
                    filletedPart = temp[2];
                }

                filletedCurves = RejoinCurves(original1Lower, originalPiece1Upper, originalPiece2Lower, original2Upper);
            }

            // For a Sharp request, no connecting piece is made, so only the two rejoined curves
            // are returned.
            if (filletedPart == null)
            {
                return new List<CADEntity> {filletedCurves[0].CurveToCADEntity(), filletedCurves[1].CurveToCADEntity()};
            }

            return new List<CADEntity> { filletedCurves[0].CurveToCADEntity(), filletedCurves[1].CurveToCADEntity(), filletedPart.CurveToCADEntity()};
        }

        /// <summary>
        /// Joins each curve's two halves into one line or arc. The joint is found by comparing
        /// endpoints with Point3D's own equality, not the rounded Equals of this class.
        /// </summary>
        private static List<ICurve> RejoinCurves(ICurve split1Lower, ICurve split1Upper, ICurve split2Lower, ICurve split2Upper)
        {
            ICurve rejoined1;
            // For lines, the two endpoints that are not shared become the ends of the joined line.
            // When neither the starts nor the ends match, the lower half's end is assumed to meet
            // the upper half's start.
            if (split1Lower is Line)
            {
                if (split1Lower.StartPoint.Equals(split1Upper.StartPoint))
                {
                    rejoined1 = new Line(split1Lower.EndPoint, split1Upper.EndPoint);
                }
                else if (split1Lower.EndPoint.Equals(split1Upper.EndPoint))
                {
                    rejoined1 = new Line(split1Lower.StartPoint, split1Upper.StartPoint);
                }
                else
                {
                    rejoined1 = new Line(split1Lower.StartPoint, split1Upper.EndPoint);
                }
            }
            else
            {
                // For arcs, the shared joint is passed as the middle point and the two free ends
                // as the outer points of the new Arc.
                if (split1Lower.StartPoint.Equals(split1Upper.StartPoint))
                {
                    rejoined1 = new Arc(split1Lower.EndPoint, split1Lower.StartPoint, split1Upper.EndPoint);
                }
                else if (split1Lower.EndPoint.Equals(split1Upper.EndPoint))
                {
                    rejoined1 = new Arc(split1Lower.StartPoint, split1Lower.EndPoint, split1Upper.StartPoint);
                }
                else
                {
                    // Fallback when neither the starts nor the ends match: the lower half's end is
                    // taken as the joint.
                    rejoined1 = new Arc(split1Lower.StartPoint, split1Lower.EndPoint, split1Upper.EndPoint);
                }
            }

            ICurve rejoined2;
            if (split2Lower is Line)
            {
                if (split2Lower.StartPoint.Equals(split2Upper.StartPoint))
                {
                    rejoined2 = new Line(split2Lower.EndPoint, split2Upper.EndPoint);
                }
                else if (split2Lower.EndPoint.Equals(split2Upper.EndPoint))
                {
                    rejoined2 = new Line(split2Lower.StartPoint, split2Upper.StartPoint);
                }
                else
                {
                    rejoined2 = new Line(split2Lower.StartPoint, split2Upper.EndPoint);
                }
            }
            else
            {
                if (split2Lower.StartPoint.Equals(split2Upper.StartPoint))
                {
                    rejoined2 = new Arc(split2Lower.EndPoint, split2Lower.StartPoint, split2Upper.EndPoint);
                }
                else if (split2Lower.EndPoint.Equals(split2Upper.EndPoint))
                {
                    rejoined2 = new Arc(split2Lower.StartPoint, split2Lower.EndPoint, split2Upper.StartPoint);
                }
                else
                {
                    rejoined2 = new Arc(split2Lower.StartPoint, split2Lower.EndPoint, split2Upper.EndPoint);
                }
            }

            return new List<ICurve>{rejoined1, rejoined2};
        }

        /// <summary>
        /// Splits a curve at the point halfway along its span between two crossings. Example: a
        /// line from 0 to 10 crossed at 2 and 8 gives a span of length 6, which is split at 5 into
        /// the pieces 0-5 and 5-10.
        /// </summary>
        private static List<ICurve> SplitCurveBetweenIntersections(ICurve curve, IReadOnlyList<Point3D> points)
        {
            // The sub-curve is tried in both point orders, since one order can yield null
            // depending on the curve's direction.
            curve.SubCurve(points[0], points[1], out var subCurve);
                
            if (subCurve == null)
            {
                curve.SubCurve(points[1], points[0], out subCurve);
            }

            // The split point is found by arc length, not by parameter, so it is the true middle
            // of the span on an arc as well.
            var domainLength = subCurve.Length();
            subCurve.GetParamFromLength(domainLength / 2, out var param);

            curve.SplitBy(new List<Point3D> { subCurve.PointAt(param) }, out var split);

            return split.ToList();
        }

        /// <summary>
        /// Converts a selection's stored point to an Eyeshot point. A missing point becomes null,
        /// which the Sharp methods test before use.
        /// </summary>
        private static Point3D Exact(CADPoint exact)
        {
            if (exact == null)
            {
                return null;
            }

            return exact.ToEyeshotPoint();
        }

        /// <summary>
        /// Reports whether the pick point lies on the middle piece of a curve split at the given
        /// points. That requires exactly three pieces and a projected parameter within the middle
        /// piece's domain.
        /// </summary>
        private static bool SelectedMiddle(IList<Point3D> points, ICurve curve, Point3D point)
        {
            curve.SplitBy(points, out var split1);
            // A curve that produces no pieces for two split points is treated as picked in the
            // middle.
            if (split1.Length == 0 && points.Count == 2)
            {
                return true;
            }
            
            // Projecting onto the middle piece gives a parameter. Only a parameter inside that
            // piece's domain counts, so a projection onto the infinite extension does not.
            split1[1].Project(point, out var param);
            if (param >= split1[1].Domain.Low && param <= split1[1].Domain.High && split1.Length == 3)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rejects an intersection result whose first point has a NaN coordinate. An empty result
        /// counts as valid because callers handle the zero-crossing case themselves.
        /// </summary>
        private static bool IntersectionsIsValid(IReadOnlyList<Point3D> points)
        {
            if (points.Count == 0)
            {
                return true;
            }

            // Only the first point is inspected, and later points in the array are not checked.
            if (double.IsNaN(points[0].X) || double.IsNaN(points[0].Y) || double.IsNaN(points[0].Z))
            {
                return false;
            }

            return true;
        }

        private List<ICurve> ExtendEntities(ICurve entity1, ICurve entity2)
        {
            if (_OrdMode)
            {
                return ExtendEntitiesForOrd(entity1, entity2);
            }

            ICurve extended1;
            ICurve extended2;
           
            // The page plane comes from three stored points, and every extended point is projected
            // onto it and mapped back to 3D, so both extensions lie in that plane.
            var plane = _manageCurrentPage.GetJobData().CurrentPage.Plane;
             
            var proto = new Plane(plane[0].ToEyeshotPoint(), plane[1].ToEyeshotPoint(), plane[2].ToEyeshotPoint());

            if (entity1 is Line)
            {
                // The line is stretched 5000 times its start tangent each way from its midpoint.
                // For a unit tangent (1,0,0) and the midpoint (5,0,0), the ends are (-4995,0,0)
                // and (5005,0,0).
                var pFarRate = ((Line) entity1).MidPoint - (entity1.StartTangent * 5000);
                var nFarRate = ((Line) entity1).MidPoint + (entity1.StartTangent * 5000);

                extended1 =
                    new Line(
                        proto.PointAt(proto.Project(pFarRate)),
                        proto.PointAt(proto.Project(nFarRate)));
            }
            else
            {
                // The arc is replaced by a Circle built from its projected start, mid and end
                // points.
                extended1 = new Circle(proto.PointAt(proto.Project(entity1.StartPoint)),
                    proto.PointAt(proto.Project(((Arc) entity1).MidPoint)),
                    proto.PointAt(proto.Project(entity1.EndPoint)));
            }
            
            if (entity2 is Line)
            {
                var pFarRate = ((Line) entity2).MidPoint - (entity2.StartTangent * 5000);
                var nFarRate = ((Line) entity2).MidPoint + (entity2.StartTangent * 5000);

                extended2 =
                    new Line(
                        proto.PointAt(proto.Project(pFarRate)),
                        proto.PointAt(proto.Project(nFarRate)));
            }
            else
            {
                extended2 = new Circle(proto.PointAt(proto.Project(entity2.StartPoint)),
                    proto.PointAt(proto.Project(((Arc) entity2).MidPoint)),
                    proto.PointAt(proto.Project(entity2.EndPoint)));
            }

            return new List<ICurve> {extended1, extended2};
        }

        /// <summary>
        /// Same extension as ExtendEntities, but with no projection, so the curves keep their own
        /// 3D positions.
        /// </summary>
        private static List<ICurve> ExtendEntitiesForOrd(ICurve entity1, ICurve entity2)
        {
            ICurve extended1;
            ICurve extended2;

            if (entity1 is Line)
            {
                var pFarRate = ((Line)entity1).MidPoint - (entity1.StartTangent * 5000);
                var nFarRate = ((Line)entity1).MidPoint + (entity1.StartTangent * 5000);

                extended1 = new Line(pFarRate, nFarRate);
            }
            else
            {
                extended1 = new Circle(entity1.StartPoint, ((Arc)entity1).MidPoint, entity1.EndPoint);
            }

            if (entity2 is Line)
            {
                var pFarRate = ((Line)entity2).MidPoint - (entity2.StartTangent * 5000);
                var nFarRate = ((Line)entity2).MidPoint + (entity2.StartTangent * 5000);

                extended2 =  new Line(pFarRate, nFarRate);
            }
            else
            {
                extended2 = new Circle(entity2.StartPoint, ((Arc)entity2).MidPoint, entity2.EndPoint);
            }

            return new List<ICurve> { extended1, extended2 };
        }

        /// <summary>
        /// Splits a curve at the given points and returns the first piece that passes within 0.001
        /// of the pick point. It returns null for a null pick and the unsplit curve when no piece
        /// is near enough.
        /// </summary>
        private static ICurve SubCurveAtPoint(IList<Point3D> points, ICurve curve, Point3D point)
        {
            if (point == null)
            {
                return null;
            }

            // When the points do not fall on the curve, the split yields no pieces, so the loop
            // does nothing and the original curve is returned.
            curve.SplitBy(points, out var subCurves);

            foreach (var subCurve in subCurves)
            {
                subCurve.ClosestPointTo(point, out var paramClosest);
                var pointClosest = subCurve.PointAt(paramClosest);

                // Example: the line (0,0)-(10,0) split at (4,0) with the pick at (7,0) gives the
                // pieces (0,0)-(4,0) and (4,0)-(10,0). The first is 3 away from the pick and the
                // second 0, so the second is kept.
                if (Point3D.Distance(point, pointClosest) < 0.001)
                {
                    return subCurve;
                }
            }

            return curve;
        }

        //find furthest end point from curve in relation to point
        private static Point3D FurthestPoint(ICurve curve, Point3D point)
        {
            var dist1 = DistanceTo(curve.StartPoint, point);
            var dist2 = DistanceTo(curve.EndPoint, point);

            // An infinite distance comes only from a null point in DistanceTo, and it is passed on
            // as a null result.
            if (double.IsPositiveInfinity(dist1) || double.IsPositiveInfinity(dist2))
            {
                return null;
            }

            // Example: for a curve from (0,0) to (10,0) and the point (9,0), the distances are 9
            // and 1, so the start is returned. Ties also return the start.
            if (dist1 >= dist2)
            {
                return curve.StartPoint;
            }

            return curve.EndPoint;
        }

        //closest point to 'closest' from points on the entity
        private static Point3D ClosestPointEntity(Point3D closest, IReadOnlyList<Point3D> pointsOnEntity)
        {
            // Works only for two or three candidates. Any other count returns null.
            if (pointsOnEntity.Count == 3)
            {
                var dist1 = DistanceTo(pointsOnEntity[0], closest);
                var dist2 = DistanceTo(pointsOnEntity[1], closest);
                var dist3 = DistanceTo(pointsOnEntity[2], closest);

                // A null candidate or reference point shows up as infinite distance and gives a
                // null result.
                if (double.IsPositiveInfinity(dist1) || double.IsPositiveInfinity(dist2) ||
                    double.IsPositiveInfinity(dist3))
                {
                    return null;
                }

                Point3D closestPoint = null;
                // The first candidate wins whenever it is no farther than both others. The later
                // ones need strictly smaller distances.
                if (dist1 <= dist2 && dist1 <= dist3)
                {
                    closestPoint = pointsOnEntity[0];
                }
                if (dist2 < dist1 && dist2 < dist3)
                {
                    closestPoint = pointsOnEntity[1];
                }
                if (dist3 < dist1 && dist3 < dist2)
                {
                    closestPoint = pointsOnEntity[2];
                }

                return closestPoint;
            }

            // With two candidates the first wins ties. Example: distances 3 and 3 return the first
            // point.
            if (pointsOnEntity.Count == 2)
            {
                var dist1 = DistanceTo(pointsOnEntity[0], closest);
                var dist2 = DistanceTo(pointsOnEntity[1], closest);

                if (double.IsPositiveInfinity(dist1) ||
                    double.IsPositiveInfinity(dist2))
                {
                    return null;
                }

                Point3D closestPoint = null;
                if (dist1 <= dist2)
                {
                    closestPoint = pointsOnEntity[0];
                }
                if (dist2 < dist1)
                {
                    closestPoint = pointsOnEntity[1];
                }

                return closestPoint;
            }

            return null;
        }

        /// <summary>
        /// Tests each axis on its own and returns true as soon as the point's coordinate on any
        /// single axis lies within the line's start and end coordinates on that axis, in either
        /// order.
        /// </summary>
        private static bool IsPointOnLine(Point3D pnt, ICurve line)
        {
            if ((line.StartPoint.X <= pnt.X && pnt.X <= line.EndPoint.X) ||
                (line.StartPoint.Y <= pnt.Y && pnt.Y <= line.EndPoint.Y) ||
                (line.StartPoint.Z <= pnt.Z && pnt.Z <= line.EndPoint.Z))
            {
                return true;
            }

            if (line.StartPoint.X >= pnt.X && pnt.X >= line.EndPoint.X ||
                (line.StartPoint.Y >= pnt.Y && pnt.Y >= line.EndPoint.Y) ||
                (line.StartPoint.Z >= pnt.Z && pnt.Z >= line.EndPoint.Z))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Treats two points as equal when all three coordinates agree after rounding to 5
        /// decimals. For example, 1.000004 and 1.0000001 both round to 1.00000 and match, but
        /// 1.000006 rounds to 1.00001 and does not.
        /// </summary>
        public bool Equals(Point3D entity1, Point3D entity2)
        {
            if (Math.Round(entity1.X, 5).Equals(Math.Round(entity2.X, 5))
                && Math.Round(entity1.Y, 5).Equals(Math.Round(entity2.Y, 5))
                && Math.Round(entity1.Z, 5).Equals(Math.Round(entity2.Z, 5)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the straight-line distance between two points, or positive infinity when either
        /// is null. FurthestPoint and ClosestPointEntity check for that infinity to detect missing
        /// points.
        /// </summary>
        public static double DistanceTo(Point3D point1, Point3D point2)
        {
            if (point1 == null || point2 == null)
            {
                return double.PositiveInfinity;
            }

            var dx = point2.X - point1.X;
            var dy = point2.Y - point1.Y;
            var dz = point2.Z - point1.Z;

            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }
}
