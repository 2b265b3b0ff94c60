namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Something that holds a video edit core (032's VideoEditCore implements it; its files are built with issue 22).
    /// Here, beside the types, so that 032 and the dialogs built on it share one copy.
    /// </summary>
    public interface IVideoEditCore
    {
    }
}
