using System;
using System.Text;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// Represents a vector with three components.
    /// </summary>
    public class Vector : IdentifiedObject
    {
        /// <summary>
        /// V1, V2 and V3 share storage with DeltaEast, DeltaNorth and DeltaH, so writing one
        /// changes the other.
        /// </summary>
        private double _V1;
        private double _V2;
        private double _V3;

        /// <summary>
        /// First component of the vector.
        /// </summary>
        public virtual double V1
        {
            get { return _V1; }
            set { _V1 = value; }
        }

        /// <summary>
        /// Second component of the vector.
        /// </summary>
        public virtual double V2 { get { return _V2; } set { _V2 = value; } }

        /// <summary>
        /// Third component of the vector.
        /// </summary>
        public virtual double V3 { get { return _V3; } set { _V3 = value; } }

        /// <summary>
        /// Vector component in the east direction.
        /// </summary>
        public virtual double DeltaEast { get { return _V1; } set { _V1 = value; } }

        /// <summary>
        /// Vector component in the north direction.
        /// </summary>
        public virtual double DeltaNorth { get { return _V2; } set { _V2 = value; } }

        /// <summary>
        /// Vector component in the drection of height
        /// </summary>
        public virtual double DeltaH { get { return _V3; } set { _V3 = value; } }

        /// <summary>
        /// Gets the length of this <see cref="Vector"/>.
        /// </summary>
        public virtual double Length { get { return Math.Sqrt(_V1 * _V1 + _V2 * _V2 + _V3 * _V3); } }

        /// <summary>
        /// Creates a new instance of <see cref="Vector"/>.
        /// </summary>
        public Vector(double p_DeltaEast, double p_DeltaNorth, double p_DeltaH)
        {
            _V1 = p_DeltaEast;
            _V2 = p_DeltaNorth;
            _V3 = p_DeltaH;
        }

        /// <summary>
        /// Gets the angle to <paramref name="p_SecondVector"/>.
        /// </summary>
        /// <param name="p_SecondVector">Second <see cref="Vector"/>.</param>
        /// <returns>The angle between two vectors.</returns>
        public virtual double GetAngle(Vector p_SecondVector)
        {
            var angle = double.NaN;
            try
            {
                // A zero-length vector makes this 0/0, which is NaN. Doubles do not throw, so the
                // catch mainly covers a null argument. Either case returns NaN.
                var cosValue = ScalarProduct(this, p_SecondVector) / Length / p_SecondVector.Length;
                // Rounding can push the cosine just past ±1, which would make Acos return NaN. It
                // is clamped to ±1 for that reason.
                if (Math.Abs(cosValue) > 1.0d)
                {
                    cosValue = Math.Sign(cosValue);
                }
                angle = Math.Acos(cosValue);
            }
            catch
            {
            }
            return angle;
        }

        /// <summary>
        /// Indicates whether the given vectors are parallel.
        /// </summary>
        public static bool AreParallel(Vector p_Vector1, Vector p_Vector2, double p_MaxAngle, bool p_SameDirection)
        {
            var angle = p_Vector1.GetAngle(p_Vector2);
            // GetAngle lies in [0, π]. If it is NaN, both tests are false and the vectors count as
            // not parallel.
            if (Math.Abs(angle) <= p_MaxAngle)
            {
                return true;
            }

            // Opposite directions count only when p_SameDirection is false. This test is strictly
            // less than, while the one above allows equality.
            return !p_SameDirection && (Math.Abs(Angle.NormalRelative(angle + Math.PI)) < p_MaxAngle);
        }

        /// <summary>
        /// Calculates the result of the cross product <paramref name="p_Vector1"/> x <paramref name="p_Vector2"/>.
        /// </summary>
        public static Vector CrossProduct(Vector p_Vector1, Vector p_Vector2)
        {
            // This is the right-handed cross product in East, North, Height order.
            var x = p_Vector1.DeltaNorth * p_Vector2.DeltaH - p_Vector1.DeltaH * p_Vector2.DeltaNorth;
            var y = p_Vector1.DeltaH * p_Vector2.DeltaEast - p_Vector1.DeltaEast * p_Vector2.DeltaH;
            var z = p_Vector1.DeltaEast * p_Vector2.DeltaNorth - p_Vector1.DeltaNorth * p_Vector2.DeltaEast;
            return new Vector(x, y, z);
        }

        /// <summary>
        /// Calculates the result of the scalar product <paramref name="p_Vector1"/> * <paramref name="p_Vector2"/>.
        /// </summary>
        public static double ScalarProduct(Vector p_Vector1, Vector p_Vector2)
        {
            return p_Vector1._V1 * p_Vector2._V1 + p_Vector1._V2 * p_Vector2._V2 + p_Vector1._V3 * p_Vector2._V3;
        }

        /// <summary>
        /// Calculates the sum of <paramref name="p_FirstVector"/> + <paramref name="p_SecondVector"/>.
        /// </summary>
        public static Vector operator +(Vector p_FirstVector, Vector p_SecondVector)
        {
            // The operators always return new vectors and never change their inputs.
            return new Vector(p_FirstVector._V1 + p_SecondVector._V1, p_FirstVector._V2 + p_SecondVector._V2, p_FirstVector._V3 + p_SecondVector._V3);
        }

        /// <summary>
        /// Calculates the difference of <paramref name="p_FirstVector"/> - <paramref name="p_SecondVector"/>.
        /// </summary>
        public static Vector operator -(Vector p_FirstVector, Vector p_SecondVector)
        {
            return new Vector(p_FirstVector._V1 - p_SecondVector._V1, p_FirstVector._V2 - p_SecondVector._V2, p_FirstVector._V3 - p_SecondVector._V3);
        }

        /// <summary>
        /// Calculates the result of the mutiplication of <paramref name="p_Number"/> * <paramref name="p_Vector"/>.
        /// </summary>
        public static Vector operator *(double p_Number, Vector p_Vector)
        {
            return new Vector(p_Number * p_Vector._V1, p_Number * p_Vector._V2, p_Number * p_Vector._V3);
        }

        /// <summary>
        /// Calculates the result of the mutiplication of <paramref name="p_Vector"/> * <paramref name="p_Number"/>.
        /// </summary>
        public static Vector operator *(Vector p_Vector, double p_Number)
        {
            return p_Number * p_Vector;
        }

        /// <summary>
        /// Returns a string that represents the <see cref="Vector"/>.
        /// </summary>
        /// <returns>A string that represents the <see cref="Vector"/>.</returns>
        public override string ToString()
        {
            var text = new StringBuilder("Vector: DeltaEast=");
            text.Append(_V1.ToString("F3"));
            text.Append(" DeltaNorth=");
            text.Append(_V2.ToString("F3"));
            text.Append(" DeltaH=");
            text.Append(_V3.ToString("F3"));
            return text.ToString();
        }

        /// <summary>
        /// Gets a clone of this <see cref="Vector"/>.
        /// </summary>
        public virtual Vector Clone()
        {
            // The clone keeps the same Guid, so it compares equal to the original.
            return (Vector)this.MemberwiseClone();
        }
    }
}
