namespace VisioForge.MediaFramework
{
    /// <summary>
    /// Defines the eFormatType enumeration.
    /// </summary>
    public enum eFormatType
    {
        /// <summary>
        /// The uncompressed format.
        /// </summary>
        Uncompressed = 0,
        /// <summary>
        /// The mux inputs format.
        /// </summary>
        MuxInputs = 1,
        /// <summary>
        /// The any format.
        /// </summary>
        Any = 2,

        // The capture code's names for members above
        eUncompressed = Uncompressed,
        eMuxInputs = MuxInputs,
        eAny = Any
    }
}
