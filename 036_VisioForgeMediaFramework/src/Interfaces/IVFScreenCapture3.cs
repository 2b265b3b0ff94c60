namespace VisioForge.MediaFramework.Interfaces
{
    using VisioForge.Types;

    /// <summary>
    /// Settings interface of the push video source filter that the network sources feed with
    /// frames: the area, the frame rate and the mode it produces video in.
    /// </summary>
    public interface IVFScreenCapture3
    {
        int set_rect(VFRect rect);

        int set_fps(double fps);

        int set_mode(VFScreenCaptureMode mode);
    }
}
