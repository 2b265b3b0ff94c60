/*
 * Declares a COM interface through which managed code configures a native muxer and drives its
 * separate-capture mode. The configuration calls set the video and audio encoder settings, the
 * muxer type, the HLS settings and an error callback. The other calls switch separate capture on,
 * start, stop and pause it, and begin a new output file. Every method uses PreserveSig, so each
 * returns the raw HRESULT as an int instead of throwing, and callers must check it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using VisioForge.Types;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// The interface is reached by querying a COM object for this GUID, and the declaration order
    /// of its methods fixes their vtable slots. The callback delegate is marshaled as a function
    /// pointer, so it has to stay referenced for as long as native code may call it.
    /// </summary>
    [ComImport]
    [SuppressUnmanagedCodeSecurity]
    [Guid("3D7A8BA3-AB22-44E2-9CF1-6F98F4CBACEC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFMuxConfig
    {
        // Set video encoder settings
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetVideoEncoderSettings(VFMFVideoEncoderSettings settings);

        // Set audio encoder settings
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAudioEncoderSettings(VFMFAudioEncoderSettings settings);

        // Set error callback
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetErrorCallback([MarshalAs(UnmanagedType.FunctionPtr)] ERRORCALLBACK callback);

        // Set muxer type
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetMuxer(VFMFMuxer muxer);

        // Set HLS muxer parameters
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetHLSMuxerSettings(VFHLSSettings settings);

        // Enable mode
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCaptureSetMode([MarshalAs(UnmanagedType.Bool)] bool enable, [MarshalAs(UnmanagedType.Bool)] bool autostart);

        // Start capture
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCaptureStart();

        // Stop capture
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCaptureStop();

        // Start new file
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCaptureStartNewFile([MarshalAs(UnmanagedType.LPWStr)] string filename);

        // Pause
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCapturePause();

        // Resume
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SeparateCaptureResume();
    }
}
