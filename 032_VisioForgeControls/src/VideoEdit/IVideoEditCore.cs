namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Something that holds a video edit core: the core itself, or a control forwarding to it.
    /// </summary>
    public interface IVideoEditCore
    {
        /// <summary>
        /// Gets the core that does the editing.
        /// </summary>
        VideoEditCore GetCore();
    }
}
