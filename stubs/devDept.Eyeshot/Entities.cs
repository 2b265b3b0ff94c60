// Stand-in for the CAD library's entities (devDept.Eyeshot.Entities): lines, arcs, circles, points,
// text and linear dimensions. Curves compute real intersections, splits, sub-curves, offsets,
// fillets and chamfers; entities carry no display state beyond plain properties.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType
    {
        byLayer,
        byEntity,
        byParent
    }

    public abstract class Entity : ICloneable, IDisposable
    {
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public string LayerName { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selected { get; set; }
        public object EntityData { get; set; }
        public float LineWeight { get; set; } = 1;

        /// <summary>The points the viewport draws and snaps to.</summary>
        public Point3D[] Vertices => Tessellation.VerticesOf(this);

        /// <summary>Applies the transformation to every defining point of the entity.</summary>
        public abstract void TransformBy(Transformation transformation);

        /// <summary>Rotation by an angle in radians about an axis through the origin.</summary>
        public void Rotate(double angle, Vector3D axis) => TransformBy(new Rotation(angle, axis));

        public void Rotate(double angle, Vector3D axis, Point3D center) => TransformBy(new Rotation(angle, axis, center));

        public void Translate(double dx, double dy, double dz) => TransformBy(new Translation(dx, dy, dz));

        public void Translate(Vector3D delta) => TransformBy(new Translation(delta));

        public void Scale(Point3D center, double factor) => TransformBy(new Scaling(center, factor));

        public virtual object Clone() => MemberwiseClone();

        /// <summary>Length of a curve; 0 for entities that are no curve.</summary>
        public virtual double Length() => 0;

        /// <summary>Entities hold no unmanaged resources here.</summary>
        public virtual void Dispose()
        {
        }
    }

    public interface ICurve
    {
        Point3D StartPoint { get; }
        Point3D EndPoint { get; }
        Vector3D StartTangent { get; }
        Vector3D EndTangent { get; }
        Interval Domain { get; }
        bool IsClosed { get; }
        Point3D PointAt(double t);
        Vector3D TangentAt(double t);
        double Length();
        Point3D[] IntersectWith(ICurve other);
        bool SplitBy(IList<Point3D> points, out ICurve[] pieces);
        bool ClosestPointTo(Point3D point, out double t);
        bool Project(Point3D point, out double t);
        bool SubCurve(Point3D p1, Point3D p2, out ICurve subCurve);
        bool GetParamFromLength(double length, out double t);
        ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp);
        bool IsInPlane(Plane plane, double tolerance);
        Point3D[] GetPointsByLength(double length);
    }

    /// <summary>Base of the curve entities; holds the shared intersection, fillet and chamfer math.</summary>
    public abstract class Curve : Entity, ICurve
    {
        internal const double Tol = 1e-6;

        public abstract Point3D StartPoint { get; }
        public abstract Point3D EndPoint { get; }
        public Vector3D StartTangent => TangentAt(Domain.Low);
        public Vector3D EndTangent => TangentAt(Domain.High);
        public abstract Interval Domain { get; }
        public virtual bool IsClosed => false;
        public abstract Point3D PointAt(double t);
        public abstract Vector3D TangentAt(double t);
        public abstract override double Length();

        /// <summary>True when every point of the curve lies within tolerance of the plane.</summary>
        public bool IsInPlane(Plane plane, double tolerance)
        {
            for (int i = 0; i <= 8; i++)
            {
                var t = Domain.Low + Domain.Length * i / 8;
                if (Math.Abs(plane.DistanceTo(PointAt(t))) > tolerance) return false;
            }
            return true;
        }

        /// <summary>Points along the curve every <paramref name="length"/> from its start (the start itself excluded).</summary>
        public Point3D[] GetPointsByLength(double length)
        {
            var points = new List<Point3D>();
            if (length <= 0) return points.ToArray();
            var total = Length();
            for (var s = length; s <= total + Tol; s += length)
            {
                GetParamFromLength(Math.Min(s, total), out var t);
                points.Add(PointAt(t));
            }
            return points.ToArray();
        }

        /// <summary>Parameter of the point projected onto the unbounded curve.</summary>
        internal abstract double RawParam(Point3D point);

        /// <summary>Piece of the curve between two parameters of its domain (t1 &lt; t2).</summary>
        internal abstract ICurve Piece(double t1, double t2, Point3D start, Point3D end);

        public Point3D[] IntersectWith(ICurve other) => Intersect(this, (Curve)other, true);

        public bool Project(Point3D point, out double t)
        {
            t = RawParam(point);
            return Domain.Contains(t, ParamTol);
        }

        public bool ClosestPointTo(Point3D point, out double t)
        {
            t = RawParam(point);
            if (Domain.Contains(t, ParamTol))
            {
                t = Math.Max(Domain.Low, Math.Min(Domain.High, t));
                return true;
            }
            t = point.DistanceTo(StartPoint) <= point.DistanceTo(EndPoint) ? Domain.Low : Domain.High;
            return true;
        }

        public bool SplitBy(IList<Point3D> points, out ICurve[] pieces)
        {
            var cuts = new List<KeyValuePair<double, Point3D>>();
            foreach (var p in points)
            {
                if (p == null) continue;
                var t = RawParam(p);
                if (t <= Domain.Low + ParamTol || t >= Domain.High - ParamTol)
                    continue;
                if (cuts.Any(c => Math.Abs(c.Key - t) <= ParamTol))
                    continue;
                cuts.Add(new KeyValuePair<double, Point3D>(t, p));
            }
            cuts.Sort((a, b) => a.Key.CompareTo(b.Key));

            if (cuts.Count == 0 || (IsClosed && cuts.Count < 2))
            {
                pieces = new ICurve[0];
                return false;
            }

            var result = new List<ICurve>();
            if (IsClosed)
            {
                for (int i = 0; i < cuts.Count; i++)
                {
                    var a = cuts[i];
                    var b = cuts[(i + 1) % cuts.Count];
                    var tb = i + 1 < cuts.Count ? b.Key : b.Key + Domain.Length;
                    result.Add(Piece(a.Key, tb, a.Value, b.Value));
                }
            }
            else
            {
                var prevT = Domain.Low;
                var prevP = StartPoint;
                foreach (var c in cuts)
                {
                    result.Add(Piece(prevT, c.Key, prevP, c.Value));
                    prevT = c.Key;
                    prevP = c.Value;
                }
                result.Add(Piece(prevT, Domain.High, prevP, EndPoint));
            }
            pieces = result.ToArray();
            return true;
        }

        public bool SubCurve(Point3D p1, Point3D p2, out ICurve subCurve)
        {
            subCurve = null;
            var t1 = RawParam(p1);
            var t2 = RawParam(p2);
            if (IsClosed)
            {
                if (Math.Abs(t2 - t1) <= ParamTol) return false;
                if (t2 < t1) t2 += Domain.Length;
            }
            else
            {
                if (!Domain.Contains(t1, ParamTol) || !Domain.Contains(t2, ParamTol) || t2 <= t1 + ParamTol)
                    return false;
            }
            subCurve = Piece(t1, t2, PointAt(t1), PointAt(t2));
            return true;
        }

        public bool GetParamFromLength(double length, out double t)
        {
            t = Domain.Low + length * Domain.Length / Length();
            return length >= -Tol && length <= Length() + Tol;
        }

        public abstract ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp);

        internal double ParamTol => Tol * Domain.Length / Math.Max(Length(), Tol);

        // ---------- intersections ----------

        internal static Point3D[] Intersect(Curve a, Curve b, bool bounded)
        {
            List<Point3D> raw;
            if (a is Line la && b is Line lb)
                raw = LineLine(la.StartPoint, la.EndPoint - la.StartPoint, lb.StartPoint, lb.EndPoint - lb.StartPoint);
            else if (a is Line l1 && b is Circle c1)
                raw = LineCircle(l1.StartPoint, l1.EndPoint - l1.StartPoint, c1);
            else if (a is Circle c2 && b is Line l2)
                raw = LineCircle(l2.StartPoint, l2.EndPoint - l2.StartPoint, c2);
            else
                raw = CircleCircle((Circle)a, (Circle)b);

            var result = new List<Point3D>();
            foreach (var p in raw)
            {
                if (bounded && (!a.OnBounded(p) || !b.OnBounded(p))) continue;
                if (result.Any(r => r.DistanceTo(p) < Tol)) continue;
                result.Add(p);
            }
            return result.ToArray();
        }

        internal bool OnBounded(Point3D p) => Domain.Contains(RawParam(p), ParamTol) || IsClosed;

        private static List<Point3D> LineLine(Point3D p1, Vector3D d1, Point3D p2, Vector3D d2)
        {
            var w = p1 - p2;
            double a = Vector3D.Dot(d1, d1), b = Vector3D.Dot(d1, d2), c = Vector3D.Dot(d2, d2);
            double d = Vector3D.Dot(d1, w), e = Vector3D.Dot(d2, w);
            var den = a * c - b * b;
            var list = new List<Point3D>();
            if (Math.Abs(den) <= 1e-12 * a * c) return list;
            var s = (b * e - c * d) / den;
            var t = (a * e - b * d) / den;
            var q1 = p1 + d1 * s;
            var q2 = p2 + d2 * t;
            if (q1.DistanceTo(q2) > Tol) return list;
            list.Add((q1 + q2) / 2);
            return list;
        }

        private static List<Point3D> LineCircle(Point3D p, Vector3D d, Circle c)
        {
            var list = new List<Point3D>();
            var n = c.Plane.AxisZ;
            var dn = Vector3D.Dot(d, n);
            if (Math.Abs(dn) <= 1e-12 * d.Length)
            {
                if (Math.Abs(c.Plane.DistanceTo(p)) > Tol) return list;
                var f = p - c.Center;
                double a = Vector3D.Dot(d, d), b = 2 * Vector3D.Dot(f, d), cc = Vector3D.Dot(f, f) - c.Radius * c.Radius;
                var disc = b * b - 4 * a * cc;
                var discTol = 4 * a * 2 * c.Radius * Tol;
                if (disc < -discTol) return list;
                if (disc <= discTol)
                {
                    list.Add(p + d * (-b / (2 * a)));
                    return list;
                }
                var sq = Math.Sqrt(disc);
                list.Add(p + d * ((-b - sq) / (2 * a)));
                list.Add(p + d * ((-b + sq) / (2 * a)));
                return list;
            }
            var t = -c.Plane.DistanceTo(p) / dn;
            var x = p + d * t;
            if (Math.Abs(x.DistanceTo(c.Center) - c.Radius) <= Tol) list.Add(x);
            return list;
        }

        private static List<Point3D> CircleCircle(Circle c1, Circle c2)
        {
            var list = new List<Point3D>();
            var n = c1.Plane.AxisZ;
            if (Vector3D.Cross(n, c2.Plane.AxisZ).Length > 1e-9) return list;
            if (Math.Abs(c1.Plane.DistanceTo(c2.Center)) > Tol) return list;
            var dv = c2.Center - c1.Center;
            var dist = dv.Length;
            double r1 = c1.Radius, r2 = c2.Radius;
            if (dist < Tol) return list;
            if (dist > r1 + r2 + Tol || dist < Math.Abs(r1 - r2) - Tol) return list;
            var a = (r1 * r1 - r2 * r2 + dist * dist) / (2 * dist);
            var h2 = r1 * r1 - a * a;
            var u = dv / dist;
            var v = Vector3D.Cross(n, u);
            var m = c1.Center + u * a;
            if (h2 <= 2 * r1 * Tol)
            {
                list.Add(m);
                return list;
            }
            var h = Math.Sqrt(h2);
            list.Add(m + v * h);
            list.Add(m - v * h);
            return list;
        }

        // ---------- fillet and chamfer ----------

        /// <summary>
        /// Rounds the corner between two coplanar curves with an arc of the given radius. The flip
        /// flags choose the side of each curve the arc lies on; the arc must touch both curves
        /// within their bounds. With trim set, each curve is cut back to its tangent point.
        /// </summary>
        public static bool Fillet(ICurve curve1, ICurve curve2, double radius, bool flip1, bool flip2, bool trim1, bool trim2, out Arc fillet)
        {
            fillet = null;
            var c1 = curve1 as Curve;
            var c2 = curve2 as Curve;
            if (c1 == null || c2 == null || radius <= 0) return false;
            var normal = CommonNormal(c1, c2);
            if (normal == null) return false;

            var off1 = c1.OffsetPrimitive(radius * (flip1 ? -1 : 1), normal);
            var off2 = c2.OffsetPrimitive(radius * (flip2 ? -1 : 1), normal);
            if (off1 == null || off2 == null) return false;

            var centers = Intersect(off1, off2, false);
            var corners = Intersect(c1.Unbounded(), c2.Unbounded(), false);

            Point3D best = null, bestT1 = null, bestT2 = null;
            double bestScore = double.MaxValue;
            foreach (var center in centers)
            {
                var t1 = c1.Foot(center);
                var t2 = c2.Foot(center);
                if (t1 == null || t2 == null) continue;
                if (!c1.OnBounded(t1) || !c2.OnBounded(t2)) continue;
                if (t1.DistanceTo(t2) < Tol) continue;
                var score = corners.Length == 0 ? 0 : corners.Min(p => p.DistanceTo(t1) + p.DistanceTo(t2));
                if (score < bestScore)
                {
                    bestScore = score;
                    best = center;
                    bestT1 = t1;
                    bestT2 = t2;
                }
            }
            if (best == null) return false;

            var chordMid = (bestT1 + bestT2) / 2;
            var toMid = chordMid - best;
            if (toMid.Length < Tol) return false;
            toMid.Normalize();
            var mid = best + toMid * radius;
            fillet = new Arc(bestT1, mid, bestT2);

            var corner = NearestCorner(corners, bestT1, bestT2);
            if (trim1) c1.TrimAway(bestT1, corner);
            if (trim2) c2.TrimAway(bestT2, corner);
            return true;
        }

        /// <summary>
        /// Cuts the corner between two curves with a line joining the points at the given
        /// distance from the corner along each curve. The flip flags choose the direction along
        /// each curve; both points must lie within the curves' bounds.
        /// </summary>
        public static bool Chamfer(ICurve curve1, ICurve curve2, double distance, bool flip1, bool flip2, bool trim1, bool trim2, out Line chamfer)
        {
            chamfer = null;
            var c1 = curve1 as Curve;
            var c2 = curve2 as Curve;
            if (c1 == null || c2 == null || distance <= 0) return false;
            var corners = Intersect(c1.Unbounded(), c2.Unbounded(), false);
            if (corners.Length == 0) return false;
            var corner = corners.OrderBy(p => Math.Min(p.DistanceTo(c1.StartPoint), p.DistanceTo(c1.EndPoint)) +
                                              Math.Min(p.DistanceTo(c2.StartPoint), p.DistanceTo(c2.EndPoint))).First();

            var p1 = c1.PointFrom(corner, distance, flip1);
            var p2 = c2.PointFrom(corner, distance, flip2);
            if (p1 == null || p2 == null) return false;
            if (!c1.OnBounded(p1) || !c2.OnBounded(p2)) return false;

            chamfer = new Line(p1, p2);
            if (trim1) c1.TrimAway(p1, corner);
            if (trim2) c2.TrimAway(p2, corner);
            return true;
        }

        private static Point3D NearestCorner(Point3D[] corners, Point3D t1, Point3D t2)
        {
            if (corners.Length == 0) return (t1 + t2) / 2;
            return corners.OrderBy(p => p.DistanceTo(t1) + p.DistanceTo(t2)).First();
        }

        private static Vector3D CommonNormal(Curve c1, Curve c2)
        {
            if (c1 is Circle a) return a.Plane.AxisZ;
            if (c2 is Circle b) return b.Plane.AxisZ;
            var n = Vector3D.Cross(c1.EndPoint - c1.StartPoint, c2.EndPoint - c2.StartPoint);
            if (n.Length < 1e-12) return null;
            n.Normalize();
            return n;
        }

        /// <summary>Unbounded geometry of the curve: a long line or a full circle.</summary>
        internal abstract Curve Unbounded();

        /// <summary>Unbounded curve offset by a signed amount in the plane with the given normal.</summary>
        internal abstract Curve OffsetPrimitive(double amount, Vector3D normal);

        /// <summary>Foot of the perpendicular from the point onto the unbounded curve.</summary>
        internal abstract Point3D Foot(Point3D point);

        /// <summary>Point at the given distance along the curve from a point on it, forwards or backwards.</summary>
        internal abstract Point3D PointFrom(Point3D from, double distance, bool backwards);

        /// <summary>Cuts the curve at the point and keeps the part that does not hold the corner.</summary>
        internal abstract void TrimAway(Point3D cut, Point3D corner);
    }

    public class Line : Curve
    {
        private Point3D _start;
        private Point3D _end;

        public Line(Point3D start, Point3D end)
        {
            _start = new Point3D(start.X, start.Y, start.Z);
            _end = new Point3D(end.X, end.Y, end.Z);
        }

        public Line(double x1, double y1, double z1, double x2, double y2, double z2)
            : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }

        public override Point3D StartPoint => _start;
        public override Point3D EndPoint => _end;

        public Point3D MidPoint => (_start + _end) / 2;

        public override Interval Domain => new Interval(0, Length());

        private Vector3D Direction
        {
            get
            {
                var d = _end - _start;
                d.Normalize();
                return d;
            }
        }

        public override double Length() => _start.DistanceTo(_end);

        public override Point3D PointAt(double t)
        {
            if (t == 0) return new Point3D(_start.X, _start.Y, _start.Z);
            if (t == Length()) return new Point3D(_end.X, _end.Y, _end.Z);
            return _start + Direction * t;
        }

        public override Vector3D TangentAt(double t) => Direction;

        internal override double RawParam(Point3D point) => Vector3D.Dot(point - _start, Direction);

        internal override ICurve Piece(double t1, double t2, Point3D start, Point3D end) => new Line(start, end);

        public override ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp)
        {
            var side = Vector3D.Cross(Direction, planeNormal);
            if (side.Length < 1e-12) return null;
            side.Normalize();
            return new Line(_start + side * amount, _end + side * amount);
        }

        internal override Curve Unbounded()
        {
            var big = Math.Max(1e6, Length() * 1e3);
            return new Line(MidPoint - Direction * big, MidPoint + Direction * big);
        }

        internal override Curve OffsetPrimitive(double amount, Vector3D normal) => (Curve)((Line)Unbounded()).Offset(amount, normal, 0, true);

        internal override Point3D Foot(Point3D point) => _start + Direction * RawParam(point);

        internal override Point3D PointFrom(Point3D from, double distance, bool backwards)
        {
            // forwards goes towards the far end of the line from the corner
            var far = from.DistanceTo(_start) > from.DistanceTo(_end) ? _start : _end;
            var dir = far - from;
            if (dir.Length < Tol) return null;
            dir.Normalize();
            return from + dir * (backwards ? -distance : distance);
        }

        internal override void TrimAway(Point3D cut, Point3D corner)
        {
            var towardsCorner = corner - cut;
            if (Vector3D.Dot(_start - cut, towardsCorner) < Vector3D.Dot(_end - cut, towardsCorner))
                _end = new Point3D(cut.X, cut.Y, cut.Z);
            else
                _start = new Point3D(cut.X, cut.Y, cut.Z);
        }

        public override void TransformBy(Transformation transformation)
        {
            _start.TransformBy(transformation);
            _end.TransformBy(transformation);
        }

        public override object Clone() => new Line(_start, _end) { Color = Color, ColorMethod = ColorMethod, LayerName = LayerName, Visible = Visible };
    }

    /// <summary>Full circle: a center, a radius and the plane it lies in (parameter is the angle in radians).</summary>
    public class Circle : Curve
    {
        public Plane Plane { get; protected set; }
        public double Radius { get; protected set; }

        public Point3D Center => Plane.Origin;
        public double Diameter => 2 * Radius;

        protected Circle() { }

        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius) { }

        public Circle(Plane plane, Point3D center, double radius)
        {
            var p = (Plane)plane.Clone();
            p.Origin = new Point3D(center.X, center.Y, center.Z);
            Plane = p;
            Radius = radius;
        }

        /// <summary>Circle through three points, running from the first through the second to the third.</summary>
        public Circle(Point3D p1, Point3D p2, Point3D p3)
        {
            SetFromPoints(p1, p2, p3);
        }

        protected void SetFromPoints(Point3D p1, Point3D p2, Point3D p3)
        {
            var a = p1 - p3;
            var b = p2 - p3;
            var axb = Vector3D.Cross(a, b);
            var den = 2 * Vector3D.Dot(axb, axb);
            if (den < 1e-18)
                throw new ArgumentException("The three points lie on one line");
            var num = Vector3D.Cross(b * Vector3D.Dot(a, a) - a * Vector3D.Dot(b, b), axb);
            var center = p3 + num / den;
            var normal = Vector3D.Cross(p2 - p1, p3 - p2);
            Plane = new Plane(center, p1 - center, Vector3D.Cross(normal, p1 - center));
            Radius = center.DistanceTo(p1);
        }

        public override Point3D StartPoint => PointAt(Domain.Low);
        public override Point3D EndPoint => PointAt(Domain.High);
        public override Interval Domain => new Interval(0, 2 * Math.PI);
        public override bool IsClosed => true;

        public override double Length() => Radius * Domain.Length;

        public override Point3D PointAt(double t) => Center + Plane.AxisX * (Radius * Math.Cos(t)) + Plane.AxisY * (Radius * Math.Sin(t));

        public override Vector3D TangentAt(double t) => Plane.AxisX * -Math.Sin(t) + Plane.AxisY * Math.Cos(t);

        /// <summary>Angle of the point around the center, 0..2PI.</summary>
        internal double Angle(Point3D point)
        {
            var d = point - Center;
            var a = Math.Atan2(Vector3D.Dot(d, Plane.AxisY), Vector3D.Dot(d, Plane.AxisX));
            if (a < 0) a += 2 * Math.PI;
            return a;
        }

        internal override double RawParam(Point3D point) => Angle(point);

        internal override ICurve Piece(double t1, double t2, Point3D start, Point3D end) =>
            new Arc(start, PointAt((t1 + t2) / 2), end);

        public override ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp)
        {
            var r = OffsetRadius(amount, planeNormal);
            if (r <= 0) return null;
            return new Circle(Plane, Center, r);
        }

        protected double OffsetRadius(double amount, Vector3D planeNormal)
        {
            var sign = Vector3D.Dot(Plane.AxisZ, planeNormal) < 0 ? -1 : 1;
            return Radius + sign * amount;
        }

        internal override Curve Unbounded() => new Circle(Plane, Center, Radius);

        internal override Curve OffsetPrimitive(double amount, Vector3D normal)
        {
            var r = OffsetRadius(amount, normal);
            return r > 0 ? new Circle(Plane, Center, r) : null;
        }

        internal override Point3D Foot(Point3D point)
        {
            var d = Plane.ProjectPoint(point) - Center;
            if (d.Length < Tol) return null;
            d.Normalize();
            return Center + d * Radius;
        }

        internal override Point3D PointFrom(Point3D from, double distance, bool backwards)
        {
            var a = Angle(from);
            var da = distance / Radius;
            // forwards goes along the curve away from its nearer end
            var forwardSign = from.DistanceTo(StartPoint) <= from.DistanceTo(EndPoint) ? 1 : -1;
            return PointAt(a + forwardSign * (backwards ? -da : da));
        }

        internal override void TrimAway(Point3D cut, Point3D corner)
        {
        }

        public override void TransformBy(Transformation transformation)
        {
            var x = Center + Plane.AxisX * Radius;
            var y = Center + Plane.AxisY * Radius;
            var c = transformation * Center;
            var tx = transformation * x;
            var ty = transformation * y;
            Radius = c.DistanceTo(tx);
            Plane = new Plane(c, tx - c, ty - c);
        }

        public override object Clone() => new Circle(Plane, Center, Radius) { Color = Color, ColorMethod = ColorMethod, LayerName = LayerName, Visible = Visible };
    }

    /// <summary>Circular arc through three points; the parameter is the angle from its start.</summary>
    public class Arc : Circle
    {
        private Point3D _start;
        private Point3D _end;
        private double _sweep;

        public Arc(Point3D start, Point3D mid, Point3D end)
        {
            Set(start, mid, end);
        }

        public Arc(Plane plane, Point3D center, double radius, double startAngle, double endAngle)
            : base(plane, center, radius)
        {
            if (endAngle < startAngle) endAngle += 2 * Math.PI;
            var s = base.PointAt(startAngle);
            var m = base.PointAt((startAngle + endAngle) / 2);
            var e = base.PointAt(endAngle);
            Set(s, m, e);
        }

        public Arc(Point3D center, double radius, double startAngle, double endAngle)
            : this(Plane.XY, center, radius, startAngle, endAngle) { }

        private void Set(Point3D start, Point3D mid, Point3D end)
        {
            SetFromPoints(start, mid, end);
            _start = new Point3D(start.X, start.Y, start.Z);
            _end = new Point3D(end.X, end.Y, end.Z);
            _sweep = Angle(end);
            if (_sweep < 1e-12) _sweep = 2 * Math.PI;
        }

        public override Point3D StartPoint => _start;
        public override Point3D EndPoint => _end;
        public Point3D MidPoint => base.PointAt(_sweep / 2);
        public override Interval Domain => new Interval(0, _sweep);
        public override bool IsClosed => false;

        public double AngleInRadians => _sweep;
        public double AngleInDegrees => _sweep * 180 / Math.PI;

        public override Point3D PointAt(double t)
        {
            if (t == 0) return new Point3D(_start.X, _start.Y, _start.Z);
            if (t == _sweep) return new Point3D(_end.X, _end.Y, _end.Z);
            return base.PointAt(t);
        }

        internal override double RawParam(Point3D point)
        {
            var a = Angle(point);
            // a point just before the start counts as a small negative angle
            if (a > _sweep && a - _sweep > (2 * Math.PI - a)) a -= 2 * Math.PI;
            return a;
        }

        public override ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp)
        {
            var r = OffsetRadius(amount, planeNormal);
            if (r <= 0) return null;
            Point3D Scale(Point3D p) => Center + (p - Center) * (r / Radius);
            return new Arc(Scale(_start), Scale(MidPoint), Scale(_end));
        }

        internal override Point3D PointFrom(Point3D from, double distance, bool backwards)
        {
            var a = RawParam(from);
            var da = distance / Radius;
            var forwardSign = Math.Abs(a) <= Math.Abs(_sweep - a) ? 1 : -1;
            return base.PointAt(a + forwardSign * (backwards ? -da : da));
        }

        internal override void TrimAway(Point3D cut, Point3D corner)
        {
            var tc = RawParam(cut);
            var tk = RawParam(corner);
            if (tk > tc)
                Set(_start, base.PointAt(tc / 2), cut);
            else
                Set(cut, base.PointAt((tc + _sweep) / 2), _end);
        }

        public override void TransformBy(Transformation transformation)
        {
            var mid = MidPoint;
            mid.TransformBy(transformation);
            var s = transformation * _start;
            var e = transformation * _end;
            Set(s, mid, e);
        }

        public override object Clone() => new Arc(_start, MidPoint, _end) { Color = Color, ColorMethod = ColorMethod, LayerName = LayerName, Visible = Visible };
    }

    public class Point : Entity
    {
        public Point(Point3D position)
        {
            StartPoint = new Point3D(position.X, position.Y, position.Z);
        }

        public Point(double x, double y, double z) : this(new Point3D(x, y, z)) { }

        public Point3D StartPoint { get; set; }
        public Point3D Position => StartPoint;

        public override void TransformBy(Transformation transformation) => StartPoint.TransformBy(transformation);

        public override object Clone() => new Point(StartPoint) { Color = Color, LayerName = LayerName, Visible = Visible };
    }

    public class Text : Entity
    {
        public enum alignmentType
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BaselineLeft,
            BaselineCenter,
            BaselineRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        public Text(Point3D insertionPoint, string textString, double height)
        {
            Plane = Plane.XY;
            InsertionPoint = new Point3D(insertionPoint.X, insertionPoint.Y, insertionPoint.Z);
            TextString = textString;
            Height = height;
        }

        public Point3D InsertionPoint { get; set; }
        public string TextString { get; set; }
        public double Height { get; set; }
        public alignmentType Alignment { get; set; }
        public bool Billboard { get; set; }

        /// <summary>Plane the text is written in; setting it keeps the insertion point.</summary>
        public Plane Plane { get; set; }

        public override void TransformBy(Transformation transformation)
        {
            var x = InsertionPoint + Plane.AxisX;
            var y = InsertionPoint + Plane.AxisY;
            var o = transformation * InsertionPoint;
            var tx = transformation * x;
            var ty = transformation * y;
            InsertionPoint = o;
            Plane = new Plane(o, tx - o, ty - o);
        }
    }

    /// <summary>Aligned dimension between two points, drawn at an offset point, in a plane.</summary>
    public class LinearDim : Entity
    {
        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePosition, double textHeight)
        {
            Plane = plane;
            ExtLine1 = extLine1;
            ExtLine2 = extLine2;
            DimLinePosition = dimLinePosition;
            TextHeight = textHeight;
            // the text reads upside down when the measured direction points against the plane's X axis
            UpsideDown = Vector3D.Dot(extLine2 - extLine1, plane.AxisX) < 0;
        }

        public Plane Plane { get; set; }
        public Point3D ExtLine1 { get; set; }
        public Point3D ExtLine2 { get; set; }
        public Point3D DimLinePosition { get; set; }
        public double TextHeight { get; set; }
        public string TextOverride { get; set; }
        public bool UpsideDown { get; set; }

        public double Value => ExtLine1.DistanceTo(ExtLine2);

        public override void TransformBy(Transformation transformation)
        {
            ExtLine1.TransformBy(transformation);
            ExtLine2.TransformBy(transformation);
            DimLinePosition.TransformBy(transformation);
        }
    }

    /// <summary>Static helpers of the composite curve class: intersections of unbounded lines and circles.</summary>
    public class CompositeCurve
    {
        /// <summary>Meeting point of the two unbounded lines in the plane; null when parallel.</summary>
        public static bool IntersectionLineLine(Line line1, Line line2, Plane plane, out Point3D intersection)
        {
            var pts = Curve.Intersect(Flat(line1, plane), Flat(line2, plane), false);
            intersection = pts.Length > 0 ? pts[0] : null;
            return intersection != null;
        }

        /// <summary>Points where the unbounded line meets the full circle of the arc, in the plane.</summary>
        public static bool IntersectionLineCircle(Line line, Circle circle, Plane plane, out Point3D intersection1, out Point3D intersection2)
        {
            var pts = Curve.Intersect(Flat(line, plane), Flat(circle, plane), false);
            intersection1 = pts.Length > 0 ? pts[0] : null;
            intersection2 = pts.Length > 1 ? pts[1] : null;
            return pts.Length > 0;
        }

        /// <summary>Points where the two full circles meet, in the plane.</summary>
        public static bool IntersectionCircleCircle(Circle circle1, Circle circle2, Plane plane, out Point3D intersection1, out Point3D intersection2)
        {
            var pts = Curve.Intersect(Flat(circle1, plane), Flat(circle2, plane), false);
            intersection1 = pts.Length > 0 ? pts[0] : null;
            intersection2 = pts.Length > 1 ? pts[1] : null;
            return pts.Length > 0;
        }

        private static Curve Flat(Line line, Plane plane)
        {
            var a = plane.ProjectPoint(line.StartPoint);
            var b = plane.ProjectPoint(line.EndPoint);
            return new Line(a, b).Unbounded();
        }

        private static Curve Flat(Circle circle, Plane plane)
        {
            var a = plane.ProjectPoint(circle.PointAt(0));
            var b = plane.ProjectPoint(circle.PointAt(2 * Math.PI / 3));
            var c = plane.ProjectPoint(circle.PointAt(4 * Math.PI / 3));
            return new Circle(a, b, c);
        }
    }
}
