namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Defines the text or logo mode
    /// </summary>
    public enum TextLogoMode
    {
        /// <summary>
        /// Value 0 and the default; later members follow in declaration order.
        /// </summary>
        Text,

        DateTime,

        Timestamp,

        FrameNumber,

        /// <summary>
        /// The WinForms player's callers' name for the default mode, the text.
        /// </summary>
        Default = Text
    }
}
