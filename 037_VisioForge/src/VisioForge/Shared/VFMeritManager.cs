/*
 * Reads and writes a filter's merit, kept as a 32-bit little-endian number in bytes 4 to 7 of the
 * binary "FilterData" value under a key below HKEY_CLASSES_ROOT. Both methods find that key the
 * same way: from a GUID string the caller gives, or else from the CLSID of the first filter in the
 * constructor's DsDevice array whose FriendlyName matches. When GetOSArchitecture reports 64, the
 * path goes under the Wow6432Node branch. Every failure is caught and comes back as 0 or false.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Win32;
using DirectShowLib;

namespace VisioForge.Shared
{
	/// <summary>
	/// Class containing methods that help work with merits
	/// </summary>
	public class VFMeritManager
	{
		/// <summary>
		/// GetOSArchitecture method.
		/// </summary>
		[Localizable(false)]
		static int GetOSArchitecture()
		{
			string pa = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
			string paW6432 = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
			// An unset or empty PROCESSOR_ARCHITECTURE, or one whose first three characters are
			// "x86" in any case, counts as 32. Only that case, together with a
			// PROCESSOR_ARCHITEW6432 containing "AMD64", returns 64. Every other combination
			// returns 32.
			int processBits = ((String.IsNullOrEmpty(pa) || String.Compare(pa, 0, "x86", 0, 3, true, CultureInfo.InvariantCulture) == 0) 
				? 32 : 64);
			if (processBits == 32 && paW6432 != null && paW6432.Contains("AMD64"))
			{
				return 64;
			}
			return 32;
		}

	    private readonly DsDevice[] FFilters;

		/// <summary>
		/// Creates new instance of the VFMeritManager class
		/// </summary>
		/// <param name="filters">Filters array</param>
		public VFMeritManager(DsDevice[] filters)
		{
			FFilters = filters;
		}

		/// <summary>
		/// Gets the filter merit
		/// </summary>
		/// <param name="name">Filter's name</param>
		/// <param name="guid">Filter's guid</param>
		/// <returns>The filter's merit, if successful; otherwise 0</returns>
		[Localizable(false)]
		public UInt32 GetFilterMerit(string name, string guid)
		{
			string path;
            if (GetOSArchitecture() == 64)
            {
				path = "Wow6432Node\\CLSID\\{083863F1-70DE-11D0-BD40-00A0C911CE86}\\Instance\\";
            }
            else
            {
				path = "CLSID\\{083863F1-70DE-11D0-BD40-00A0C911CE86}\\Instance\\";
            }
			UInt32 Merit = 0;
			string RegDir = string.Empty;
			try
			{
                UInt32 FilterMerit = 0;
                // A non-empty guid is appended as given, so it must carry its own braces. A CLSID
                // found by name has braces added here.
                if (!string.IsNullOrEmpty(guid))
				{
					RegDir = path + guid + "\\";
				}
				else
				{
					for (int i = 0; i < FFilters.Length; i++)
					{
						if (FFilters[i].FriendlyName == name)
						{
							RegDir = path + "{" + FFilters[i].CLSID + "}\\";
							break;
						}
					}
				}
				// With no guid and no matching name, RegDir stays empty, and the method returns 0
				// without opening the registry.
				if (String.IsNullOrEmpty(RegDir))
				{
					return Merit;
				}
				RegistryKey Key = Registry.ClassesRoot.OpenSubKey(RegDir, false);
                if (Key != null)
				{
					byte[] tBytesCbo = (byte[])Key.GetValue("FilterData");
					if (tBytesCbo != null)
					{
						try
						{
							// Little-endian assembly. For example, bytes 4 to 7 of 00 00 60 00
							// give 96 * 65536 = 6291456. A value shorter than 8 bytes throws, and
							// the catch turns that into 0.
							FilterMerit = ((UInt32)(((tBytesCbo[4] + (tBytesCbo[5] * 256))
								+ (tBytesCbo[6] * 65536)) + (tBytesCbo[7] * 16777216)));
						}
						catch
						{
							FilterMerit = 0;
						}
					}

					Key.Close();
				}
				// A missing key or missing FilterData leaves the merit at 0.
				Merit = FilterMerit;
			}
			catch
			{
			}
			return Merit;
		}

		/// <summary>
		/// Sets the filter's merit
		/// </summary>
		/// <param name="name">Filter's name</param>
		/// <param name="guid">Filter's guid</param>
		/// <param name="merit">The merit value to set</param>
		/// <returns>True if operation was successful, otherwise False</returns>
		[Localizable(false)]
		public bool SetFilterMerit(string name, string guid, UInt32 merit)
		{
			string path;
            if (GetOSArchitecture() == 64)
            {
				path = "Wow6432Node\\CLSID\\{083863F1-70DE-11D0-BD40-00A0C911CE86}\\Instance\\";
            }
            else
            {
				path = "CLSID\\{083863F1-70DE-11D0-BD40-00A0C911CE86}\\Instance\\";
            }
			string RegDir = string.Empty;
			bool Result = false;
			try
			{
				if (!string.IsNullOrEmpty(guid))
				{
					RegDir = path + guid + "\\";
				}
				else
				{
					for (int i = 0; i < FFilters.Length; i++)
					{
						if (FFilters[i].FriendlyName == name)
						{
							RegDir = path + "{" + FFilters[i].CLSID + "}\\";
							break;
						}
					}
				}
				if (String.IsNullOrEmpty(RegDir))
					return false;
				// The key is opened for writing. Any exception this throws is caught by the outer
				// catch, and the method returns false.
				RegistryKey EndKey = Registry.ClassesRoot.OpenSubKey(RegDir, true);
                if (EndKey != null)
				{
					byte[] FilterDataBinary = (byte[])EndKey.GetValue("FilterData");
					if (FilterDataBinary != null)
					{
						// Splits merit into bytes, most significant first. For 6291456: Byte1 = 0,
						// Byte2 = 96, Byte3 = 0, Byte4 = 0. They are then stored low byte first at
						// 4 to 7, the order GetFilterMerit reads back. All other bytes are written
						// back unchanged.
						UInt32 Tmp = merit / 16777216;
						byte Byte1 = (byte)Tmp;
						UInt32 NewTmp = (merit - ((Tmp * 256) * 256) * 256);
						Tmp = NewTmp / 65536;
						byte Byte2 = (byte)Tmp;
						NewTmp = NewTmp - ((Tmp * 256) * 256);
						Tmp = NewTmp / 256;
						byte Byte3 = (byte)Tmp;
						NewTmp = NewTmp - (uint)Tmp * 256;
						byte Byte4 = (byte)NewTmp;
						FilterDataBinary[7] = Byte1;
						FilterDataBinary[6] = Byte2;
						FilterDataBinary[5] = Byte3;
						FilterDataBinary[4] = Byte4;
						try
						{
							EndKey.SetValue("FilterData", FilterDataBinary, RegistryValueKind.Binary);
							Result = true;
						}
						catch
						{
							Result = false;
						}
					}
					// Reached even when FilterData is absent, in which case Result stays false.
					EndKey.Close();
				}
			}
			catch
			{
			}
			return Result;
		}

    }
}
