/*
 * Two data holders. VideoClipSettings keeps a clip's label, timing, stretch mode, layer and size
 * through get/set pairs. NativeFrameBuffer links an image file path, offset and size to an
 * unmanaged pixel buffer. LoadFrameIntoBuffer fills that buffer from the file, and ReleaseBuffer
 * frees it. The class has no finalizer, so callers must call ReleaseBuffer when they are done.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using VisioForge.Shared.MFP;

namespace VideoClips
{
    /// <summary>
    /// Start, end and duration are stored separately, and nothing checks that they agree.
    /// </summary>
    internal class VideoClipSettings
    {
        private string label;

        private long startTime;

        private long endTime;

        private long duration;

        private VisioForge.Types.VFVideoEditStretchMode stretchMode;

        private int layer;

        public string GetLabel()
        {
            return label;
        }

        public void SetLabel(string value)
        {
            label = value;
        }

        public long GetStartTime()
        {
            return startTime;
        }

        public void SetStartTime(long value)
        {
            startTime = value;
        }

        public long GetEndTime()
        {
            return endTime;
        }

        public void SetEndTime(long value)
        {
            endTime = value;
        }

        public long GetDuration()
        {
            return duration;
        }

        public void SetDuration(long value)
        {
            duration = value;
        }

        public VisioForge.Types.VFVideoEditStretchMode GetStretchMode()
        {
            return stretchMode;
        }

        public void SetStretchMode(VisioForge.Types.VFVideoEditStretchMode value)
        {
            stretchMode = value;
        }

        public int GetLayer()
        {
            return layer;
        }

        public void SetLayer(int value)
        {
            layer = value;
        }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}

namespace BitmapBuffers
{
    internal class NativeFrameBuffer
    {
        private long offset;

        private long size;

        private string filePath;

        /// <summary>
        /// IntPtr.Zero means no buffer is held. A non-zero value is COM task memory that this
        /// instance must free.
        /// </summary>
        private IntPtr buffer;

        public NativeFrameBuffer(string filePath, long offset, long size)
        {
            SetFilePath(filePath);
            SetOffset(offset);
            SetSize(size);
        }

        public long GetOffset()
        {
            return offset;
        }

        public void SetOffset(long value)
        {
            offset = value;
        }

        public long GetSize()
        {
            return size;
        }

        public void SetSize(long value)
        {
            size = value;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void SetFilePath(string value)
        {
            filePath = value;
        }

        public IntPtr GetBuffer()
        {
            return buffer;
        }

        public void SetBuffer(IntPtr value)
        {
            buffer = value;
        }

        public bool HasBuffer()
        {
            return GetBuffer() != IntPtr.Zero;
        }

        public bool LoadFrameIntoBuffer(int width, int height)
        {
            // A missing file returns false and leaves any buffer already held untouched.
            if (!File.Exists(GetFilePath()))
            {
                return false;
            }

            // Frees the previous block first, so loading again does not leak it.
            ReleaseBuffer();
            // Three bytes per 24-bit pixel. For example, 640 by 480 gives 921,600 bytes.
            SetBuffer(Marshal.AllocCoTaskMem(width * height * 3));

            Bitmap bitmap = new Bitmap(GetFilePath());
            ImageHelper.BitmapToIntPtr(bitmap, GetBuffer(), width, height, PixelFormat.Format24bppRgb);
            // Disposing releases the lock that the Bitmap constructor holds on the file.
            bitmap.Dispose();

            return GetBuffer() != IntPtr.Zero;
        }

        public void ReleaseBuffer()
        {
            // The guard and the reset to zero mean a second call does nothing.
            if (GetBuffer() != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(GetBuffer());
                SetBuffer(IntPtr.Zero);
            }
        }
    }
}
