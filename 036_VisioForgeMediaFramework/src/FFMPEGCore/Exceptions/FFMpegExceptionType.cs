/*
 * Categories of ffmpeg failure, numbered implicitly from Dependency as 0 to Process as 4.
 */
namespace VisioForge.MediaFramework.FFMPEGCore.Exceptions
{
    public enum FFMpegExceptionType : int
    {
        Dependency,
        Conversion,
        File,
        Operation,
        Process
    }
}
