// Stand-in for the CAD library's geometry namespace (devDept.Geometry): points, vectors, planes,
// transformations and segments with the real math the Falcon CAD operations compute with.
using System;

namespace devDept.Geometry
{
    public class Point2D
    {
        public double X;
        public double Y;

        public Point2D() { }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString() => $"{X}, {Y}";
    }

    public class Point3D : IEquatable<Point3D>, ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Point3D Origin => new Point3D(0, 0, 0);

        public Point3D() { }

        public Point3D(double x, double y) : this(x, y, 0) { }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double DistanceTo(Point3D other) => Distance(this, other);

        public static double Distance(Point3D a, Point3D b)
        {
            double dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public void TransformBy(Transformation transformation)
        {
            var p = transformation * this;
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }

        public virtual object Clone() => new Point3D(X, Y, Z);

        public Vector3D AsVector => new Vector3D(X, Y, Z);

        public static Point3D operator +(Point3D p, Vector3D v) => new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3D operator -(Point3D p, Vector3D v) => new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Point3D operator +(Point3D p, Point3D q) => new Point3D(p.X + q.X, p.Y + q.Y, p.Z + q.Z);
        public static Vector3D operator -(Point3D p, Point3D q) => new Vector3D(p.X - q.X, p.Y - q.Y, p.Z - q.Z);
        public static Point3D operator *(Point3D p, double s) => new Point3D(p.X * s, p.Y * s, p.Z * s);
        public static Point3D operator /(Point3D p, double s) => new Point3D(p.X / s, p.Y / s, p.Z / s);

        public static bool operator ==(Point3D a, Point3D b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Equals(b);
        }

        public static bool operator !=(Point3D a, Point3D b) => !(a == b);

        public bool Equals(Point3D other) =>
            !ReferenceEquals(other, null) && X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => Equals(obj as Point3D);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public override string ToString() => $"{X}, {Y}, {Z}";
    }

    public class Vector3D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        public Vector3D() { }

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public bool IsZero => Length < 1e-12;

        public void Normalize()
        {
            var l = Length;
            if (l == 0) return;
            X /= l;
            Y /= l;
            Z /= l;
        }

        public Vector3D AsNormalized()
        {
            var v = new Vector3D(X, Y, Z);
            v.Normalize();
            return v;
        }

