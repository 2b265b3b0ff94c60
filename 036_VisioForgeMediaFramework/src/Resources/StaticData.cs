namespace Resources
{
    /// <summary>
    /// The StaticData
    /// </summary>
    internal abstract class StaticData
    {
        /// <summary>
        /// Defines the PrimaryData
        /// </summary>
        public static readonly byte[] PrimaryData;

        /// <summary>
        /// Defines the SecondaryData
        /// </summary>
        public static readonly byte[] SecondaryData;
    }
}
