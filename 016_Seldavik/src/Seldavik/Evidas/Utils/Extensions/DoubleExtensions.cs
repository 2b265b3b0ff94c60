using App;

namespace Seldavik.Evidas.Utils.Extensions
{
	/// <summary>
	/// Offers methods on the basic types.
	/// </summary>
	public static class DoubleExtensions
	{
		public static bool IsEqualTo(this double value, double value2)
		{
			// Strict less-than: a difference exactly at the tolerance counts as unequal.
			return MathUtilities.Abs(value - value2) < ConstantLookup.GetDouble(1308);
		}
	}
}
