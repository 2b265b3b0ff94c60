namespace VisioForge.Shared.MFP
{
    using VisioForge.Types;

    /// <summary>
    /// The chroma key's settings under the names the player's slave sets them by.
    /// </summary>
    public partial class MFPChromaKey
    {
        public void SetColorMatchContrastHigh(int value) => this.ContrastHigh = value;

        public void SetColorMatchContrastLow(int value) => this.ContrastLow = value;

        public void SetColorMatchColor(VFChromaColor value) => this.Color = value;

        public void SetColorMatchFilename(string value) => this.ImageFilename = value;
    }
}
