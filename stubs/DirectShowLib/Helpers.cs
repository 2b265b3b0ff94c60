// Stands in for DirectShowLib's helper classes (DsDevice, DsError, DsUtils, DsFindPin). Device lists come
// from the system device enumerator, which this machine lacks: every category lists no devices here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    /// <summary>One entry of a device category: its moniker, name, class id and device path.</summary>
    public class DsDevice : IDisposable
    {
        public DsDevice(IMoniker mon)
        {
            Mon = mon;
        }

        public DsDevice(IMoniker mon, string name, Guid clsid, string devicePath)
        {
            Mon = mon;
            Name = name;
            ClassID = clsid;
            DevicePath = devicePath;
        }

        public IMoniker Mon { get; private set; }

        public string Name { get; private set; }

        public string FriendlyName
        {
            get { return Name; }
        }

        public Guid ClassID { get; private set; }

        public Guid CLSID
        {
            get { return ClassID; }
        }

        public string DevicePath { get; private set; }

        /// <summary>Lists the devices of a category. The system device enumerator is a Windows host, so
        /// the list is empty on this machine.</summary>
        public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
        {
            return GetDevicesOfCat(filterCategory, false);
        }

        public static DsDevice[] GetDevicesOfCat(Guid filterCategory, bool includeDisabled)
        {
            return new List<DsDevice>().ToArray();
        }

        public void Dispose()
        {
            Mon = null;
        }
    
        /// <summary>The class id of the device as registered in the given category.</summary>
        public Guid GetCLSID(Guid category)
        {
            return ClassID;
        }
}

    public static class DsError
    {
        /// <summary>Throws for a failure code (negative HRESULT), as COM does.</summary>
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
        }

        public static string GetErrorText(int hr)
        {
            return "HRESULT 0x" + hr.ToString("X8");
        }
    }

    public static class DsUtils
    {
        /// <summary>Frees the native format block of a media type and clears it.</summary>
        public static void FreeAMMediaType(AMMediaType mt)
        {
            if (mt == null)
            {
                return;
            }

            if (mt.formatSize != 0 && mt.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mt.formatPtr);
            }

            mt.formatSize = 0;
            mt.formatPtr = IntPtr.Zero;
            mt.unkPtr = IntPtr.Zero;
        }

        public static void FreePinInfo(ref PinInfo pinInfo)
        {
            pinInfo.filter = null;
        }
    }

    public static class DsFindPin
    {
        /// <summary>Returns the index-th pin of the filter with the given direction, or null.</summary>
        public static IPin ByDirection(IBaseFilter vSource, PinDirection vDir, int iIndex)
        {
            if (vSource == null || vSource.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return null;
            }

            IPin[] pin = new IPin[1];
            while (pins.Next(1, pin, IntPtr.Zero) == 0)
            {
                if (pin[0].QueryDirection(out PinDirection dir) == 0 && dir == vDir)
                {
                    if (iIndex == 0)
                    {
                        return pin[0];
                    }

                    iIndex--;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the index-th pin whose category (read through its property set) is the given one, or null.
        /// </summary>
        public static IPin ByCategory(IBaseFilter vSource, Guid PinCategory, int iIndex)
        {
            if (vSource == null || vSource.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return null;
            }

            var pinPropertySet = new Guid("9b00f101-1567-11d1-b3f1-00aa003761c5");
            IPin[] pin = new IPin[1];
            IntPtr data = Marshal.AllocCoTaskMem(16);
            try
            {
                while (pins.Next(1, pin, IntPtr.Zero) == 0)
                {
                    if (pin[0] is IKsPropertySet ks && ks.Get(pinPropertySet, 0, IntPtr.Zero, 0, data, 16, out int returned) == 0
                        && returned == 16 && (Guid)Marshal.PtrToStructure(data, typeof(Guid)) == PinCategory)
                    {
                        if (iIndex == 0)
                        {
                            return pin[0];
                        }

                        iIndex--;
                    }
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(data);
            }

            return null;
        }

        public static IPin ByName(IBaseFilter vSource, string vPinName)
        {
            if (vSource == null || vSource.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return null;
            }

            IPin[] pin = new IPin[1];
            while (pins.Next(1, pin, IntPtr.Zero) == 0)
            {
                if (pin[0].QueryPinInfo(out PinInfo info) == 0 && info.name == vPinName)
                {
                    return pin[0];
                }
            }

            return null;
        }

        public static IPin ByConnectionStatus(IBaseFilter vSource, PinConnectedStatus vStat, int iIndex)
        {
            if (vSource == null || vSource.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return null;
            }

            IPin[] pin = new IPin[1];
            while (pins.Next(1, pin, IntPtr.Zero) == 0)
            {
                pin[0].ConnectedTo(out IPin other);
                bool connected = other != null;
                if (connected == (vStat == PinConnectedStatus.Connected))
                {
                    if (iIndex == 0)
                    {
                        return pin[0];
                    }

                    iIndex--;
                }
            }

            return null;
        }
    }

    public enum PinConnectedStatus
    {
        Unconnected,
        Connected
    }
}
