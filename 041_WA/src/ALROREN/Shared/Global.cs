/*
 * Central static state for the program: fixed paths for settings, program files and the default
 * dataset, help topic numbers, selection lists and the general options. Its static constructor
 * prepares the dataset and settings folders before any member is used. ReadSettings picks the
 * current or legacy ini file and loads the general keys and the manager history. It then hands the
 * same IniFile to the backup, email, selection list, ReadFromINI and MySQL readers. WriteSettings
 * saves the same groups in the same order to the current ini file and flushes it with UpdateFile.
 */
#region using directives

using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing.Printing;
using System.Data.Common;

#endregion

namespace ALROREN.Shared
{
	/// <summary>
	/// A named list of strings stored as the ini section KeyName. HasDefaults lets
	/// ReadSelectionLists fill the list from defaults.ini when the user's ini gives it no items.
	/// </summary>
	public class SelectionList
	{
		public readonly string KeyName;
		public readonly string Description;
		public readonly bool HasDefaults;
		public readonly List<string> List = new List<string>();

		public SelectionList(string keyName, string description, bool hasDefaults = false)
		{
			KeyName = keyName;
			Description = description;
			HasDefaults = hasDefaults;
		}
	}
}

namespace ALROREN.Shared
{
	internal static class Global
	{
		public const int hlpBackup = 310;
		public const int hlpEmail = 410;
		public const int hlpPurchase = 5;
		public const int hlpSupport = 40;
		public const int hlpTutorial = 50;
		public const int hlpGettingStarted = 60;
		public const int hlpGeneralSetup = 320;
		public const int hlpPageSetup = 322;
		public const int hlpSelectionLists = 340;
		public const string HelpFile = "WA.chm";

		private const string kRalleLin = "RalleLin Technologies";

		public static string AppDataPath
		{
			get { return Path.Combine(Platform.AppDataPathBase, kRalleLin, "Worship Assistant"); }
		}

		public static string RegSubKey
		{
			get { return Path.Combine("Software", kRalleLin, "Worship Assistant 5"); }
		}

		public static string TempPath
		{
			// (TEMP, or TMP, on Windows; the system's temporary folder elsewhere)
			get { return Path.GetTempPath(); }
		}

		public static string ProgramPath
		{
			// The folder of the program's assembly and the files beside it (the start folder when it runs on its own).
			get { return Path.GetDirectoryName(typeof(Global).Assembly.Location); }
		}

		public static string IniFileName
		{
			get { return Path.Combine(AppDataPath, "WA5.ini"); }
		}

		public static string OldIniFileName
		{
			get { return Path.Combine(AppDataPath, "WA.ini"); }
		}

		public static string DefaultsINIPathName
		{
			get { return Path.Combine(ProgramPath, "Resources", "defaults.ini"); }
		}

		public static string DefaultDatasetPath
		{
			get { return Path.Combine(Platform.CommonDocumentsFolder, kRalleLin, "Worship Assistant"); }
		}

		public static string SQLiteFileName
		{
			get { return "WorshipAssistant.sqlite"; }
		}

