using System.Runtime.InteropServices;

namespace VisioForge.Shared.NAudio.VisioForge
{
    /// <summary>
    /// Sequential layout keeps the fields in declared order so the struct matches the native
    /// KSJACK_DESCRIPTION byte for byte; reordering, adding or removing a field shifts every later
    /// offset. IsConnected is marshalled as a 4-byte Win32 BOOL, not a 1-byte bool, so the struct
    /// stays seven 4-byte fields, 28 bytes. Color packs red in the low byte, so red 0x12, green
    /// 0x34, blue 0x56 reads as 0x00563412.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KSJACK_DESCRIPTION
    {
        /// <summary>
        /// Specifies the mapping of the audio channels to the corresponding speaker positions.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int ChannelMapping;

        /// <summary>
        /// Specifies the jack color. The low byte specifies the red component, the middle byte specifies the green component, and the high byte specifies the blue component.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U4)]
        public uint Color;

        /// <summary>
        /// Specifies a constant value identifying the type of connector on the system for a particular jack. The constants have names that begin with the prefix eConType.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int ConnectionType;

        /// <summary>
        /// Specifies a constant value identifying the chassis location of the jack on the system.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int GeoLocation;

        /// <summary>
        /// Specifies a constant value identifying the general location of the jack on the system.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int GenLocation;

        /// <summary>
        /// Specifies a constant value identifying how the jack is connected on the system. The constants have names that begin with the prefix ePortConn.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int PortConnection;

        /// <summary>
        /// Specifies if a jack is currently connected.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Bool)]
        public bool IsConnected;
    }

    /// <summary>
    /// Sequential layout must match the native KSJACK_DESCRIPTION2: two 32-bit unsigned bit fields,
    /// 8 bytes in all. Both are held as uint so a set high bit is not read back as a negative
    /// value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KSJACK_DESCRIPTION2
    {
        /// <summary>
        /// Specifies a bitstring containing jack state bits.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U4)]
        public uint DeviceStateInfo;

        /// <summary>
        /// Specifies a bitstring containing jack capabilities bits.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U4)]
        public uint JackCapabilities;
    }
}
