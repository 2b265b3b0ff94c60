using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// Collects audio frames from live audio sources
    /// </summary>
    /// <param name="frame">The audio frame that this method instance is registered to receive</param>
    /// <param name="timestamp">Gets the timestamp of the current media frame in sample units</param>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void AudioFrameCallback(ref RAWAudioFrame frame, long timestamp);
}
