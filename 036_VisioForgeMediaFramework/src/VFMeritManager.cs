/*
 * Reads and writes a DirectShow filter's merit, kept as four bytes inside the binary FilterData
 * value under a fixed Instance key in HKEY_CLASSES_ROOT. Both the getter and the setter build the
 * key path the same way: they choose the Wow6432Node or plain prefix from GetArchitecture, then
 * add either the caller's GUID or the CLSID of the first filter whose friendly name matches. Any
 * failure is swallowed, and the methods return 0 or false.
 */
namespace VisioForge.MediaFramework
{
    using System;
    using System.Globalization;

    using DirectShowLib;

    using Microsoft.Win32;

    /// <summary>
    /// Merit manager class.
    /// </summary>
    public class VFMeritManager
    {
        /// <summary>
        /// The DirectShow filters.
        /// </summary>
        private readonly DsDevice[] DsMFilters;

        /// <summary>
        /// Initializes a new instance of the <see cref="VFMeritManager"/> class.
        /// </summary>
        /// <param name="filters">
        /// The filters.
        /// </param>
        public VFMeritManager(DsDevice[] filters)
        {
            // The array is used only when no GUID is passed, to find a CLSID by friendly name. A
            // null array in that case throws inside the try blocks, so the lookup ends with 0 or
            // false.
            this.DsMFilters = filters;
        }

        /// <summary>
        /// Gets the architecture used to select the registry path of the filters.
        /// </summary>
        /// <returns>64 for a 32-bit process on 64-bit Windows, otherwise 32.</returns>
        [System.ComponentModel.Localizable(false)]
        private static int GetArchitecture()
        {
            var processorArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            var wowArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");

            // The compare is case-insensitive and checks only the first three characters. A
            // missing variable also counts as a 32-bit process.
            var isX86Process = string.IsNullOrEmpty(processorArchitecture)
                               || string.Compare(processorArchitecture, 0, "x86", 0, 3, true, CultureInfo.InvariantCulture) == 0;

            // Example: PROCESSOR_ARCHITECTURE=x86 and PROCESSOR_ARCHITEW6432=AMD64 give 64. A
            // native 64-bit process has no PROCESSOR_ARCHITEW6432 variable, so it gets 32.
            return isX86Process && wowArchitecture != null && wowArchitecture.Contains("AMD64") ? 64 : 32;
        }

        /// <summary>
        /// Gets the filter merit.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="guid">The GUID.</param>
        /// <returns>The value of merit.</returns>
        [System.ComponentModel.Localizable(false)]
        public uint GetFilterMerit(string name, string guid)
        {
            string sKeyName;
            var ret = 0u;
            if (GetArchitecture() == 64)
            {
                sKeyName = @"Wow6432Node\CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            }
            else
            {
                sKeyName = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            }

            try
            {
                var sSubKeyName = string.Empty;
                // Without a GUID, the first filter whose FriendlyName matches exactly wins, and
                // its CLSID is wrapped in braces. A passed GUID is appended as it is, so it must
                // already carry its braces.
                if (string.IsNullOrEmpty(guid))
                {
                    for (var i = 0; i < this.DsMFilters.Length; i++)
                    {
                        if (this.DsMFilters[i].FriendlyName == name)
                        {
                            sSubKeyName = sKeyName + "{" + this.DsMFilters[i].CLSID + @"}\";
                            break;
                        }
                    }
                }
                else
                {
                    sSubKeyName = sKeyName + guid + @"\";
                }

                // An empty path means no filter matched the name, so the merit stays 0.
                if (string.IsNullOrEmpty(sSubKeyName))
                {
                    return ret;
                }

                var cKey = Registry.ClassesRoot.OpenSubKey(sSubKeyName);

                if (cKey != null)
                {
                    var oData = (byte[])cKey.GetValue("FilterData");
                    if (oData != null)
                    {
                        try
                        {
                            // The merit is a little-endian 32-bit value at bytes 4 to 7. For
                            // example, bytes 00 00 60 00 give 0x600000.
                            ret = oData[4] + (0x100 * (uint)oData[5]) + (0x10000 * (uint)oData[6])
                                  + (0x1000000 * (uint)oData[7]);
                        }
                        catch
                        {
                            // FilterData shorter than eight bytes throws IndexOutOfRangeException
                            // here, which is reported as merit 0.
                            ret = 0u;
                        }
                    }

                    cKey.Close();
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Sets the filter merit.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="guid">The GUID.</param>
        /// <param name="merit">The merit.</param>
        /// <returns>Operation status.</returns>
        [System.ComponentModel.Localizable(false)]
        public bool SetFilterMerit(string name, string guid, uint merit)
        {
            string sKeyName;   
            bool ret = false;
            if (GetArchitecture() == 64)
            {
                sKeyName = @"Wow6432Node\CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            }
            else
            {
                sKeyName = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            }

            try
            {
                var sSubKeyName = string.Empty;

                if (string.IsNullOrEmpty(guid))
                {
                    for (var i = 0; i < this.DsMFilters.Length; i++)
                    {
                        if (this.DsMFilters[i].FriendlyName == name)
                        {
                            sSubKeyName = sKeyName + "{" + this.DsMFilters[i].CLSID + @"}\";
                            break;
                        }
                    }
                }
                else
                {
                    sSubKeyName = sKeyName + guid + @"\";
                }
                if (string.IsNullOrEmpty(sSubKeyName))
                {
                    return false;
                }

                // The key is opened writable, so the call fails without admin rights; the outer
                // catch turns that into false.
                var cKey = Registry.ClassesRoot.OpenSubKey(sSubKeyName, true);

                if (cKey != null)
                {
                   var oData = (byte[])cKey.GetValue("FilterData");
                    if (oData != null)
                    {
                        // The merit is split into bytes from the highest down. For example,
                        // 0x00600001 gives loByte=0x00, lb=0x60, hb=0x00 and hiByte=0x01.
                        var loByte = (byte)(merit / 0x1000000);
                        var z = merit - (loByte * 0x100u * 0x100u * 0x100u);
                        var h = (uint)(z / 0x10000);
                        var lb =
                            (byte)h;
                        z = z - (h * 0x100 * 0x100);
                        h = (uint)(z / 0x100);
                        var hb = (byte)h;
                        var hiByte = (byte)(z - (h * 0x100));

                        // The bytes are stored in the same little-endian order that GetFilterMerit
                        // reads, so reading back a merit just written returns the same value. The
                        // other bytes of FilterData are left unchanged.
                        oData[7] = loByte;
                        oData[6] = lb;
                        oData[5] = hb;
                        oData[4] = hiByte;

                        try
                        {
                           // The whole modified blob is written back as a binary value, and true
                           // is returned only when this write succeeds.
                           cKey.SetValue("FilterData", oData, RegistryValueKind.Binary);
                            ret = true;
                        }
                        catch
                        {
                            ret = false;
                        }
                    }

                    cKey.Close();
                }
            }
            catch
            {
            }

            return ret;
        }
    }
}
