namespace VisioForge.Types
{
    /// <summary>
    /// Video edit mode
    /// </summary>
    public enum VFVideoEditMode
    {
        /// <summary>
        /// Normal mode - convert only
        /// </summary>
        Convert,
        
        /// <summary>
        /// Preview mode - no convert, display movie
        /// </summary>
        Preview,

        // The editor's names for the convert mode
        TranscodeOnly = Convert,
        Standard = Convert,
        Decode = Convert,
        Cut = Convert,
        EDIT_MODE_DEFAULT = Convert
    }
}
