namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Range check used by the effects for their ten channel slots.
    /// </summary>
    public static class DSPExtensions
    {
        /// <summary>
        /// True when value lies between min and max, both included.
        /// </summary>
        public static bool InRange(this byte value, int min, int max)
        {
            return value >= min && value <= max;
        }
    }
}
