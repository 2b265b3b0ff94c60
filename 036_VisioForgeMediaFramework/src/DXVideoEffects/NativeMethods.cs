/*
 * Declares the data passed to a native DirectX video filter library and wraps its entry points, so
 * callers need not pick the 32-bit or 64-bit build themselves. Each wrapper tests a process
 * bitness flag computed once and forwards its arguments unchanged to NativeMethods86 or
 * NativeMethods64. A filter chain is an array of FilterDescription unions whose members all begin
 * with a FilterType, so that first field tells which member's layout the values follow. The array
 * goes to a transform call together with the IntPtr handle an initialize call returns, and the
 * shutdown call takes the same kind of handle.
 */
namespace VisioForge.MediaFramework.DXVideoEffects;

#pragma warning disable SYSLIB1054 // Use 'DllImportAttribute' instead of 'GeneratedDllImportAttribute' to generate P/Invoke marshalling code at compile time
#pragma warning disable SA1300 // Element should begin with upper-case letter

using System;
using System.Runtime.InteropServices;

public abstract class NativeMethods
{
    /// <summary>
    /// Evaluated once when the class is initialised; IntPtr.Size is 4 only in a 32-bit process, so
    /// each call costs one branch to reach the matching build.
    /// </summary>
    private static readonly bool is32BitProcess = IntPtr.Size == 4;

    #region Struct Definitions

    /// <summary>
    /// Every member sits at offset 0, so the struct is a union as large as its biggest member: a
    /// 4-byte FilterType plus five floats, as in Dummy and ChromaKey. Because each member begins
    /// with its Type, writing any member sets the Type the others read.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct FilterDescription
    {
        [FieldOffset(0)]
        public Dummy Dummy;

        [FieldOffset(0)]
        public Sharpen Sharpen;

        /// <summary>
        /// Typed as Darkness, whose layout, a FilterType and one float, is the same as that of
        /// Saturation.
        /// </summary>
        [FieldOffset(0)]
        public Darkness Saturation;

        [FieldOffset(0)]
        public Pixelate Pixelate;

        [FieldOffset(0)]
        public OldMovie OldMovie;

        [FieldOffset(0)]
        public NightVision NightVision;

        [FieldOffset(0)]
        public Monochrome Monochrome;

        [FieldOffset(0)]
        public Invert Invert;

        [FieldOffset(0)]
        public Greyscale Greyscale;

        [FieldOffset(0)]
        public Emboss Emboss;

        [FieldOffset(0)]
        public DirectionalBlur DirectionalBlur;

        [FieldOffset(0)]
        public Denoise Denoise;

        [FieldOffset(0)]
        public DeinterlaceBlend DeinterlaceBlend;

        [FieldOffset(0)]
        public Darkness Darkness;

        [FieldOffset(0)]
        public Contrast Contrast;

        [FieldOffset(0)]
        public Contour Contour;

        [FieldOffset(0)]
        public Brightness Brightness;

        [FieldOffset(0)]
        public Blur Blur;

        [FieldOffset(0)]
        public EquiRectangular360 EquiRectangular360;

        [FieldOffset(0)]
        public EquiAngularCubemap360 EquiAngularCubemap360;

        [FieldOffset(0)]
        public ChromaKey ChromaKey;
    }

    /// <summary>
    /// Each parameter struct begins with its FilterType and adds float fields in declaration order,
    /// which is the order they occupy in the union. Filters marked as taking no parameters carry
    /// the Type alone.
    /// </summary>
    public struct Sharpen
    {
        public FilterType Type;
    }

    public struct Saturation
    {
        public FilterType Type;

        public float Amount;
    }

    public struct Pixelate
    {
        public FilterType Type;

        public float BrickCountsX;

        public float BrickCountsY;

        public float BrickOffset;
    }

    public struct OldMovie
    {
        public FilterType Type;
    }

    public struct NightVision
    {
        public FilterType Type;
    }

    public struct Monochrome
    {
        public FilterType Type;

        public float Red;

        public float Green;

        public float Blue;
    }

    public struct Invert
    {
        public FilterType Type;
    }

    public struct Greyscale
    {
        public FilterType Type;
    }

    public struct Emboss
    {
        public FilterType Type;

        public float EmbossWidth;

        public float Amount;
    }

    public struct DirectionalBlur
    {
        public FilterType Type;

        public float Amount;

        public float Angle;
    }

    public struct Denoise
    {
        public FilterType Type;
    }

    public struct DeinterlaceBlend
    {
        public FilterType Type;
    }

    public struct Darkness
    {
        public FilterType Type;

        public float Amount;
    }

    public struct Contrast
    {
        public FilterType Type;

        public float Amount;
    }

    public struct Contour
    {
        public FilterType Type;
    }

    public struct Brightness
    {
        public FilterType Type;

        public float Amount;
    }

    public struct Blur
    {
        public FilterType Type;

        public float Amount;
    }

    /// <summary>
    /// Dummy lays out the five float slots generically as Value0 to Value4, so any filter's
    /// parameters can be written by position. For example, ChromaKey's ThresholdSensitivity lands
    /// in Value0 and ColorToReplaceBlue in Value4.
    /// </summary>
    public struct Dummy
    {
        public FilterType Type;

        public float Value0;

        public float Value1;

        public float Value2;

        public float Value3;

        public float Value4;
    }

    /// <summary>
    /// The two 360 projection structs share one layout of yaw, pitch, roll and field of view.
    /// </summary>
    public struct EquiRectangular360
    {
        public FilterType Type;

        public float Yaw;

        public float Pitch;

        public float Roll;

        public float Fov;
    }

    public struct EquiAngularCubemap360
    {
        public FilterType Type;

