namespace VisioForge.MediaFramework.Classes
{
    public partial class DSMP4CUDAEncoder
    {
        /// <summary>AAC joint stereo, as the editor's network streaming output sets it.</summary>
        public bool Audio_AAC_JointStereo { get; set; }
    }
}
