namespace VisioForge.MediaFramework
{
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Push settings interface of the FFMPEG source filter (an outside filter): the audio stream to give, the FFMPEG
    /// video filters to run, and a memory stream to read in place of a file.
    /// </summary>
    public interface IVFPushConfig
    {
        int SetAudioStream(int streamIndex);

        int SetVideoFFMPEGFilters(string filters);

        int SetMemorySourceStream(IStream stream, string extension);
    }
}
