// Stands in for the Direct3D 9 declarations that go with DirectShowLib (namespace DirectShowLib.DirectX): the
// device the on-screen display draws its layers through. Direct3D is a Windows host that this machine lacks:
// the device here is plain memory, its surfaces hold the pixels copied into them and show nothing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DirectShowLib.DirectX
{
    public enum D3DDEVTYPE
    {
        Hal = 1,
        Ref = 2,
        Sw = 3,
    }

    [Flags]
    public enum CreateFlags
    {
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40,
    }

    public enum D3DFORMAT
    {
        Unknown = 0,
        A8R8G8B8 = 21,
        X8R8G8B8 = 22,
    }

    public enum D3DPOOL
    {
        Default = 0,
        Managed = 1,
        SystemMem = 2,
    }

    public enum D3DSWAPEFFECT
    {
        Discard = 1,
        Flip = 2,
        Copy = 3,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct D3DDISPLAYMODE
    {
        public int Width;
        public int Height;
        public int RefreshRate;
        public D3DFORMAT Format;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct D3DPRESENT_PARAMETERS
    {
        public int BackBufferWidth;
        public int BackBufferHeight;
        public D3DFORMAT BackBufferFormat;
        public D3DSWAPEFFECT SwapEffect;
        public IntPtr hDeviceWindow;
        public bool Windowed;
    }

    public interface IDirect3D9
    {
        int GetAdapterDisplayMode(uint adapter, out D3DDISPLAYMODE mode);

        int CreateDevice(uint adapter, D3DDEVTYPE deviceType, IntPtr focusWindow, CreateFlags behaviorFlags, ref D3DPRESENT_PARAMETERS presentationParameters, out object returnedDeviceInterface);
    }

    public interface IDirect3DDevice9
    {
        int CreateOffscreenPlainSurface(uint width, uint height, D3DFORMAT format, D3DPOOL pool, out object surface, object sharedHandle);
    }

    public interface IDirect3DSurface9
    {
    }

    public static class Direct3D
    {
        /// <summary>The Direct3D 9 object; any SDK version is taken.</summary>
        public static IDirect3D9 Direct3DCreate9(int sdkVersion)
        {
            return new MemoryDirect3D();
        }

        /// <summary>Copies the bitmap's pixels (32-bit ARGB) into the surface.</summary>
        public static void FillD3DSurfaceFromBitmap(IDirect3DSurface9 surface, ref Bitmap bitmap)
        {
            var target = (MemorySurface)surface;
            var width = Math.Min(target.Width, bitmap.Width);
            var height = Math.Min(target.Height, bitmap.Height);
            var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (var y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + (y * data.Stride), target.Pixels, y * target.Width, width);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        private sealed class MemoryDirect3D : IDirect3D9
        {
            public int GetAdapterDisplayMode(uint adapter, out D3DDISPLAYMODE mode)
            {
                var bounds = Screen.PrimaryScreen != null ? Screen.PrimaryScreen.Bounds : Rectangle.Empty;
                mode = new D3DDISPLAYMODE { Width = bounds.Width, Height = bounds.Height, RefreshRate = 60, Format = D3DFORMAT.X8R8G8B8 };
                return 0;
            }

            public int CreateDevice(uint adapter, D3DDEVTYPE deviceType, IntPtr focusWindow, CreateFlags behaviorFlags, ref D3DPRESENT_PARAMETERS presentationParameters, out object returnedDeviceInterface)
            {
                returnedDeviceInterface = new MemoryDevice();
                return 0;
            }
        }

        private sealed class MemoryDevice : IDirect3DDevice9
        {
            public int CreateOffscreenPlainSurface(uint width, uint height, D3DFORMAT format, D3DPOOL pool, out object surface, object sharedHandle)
            {
                surface = new MemorySurface((int)width, (int)height);
                return 0;
            }
        }

        private sealed class MemorySurface : IDirect3DSurface9
        {
            public MemorySurface(int width, int height)
            {
                Width = width;
                Height = height;
                Pixels = new int[width * height];
            }

            public int Width { get; }

            public int Height { get; }

            public int[] Pixels { get; }
        }
    }
}
