/*
 * Defines fixed-size structs for marshalling a list of audio devices, each with its jack
 * descriptions.
 */
using System.Runtime.InteropServices;
using VisioForge.Shared.NAudio.VisioForge;

namespace VisioForge.Shared
{
    public struct VFMMDevice
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string DeviceName;

        public int JacksCount;

        /// <summary>
        /// Inline array of 10 entries, so the native size doesn't depend on JacksCount.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public KSJACK_DESCRIPTION[] Jacks;
    }

    public struct VFMMDeviceList
    {
        public int DeviceCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public VFMMDevice[] Devices;
    }
}
