namespace DirectShowHelpers
{
    using DirectShowLib;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents the rect helper.
    /// </summary>
    public static class RectHelper
    {
        /// <summary>
        /// True, if rect is zero.
        /// </summary>
        /// <param name="rect">Rect value.</param>
        /// <returns>Return True, if rect is zero.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsZeroRect(this DsRect rect)
        {
            // All four edges must be zero; a rectangle of zero size placed away from the origin,
            // such as 5,5,5,5, does not count as zero.
            return (rect.Left == 0
                    && rect.Bottom == 0
                    && rect.Right == 0
                    && rect.Top == 0);
        }

        /// <summary>
        /// Width of rect.
        /// </summary>
        /// <param name="rect">Rect value.</param>
        /// <returns>Return Width.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Width(this DsRect rect)
        {
            // Right is exclusive, so Left 10 and Right 30 give a width of 20; a rectangle with
            // Right left of Left gives a negative width.
            return rect.Right - rect.Left;
        }

        /// <summary>
        /// Height of rect.
        /// </summary>
        /// <param name="rect">Rect value.</param>
        /// <returns>Return Height.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Height(this DsRect rect)
        {
            // Bottom is exclusive, so Top 0 and Bottom 480 give a height of 480; it is negative
            // when Bottom lies above Top.
            return rect.Bottom - rect.Top;
        }
    }
}
