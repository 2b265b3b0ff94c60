/*
 * Holds a CPU-readable 32-bit ARGB texture and its top surface, and copies the surface's pixels
 * into a caller's frame. Width and Height are read back from the surface description and are not
 * stored. GetData locks the whole surface, copies it with native memcpy and unlocks it. Dispose
 * releases the texture and then the surface.
 */
using SharpDX.Direct3D9;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    public class RenderTexture : IDisposable
    {
        public readonly Surface Surface;
        public readonly Texture Texture;
        [DllImport("msvcrt.dll", EntryPoint="memcpy", CallingConvention=CallingConvention.Cdecl)]
        public static extern IntPtr memcpy(IntPtr dest, IntPtr src, uint count);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderTexture(Device device, int width, int height)
        {
            // SystemMemory pool with one mip level keeps the surface lockable from the CPU, at
            // four bytes per pixel.
            Texture = new Texture(device, width, height, 1, Usage.None, Format.A8R8G8B8, Pool.SystemMemory);
            Surface = Texture.GetSurfaceLevel(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DXFrame GetData(DXFrame inFrame)
        {
            SharpDX.DataRectangle rectangle = this.Surface.LockRectangle(new SharpDX.Rectangle(0, 0, this.Width, this.Height), LockFlags.None);
            // Copies Pitch times Height bytes, row padding included. A 640 by 480 surface with a
            // pitch of 2560 copies 1,228,800 bytes, so the buffer at inFrame.Data must hold at
            // least that many.
            memcpy(inFrame.Data, rectangle.DataPointer, (uint) (rectangle.Pitch * this.Height));
            // Unlocks right after the copy so the surface is not left locked.
            this.Surface.UnlockRectangle();
            return inFrame;
        }

        public bool disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reports only the surface's state, not the texture's.
                return this.Surface.IsDisposed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static explicit operator Texture(RenderTexture rt)
        {
            return rt.Texture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static explicit operator Surface(RenderTexture rt)
        {
            return rt.Surface;
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Surface.Description.Width;
            }
        }

        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Surface.Description.Height;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // The IsDisposed checks make repeated Dispose calls harmless, since each object is
            // released at most once.
            if (!this.Texture.IsDisposed)
            {
                this.Texture.Dispose();
            }
            if (!this.Surface.IsDisposed)
            {
                this.Surface.Dispose();
            }
        }
    }
}
