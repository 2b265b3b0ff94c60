namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Something that holds a media player core: the core itself, or a control forwarding to it.
    /// </summary>
    public interface IMediaPlayerCore
    {
        /// <summary>
        /// Gets the core that does the playback.
        /// </summary>
        MediaPlayerCore GetCore();
    }
}
