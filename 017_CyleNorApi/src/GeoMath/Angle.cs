using System;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// Contains methods for angle calculations.
    /// </summary>
    /// <remarks>Use this class only for native C# values, that are for all directional values.</remarks>
    public class Angle
    {
        /// <summary>
        /// Normalizes the given <paramref name="p_Angle">angle</paramref> to positive values.
        /// </summary>
        /// <param name="p_Angle">An angle.</param>
        /// <returns>A <see cref="Double"/> that charactarizes a normalized angle between 0 and 360.</returns>
        public static double NormalAbsolute(double p_Angle)
        {
            // The C# % operator keeps the sign of the dividend, so negative input still needs the
            // shift below. For example, -π/2 becomes 3π/2.
            p_Angle %= 2 * Math.PI;
            return p_Angle < 0 ? p_Angle + 2 * Math.PI : p_Angle;
        }

        /// <summary>
        /// Normalizes the given <paramref name="p_Angle">angle</paramref> to positive and negative values.
        /// </summary>
        /// <param name="p_Angle">An angle.</param>
        /// <returns>A <see cref="Double"/> that charactarizes a normalized angle between -180 and 180.</returns>
        public static double NormalRelative(double p_Angle)
        {
            p_Angle %= 2 * Math.PI;
            if (p_Angle < 0)
            {
                // The result lies in [-π, π). For example, 3π/2 becomes -π/2.
                return p_Angle < -Math.PI ? p_Angle + 2 * Math.PI : p_Angle;
            }
            return p_Angle >= Math.PI ? p_Angle - 2 * Math.PI : p_Angle;
        }

        /// <summary>
        /// Gets the shortest angle between <paramref name="p_From"/> and <paramref name="p_To"/> if
        /// rotating in Hz direction.
        /// </summary>
        /// <param name="p_From">The angle of the current position.</param>
        /// <param name="p_To">The angle of the destination.</param>
        /// <returns>An angle that indicates the shortest distance from From to To.</returns>
        public static double GetShortest(double p_From, double p_To)
        {
            p_From = NormalAbsolute(p_From);
            p_To = NormalAbsolute(p_To);

            double shortestAngle;
            // This returns a signed step in (-π, π]. For example, from 350° to 10° it gives +20°,
            // and from 10° to 350° it gives -20°.
            if (Math.Abs(p_To - p_From) < Math.PI)
            {
                shortestAngle = p_To - p_From;
            }
            else
            {
                shortestAngle = Math.Sign(p_From - p_To) * (2 * Math.PI - Math.Abs(p_To - p_From));
            }
            return shortestAngle;
        }
    }
}
