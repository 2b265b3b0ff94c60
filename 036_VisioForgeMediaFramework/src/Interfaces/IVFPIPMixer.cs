namespace VisioForge.MediaFramework.Interfaces
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Settings interface of the picture-in-picture mixer filter: one layer per input (layer 0 is the
    /// main video), the output frame, and the chroma key of the upper layers.
    /// </summary>
    [ComImport]
    [Guid("d1696ac8-60d3-39c6-8294-27f1a0ffd71c")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFPIPMixer
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetLayerSettings(int index, int transparency, [MarshalAs(UnmanagedType.Bool)] bool enabled, [MarshalAs(UnmanagedType.Bool)] bool flipX, [MarshalAs(UnmanagedType.Bool)] bool flipY, [MarshalAs(UnmanagedType.Bool)] bool stretch);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetLayerPosition(int index, int left, int top, int width, int height);

        /// <summary>
        /// Output size, background (RGB colour and an optional picture file), frame rate and resize
        /// quality.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOutputSettings(int width, int height, int backgroundColor, [MarshalAs(UnmanagedType.LPWStr)] string backgroundImage, double frameRate, int resizeQuality);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetChromaKey([MarshalAs(UnmanagedType.Bool)] bool enabled, int color, int tolerance1, int tolerance2);

        /// <summary>
        /// Mixes the inputs as they arrive instead of in step with the main video.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetRenderingMode(int mode);
    }
}
