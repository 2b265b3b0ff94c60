// Stands in for the pen SDK's TQLComm.Dot / TQLComm.DotType (the SDK is not served).
namespace TQLComm
{
    /// <summary>
    /// Where a dot lies in its stroke.
    /// </summary>
    public enum DotType
    {
        /// <summary>Any dot of a stroke but its last.</summary>
        中间点,
        /// <summary>The dot that ends a stroke.</summary>
        最后一个点
    }

    /// <summary>
    /// One pen dot: integer coordinates plus fractions in 128ths, pressure and type.
    /// </summary>
    public struct Dot
    {
        public int x;
        public int y;
        public int fx;
        public int fy;
        public int force;
        public DotType type;
    }
}