        public float Yaw;

        public float Pitch;

        public float Roll;

        public float Fov;
    }

    public struct ChromaKey
    {
        public FilterType Type;

        public float ThresholdSensitivity;

        public float Smoothing;

        public float ColorToReplaceRed;

        public float ColorToReplaceGreen;

        public float ColorToReplaceBlue;
    }

    #endregion

    #region Enum Definitions

    /// <summary>
    /// The first twenty names run from 0 for FilterType_Sharpen to 19 for FilterType_ChromaKey by
    /// implicit increment. Inserting a name among them would renumber every later value and the
    /// aliases defined from them. The trailing comments mark types whose parameter struct holds
    /// only the Type.
    /// </summary>
    public enum FilterType
    {
        FilterType_Sharpen = 0,  // No parameters
        FilterType_Saturation,
        FilterType_Pixelate,
        FilterType_OldMovie,     // No parameters
        FilterType_NightVision,  // No parameters
        FilterType_Monochrome,
        FilterType_Invert,       // No parameters
        FilterType_Greyscale,    // No parameters
        FilterType_Emboss,
        FilterType_DirectionalBlur,
        FilterType_Denoise,  // No parameters
        FilterType_DeinterlaceBlend,  // No parameters
        FilterType_Darkness,
        FilterType_Contrast,
        FilterType_Contour,  // No parameters
        FilterType_Brightness,
        FilterType_Blur,
        FilterType_EquiRectangular360,
        FilterType_EquiAngularCubemap360,
        FilterType_ChromaKey,

        // The names the effects processor uses, each the same number as the entry above.
        Sharpen = FilterType_Sharpen,
        Saturation = FilterType_Saturation,
        PixelateCentered = FilterType_Pixelate,
        OldMovie = FilterType_OldMovie,
        NightVision = FilterType_NightVision,
        MonoChrome = FilterType_Monochrome,
        Invert = FilterType_Invert,
        Greyscale = FilterType_Greyscale,
        Emboss = FilterType_Emboss,
        DirectionalBlur = FilterType_DirectionalBlur,
        Denoise = FilterType_Denoise,
        DeinterlaceBlender = FilterType_DeinterlaceBlend,
        Darkness = FilterType_Darkness,
        Contrast = FilterType_Contrast,
        SimplexContour = FilterType_Contour,
        Brightness = FilterType_Brightness,
        GaussianBlur = FilterType_Blur,
        EquiRectangular360 = FilterType_EquiRectangular360,
        EquiAngularCubemap360 = FilterType_EquiAngularCubemap360,
        ChromaKey = FilterType_ChromaKey,
    }
    #endregion

    #region Methods

    /// <summary>
    /// Returns the native IntPtr handle for one source size and one destination size, passing the
    /// four sizes through unchanged.
    /// </summary>
    public static IntPtr DirectXFilters_InitializeHandle(uint source_width, uint source_height, uint destionation_width, uint destionation_height)
    {
        return is32BitProcess ? NativeMethods86.DirectXFilters_InitializeHandle(source_width, source_height, destionation_width, destionation_height) : NativeMethods64.DirectXFilters_InitializeHandle(source_width, source_height, destionation_width, destionation_height);
    }

    /// <summary>
    /// Same as the single-source form but takes two source sizes, matching the two source buffers
    /// of TransformHandleDescription2.
    /// </summary>
    public static IntPtr DirectXFilters_InitializeHandle2(uint sourceWidth0, uint sourceHeight0, uint sourceWidth1, uint sourceHeight1, uint destinationWidth, uint destinationHeight)
    {
        return is32BitProcess ? NativeMethods86.DirectXFilters_InitializeHandle2(sourceWidth0, sourceHeight0, sourceWidth1, sourceHeight1, destinationWidth, destinationHeight) : NativeMethods64.DirectXFilters_InitializeHandle2(sourceWidth0, sourceHeight0, sourceWidth1, sourceHeight1, destinationWidth, destinationHeight);
    }

    /// <summary>
    /// Forwards the handle, the filter array, filter_size and the source and destination buffer
    /// pointers unchanged, and returns the native int result.
    /// </summary>
    public static int DirectXFilters_TransformHandleDescription(IntPtr handle, FilterDescription[] filters, uint filter_size, IntPtr sourceMemory, IntPtr destinationMemory)
    {
        return is32BitProcess ? NativeMethods86.DirectXFilters_TransformHandleDescription(handle, filters, filter_size, sourceMemory, destinationMemory) : NativeMethods64.DirectXFilters_TransformHandleDescription(handle, filters, filter_size, sourceMemory, destinationMemory);
    }

    /// <summary>
    /// Same as the single-source transform but with two source buffers, for a handle set up with
    /// two source sizes.
    /// </summary>
    public static int DirectXFilters_TransformHandleDescription2(IntPtr handle, FilterDescription[] filters, uint filter_size, IntPtr sourceMemory0, IntPtr sourceMemory1, IntPtr destinationMemory)
    {
        return is32BitProcess ? NativeMethods86.DirectXFilters_TransformHandleDescription2(handle, filters, filter_size, sourceMemory0, sourceMemory1, destinationMemory) : NativeMethods64.DirectXFilters_TransformHandleDescription2(handle, filters, filter_size, sourceMemory0, sourceMemory1, destinationMemory);
    }

    /// <summary>
    /// Returns the native int result of shutting down the handle.
    /// </summary>
    public static int DirectXFilters_ShutdownHandle(IntPtr handle)
    {
        return is32BitProcess ? NativeMethods86.DirectXFilters_ShutdownHandle(handle) : NativeMethods64.DirectXFilters_ShutdownHandle(handle);
    }

    #endregion
}
