using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace ALROREN.Shared
{
	/// <summary>
	/// Backups of the current dataset: a zip holding the database file(s), the settings file and a
	/// backup.ini listing them in its Data and Local sections (what RestoreForm reads back).
	/// </summary>
	internal static class BackupForm
	{
		public static string DefaultBackupFolder
		{
			get { return Path.Combine(Global.CurrentDataset, "Backups"); }
		}

		/// <summary>Asks where to save the backup, then writes it.</summary>
		public static void BackupDataset()
		{
			using (var dialog = new SaveFileDialog { Filter = "Backup files (*.zip)|*.zip", FileName = BackupFileName() })
			{
				if (!string.IsNullOrEmpty(BackupRestoreSettings.BackupDest) && Directory.Exists(BackupRestoreSettings.BackupDest))
					dialog.InitialDirectory = BackupRestoreSettings.BackupDest;
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				BackupRestoreSettings.BackupDest = Path.GetDirectoryName(dialog.FileName);
				WriteBackup(dialog.FileName);
				CAMessageBox.DisplayMessage("Backup successfully created!");
			}
		}

		/// <summary>Writes a backup into the dataset's Backups folder without asking (before upgrades and syncs).</summary>
		public static string SilentBackup()
		{
			Directory.CreateDirectory(DefaultBackupFolder);
			string fileName = Path.Combine(DefaultBackupFolder, BackupFileName());
			WriteBackup(fileName);
			LogHelper.LogInfo("Backup written to " + fileName);
			return fileName;
		}

		private static string BackupFileName()
		{
			return "WA Backup " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".zip";
		}

		public static void WriteBackup(string fileName)
		{
			DatabaseUtils.FreeConnection();
			var data = new List<string>();
			foreach (string file in Directory.GetFiles(Global.CurrentDataset, Global.SQLiteFileName + "*"))
				data.Add(file);
			var local = new List<string>();
			if (File.Exists(Global.IniFileName))
				local.Add(Global.IniFileName);

			string listName = Path.Combine(Path.GetTempPath(), "backup.ini");
			if (File.Exists(listName))
				File.Delete(listName);
			var list = new IniFile(listName);
			list.SetValue("Data", "Count", data.Count);
			for (int i = 0; i < data.Count; i++)
				list.SetValue("Data", i.ToString(), Path.GetFileName(data[i]));
			list.SetValue("Local", "Count", local.Count);
			for (int i = 0; i < local.Count; i++)
				list.SetValue("Local", i.ToString(), Path.GetFileName(local[i]));
			list.UpdateFile();

			using (ZipFile zip = ZipFile.Create(fileName))
			{
				zip.BeginUpdate();
				zip.Add(listName, "backup.ini");
				foreach (string file in data)
					zip.Add(file, Path.GetFileName(file));
				foreach (string file in local)
					zip.Add(file, Path.GetFileName(file));
				zip.CommitUpdate();
			}
			File.Delete(listName);
		}
	}

	/// <summary>Support files: the dataset and the logs zipped onto the desktop.</summary>
	internal static class ZipHelper
	{
		public static string ZipDataAndLogFiles()
		{
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
				folder = Path.GetTempPath();
			string fileName = Path.Combine(folder, "WA Support " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".zip");
			DatabaseUtils.FreeConnection();
			using (ZipFile zip = ZipFile.Create(fileName))
			{
				zip.BeginUpdate();
				foreach (string file in Directory.GetFiles(Global.CurrentDataset, Global.SQLiteFileName + "*"))
					zip.Add(file, Path.GetFileName(file));
				if (Directory.Exists(LogHelper.LogFilePath))
					foreach (string file in Directory.GetFiles(LogHelper.LogFilePath))
						zip.Add(file, Path.Combine("Logs", Path.GetFileName(file)));
				if (File.Exists(Global.IniFileName))
					zip.Add(Global.IniFileName, Path.GetFileName(Global.IniFileName));
				zip.CommitUpdate();
			}
			CAMessageBox.DisplayMessage("The data and log files were saved to:\n" + fileName);
			return fileName;
		}
	}

	/// <summary>
	/// The engine of the version 4 (DBISAM) datasets is an outside program that does not run here:
	/// upgrading from or downgrading to it says so and changes nothing.
	/// </summary>
	internal static class DBISAMManager
	{
		private const string kNoEngine = "Datasets of Worship Assistant 4 (DBISAM) cannot be converted on this computer: the DBISAM database engine is not available.";

		public static void UpgradeFromDBISAM()
		{
			LogHelper.LogWarn("UpgradeFromDBISAM: no DBISAM engine");
			throw new NotSupportedException(kNoEngine);
		}

		public static void DowngradeToDBISAM(List<TableData> tables)
		{
			LogHelper.LogWarn("DowngradeToDBISAM: no DBISAM engine");
			CAMessageBox.DisplayError(kNoEngine);
		}

		public static void CompareVersions()
		{
			CAMessageBox.DisplayError(kNoEngine);
		}
	}

	/// <summary>Mouse position and clicks (the click itself needs Windows' input simulation).</summary>
	internal static class MouseSimulator
	{
		public static System.Drawing.Point Position
		{
			get { return Cursor.Position; }
			set { Cursor.Position = value; }
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern void mouse_event(uint flags, int dx, int dy, uint data, UIntPtr extraInfo);

		public static void Click(WA.MouseButton button)
		{
			uint down = (uint)button;
			try
			{
				mouse_event(down, 0, 0, 0, UIntPtr.Zero);
				mouse_event(down << 1, 0, 0, 0, UIntPtr.Zero);
			}
			catch (Exception ex)
			{
				LogHelper.LogInfo("MouseSimulator.Click: " + ex.Message);
			}
		}
	}
}
