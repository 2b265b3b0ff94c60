using System;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    /// <summary>
    /// One RGB32 frame in memory handed to the DirectX 9 effect processor.
    /// </summary>
    public class DXFrame
    {
        public DXFrame(IntPtr data, int dataSize, int width, int height)
        {
            this.Data = data;
            this.DataSize = dataSize;
            this.Width = width;
            this.Height = height;
        }

        public IntPtr Data { get; private set; }

        public int DataSize { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
