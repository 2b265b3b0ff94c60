namespace VisioForge.MediaFramework.Interfaces
{
    /// <summary>
    /// Settings interface of the FFMPEG file source filter: the video filter chain it applies, and a memory stream
    /// it reads in place of a file (with the extension that names its format).
    /// </summary>
    public interface IVFPushConfig
    {
        int SetVideoFFMPEGFilters(string filters);

        int SetMemorySourceStream(System.Runtime.InteropServices.ComTypes.IStream stream, string extension);
    }
}
