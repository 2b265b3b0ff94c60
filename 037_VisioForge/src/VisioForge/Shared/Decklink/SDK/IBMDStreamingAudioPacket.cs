/*
 * Declares a vtable binding for a streaming audio packet that reports its codec, payload size,
 * data pointer, play time and packet index.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.SDK
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("D9EB5902-1AD2-43F4-9E2C-3CFA50B5EE19")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDStreamingAudioPacket
    {
        /// <summary>
        /// With PreserveSig, these two return the native value directly rather than an HRESULT that
        /// would be converted into an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        _BMDStreamingAudioCodec GetCodec();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        int GetPayloadSize();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBytes(out nint buffer);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPlayTime([In] ulong requestedTimeScale, out ulong playTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPacketIndex(out uint packetIndex);
    }
}
