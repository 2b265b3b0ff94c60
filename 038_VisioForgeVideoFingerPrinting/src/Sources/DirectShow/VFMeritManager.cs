/*
 * Reads and writes a DirectShow filter's merit, stored as bytes 4 to 7 of the binary "FilterData"
 * value under a key in HKEY_CLASSES_ROOT. Both public methods build the same key path. The
 * architecture check picks the Wow6432Node prefix or not. The key name comes from the guid
 * argument, or, when that is null or empty, from the CLSID of the first device in the
 * constructor's array whose friendly name matches. Errors are swallowed: a failed read gives 0 and
 * a failed write gives false.
 */
namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    using Microsoft.Win32;

    using DirectShowLib;

    /// <summary>
    /// Class VFMeritManager.
    /// </summary>
    public class VFMeritManager
    {
        /// <summary>
        /// System device filters.
        /// </summary>
        private readonly DsDevice[] FFilters;

        /// <summary>
        /// Get OS architecture.
        /// </summary>
        /// <returns>Architecture.</returns>
        [Localizable(false)]
        private static int GetOSArchitecture()
        {
            // 32Bit or 64Bit?
            string pa = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            string paw = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
            // Returns 64 only for this combination: PROCESSOR_ARCHITECTURE is missing, empty or
            // starts with "x86" in any case, and PROCESSOR_ARCHITEW6432 contains "AMD64". For
            // example, "x86" with "AMD64" gives 64. "AMD64" alone falls through to 32.
            if (((String.IsNullOrEmpty(pa) || String.Compare(pa, 0, "x86", 0, 3, true, CultureInfo.InvariantCulture) == 0) ? 32 : 64) == 32 && paw != null && paw.Contains("AMD64"))
            {
                return 64;
            }

            return 32;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFMeritManager" /> class.
        /// </summary>
        /// <param name="filters">The DS devices.</param>
        public VFMeritManager(DsDevice[] filters)
        {
            // The array is stored as given and read only for name lookups. A null array throws
            // there, and the catch turns that into 0 or false.
            this.FFilters = filters;
        }

        /// <summary>
        /// Get filter merit.
        /// </summary>
        /// <param name="name">Filter's name.</param>
        /// <param name="guid">Filter's GUID.</param>
        /// <returns>Merit.</returns>
        [Localizable(false)]
        public uint GetFilterMerit(string name, string guid)
        {
            string regstr;
            if (GetOSArchitecture() == 64)
                regstr = @"Wow6432Node\CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            else
                regstr = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";

            uint res = 0;
            string device = string.Empty;
            try
            {
                uint merit = 0;
                RegistryKey rk;
                if (!string.IsNullOrEmpty(guid))
                {
                    // The guid is appended exactly as passed. The name lookup wraps the CLSID in
                    // braces itself, so a guid argument must already carry its braces to reach the
                    // same key.
                    device = regstr + guid + "\\";
                }
                else
                {
                    // The friendly name comparison is ordinal and case-sensitive, and the first
                    // match wins.
                    for (var i = 0; i < this.FFilters.Length; i++)
                    {
                        if (this.FFilters[i].FriendlyName == name)
                        {
                            device = regstr + "{" + this.FFilters[i].CLSID + "}\\";
                            break;
                        }
                    }
                }

                if (string.IsNullOrEmpty(device))
                {
                    // When neither a guid nor a matching name gives a key, the merit reads as 0
                    // without touching the registry.
                    return res;
                }

                rk = Registry.ClassesRoot.OpenSubKey(device, false);
                if (rk != null)
                {
                    var val = (byte[])rk.GetValue("FilterData");
                    if (val != null)
                    {
                        try
                        {
                            // Bytes 4 to 7 are combined little-endian. For example, 00 00 60 00
                            // gives 0x00600000, which is 6291456. A value shorter than 8 bytes
                            // throws an index error, which this catch turns into 0.
                            merit = val[4] + (256u * val[5]) + (65536u * val[6]) + (16777216u * val[7]);
                        }
                        catch
                        {
                            merit = 0;
                        }
                    }

                    rk.Close();
                }

                // A key without FilterData, or a key that does not open, leaves merit at 0.
                res = merit;
            }
            catch
            {
                // Ignore
            }

            return res;
        }

        /// <summary>
        /// Set filter merit.
        /// </summary>
        /// <param name="name">Filter's name.</param>
        /// <param name="guid">Filter's GUID.</param>
        /// <param name="merit">New merit.</param>
        /// <returns>
        /// Status.
        /// </returns>
        [Localizable(false)]
        public bool SetFilterMerit(string name, string guid, uint merit)
        {
            string regstr;
            if (GetOSArchitecture() == 64)
                regstr = @"Wow6432Node\CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";
            else
                regstr = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";

            string device = string.Empty;
            bool res = false;
            try
            {
                RegistryKey rk;
                if (!string.IsNullOrEmpty(guid))
                {
                    device = regstr + guid + "\\";
                }
                else
                {
                    for (var i = 0; i < this.FFilters.Length; i++)
                    {
                        if (this.FFilters[i].FriendlyName == name)
                        {
                            device = regstr + "{" + this.FFilters[i].CLSID + "}\\";
                            break;
                        }
                    }
                }

                if (string.IsNullOrEmpty(device))
                {
                    return false;
                }

                // The key is opened for writing, so the process needs write access to this part of
                // HKEY_CLASSES_ROOT. A refusal throws into the outer catch, and the method returns
                // false.
                rk = Registry.ClassesRoot.OpenSubKey(device, true);
                if (rk != null)
                {
                    var val = (byte[])rk.GetValue("FilterData");
                    if (val != null)
                    {
                        // This splits the merit into bytes from the most to the least significant.
                        // For example, 0x00600000 gives a1=0, a2=0x60, a3=0 and a4=0. They are
                        // stored little-endian at indexes 4 to 7, the layout GetFilterMerit reads,
                        // and every other byte of the value is kept.
                        uint a = merit / 16777216u;
                        var a1 = (byte)a;
                        uint r1 = merit - (a * 256u * 256u * 256u);
                        a = r1 / 65536u;
                        var a2 = (byte)a;
                        uint r2 = r1 - (a * 256u * 256u);
                        a = r2 / 256u;
                        var a3 = (byte)a;
                        var a4 = (byte)(r2 - (a * 256u));
                        val[7] = a1;
                        val[6] = a2;
                        val[5] = a3;
                        val[4] = a4;
                        try
                        {
                            // The whole modified array is written back as a binary value,
                            // replacing the old FilterData.
                            rk.SetValue("FilterData", val, RegistryValueKind.Binary);
                            res = true;
                        }
                        catch
                        {
                            res = false;
                        }
                    }

                    // The key is closed only on the normal path. An exception before this line
                    // skips the close.
                    rk.Close();
                }
            }
            catch
            {
                // Ignore
            }

            return res;
        }
    }
}
