/*
 * Gives managed code a scope over a native RTCP view of a GstBuffer. Map allocates a zeroed
 * unmanaged struct the size of RTCPBuffer, has the native library map the buffer into it, and
 * returns a scope that owns that memory. The packet methods share one helper that fills a
 * temporary zeroed packet struct through a native call and hands it to RTCPPacket.New. Unmap ends
 * the mapping once, and Dispose unmaps if needed and then frees the struct, so all packet and
 * count calls belong before Dispose.
 */
namespace Gst.Rtp
{
    using System;
    using System.Runtime.InteropServices;

    using GLib;
    using Gst;

    /// <summary>
    /// C#-managed owning handle around <c>GstRTCPBuffer</c> and the mapped-buffer lifecycle.
    /// </summary>
    public sealed class RTCPBufferScope : IDisposable
    {
        [DllImport("gstrtp-1.0-0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gst_rtcp_buffer_map(IntPtr buffer, int flags, IntPtr rtcp);

        [DllImport("gstrtp-1.0-0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gst_rtcp_buffer_unmap(IntPtr rtcp);

        [DllImport("gstrtp-1.0-0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gst_rtcp_buffer_add_packet(IntPtr rtcp, int type, IntPtr packet);

        [DllImport("gstrtp-1.0-0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gst_rtcp_buffer_get_first_packet(IntPtr rtcp, IntPtr packet);

        [DllImport("gstrtp-1.0-0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint gst_rtcp_buffer_get_packet_count(IntPtr rtcp);

        /// <summary>
        /// Owned unmanaged RTCPBuffer struct; it is reset to zero by Dispose, which marks the scope
        /// as released.
        /// </summary>
        private IntPtr _native;
        private bool _mapped;

        private RTCPBufferScope()
        {
        }

        /// <summary>
        /// Maps an RTCP buffer scope from a GstBuffer.
        /// </summary>
        public static RTCPBufferScope? Map(Gst.Buffer buffer, MapFlags flags)
        {
            var structSize = Marshal.SizeOf<RTCPBuffer>();
            var rtcp = Marshal.AllocHGlobal(structSize);
            // AllocHGlobal leaves memory uninitialized, so a zeroed byte array is copied in before
            // the native call uses the struct.
            Marshal.Copy(new byte[structSize], 0, rtcp, structSize);

            // A null buffer is passed as IntPtr.Zero. On failure the struct is freed here and null
            // is returned, so callers must check the result.
            if (!gst_rtcp_buffer_map(buffer == null ? IntPtr.Zero : buffer.Handle, (int)flags, rtcp))
            {
                Marshal.FreeHGlobal(rtcp);
                return null;
            }

            return new RTCPBufferScope { _native = rtcp, _mapped = true };
        }

        /// <summary>
        /// Adds a new RTCP packet and returns the packet wrapper in managed storage.
        /// </summary>
        public bool AddPacket(RTCPType type, out RTCPPacket packet)
        {
            return RunPacketCall(nativePacket => gst_rtcp_buffer_add_packet(_native, (int)type, nativePacket), out packet);
        }

        /// <summary>
        /// Gets the first packet from the scope.
        /// </summary>
        public bool GetFirstPacket(out RTCPPacket packet)
        {
            return RunPacketCall(nativePacket => gst_rtcp_buffer_get_first_packet(_native, nativePacket), out packet);
        }

        private bool RunPacketCall(Func<IntPtr, bool> call, out RTCPPacket packet)
        {
            var structSize = Marshal.SizeOf<RTCPPacket>();
            var nativePacket = Marshal.AllocHGlobal(structSize);
            Marshal.Copy(new byte[structSize], 0, nativePacket, structSize);

            var success = call(nativePacket);

            // RTCPPacket.New gets the pointer before the temporary memory is freed below. A failed
            // call yields RTCPPacket.Zero.
            packet = success ? RTCPPacket.New(nativePacket) : RTCPPacket.Zero;

            Marshal.FreeHGlobal(nativePacket);
            return success;
        }

        /// <summary>
        /// Gets the RTCP packet count.
        /// </summary>
        public uint PacketCount => gst_rtcp_buffer_get_packet_count(_native);

        /// <summary>
        /// Unmaps the scope; the managed handle remains alive until <see cref="Dispose"/>.
        /// </summary>
        public bool Unmap()
        {
            if (!_mapped)
            {
                return false;
            }

            // The flag is cleared before the native call, so a later Unmap or Dispose never unmaps
            // twice, even when the native unmap reports false.
            _mapped = false;
            return gst_rtcp_buffer_unmap(_native);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // After the first Dispose, _native is zero, so repeated Dispose calls do nothing.
            if (_native == IntPtr.Zero)
            {
                return;
            }

            Unmap();

            Marshal.FreeHGlobal(_native);
            _native = IntPtr.Zero;
        }
    }
}
