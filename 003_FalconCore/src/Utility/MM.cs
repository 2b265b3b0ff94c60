using System;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Utility
{
    /// <summary>
    /// Math helpers: angle conversion.
    /// </summary>
    public static class MM
    {
        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }
    }

    /// <summary>
    /// Math extension methods on numbers and points.
    /// </summary>
    public static class MathExtensions
    {
        /// <summary>
        /// Tolerance, in the common unit, under which a value counts as zero.
        /// </summary>
        public const double Tolerance = 0.0001;

        /// <summary>
        /// True when the value is within Tolerance of zero.
        /// </summary>
        public static bool IsClose(this double value)
        {
            return Math.Abs(value) < Tolerance;
        }

        public static double ToRadians(this double degrees)
        {
            return MM.ToRadians(degrees);
        }

        /// <summary>
        /// The point halfway between the two points.
        /// </summary>
        public static CADPoint MidPoint(this CADPoint point1, CADPoint point2)
        {
            return new CADPoint((point1.X + point2.X) / 2, (point1.Y + point2.Y) / 2, (point1.Z + point2.Z) / 2);
        }
    }
}
