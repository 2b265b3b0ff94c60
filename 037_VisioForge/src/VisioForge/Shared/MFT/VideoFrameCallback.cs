using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// Collects video frames from live video sources
    /// </summary>
    /// <param name="frame">The video frame that this method instance is registered to receive</param>
    /// <param name="timestamp">Gets the timestamp of the current media frame</param>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void VideoFrameCallback(ref RAWVideoFrame frame, long timestamp);
}
