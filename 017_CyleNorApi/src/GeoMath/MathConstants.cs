#region Using directives

using System;

#endregion

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// Provides shared mathematical constants.
    /// </summary>
    internal struct MathConstants
    {
        /// <summary>
        /// Small value for tolerance checks.
        /// </summary>
        public const double SmallValue = 0.00001;

        /// <summary>
        /// Two * PI.
        /// </summary>
        public const double Pi2 = 2 * Math.PI;

        /// <summary>
        /// PI.
        /// </summary>
        public const double Pi = Math.PI;

        /// <summary>
        /// PI / 2.
        /// </summary>
        public const double PiHalf = Math.PI / 2;
    }
}
