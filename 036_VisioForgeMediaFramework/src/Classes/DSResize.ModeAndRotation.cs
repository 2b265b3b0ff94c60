namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The capture slave's names for the resize filter's interpolation, its turn and its update.
    /// </summary>
    public partial class DSResize
    {
        public VisioForge.Types.VFResizeFilterMode ResizeMode
        {
            get => FilterMode;
            set => FilterMode = value;
        }

        /// <summary>The turn the filter gives the picture.</summary>
        public VisioForge.Types.VFRotateMode RotateMode { get; set; }

        /// <summary>Hands the current settings to the filter, as <see cref="Apply"/>.</summary>
        public void Update() => this.Apply();
    }
}