		/// <summary>
		/// Runs once before Global is first used. The two folders are prepared in separate try
		/// blocks, so a failure while copying the sample, such as a missing source file, is logged
		/// and the settings folder is still created. The registration key names carry the major
		/// version, so major 5 gives Name5, Code5 and EvalCode5.
		/// </summary>
		static Global()
		{
			try
			{
				if (!Directory.Exists(DefaultDatasetPath))
					Directory.CreateDirectory(DefaultDatasetPath);
				// The sample dataset shipped beside the program goes into the default dataset folder when that has none.
				string sample = Path.Combine(DefaultDatasetPath, "Sample");
				// Only a missing database file is copied, so an existing sample is left alone.
				if (!File.Exists(Path.Combine(sample, SQLiteFileName)))
				{
					Directory.CreateDirectory(sample);
					File.Copy(Path.Combine(ProgramPath, "Sample", SQLiteFileName), Path.Combine(sample, SQLiteFileName));
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error creating default dataset path", ex);
			}
			try
			{
				if (!Directory.Exists(AppDataPath))
					Directory.CreateDirectory(AppDataPath);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error creating default application data path", ex);
			}
			// A starting value only. ReadSettings replaces it with the saved dataset when that
			// folder exists.
			CurrentDataset = DefaultDatasetPath;
			Registration.RegNameKey = "Name" + Platform.ProgramVersion.Major;
			Registration.RegCodeKey = "Code" + Platform.ProgramVersion.Major;
			Registration.EvalCodeKey = "EvalCode" + Platform.ProgramVersion.Major;
		}

		private const float FLT_EPSILON = 1.19209e-07F;

		/// <summary>
		/// The tolerance is absolute, so it only suits values near zero. Around 1000, adjacent
		/// floats are about 6e-5 apart, so FEqual there is true only for exactly equal values.
		/// </summary>
		public static bool FEqual(float a, float b)
		{							
			return Math.Abs(a - b) < FLT_EPSILON;
		}

		public static bool FEqualZero(float a)
		{							
			return Math.Abs(a) < FLT_EPSILON;
		}

		static bool UserIsAdministrator()
		{
			return true;
		}

		public static List<SelectionList> SelectionLists;

		/// <summary>
		/// A linear search that returns the first list whose KeyName matches exactly, or null when
		/// none does. SelectionLists starts null and must be assigned before this and before
		/// ReadSettings.
		/// </summary>
		public static List<string> SelectionListFromKey(string key)
		{
			foreach (var list in SelectionLists)
			{
				if (list.KeyName == key) return list.List;
			}
			return null;
		}

		/// <summary>
		/// Fills the list only when it is still empty, that is, when the user's ini gave no items
		/// for this key. Keys run from 0 to Count-1, with Count defaulting to 100, and empty values
		/// are skipped.
		/// </summary>
		static void ReadDefault(string keyName, List<string> list)
		{
			if (list.Count != 0) return;
			var defaultIni = new IniFile(DefaultsINIPathName);
			int count = defaultIni.GetValue(keyName, "Count", 100);
			for (int i = 0; i < count; i++)
			{
				string itemName = defaultIni.GetValue(keyName, i.ToString(), "");
				if (itemName != "")
					list.Add(itemName);
			}
		}

		/// <summary>
		/// The list is cleared first, then keys 0 to Count-1 are read in order. Blank or missing
		/// entries are skipped, so Count=3 with key 1 absent gives two items. A missing section
		/// falls back to Count 100 and yields an empty list.
		/// </summary>
		public static void ReadHistory(IniFile ini, string keyName, List<string> list)
		{
			list.Clear();
			int total = ini.GetValue(keyName, "Count", 100);
			for (int i = 0; i < total; i++)
			{
				string item = ini.GetValue(keyName, i.ToString(), "");
				if (item != "") list.Add(item);
			}
		}

		static void ReadSelectionLists(IniFile ini)
		{
			foreach (var list in SelectionLists)
			{
				ReadHistory(ini, list.KeyName, list.List);
				if (list.HasDefaults)
					ReadDefault(list.KeyName, list.List);
			}
		}

		/// <summary>
		/// The section is removed first, so entries left beyond the new Count by a longer earlier
		/// list do not survive. ReadHistory reads back the same layout.
		/// </summary>
		public static void WriteHistory(IniFile ini, string keyName, List<string> list)
		{
			ini.RemoveSection(keyName);
			ini.SetValue(keyName, "Count", list.Count);
			for (int i = 0; i < list.Count; i++)
				ini.SetValue(keyName, i.ToString(), list[i]);
		}

		static void WriteSelectionLists(IniFile ini)
		{
			foreach (var list in SelectionLists)
			{
				WriteHistory(ini, list.KeyName, list.List);
			}
		}

		/// <summary>
		/// Dates are normally stored as a day count from the OLE Automation epoch, the form
		/// WriteDate writes, so 1.5 means noon on the day after the epoch. -99 is the not-found
		/// sentinel; when it comes back, the key is read again as a DateTime with def as the
		/// fallback.
		/// </summary>
		public static DateTime ReadDate(IniFile ini, string section, string key, DateTime def)
		{
			double days = ini.GetValue(section, key, -99.0);
			if (days != -99)
				return new DateTime(1899, 12, 30).AddDays(days);
			return ini.GetValue(section, key, def);
		}

		public static string CurrentDataset;
		public static bool UseOldIniFileName;

		public static bool ShowNavigationBar;
		public static bool ShowToolbar;
		public static string ThemeName = "DevExpress Style";
		public static bool ShowChangeButton = true;

		/// <summary>
		/// The legacy OldIniFileName is used only when it exists and IniFileName does not.
		/// UseOldIniFileName records that choice, while WriteSettings always writes to IniFileName.
		/// </summary>
		public static void ReadSettings()
		{
			IniFile ini;
			if (File.Exists(OldIniFileName) && !File.Exists(IniFileName))
			{
				ini = new IniFile(OldIniFileName);
				UseOldIniFileName = true;
			}
			else
			{
				ini = new IniFile(IniFileName);
			}
			// A saved dataset whose folder no longer exists falls back to the default dataset
			// path.
			CurrentDataset = ini.GetValue("General", "CurrentDataset", DefaultDatasetPath).Trim();
			if (!Directory.Exists(CurrentDataset))
				CurrentDataset = DefaultDatasetPath;
			AllowBrowseEdit = ini.GetValue("General", "AllowBrowseEdit", false);
			ShowChangeButton = ini.GetValue("General", "ShowChangeButton", ShowChangeButton);
			// The legacy ShowChangeButton key is read first, and RequireChangeButton, when
			// present, overrides it. WriteSettings writes only the newer key.
			ShowChangeButton = ini.GetValue("General", "RequireChangeButton", ShowChangeButton);
			ShowNavigationBar = ini.GetValue("General", "ShowNavigationBar", true);
			ThemeName = ini.GetValue("General", "ThemeName", ThemeName);
			ShowToolbar = ini.GetValue("General", "ShowToolbar", true);
			DeveloperMode = ini.GetValue("General", "DeveloperMode", false);
			ReadHistory(ini, "Managers", OpenManagers);
			ActiveManager = ini.GetValue("Managers", "ActiveManager", "");
			BackupRestoreSettings.ReadINI(ini);
			EmailSettings.Instance.ReadINI(ini);
			ReadSelectionLists(ini);
			// ReadFromINI must be assigned before this call, because invoking a null delegate
			// throws.
			ReadFromINI(ini);
			MySQLSettings.ReadINI(ini);
		}

		public static Action<IniFile> ReadFromINI { get; set; }
		public static Action<IniFile> WriteToINI { get; set; }

		public static bool AllowBrowseEdit;

		public static string ActiveManager;
		public static readonly List<string> OpenManagers = new List<string>();

		/// <summary>
		/// keyName is the section and groupName the key. The stored value is the fractional day
		/// count since the epoch ReadDate uses.
		/// </summary>
		public static void WriteDate(IniFile ini, string keyName, string groupName, DateTime val)
		{
			var diff = val.Subtract(new DateTime(1899, 12, 30));
			ini.SetValue(keyName, groupName, diff.TotalDays);
		}

		public static void WriteFloat(IniFile ini, string keyName, string groupName, float def)
		{
			// Written as invariant-culture text, so the value uses a decimal point whatever the
			// user's locale, e.g. 1.5 rather than 1,5.
			ini.SetValue(keyName, groupName, Convert.ToString(def, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Does nothing when the settings folder is missing; the static constructor tries to create
		/// that folder. A writeToINI from the caller replaces the WriteToINI property for this call
		/// only, and EmailForm passes WriteToINI itself. Obsolete General keys are removed before
		/// UpdateFile writes the result.
		/// </summary>
		public static void WriteSettings(Action<IniFile> writeToINI = null)
		{
			var path = Path.GetDirectoryName(IniFileName);
			if (path == null || !Directory.Exists(path)) return;
			var ini = new IniFile(IniFileName);
			ini.SetValue("General", "CurrentDataset", CurrentDataset);
			ini.SetValue("General", "Version", Platform.ProgramVersion.ToString());
			ini.SetValue("General", "AllowBrowseEdit", AllowBrowseEdit);
			if (ini.KeyExists("General", "ShowChangeButton"))
				ini.RemoveKey("General", "ShowChangeButton");
			ini.SetValue("General", "RequireChangeButton", ShowChangeButton);
			ini.SetValue("General", "ShowNavigationBar", ShowNavigationBar);
			ini.SetValue("General", "ThemeName", ThemeName);
			ini.SetValue("General", "ShowToolbar", ShowToolbar);
			ini.SetValue("General", "DeveloperMode", DeveloperMode);
			WriteHistory(ini, "Managers", OpenManagers);
			ini.SetValue("Managers", "ActiveManager", ActiveManager);
			BackupRestoreSettings.WriteINI(ini);
			EmailSettings.Instance.WriteINI(ini);
			WriteSelectionLists(ini);
			(writeToINI ?? WriteToINI)(ini);
			MySQLSettings.WriteINI(ini);
			ini.RemoveKey("General", "ShowStartChoices");
			ini.RemoveKey("General", "PrinterName");
			ini.RemoveKey("General", "PreviewZoom");
			ini.UpdateFile();
		}

		public static bool DeveloperMode;

	}
}
