namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Something that holds a media player core (032's MediaPlayerCore implements it; its files are built with issue 21).
    /// Here, beside the types, so that 032 and the dialogs built on it share one copy.
    /// </summary>
    public interface IMediaPlayerCore
    {
    }
}