        public void Negate()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
        }

        public void TransformBy(Transformation transformation)
        {
            var v = transformation.TransformVector(this);
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        public object Clone() => new Vector3D(X, Y, Z);

        public static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        /// <summary>Angle between the two vectors in radians, 0..PI.</summary>
        public static double AngleBetween(Vector3D a, Vector3D b)
        {
            var la = a.Length;
            var lb = b.Length;
            if (la == 0 || lb == 0) return 0;
            var c = Dot(a, b) / (la * lb);
            return Math.Acos(Math.Max(-1, Math.Min(1, c)));
        }

        public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3D operator -(Vector3D a) => new Vector3D(-a.X, -a.Y, -a.Z);
        public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator *(double s, Vector3D a) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator /(Vector3D a, double s) => new Vector3D(a.X / s, a.Y / s, a.Z / s);

        public override string ToString() => $"{X}, {Y}, {Z}";
    }

    /// <summary>Closed interval of curve parameters.</summary>
    public class Interval
    {
        public Interval(double low, double high)
        {
            Low = low;
            High = high;
        }

        public double Low { get; set; }
        public double High { get; set; }
        public double Length => High - Low;

        public bool Contains(double t, double tolerance = 1e-9) => t >= Low - tolerance && t <= High + tolerance;
    }

    public enum planeIntersectionType
    {
        Intersecting,
        Parallel,
        Coincident
    }

    /// <summary>
    /// A plane with its own frame. Three points give the origin (first point), the X axis (towards
    /// the second point) and the side of the Y axis (the third point).
    /// </summary>
    public class Plane : ICloneable
    {
        public Point3D Origin { get; set; }
        public Vector3D AxisX { get; private set; }
        public Vector3D AxisY { get; private set; }
        public Vector3D AxisZ { get; private set; }

        public Vector3D Normal => AxisZ;

        public static Plane XY => new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY);
        public static Plane YZ => new Plane(new Point3D(0, 0, 0), Vector3D.AxisY, Vector3D.AxisZ);
        public static Plane ZX => new Plane(new Point3D(0, 0, 0), Vector3D.AxisZ, Vector3D.AxisX);
        public static Plane XZ => new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisZ);

        public Plane(Point3D p1, Point3D p2, Point3D p3)
            : this(p1, p2 - p1, p3 - p1)
        {
        }

        public Plane(Point3D origin, Vector3D xDirection, Vector3D inPlaneDirection)
        {
            Origin = new Point3D(origin.X, origin.Y, origin.Z);
            var x = xDirection.AsNormalized();
            var z = Vector3D.Cross(xDirection, inPlaneDirection);
            z.Normalize();
            var y = Vector3D.Cross(z, x);
            y.Normalize();
            AxisX = x;
            AxisY = y;
            AxisZ = z;
        }

        /// <summary>Plane through a point with the given normal.</summary>
        public Plane(Point3D origin, Vector3D normal)
        {
            Origin = new Point3D(origin.X, origin.Y, origin.Z);
            var z = normal.AsNormalized();
            var helper = Math.Abs(z.X) < 0.9 ? Vector3D.AxisX : Vector3D.AxisY;
            var y = Vector3D.Cross(z, helper);
            y.Normalize();
            var x = Vector3D.Cross(y, z);
            x.Normalize();
            AxisX = x;
            AxisY = y;
            AxisZ = z;
        }

        /// <summary>Local (u, v) coordinates of the point projected onto the plane.</summary>
        public Point2D Project(Point3D point)
        {
            var d = point - Origin;
            return new Point2D(Vector3D.Dot(d, AxisX), Vector3D.Dot(d, AxisY));
        }

        public Point3D PointAt(Point2D uv) => PointAt(uv.X, uv.Y);

        public Point3D PointAt(double u, double v) => Origin + AxisX * u + AxisY * v;

        /// <summary>Signed distance of the point from the plane along its normal.</summary>
        public double DistanceTo(Point3D point) => Vector3D.Dot(point - Origin, AxisZ);

        public Point3D ProjectPoint(Point3D point) => point - AxisZ * DistanceTo(point);

        public void Flip()
        {
            AxisY = -AxisY;
            AxisZ = -AxisZ;
        }

        public object Clone()
        {
            var p = (Plane)MemberwiseClone();
            p.Origin = new Point3D(Origin.X, Origin.Y, Origin.Z);
            return p;
        }

        /// <summary>Line where the two planes meet, as a unit-length segment through a point of it.</summary>
        public static planeIntersectionType Intersection(Plane p1, Plane p2, out Segment3D segment)
        {
            segment = null;
            var dir = Vector3D.Cross(p1.AxisZ, p2.AxisZ);
            if (dir.Length < 1e-10)
                return Math.Abs(p1.DistanceTo(p2.Origin)) < 1e-9 ? planeIntersectionType.Coincident : planeIntersectionType.Parallel;

            // point on both planes: solve with the two plane equations and dir·x = 0
            var n1 = p1.AxisZ;
            var n2 = p2.AxisZ;
            var d1 = Vector3D.Dot(n1, p1.Origin.AsVector);
            var d2 = Vector3D.Dot(n2, p2.Origin.AsVector);
            var dd = Vector3D.Dot(dir, dir);
            var pv = (Vector3D.Cross(n2, dir) * d1 + Vector3D.Cross(dir, n1) * d2) / dd;
            var p = new Point3D(pv.X, pv.Y, pv.Z);
            dir.Normalize();
            segment = new Segment3D(p, p + dir);
            return planeIntersectionType.Intersecting;
        }

        public override string ToString() => $"Origin {Origin}, Normal {AxisZ}";
    }

    public class Segment3D
    {
        public Point3D P0 { get; set; }
        public Point3D P1 { get; set; }

        public Segment3D(Point3D p0, Point3D p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public double Length => P0.DistanceTo(P1);

        public Point3D MidPoint => (P0 + P1) / 2;

        /// <summary>
        /// Point where the segment (or its infinite line when <paramref name="infinite"/> is set)
        /// crosses the plane; false and a null point when it does not.
        /// </summary>
        public bool IntersectWith(Plane plane, bool infinite, out Point3D intersection)
        {
            intersection = null;
            var dir = P1 - P0;
            var denom = Vector3D.Dot(dir, plane.AxisZ);
            if (Math.Abs(denom) < 1e-12)
                return false;
            var t = -plane.DistanceTo(P0) / denom;
            if (!infinite && (t < -1e-9 || t > 1 + 1e-9))
                return false;
            intersection = P0 + dir * t;
            return true;
        }
    }

    /// <summary>Affine 4x4 transformation (row-major, column vectors).</summary>
    public class Transformation
    {
        protected double[,] M = new double[4, 4];

        public Transformation()
        {
            Identity();
        }

        public double this[int row, int col]
        {
            get => M[row, col];
            set => M[row, col] = value;
        }

        public void Identity()
        {
            M = new double[4, 4];
            for (int i = 0; i < 4; i++) M[i, i] = 1;
        }

        /// <summary>Rotation by an angle in radians about an axis through the origin.</summary>
        public void Rotation(double angle, Vector3D axis) => Rotation(angle, axis, new Point3D(0, 0, 0));

        /// <summary>Rotation by an angle in radians about an axis through a center point.</summary>
        public void Rotation(double angle, Vector3D axis, Point3D center)
        {
            var a = axis.AsNormalized();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = a.X, y = a.Y, z = a.Z;
            var r = new double[3, 3]
            {
                { t * x * x + c, t * x * y - s * z, t * x * z + s * y },
                { t * x * y + s * z, t * y * y + c, t * y * z - s * x },
                { t * x * z - s * y, t * y * z + s * x, t * z * z + c }
            };
            SetLinear(r, center);
        }

        /// <summary>Maps the frame of plane <paramref name="from"/> onto the frame of plane <paramref name="to"/>.</summary>
        public void Rotation(Plane from, Plane to)
        {
            // to-frame * inverse(from-frame)
            var f = FrameOf(from);
            var t = FrameOf(to);
            var inv = f.Inverse();
            M = Multiply(t, inv).M;
        }

        /// <summary>Orthogonal projection onto the plane.</summary>
        public void PlanarProjection(Plane plane)
        {
            var n = plane.AxisZ;
            var r = new double[3, 3];
            double[] nv = { n.X, n.Y, n.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] = (i == j ? 1 : 0) - nv[i] * nv[j];
            SetLinear(r, plane.Origin);
        }

        public void Translation(double dx, double dy, double dz)
        {
            Identity();
            M[0, 3] = dx;
            M[1, 3] = dy;
            M[2, 3] = dz;
        }

        public void Translation(Vector3D delta) => Translation(delta.X, delta.Y, delta.Z);

        public void Scaling(Point3D center, double sx, double sy, double sz)
        {
            var r = new double[3, 3] { { sx, 0, 0 }, { 0, sy, 0 }, { 0, 0, sz } };
            SetLinear(r, center);
        }

        /// <summary>Reflection through the plane.</summary>
        public void Mirror(Plane plane)
        {
            var n = plane.AxisZ;
            var r = new double[3, 3];
            double[] nv = { n.X, n.Y, n.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] = (i == j ? 1 : 0) - 2 * nv[i] * nv[j];
            SetLinear(r, plane.Origin);
        }

        // x' = R (x - c) + c
        private void SetLinear(double[,] r, Point3D center)
        {
            Identity();
            double[] c = { center.X, center.Y, center.Z };
            for (int i = 0; i < 3; i++)
            {
                double rc = 0;
                for (int j = 0; j < 3; j++)
                {
                    M[i, j] = r[i, j];
                    rc += r[i, j] * c[j];
                }
                M[i, 3] = c[i] - rc;
            }
        }

        private static Transformation FrameOf(Plane p)
        {
            var t = new Transformation();
            Vector3D[] axes = { p.AxisX, p.AxisY, p.AxisZ };
            for (int j = 0; j < 3; j++)
            {
                t.M[0, j] = axes[j].X;
                t.M[1, j] = axes[j].Y;
                t.M[2, j] = axes[j].Z;
            }
            t.M[0, 3] = p.Origin.X;
            t.M[1, 3] = p.Origin.Y;
            t.M[2, 3] = p.Origin.Z;
            return t;
        }

        public static Transformation Multiply(Transformation a, Transformation b)
        {
            var r = new Transformation();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.M[i, k] * b.M[k, j];
                    r.M[i, j] = s;
                }
            return r;
        }

        /// <summary>Inverse of the affine transformation.</summary>
        public Transformation Inverse()
        {
            var r = new Transformation();
            var a = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    a[i, j] = M[i, j];
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                       - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0])
                       + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            if (Math.Abs(det) < 1e-300)
                throw new InvalidOperationException("Transformation is not invertible");
            var inv = new double[3, 3];
            inv[0, 0] = (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) / det;
            inv[0, 1] = (a[0, 2] * a[2, 1] - a[0, 1] * a[2, 2]) / det;
            inv[0, 2] = (a[0, 1] * a[1, 2] - a[0, 2] * a[1, 1]) / det;
            inv[1, 0] = (a[1, 2] * a[2, 0] - a[1, 0] * a[2, 2]) / det;
            inv[1, 1] = (a[0, 0] * a[2, 2] - a[0, 2] * a[2, 0]) / det;
            inv[1, 2] = (a[0, 2] * a[1, 0] - a[0, 0] * a[1, 2]) / det;
            inv[2, 0] = (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]) / det;
            inv[2, 1] = (a[0, 1] * a[2, 0] - a[0, 0] * a[2, 1]) / det;
            inv[2, 2] = (a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0]) / det;
            for (int i = 0; i < 3; i++)
            {
                double s = 0;
                for (int j = 0; j < 3; j++)
                {
                    r.M[i, j] = inv[i, j];
                    s += inv[i, j] * M[j, 3];
                }
                r.M[i, 3] = -s;
            }
            return r;
        }

        public void Invert() => M = Inverse().M;

        public Vector3D TransformVector(Vector3D v) => new Vector3D(
            M[0, 0] * v.X + M[0, 1] * v.Y + M[0, 2] * v.Z,
            M[1, 0] * v.X + M[1, 1] * v.Y + M[1, 2] * v.Z,
            M[2, 0] * v.X + M[2, 1] * v.Y + M[2, 2] * v.Z);

        public static Point3D operator *(Transformation t, Point3D p) => new Point3D(
            t.M[0, 0] * p.X + t.M[0, 1] * p.Y + t.M[0, 2] * p.Z + t.M[0, 3],
            t.M[1, 0] * p.X + t.M[1, 1] * p.Y + t.M[1, 2] * p.Z + t.M[1, 3],
            t.M[2, 0] * p.X + t.M[2, 1] * p.Y + t.M[2, 2] * p.Z + t.M[2, 3]);

        public static Transformation operator *(Transformation a, Transformation b) => Multiply(a, b);
    }

    public class Rotation : Transformation
    {
        /// <summary>Angle in radians about an axis through the origin.</summary>
        public Rotation(double angle, Vector3D axis) => base.Rotation(angle, axis);

        public Rotation(double angle, Vector3D axis, Point3D center) => base.Rotation(angle, axis, center);
    }

    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz) => base.Translation(dx, dy, dz);

        public Translation(Vector3D delta) => base.Translation(delta);
    }

    public class Scaling : Transformation
    {
        public Scaling(Point3D center, double factor) => base.Scaling(center, factor, factor, factor);
    }

    public class Mirror : Transformation
    {
        public Mirror(Plane plane) => base.Mirror(plane);
    }

    /// <summary>Unit quaternion for rotations (angle in degrees about an axis).</summary>
    public class Quaternion
    {
        public double W, X, Y, Z;

        public Quaternion(double w, double x, double y, double z)
        {
            W = w;
            X = x;
            Y = y;
            Z = z;
        }

        public Quaternion(Vector3D axis, double angleInDegrees)
        {
            var a = axis.AsNormalized();
            var half = angleInDegrees * Math.PI / 360.0;
            var s = Math.Sin(half);
            W = Math.Cos(half);
            X = a.X * s;
            Y = a.Y * s;
            Z = a.Z * s;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z,
            a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
            a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
            a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W);

        /// <summary>Rotates the vector by this quaternion.</summary>
        public Vector3D Rotate(Vector3D v)
        {
            var q = this * new Quaternion(0, v.X, v.Y, v.Z) * new Quaternion(W, -X, -Y, -Z);
            return new Vector3D(q.X, q.Y, q.Z);
        }
    }
}
