namespace VisioForge.Core.UI.WinForms.Dialogs.OutputFormats
{
    /// <summary>
    /// HW settings dialog mode.
    /// </summary>
    public enum HWSettingsDialogMode
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default,

        /// <summary>
        /// MP4.
        /// </summary>
        MP4,

        /// <summary>
        /// MKV.
        /// </summary>
        MKV,

        /// <summary>
        /// MPEG TS.
        /// </summary>
        MPEGTS,

        /// <summary>
        /// MOV.
        /// </summary>
        MOV
    }
}
