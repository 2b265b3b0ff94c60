using System;
using System.Drawing;

namespace VisioForge.Types.Sources
{
    /// <summary>
    /// Custom video source interface
    /// </summary>
    public interface ICustomVideoSource
    {
        /// <summary>
        /// Video width
        /// </summary>
        int VideoWidth { get; set; }

        /// <summary>
        /// Video height
        /// </summary>
        int VideoHeight { get; set; }

        /// <summary>
        /// Video frame rate
        /// </summary>
        float VideoFrameRate { get; set; }

        /// <summary>
        /// Fill for frame callback. Called every time when VideoWidth x VideoHeight frame need to be filled
        /// </summary>
        /// <param name="buffer">Array for fill</param>
        void VideoFillBuffer(byte[] buffer);

        /// <summary>
        /// Video frame buffer callback
        /// </summary>
        event EventHandler<VideoFrameBufferEventArgs2> OnVideoBuffer;

        /// <summary>
        /// Get camera information (resolution and state)
        /// </summary>
        /// <param name="url">Camera URL (for wireless camera)</param>
        /// <param name="username">Camera user name (for wireless camera)</param>
        /// <param name="password">Camera password (for wireless camera)</param>
        /// <param name="error">Error (if any)</param>
        /// <param name="videoSize">Video resolution</param>
        /// <returns>True - if successful</returns>
        bool GetCameraInfo(string url, string username, string password, out string error, out Size videoSize);

        /// <summary>
        /// Start processing callback. For sample grabbers, need for Run()
        /// </summary>
        void Start();
    }
}
