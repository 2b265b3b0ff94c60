namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The capture slave's name for the resize filter's interpolation.
    /// </summary>
    public partial class DSResize
    {
        public VisioForge.Types.VFResizeFilterMode ResizeMode
        {
            get => FilterMode;
            set => FilterMode = value;
        }
    }
}
