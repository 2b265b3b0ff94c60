using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Numeric constants looked up by id.
    /// </summary>
    internal static class ConstantLookup
    {
        private static readonly Dictionary<int, double> Doubles = new Dictionary<int, double>
        {
            // 1308: tolerance of DoubleExtensions.IsEqualTo; chosen here as 1e-9, well above double rounding noise of values near 1..1e6 and below any meaningful difference.
            { 1308, 1e-9 },
        };

        public static double GetDouble(int id)
        {
            return Doubles[id];
        }
    }
}
