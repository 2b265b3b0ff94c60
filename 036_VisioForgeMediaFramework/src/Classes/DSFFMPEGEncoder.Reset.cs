namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What separate capture adds to the FFMPEG encoder when it moves to a new file.
    /// </summary>
    public partial class DSFFMPEGEncoder
    {
        /// <summary>
        /// Drops the encoder interface <see cref="DSFFMPEGLegacyEncoder.InitIntf"/> found, which
        /// <see cref="DSSimpleBaseFilter.ClearDLLCache"/> (releasing the filter and its module) keeps.
        /// </summary>
        public void Reset()
        {
            this.Clear(null);
        }
    }
}
