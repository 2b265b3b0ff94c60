namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// A constant that specifies the level of an MPEG-2 stream.
    /// </summary>
    public enum VFMFMPEG2Level
    {
        /// <summary>
        /// Low level.
        /// </summary>
        VFMFMPEG2Level_Low = 1,

        /// <summary>
        /// Main level.
        /// </summary>
        VFMFMPEG2Level_Main = 2,

        /// <summary>
        /// High-Profile at High-1440 level.
        /// </summary>
        VFMFMPEG2Level_High1440 = 3,

        /// <summary>
        /// High level.
        /// </summary>
        VFMFMPEG2Level_High = 4
    }
}
