namespace VisioForge.Types
{
    /// <summary>
    /// A view that a capture core draws its preview in.
    /// </summary>
    public interface IVideoView
    {
    }
}
