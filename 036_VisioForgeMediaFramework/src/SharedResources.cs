namespace VisioForge.MediaFramework
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Images the SDK draws itself. The unregistered-version mark is one of the SDK's hidden resources:
    /// it is not part of the sources and is not decoded here, so the mark is an empty (black) 120 x 30
    /// RGB24 block of the same size.
    /// </summary>
    public static partial class SharedResources
    {
        private static IntPtr tvMatrix;

        public static IntPtr TVMatrix()
        {
            if (tvMatrix == IntPtr.Zero)
            {
                int size = 120 * 30 * 3;
                tvMatrix = Marshal.AllocHGlobal(size);
                Marshal.Copy(new byte[size], 0, tvMatrix, size);
            }

            return tvMatrix;
        }
    }
}
