// Types of the video editor's public surface, written from its uses (032's VideoEditCore/VideoEditSlave, the
// encryption muxer, 031's stop handler).
using System;

namespace VisioForge.Types
{
    /// <summary>
    /// The editor stopped: whether the job ran to its end.
    /// </summary>
    public class VideoEditStopEventArgs : EventArgs
    {
        public VideoEditStopEventArgs(bool successful)
        {
            Successful = successful;
        }

        public bool Successful { get; }
    }

    /// <summary>
    /// Which picture adjustments the video renderer supports.
    /// </summary>
    public class VFVideoRendererAdjustmentSupported
    {
        public VFVideoRendererAdjustmentSupported(bool brightness, bool contrast, bool hue, bool saturation)
        {
            Brightness = brightness;
            Contrast = contrast;
            Hue = hue;
            Saturation = saturation;
        }

        public bool Brightness { get; }

        public bool Contrast { get; }

        public bool Hue { get; }

        public bool Saturation { get; }
    }

    /// <summary>
    /// One stream of a WMV file to remux: the file, the stream's kind and its language code.
    /// </summary>
    public class VFVideoEditSDKWMVSourceStream
    {
        public string Filename { get; set; }

        public VFVideoEditSDKWMVSourceStreamType StreamType { get; set; }

        public string LocalCode { get; set; }
    }
}
