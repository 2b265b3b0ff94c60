// Pause, which no piece of the Core declared: written from the call proxies left for it (DeviceProxies'
// PauseFFMPEGOutput, SourceProxies' PauseMediaControl) as the counterpart of Resume (ResumeAndUpdate).
using System;
using System.Globalization;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Pauses preview or capture; Resume goes on.
        /// </summary>
        /// <returns>True if success, False otherwise</returns>
        public bool Pause()
        {
            try
            {
                if (mediaControl == null)
                {
                    logger?.Error("Unable to Pause. IMediaControl is null.");
                    return false;
                }

                int hr = PauseMediaControl(mediaControl);
                if (hr < 0)
                {
                    logger?.Error("Unable to Pause, HResult=" + hr.ToString("x8", CultureInfo.InvariantCulture));
                    return false;
                }

                if (ffmpegExeOutput != null)
                {
                    PauseFFMPEGOutput(ffmpegExeOutput);
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
                return false;
            }

            return true;
        }
    }
}
