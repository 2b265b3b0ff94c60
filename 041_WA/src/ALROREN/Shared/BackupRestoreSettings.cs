/*
 * Keeps the backup destination and restore choices in static fields, read from and written to the
 * ini section "Backup" by Global's ReadSettings and WriteSettings.
 */
namespace ALROREN.Shared
{
	internal static class BackupRestoreSettings
	{
		public static string BackupDest, RestoreName;
		public static bool RestoreData, RestoreLocal;

		public static void ReadINI(IniFile ini)
		{
			BackupDest = ini.GetValue("Backup", "BackupDest", "");
			RestoreName = ini.GetValue("Backup", "RestoreName", "");
			// Absent keys give empty strings, with restoring data on and restoring local off.
			RestoreData = ini.GetValue("Backup", "RestoreData", true);
			RestoreLocal = ini.GetValue("Backup", "RestoreLocal", false);
		}

		public static void WriteINI(IniFile ini)
		{
			ini.SetValue("Backup", "BackupDest", BackupDest);
			ini.SetValue("Backup", "RestoreName", RestoreName);
			ini.SetValue("Backup", "RestoreData", RestoreData);
			ini.SetValue("Backup", "RestoreLocal", RestoreLocal);
		}
	}
}
