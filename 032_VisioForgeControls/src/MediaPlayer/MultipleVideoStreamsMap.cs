using System;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// One extra video stream shown in a window of its own: the stream, the window and its size, and the renderer
    /// the core creates for it (Multiple_Video_Streams_Mappings_Add).
    /// </summary>
    public class MultipleVideoStreamsMap
    {
        public MultipleVideoStreamsMap(int streamIndex, IntPtr screenHandle, int screenWidth, int screenHeight)
        {
            StreamIndex = streamIndex;
            ScreenHandle = screenHandle;
            ScreenWidth = screenWidth;
            ScreenHeight = screenHeight;
        }

        public int StreamIndex { get; }

        public IntPtr ScreenHandle { get; }

        public int ScreenWidth { get; }

        public int ScreenHeight { get; }

        public DSVideoRendererBase Screen { get; set; }
    }

    public sealed partial class MediaPlayerSlave
    {
        /// <summary>
        /// The slave's map of an extra video stream: its renderer is the older screen class (DSScreen).
        /// </summary>
        public class MultipleVideoStreamsMap
        {
            public MultipleVideoStreamsMap(int streamIndex, IntPtr screenHandle, int screenWidth, int screenHeight)
            {
                StreamIndex = streamIndex;
                ScreenHandle = screenHandle;
                ScreenWidth = screenWidth;
                ScreenHeight = screenHeight;
            }

            public int StreamIndex { get; }

            public IntPtr ScreenHandle { get; }

            public int ScreenWidth { get; }

            public int ScreenHeight { get; }

            public DSScreen Screen { get; set; }
        }
    }
}
