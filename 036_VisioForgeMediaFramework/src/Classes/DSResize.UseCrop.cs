namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The crop switch the editor's Slave sets on its crop stage; the crop edges themselves are applied as set.
    /// </summary>
    public partial class DSResize
    {
        public bool UseCrop { get; set; }
    }
}
