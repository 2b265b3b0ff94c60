/*
 * Allocates and frees unmanaged arrays of a struct type with AllocHGlobal, sized as
 * Marshal.SizeOf(T) times elementCount. New leaves the memory unset, while NewAndInit zeroes it
 * byte by byte. Either pointer is released with Free, which calls FreeHGlobal.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VisioForge.VideoFingerPrinting
{
    static class VFPArrays
    {
        public static unsafe void* New<T>(int elementCount) where T : struct
        {
            var sizeOfT = Marshal.SizeOf(typeof(T));
            var requiredMemory = sizeOfT * elementCount;
            IntPtr p = Marshal.AllocHGlobal(requiredMemory);
            return p.ToPointer();
        }

        public static unsafe void* NewAndInit<T>(int elementCount) where T : struct
        {
            var sizeOfT = Marshal.SizeOf(typeof(T));
            var requiredMemory = sizeOfT * elementCount;
            IntPtr p = Marshal.AllocHGlobal(requiredMemory);
            byte* ptr = (byte*)p.ToPointer();
            for (int i = 0; i < requiredMemory; i++)
            {
                ptr[i] = 0;
            }
            return ptr;
        }

        /// <summary>
        /// size counts 8-byte ulong elements, so size 4 clears 32 bytes.
        /// </summary>
        public static unsafe void Memset0(ulong* ptr, int size)
        {
            for (int i = 0; i < size; i++)
            {
                ptr[i] = 0;
            }
        }

        public static unsafe void Free(void* pointerToUnmanagedMemory)
        {
            Marshal.FreeHGlobal(new IntPtr(pointerToUnmanagedMemory));
        }
    }
}
