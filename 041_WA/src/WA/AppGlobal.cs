using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Windows.Forms;
using ALROREN.Shared;

namespace WA
{
	internal static class AppGlobal
	{
		/// <summary>The query file that creates an empty version 5 dataset.</summary>
		public const string CreateDatabaseSQLName = "CreateDatabase.sql";
	}

	/// <summary>Values of PresentSettings.BitmapPosition, in the order of the set-up's radio items.</summary>
	public enum BitmapPosition
	{
		Stretch = 0,
		Center = 1,
		Tile = 2,
		FitTo = 3
	}

	/// <summary>
	/// The presentation's keyboard hook: while installed, PresentForm gets the keys. A system-wide
	/// hook needs Windows; here the flag alone is kept and the form's own key handling serves.
	/// </summary>
	internal static class KeyboardHook
	{
		public static bool Installed { get; private set; }

		public static void HookKeyboard()
		{
			Installed = true;
		}

		public static void UnhookKeyboard()
		{
			Installed = false;
		}
	}

	/// <summary>The member table's update for version 5.5: every member gets a full name from its first and last name.</summary>
	internal static class Members
	{
		public static void CheckUpdateMembers55()
		{
			DataTable table = DatabaseUtils.OpenSchemaTable("select * from WA5Member");
			if (!table.Columns.Contains("FullName") || !table.Columns.Contains("FName") || !table.Columns.Contains("LName"))
				return;
			DatabaseUtils.ExecuteQuery("update WA5Member set FullName = trim(coalesce(FName,'') || ' ' || coalesce(LName,'')) where FullName is null or FullName = ''");
		}
	}

	/// <summary>
	/// Synchronizing with the MySQL server is for users the program can accept: registered, or
	/// still inside the evaluation.
	/// </summary>
	internal static class ValidUser
	{
		public static bool ValidateUser(bool upload)
		{
			if (Registration.EvaluationExpired)
			{
				CAMessageBox.DisplayError("Your evaluation period has expired. Synchronizing needs a registered copy of Worship Assistant.");
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Looks for a newer program version at the address in the INI file (General/VersionCheckURL,
	/// none by default); the page holds the newest version number.
	/// </summary>
	internal class NewVersionCheck
	{
		public static NewVersionCheck Instance { get; } = new NewVersionCheck();

		public ISynchronizeInvoke SyncObject { get; set; }

		public void CheckForNewVersion(bool silent)
		{
			string url = new IniFile(Global.IniFileName).GetValue("General", "VersionCheckURL", "");
			if (string.IsNullOrEmpty(url))
			{
				if (!silent)
					CAMessageBox.DisplayMessage("No address is set for checking for a new version.");
				return;
			}
			var worker = new BackgroundWorker();
			worker.DoWork += (s, e) =>
			{
				using (var client = new WebClient())
					e.Result = client.DownloadString(url).Trim();
			};
			worker.RunWorkerCompleted += (s, e) =>
			{
				Version latest;
				if (e.Error != null || !Version.TryParse(Convert.ToString(e.Result), out latest))
				{
					LogHelper.LogInfo("Version check failed: " + e.Error?.Message);
					if (!silent)
						CAMessageBox.DisplayError("Unable to check for a new version.");
				}
				else if (latest > Platform.ProgramVersion)
					CAMessageBox.DisplayMessage("Version " + latest + " of Worship Assistant is available.");
				else if (!silent)
					CAMessageBox.DisplayMessage("You have the latest version of Worship Assistant.");
			};
			worker.RunWorkerAsync();
		}
	}

	internal static class StringExtensions
	{
		/// <summary>True for null, empty or blank (white space only) text.</summary>
		public static bool IsEmpty(this string s)
		{
			return string.IsNullOrWhiteSpace(s);
		}
	}
}
