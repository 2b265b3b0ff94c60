namespace VisioForge.MediaFramework.Interfaces
{
    using VisioForge.Types;

    /// <summary>
    /// Settings interface of the NVENC H264 encoder filter, with the check whether NVENC can be used
    /// on this machine (driver and GPU), and why not.
    /// </summary>
    public interface INVEncConfig2 : INVEncConfig
    {
        int CheckNVENCAvailable(out bool available, out NVENCErrorCode errorCode);
    }
}
