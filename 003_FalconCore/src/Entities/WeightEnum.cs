/*
 * FontSize and EntityWeight, whose named values equal their numbers, and 0 is None in both.
 */
namespace Falcon.Core.Entities
{
    public enum FontSize
    {
        None,
        z10=10,
        z12 = 12,
        z15 = 15,
        z18 = 18,
        z20 = 20,
        /// <summary>
        /// Alias of None, so both names hold 0 and compare equal.
        /// </summary>
        Undefined = None,
    }
    public enum EntityWeight
    {
        None,
        z2 = 2,
        z3 = 3,
        z4 = 4,
        z5 = 5,
        z6 = 6,
        z7 = 7,
        z8 = 8,
        z9 = 9,
        z10 = 10
    }
}
