namespace App
{
    /// <summary>
    /// Math helpers used by the utility extensions.
    /// </summary>
    internal static class MathUtilities
    {
        public static double Abs(double value)
        {
            return System.Math.Abs(value);
        }
    }
}
