/*
 * Declares the interop surface for a native DirectX filter library: a filter-type enum, small
 * parameter structs, and a union-style description that packs one filter's settings into a fixed
 * block. Handle-based calls go through wrappers that pick the 32-bit or 64-bit binding class from
 * the process pointer size, which the static constructor records once. The pointer from
 * DirectXFilters_InitializeHandle is what the transform and shutdown wrappers take as their handle
 * argument, and arrays of FilterDescription carry the filter settings into the transform call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.DXVideoEffects.DX11
{
    /// <summary>
    /// DirectX Video Effects SDK (x86, x64)
    /// </summary>
    public abstract class NativeMethods
    {
        /// <summary>
        /// True only in a 32-bit process; each handle wrapper reads it to choose between
        /// NativeMethods86 and NativeMethods64.
        /// </summary>
        private static bool isAnyCPUx86;

        /// <summary>
        /// FilterType
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// Members take implicit values from zero in declaration order, so FilterType_Sharpen
            /// is 0 and FilterType_Blur is 16.
            /// </summary>
            FilterType_Sharpen,
            FilterType_Saturation,
            FilterType_Pixelate,
            FilterType_OldMovie,
            FilterType_NightVision,
            FilterType_Monochrome,
            FilterType_Invert,
            FilterType_Greyscale,
            FilterType_Emboss,
            FilterType_DirectionalBlur,
            FilterType_Denoise,
            FilterType_DeinterlaceBlend,
            FilterType_Darkness,
            FilterType_Contrast,
            FilterType_Contour,
            FilterType_Brightness,
            FilterType_Blur
        };


#pragma warning disable 0169, 0649

        /// <summary>
        /// One int plus three floats gives 4 + 3 × 4 = 16 bytes, the largest size among these
        /// structs, shared with Pixelate and Monochrome.
        /// </summary>
        public struct Dummy
        {
            /// <summary>
            /// Every parameter struct starts with this int, so whichever view of FilterDescription
            /// is written, the same four bytes at offset 0 hold the type.
            /// </summary>
            public int Type;
            public float Value0;
            public float Value1;
            public float Value2;
        };

        public struct Pixelate
        {
            public int Type;
            public float BrickCountsX;
            public float BrickCountsY;
            public float BrickOffset;
        };

        public struct Monochrome
        {
            public int Type;
            public float Red;
            public float Green;
            public float Blue;
        };

        public struct Emboss
        {
            public int Type;
            public float EmbossWidth;
            public float Amount;
        };

        public struct DirectionalBlur
        {
            public int Type;
            public float Amount;
            public float Angle;
        };

        public struct Blur
        {
            public int Type;
            public float Amount;
        };

        public struct Contrast
        {
            public int Type;
            public float Amount;
        };

        public struct Brightness
        {
            public int Type;
            public float Amount;
        };

        public struct Darkness
        {
            public int Type;
            public float Amount;
        };

        public struct Saturation
        {
            public int Type;
            public float Amount;
        };

        public struct Sharpen
        {
            public int Type;
        };

        public struct Greyscale
        {
            public int Type;
        };

        public struct Contour
        {
            public int Type;
        };

        public struct NightVision
        {
            public int Type;
        };

        public struct DeinterlaceBlend
        {
            public int Type;
        };

        public struct Denoise
        {
            public int Type;
        };

        public struct OldMovie
        {
            public int Type;
        };

        public struct Invert
        {
            public int Type;
        };

        /// <summary>
        /// With every field at offset 0 this behaves like a C union: all views share the same
        /// bytes, so writing one overwrites what the others read. Its size is that of the largest
        /// view, 16 bytes, so an array of these has a fixed stride.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FilterDescription
        {
            [FieldOffset(0)]
            public Dummy Dummy;
            [FieldOffset(0)]
            public Darkness Saturation;
            [FieldOffset(0)]
            public Monochrome Monochrome;
            [FieldOffset(0)]
            public Pixelate Pixelate;
            [FieldOffset(0)]
            public DirectionalBlur DirectionalBlur;
            [FieldOffset(0)]
            public Blur Blur;
            [FieldOffset(0)]
            public Brightness Brightness;
            [FieldOffset(0)]
            public Darkness Darkness;
            [FieldOffset(0)]
            public Contrast Contrast;
            [FieldOffset(0)]
            public Sharpen Sharpen;
            [FieldOffset(0)]
            public Emboss Emboss;
            [FieldOffset(0)]
            public Greyscale Greyscale;
            [FieldOffset(0)]
            public Contour Contour;
            [FieldOffset(0)]
            public NightVision NightVision;
            [FieldOffset(0)]
            public DeinterlaceBlend DeinterlaceBlend;
#pragma warning restore 0169, 0649
            [FieldOffset(0)]
            public Denoise Denoise;
            [FieldOffset(0)]
            public OldMovie OldMovie;
            [FieldOffset(0)]
            public Invert Invert;
        };

        /// <summary>
        /// Bound directly to the library by name, so unlike the handle wrappers it does no 32-bit
        /// or 64-bit dispatch.
        /// </summary>
        [DllImport("directx-filters-dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_Sharpen(uint width, uint height, IntPtr sourceMemory, IntPtr destinationMemory);

        [DllImport("directx-filters-dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_Brightness(uint width, uint height, IntPtr sourceMemory, IntPtr destinationMemory, float amount);

        /// <summary>
        /// Returns the handle produced by whichever binding matches the process bitness, for the
        /// given frame width and height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr DirectXFilters_InitializeHandle(uint width, uint height)
        {
            if (isAnyCPUx86)
            {
                return NativeMethods86.DirectXFilters_InitializeHandle(width, height);
            }

            return NativeMethods64.DirectXFilters_InitializeHandle(width, height);
        }

        /// <summary>
        /// The filters array and the filter_size count go through unchanged to the selected
        /// binding, along with the source and destination buffers, and its integer result is
        /// returned as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int DirectXFilters_TransformHandleDescription(IntPtr handle, FilterDescription[] filters, uint filter_size, IntPtr sourceMemory, IntPtr destinationMemory)
        {
            if (isAnyCPUx86)
            {
                return NativeMethods86.DirectXFilters_TransformHandleDescription(handle, filters, filter_size, sourceMemory, destinationMemory);
            }
            return NativeMethods64.DirectXFilters_TransformHandleDescription(handle, filters, filter_size, sourceMemory, destinationMemory);
        }

        /// <summary>
        /// Passes the handle to the matching binding and returns that binding's integer result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int DirectXFilters_ShutdownHandle(IntPtr handle)
        {
            if (isAnyCPUx86)
            {
                return NativeMethods86.DirectXFilters_ShutdownHandle(handle);
            }
            return NativeMethods64.DirectXFilters_ShutdownHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static NativeMethods()
        {
            // The runtime runs this before any static member is used, so the flag is set before
            // the first dispatch; IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one.
            isAnyCPUx86 = IntPtr.Size == 4;
        }
    }
}
