using System;
using System.Drawing.Imaging;

namespace VisioForge.Types
{
    /// <summary>
    /// Video frame buffer event args: the frame stays in unmanaged memory and is passed by pointer
    /// </summary>
    public class VideoFrameBufferEventArgs2 : EventArgs
    {
        /// <summary>
        /// Creates frame args
        /// </summary>
        /// <param name="buffer">Frame data pointer</param>
        /// <param name="bufferLen">Frame data length in bytes</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        /// <param name="pixelFormat">Frame pixel format</param>
        /// <param name="startTime">Frame start time</param>
        /// <param name="stopTime">Frame stop time</param>
        /// <param name="updateData">Initial value of UpdateData</param>
        /// <param name="tag">Not kept: every caller passes string.Empty and nothing reads it</param>
        public VideoFrameBufferEventArgs2(IntPtr buffer, int bufferLen, int width, int height, PixelFormat pixelFormat, long startTime, long stopTime, ref bool updateData, string tag)
        {
            Buffer = buffer;
            BufferLen = bufferLen;
            Width = width;
            Height = height;
            PixelFormat = pixelFormat;
            StartTime = startTime;
            StopTime = stopTime;
            UpdateData = updateData;
        }

        /// <summary>
        /// Frame data pointer
        /// </summary>
        public IntPtr Buffer { get; private set; }

        /// <summary>
        /// Frame data length in bytes
        /// </summary>
        public int BufferLen { get; private set; }


        /// <summary>
        /// Frame width
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Frame height
        /// </summary>
        public int Height { get; private set; }

        /// <summary>
        /// Frame pixel format
        /// </summary>
        public PixelFormat PixelFormat { get; private set; }


        /// <summary>
        /// Frame start time
        /// </summary>
        public long StartTime { get; private set; }


        /// <summary>
        /// Frame stop time
        /// </summary>
        public long StopTime { get; private set; }

        /// <summary>
        /// Set by a handler that changed the frame data
        /// </summary>
        public bool UpdateData { get; set; }
    }
}
