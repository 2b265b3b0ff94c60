using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.VFP
{
    /// <summary>
    /// Helpers class used to make pointer arithmetic and declaration easier (basic C like semantics)
    /// </summary>
    internal static class Arrays
    {
        /// <summary>
        /// Support method for dynamically allocated common types such as int[3]
        /// </summary>
        /// <typeparam name="T">T is the value type we want to marshal</typeparam>
        /// <param name="elementCount">The number of elements we want to allocated</param>
        /// <returns>An unmanaged pointer to our array</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void* New<T>(int elementCount) where T : struct
        {
            // Marshal.SizeOf gives the marshaled size of T, which can differ from sizeof(T) for
            // structs with marshaling attributes. The block is not zeroed, so callers must write
            // every element before reading it.
            return Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)) * elementCount).ToPointer();
        }

        /// <summary>
        /// Support method for dynamically allocated common types (and structs) such as int[32] and allocates zeroed memory
        /// </summary>
        /// <typeparam name="T">T is the value type we want to marshal</typeparam>
        /// <param name="elementCount">The number of elements we want to allocated</param>
        /// <returns>An unmanaged pointer to our array</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void* NewAndInit<T>(int elementCount) where T : struct
        {
            // The product is computed in int, so a large elementCount can overflow; a negative
            // total makes AllocHGlobal throw. Example: 4-byte ints with elementCount 3 give 12
            // bytes.
            int sizeToAlloc = Marshal.SizeOf(typeof(T)) * elementCount;
            byte* p = (byte*)Marshal.AllocHGlobal(sizeToAlloc).ToPointer();
            // Clears one byte at a time across the whole block, so any T and any byte count are
            // covered.
            for (int i = 0; i < sizeToAlloc; i++)
            {
                p[i] = 0;
            }
            return p;
        }

        /// <summary>
        /// Fills a specified 64 bit array with value 0.
        /// </summary>
        /// <param name="ptr">A pointer to the memory that will be zeroed out</param>
        /// <param name="size">The total size of the memory</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void Memset0(ulong* ptr, int size)
        {
            // size counts 64-bit elements, not bytes: size 4 clears 32 bytes. Zero or a negative
            // size writes nothing.
            for (var i = 0; i < size; i++)
            {
                ptr[i] = 0;
            }
        }

        /// <summary>
        /// Frees the memory pointed by pointerToUnmanagedMemory
        /// </summary>
        /// <param name="pointerToUnmanagedMemory">Handle to the unmanaged memory that will be freed</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void Free(void* pointerToUnmanagedMemory)
        {
            // Pointers to free must come from New or NewAndInit, since both allocate with
            // AllocHGlobal.
            Marshal.FreeHGlobal(new IntPtr(pointerToUnmanagedMemory));
        }
    }
}
