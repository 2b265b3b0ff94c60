/*
 * An ffmpeg argument that exposes its rendered command-line text.
 */
namespace VisioForge.MediaFramework.FFMPEGCore.Arguments
{
    public interface IArgument
    {
        string Text { get; }
    }
}
