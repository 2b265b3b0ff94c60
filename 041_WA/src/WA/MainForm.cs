/*
 * The application's main MDI window. At construction it loads global settings and registration,
 * then builds a menu item, toolbar button and navigation-bar link for each entry in ManagerList,
 * and applies the saved skin. When first shown, it opens the dataset folder in
 * Global.CurrentDataset, creating, upgrading or version-checking its database, and reopens the
 * manager windows saved at the last shutdown. The datasetOpen flag is the shared state that
 * UpdateMenu turns into enabled and visible menu items, so UpdateMenu is called after each change
 * to the dataset or to the window set. Every handler that switches datasets follows the same
 * order: CloseDataset, then assign Global.CurrentDataset, then OpenDataset.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using WA.Properties;
using WA.Resources;
using ALROREN.Shared;
using DALVETRO;
using DevExpress.XtraNavBar;

namespace WA
{
	public partial class MainForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Describes one manager window. ManagerName is the menu caption, NavigationBarName is the
		/// navigation-bar caption, and FormClassName is the type name that OpenManager resolves
		/// inside the WA namespace.
		/// </summary>
		private class ManagerItem
		{
			public readonly string ManagerName;
			public readonly string NavigationBarName;
			public readonly string FormClassName;

			public ManagerItem(string name, string className, string navigationBarName = "")
			{
				this.ManagerName = name;
				this.FormClassName = className;
				this.NavigationBarName = navigationBarName;
			}
		}

		/// <summary>
		/// CreateManagers walks this list in order, so the order sets the Shift+F shortcut numbers
		/// and the toolbar order. With the current entries, Song Manager gets Shift+F1 and Chord
		/// Manager gets Shift+F5.
		/// </summary>
		private readonly List<ManagerItem> ManagerList = new List<ManagerItem>() {
			new ManagerItem("Song Manager", "SongManagerForm", "Worship Songs"),
			new ManagerItem("Set Manager", "SetManagerForm", "Worship Sets"),
			new ManagerItem("Team Member Manager", "TeamMemberManagerForm", "Team Members"),
			new ManagerItem("Worship Team Manager", "WorshipTeamManagerForm", "Worship Teams"),
			new ManagerItem("Chord Manager", "ChordManagerForm", "Guitar Chords"),
		};

		public MainForm()
		{  
			LogHelper.Initialize();

			// Initialize application globals and hook up "abstract" callbacks
			WAGlobal.Instance.Initialize();
			// These INI callbacks must be assigned before Global.ReadSettings runs on the next
			// line, because Global reads and writes its settings through them.
			Global.ReadFromINI = WAGlobal.Instance.ReadFromINI;
			Global.WriteToINI = WAGlobal.Instance.WriteToINI;

			// Read global settings
			Global.ReadSettings();

			// Initialize registration
			Registration.InitRegistration();

			InitializeComponent();

			this.navBarControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.navBarControl.Visible = Global.ShowNavigationBar;
			this.bbNavigationBar.Checked = Global.ShowNavigationBar;
			this.Toolbar.Visible = Global.ShowToolbar;
			this.bcToolbar.Checked= Global.ShowToolbar;


			// The dark-theme check mark reflects only the exact dark skin name. Any other skin
			// leaves it unchecked.
			this.bcDarkTheme.Checked = Global.ThemeName == "DevExpress Dark Style";

			// This runs before CreateManagers, so the manager items added below get their enabled
			// state from the UpdateMenu call inside OpenDataset, which runs when the form is
			// shown.
			UpdateMenu();

			// Add skins to menu
			foreach (DevExpress.Skins.SkinContainer skin in DevExpress.Skins.SkinManager.Default.Skins)
			{
				// One check item is created per installed skin, and it starts checked only when
				// its name equals the saved theme. Clicking it stores the caption as the theme and
				// applies it immediately.
				DevExpress.XtraBars.BarCheckItem item = new DevExpress.XtraBars.BarCheckItem(this.barManager, skin.SkinName.Equals(Global.ThemeName));
				item.Caption = skin.SkinName;
				item.ItemClick += delegate(Object sender, ItemClickEventArgs args)
				{
					Global.ThemeName = args.Item.Caption;
					DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Global.ThemeName;
				};
				this.bsSkins.AddItem(item);
			}

			// Apply chosen skin
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Global.ThemeName;

			// The built-in web server can access WA datasets so we need to hook it up to the main window
			WebServer.Instance.SynchronizingObject = this;

			// Rename menu items that reference WA4
			bbActivate.Caption = bbActivate.Caption.Replace("Worship Assistant", "Worship Assistant");
			bbPurchase.Caption = bbPurchase.Caption.Replace("Worship Assistant", "Worship Assistant");
			bbVisitWebSite.Caption = bbVisitWebSite.Caption.Replace("Worship Assistant", "Worship Assistant");

			CreateManagers();

			// The navigation-bar Backup and Synchronize links reuse the images of the matching
			// toolbar buttons, so both places show the same icon.
			nbiBackup.SmallImageIndex = bbBackup.ImageIndex;
			nbiSynchronize.SmallImageIndex = bbSyncOnline.ImageIndex;

			// Other code posts a "RefreshManagerWindow" notification whose message is a table
			// name. RefreshManagerWindows then reloads the open manager windows that display that
			// table.
			NotificationManager.Instance.AddObserver(delegate(Notification note)
			{
				RefreshManagerWindows(((string)note.Message));
			}
			, "RefreshManagerWindow");

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Check if shift is pressed - user may want to skip loading saved manager windows
			bypassShowManagers = NativeMethods.ShiftPressed;

			// Restore main window size and location, if applicable
			DevExHelper.RestoreWindowPos(this, Global.RegSubKey);

			// RefreshManagerWindows reaches the MDI children through DevExHelper.MainForm, so this
			// reference must be set before any refresh notification arrives.
			DevExHelper.MainForm = this;
		}

		/// <summary>
		/// The web server is stopped before the dataset closes so it no longer reads the data.
		/// CloseDataset records the open manager windows before Global.WriteSettings persists them
		/// for the next start.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Stop Web Services
			WebServer.Instance.StopServices();

			// Close currently-open dataset
			CloseDataset();

			// Save main window size and location
			DevExHelper.SaveWindowPos(this, Global.RegSubKey);

			// Save global settings
			Global.WriteSettings();

			base.OnClosing(e);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// If not registered, show message
			if (!Registration.Registered)
			{
				DemoForm.ShowDemoForm();
			}

			// Open the previously opened dataset, or the default dataset
			OpenDataset();

			// Don't show the First Time Setup form until after the dataset is open
			if (WAGlobal.Instance.ChurchName == string.Empty)
			{
				FirstTimeForm firstTimeForm = new FirstTimeForm();
				firstTimeForm.ShowDialog();
			}

			// new version of program announcement
			ReleaseNotesForm.ShowReleaseNotes(false);

			// Don't show the New Version Bar on initial startup
			NewVersionCheck.Instance.SyncObject = this;
			NewVersionCheck.Instance.CheckForNewVersion(true);
		}

		// Open the specified manager window
		private void OpenManager(string className)
		{
            // The class name is resolved inside the WA namespace. For example, "SongManagerForm"
            // becomes WA.SongManagerForm. Only an exact type match counts as already open, so at
            // most one window of each manager type exists.
            Type managerType = Type.GetType("WA." + className);
			foreach (Form childForm in this.MdiChildren)
			{
				if (childForm.GetType() == managerType)
				{
					// Manager window is already open, so bring to front
					childForm.BringToFront();
					return;
				}
			}

			// Open the manager window
			Form managerWindow = (Form)Activator.CreateInstance(managerType);

			managerWindow.MdiParent = this;
			managerWindow.Show();

			// Refreshes the Cascade and Close All enabled state now that there is at least one MDI
			// child.
			UpdateMenu();
		}

		// For DevExpress images with keyNames, data/images_view_first_16x16.png,
		// Return index of given image name in the image collection. The GetContainsImage function doesn't
		// seem to be working when all the images are of the same size.
		private int IndexOfImageName(string name, int defaultIndex)
		{
			// The image is looked up by its key name, such as "SongManager" or "SetManager", which
			// are assigned in the designer. Its position in the collection is then used as the
			// index. If the key is not found, or the image is not in the list, the caller's
			// default index is returned.
			Image gi = DevExpress.Utils.ImageCollection.GetImageListImage(this.imageCollection, name);
			if (gi != null)
			{
				int i = this.imageCollection.Images.IndexOf(gi);
				if (i != -1) 
				{
					return i;
				}
			}
			return defaultIndex;
		}

		// Create a menu item and navigation bar item for each manager
		private void CreateManagers()
		{
			int allowedShortcutCount = 0;
			foreach (ManagerItem managerItem in ManagerList)
			{
				// None of the current ManagerList names contain "Setup" or "Posted", so every
				// entry gets a menu item, a navigation link and a toolbar button.
				if (managerItem.ManagerName.Contains("Setup") == false)
				{
					BarButtonItem bbi = new BarButtonItem(this.barManager, managerItem.ManagerName);
					// The image key is the class name with "Form" removed. For example,
					// "SetManagerForm" becomes "SetManager", which matches a key set in the
					// designer. The running count is the fallback index.
					bbi.ImageIndex = IndexOfImageName(managerItem.FormClassName.Replace("Form", ""), allowedShortcutCount);
					// Addition binds tighter than the bitwise OR, so the key is (F1 + count)
					// combined with Shift. For count 2 that is Shift+F3, and the display string on
					// the next line reads "Shift+F3" to match.
					bbi.ItemShortcut = new BarShortcut((Keys)((int)Keys.Shift | (int)Keys.F1 + allowedShortcutCount));
					bbi.ShortcutKeyDisplayString = "Shift+F" + (allowedShortcutCount + 1);
					bbi.ItemClick += delegate(Object sender, ItemClickEventArgs args)
					{
						OpenManager(managerItem.FormClassName);
					};
					// The ellipsis is appended to the caption of the View-menu link. The item
					// captions still contain "Manager", which UpdateMenu relies on to enable these
					// items only while a dataset is open.
					this.bsView.AddItem(bbi).UserCaption += "...";

					if (managerItem.ManagerName.Contains("Posted") == false)
					{
						NavBarItem nbI = new NavBarItem(managerItem.NavigationBarName);
						nbI.SmallImageIndex = bbi.ImageIndex;
						// Groups[0] is the Managers group added in the designer, so the links
						// appear in ManagerList order.
						navBarControl.Groups[0].ItemLinks.Add(nbI);
						nbI.LinkClicked += delegate(Object sender, NavBarLinkEventArgs args) 
						{
							OpenManager(managerItem.FormClassName);
						};

						LinkPersistInfo lpi = new LinkPersistInfo(bbi, allowedShortcutCount == 0);
						// The toolbar starts with New, Open and Backup at positions 0 to 2. The
						// managers are therefore inserted at 3, 4 and so on, ahead of General
						// Setup. Only the first one, where the count is 0, begins a new group.
						this.Toolbar.LinksPersistInfo.Insert(3 + allowedShortcutCount, lpi);
						allowedShortcutCount++;
					}
				}
			}
		}

		// Open up the manager windows that were open when the program was shut down last
		private void ShowManagers()
		{
			// bypassShowManagers is set in OnLoad when Shift is held down at startup.
			if (!bypassShowManagers)
			{
				this.Cursor = Cursors.WaitCursor;

				// The saved entries are form Names that CloseAllManagers recorded. OpenManager
				// treats them as class names, so a window is restored only when its form Name
				// equals its class name.
				foreach (string managerName in Global.OpenManagers) 
				{
					OpenManager(managerName);
				}

				foreach (Form frm in this.MdiChildren)
				{
					if (frm.Name == Global.ActiveManager)
					{
						frm.Activate();
					}
				}
				this.Cursor = Cursors.Default;
			}
		}

		// Save the list of open manager windows and the active manager window and close all the open manager windows
		private void CloseAllManagers()
		{
			// The active child is recorded before any window is closed, because closing the
			// windows changes ActiveMdiChild.
			Global.ActiveManager = this.ActiveMdiChild != null ? this.ActiveMdiChild.Name : "";

			// The saved list is rebuilt from scratch each time. A call with no open windows
			// therefore leaves it empty, and nothing is restored next time.
			Global.OpenManagers.Clear();
			foreach (Form childForm in this.MdiChildren)
			{
				Global.OpenManagers.Add(childForm.Name);
				childForm.Close();
			}
		}

		// Called by the TextInterpreter and Member Report windows to navigate
		// to the TextInterpreter window, and then select the indicated song in
		// the song manager window.
		public void GotoSongInSongManager(Guid songID)
		{
			// OpenManager either creates the Song Manager or brings the existing one to the front.
			// The loop then locates that window so it can move to the requested song.
			OpenManager("SongManagerForm");
			foreach (Form childForm in this.MdiChildren)
			{
				SongManagerForm songmgr;
				if ((songmgr = childForm as SongManagerForm) != null)
				{
					songmgr.GotoCurrent(songID);
					break;
				}
			}
		}

		// Enable or disable the menu items depending on whether or not there are any open manager windows
		private void UpdateMenu()
		{
			// Each call resets the status caption. In a beta build the long-form expiration date
			// is appended.
			lblProgramStatus.Caption = "Registered to: " + Registration.Name;
			if (Registration.BetaVersion)
			{
				lblProgramStatus.Caption = lblProgramStatus.Caption + " (Expires " + Registration.BetaExpirationDate.ToLongDateString() + ")";
			}

			bbSaveDatasetAs.Enabled = datasetOpen;
			bbCloseDataset.Enabled = datasetOpen;
			bbRebuildData.Enabled = datasetOpen;
			bbBackup.Enabled = datasetOpen;
			bbRestore.Enabled = datasetOpen;
			bbSyncOnline.Enabled = datasetOpen;
			// The upgrade item needs both an open dataset and a WASongs.dat file in the dataset
			// folder, the same file UpgradeOrCreateDataset tests for.
			bbUpgradeVersion.Enabled = datasetOpen && File.Exists(Path.Combine(Global.CurrentDataset, "WASongs.dat"));
			bsReports.Enabled = datasetOpen;
			bbMergeSongs.Enabled = datasetOpen;
			bbCopyLyrics.Enabled = datasetOpen;
			subImportSongs.Enabled = datasetOpen;
			bbExportSongs.Enabled = datasetOpen;

			// This matches every bar item whose caption contains "Manager", which covers the items
			// added by CreateManagers.
			foreach (BarItem item in this.barManager.Items)
			{
				if (item.Caption.Contains("Manager"))
				{
					item.Enabled = datasetOpen;
				}
			}
			// Every navigation-bar item, including the task links, is enabled only while a dataset
			// is open.
			foreach (NavBarItem item in navBarControl.Items)
			{
				item.Enabled = datasetOpen;
			}

			lblCurrentDataset.Caption = datasetOpen ? Global.CurrentDataset : "<< No dataset opened >>";

			// Show Synchronize Online menu item and taskbar link only if Synchronize Online feature is enabled
            bbSyncOnline.Visibility = BarItemVisibility.Always;
            // The Synchronize link is shown only when a MySQL host is configured. An empty or null
            // host hides it.
            nbiSynchronize.Visible = !string.IsNullOrEmpty(MySQLSettings.MySQLHost);
			

			bbCascade.Enabled = this.MdiChildren.Length != 0;
			bbCloseAll.Enabled = this.MdiChildren.Length != 0;

			// Purchase and Activate are hidden once the program is registered. This method never
			// sets them visible again.
			if (Registration.Registered)
			{
				// Hide Purchase and Activate menu items in registered version
				bbPurchase.Visibility = BarItemVisibility.Never;
				bbActivate.Visibility = BarItemVisibility.Never;
			}

			bsTest.Visibility = Global.DeveloperMode ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		// For a new dataset, create the database files using the definitions in CreateDatabase.sql. For an
		// existing dataset, first perform an upgrade to DBISAM if the database file doesn't already exist.
		private void UpgradeOrCreateDataset()
		{
			// A WASongs.dat file in the folder selects the upgrade path. A folder without one gets
			// a fresh database built from the creation script and the chord script.
			if (File.Exists(Path.Combine(Global.CurrentDataset, "WASongs.dat")))
			{
				LogHelper.LogInfo("Upgrading database file in " + Global.CurrentDataset);

				DBISAMManager.UpgradeFromDBISAM();
			}
			else
			{
				LogHelper.LogInfo("Creating database file in " + Global.CurrentDataset);

				DatabaseUtils.ExecuteQueryFile(AppGlobal.CreateDatabaseSQLName);

				LogHelper.LogInfo("Populating chords table");

				DatabaseUtils.ExecuteQueryFile("Chords.sql", true);
			}

			// Set the database version - use the version number of the current program version
			DatabaseUtils.ExecuteQuery("PRAGMA user_version=" + DatabaseUtils.ProgramDatabaseVersion);
		}

		/// <summary>
		/// Returns false and shows an error when the dataset folder is missing, or when demanding
		/// full file access throws. In either case OpenDataset leaves datasetOpen false.
		/// </summary>
		private bool TestReadWriteAccess()
		{
            if (!Directory.Exists(Global.CurrentDataset))
			{
				CAMessageBox.DisplayError("Cannot open dataset: " + Global.CurrentDataset + "\nThe dataset folder does not exist.");
				return false;
			}

			try
			{
				FileIOPermission fp = new FileIOPermission(FileIOPermissionAccess.AllAccess, Global.CurrentDataset);
				fp.Demand();
			}
			catch (Exception e)
			{
				CAMessageBox.DisplayError("Cannot open dataset: " + Global.CurrentDataset + "\n" + e.Message);
				return false;
			}

			return true;
		}

		private void CheckUpdateDataset()
		{
			int storedVersion = (int)((long)DatabaseUtils.ExecuteScalar("PRAGMA user_version"));
			// A stored value of 263425 is compared as 0x050400 in all the checks below.
			if (storedVersion == 263425) {
				storedVersion = 0x050400;
			}

			// The X6 format prints each version as six hex digits. For example, 0x050400 is logged
			// as 050400.
			LogHelper.LogInfo(string.Format("DatabaseVersion={0:X6} Expected DatabaseVersion={1:X6}", storedVersion, DatabaseUtils.ProgramDatabaseVersion));
			// Updates run only when the stored version is older than the program's. A dataset
			// stamped with the current or a newer version is opened unchanged.
			if (storedVersion < DatabaseUtils.ProgramDatabaseVersion)
			{
				LogHelper.LogInfo("Backing up and performing updates");

				// The silent backup is taken before any schema change, so a failed update leaves a
				// copy of the earlier data.
				BackupForm.SilentBackup();

				// Each step tests the stored version on its own, so a very old dataset runs every
				// step in order. A dataset stamped with a version between 5.1.0 and 5.4.0 skips
				// only the first.
				if (storedVersion < DatabaseUtils.VersionToDatabaseVersion(new Version(5, 1, 0)))
				{
					DatabaseUtils.ExecuteQueryFile("IncreaseSetDescrLength.sql");
				}

				if (storedVersion < DatabaseUtils.VersionToDatabaseVersion(new Version(5, 4, 0))) {
					DatabaseUtils.ExecuteQuery("DROP TABLE IF EXISTS LastIDs");
				}

				if (storedVersion < DatabaseUtils.VersionToDatabaseVersion(new Version(5, 4, 3))) {
					DatabaseUtils.ExecuteQueryFile("IncreaseSongFieldLengths.sql");
				}

				Members.CheckUpdateMembers55();

				// The new version is stamped only after all steps have run, so the steps are not
				// repeated on the next open.
				DatabaseUtils.ExecuteQuery("PRAGMA user_version=" + DatabaseUtils.ProgramDatabaseVersion);

				RebuildData();
			}
		}

		// Attempt to open the dataset by checking for issues then opening the managers
		private void OpenDataset()
		{
			LogHelper.LogInfo("Opening Dataset: " + Global.CurrentDataset);

			if (TestReadWriteAccess())
			{
				// A folder without a recognised dataset is created or upgraded and stamped with
				// the current version. An existing dataset goes through the version check instead.
				if (!DatabaseUtils.DatasetExists(Global.CurrentDataset))
				{
					UpgradeOrCreateDataset();
				} else {
					CheckUpdateDataset();
				}

				// Reaching this point marks the dataset open, whatever the outcome of the steps
				// above, and then restores the saved manager windows.
				datasetOpen = true;
				ShowManagers();
			}

			// UpdateMenu runs on both paths, so a failed access test still updates the status bar
			// to show no dataset.
			UpdateMenu();
		}

		// Attempt to close the dataset when it is not in use.
		private void CloseDataset()
		{
			// Closing when nothing is open does nothing, so OnClosing and the dataset-switching
			// handlers can call this unconditionally.
			if (!datasetOpen)
			{
				return;
			}

			// The manager windows are closed before datasetOpen is cleared, and their names are
			// saved. Global.WriteSettings then persists that list.
			CloseAllManagers();

			datasetOpen = false;
			UpdateMenu();

			Global.WriteSettings();
		}

		// Create a new dataset and open it
		private void bbNewDatasetItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (CAMessageBox.DisplayConfirm(Strings.kNewDatasetConfirm))
			{
				this.folderBrowserDialog.Description = "Select the location where the new dataset should be created:";
				// The dialog starts at the current dataset folder. When no dataset path is set, it
				// starts at the default dataset location.
				this.folderBrowserDialog.SelectedPath = !string.IsNullOrEmpty(Global.CurrentDataset) ? Global.CurrentDataset : Global.DefaultDatasetPath;
				this.folderBrowserDialog.ShowNewFolderButton = true;
				if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					bool bOK = true;
                    // A folder that already holds a dataset needs a second confirmation before the
                    // current dataset is closed and the new path is opened.
                    if (DatabaseUtils.DatasetExists(this.folderBrowserDialog.SelectedPath))
					{
						bOK = CAMessageBox.DisplayConfirm(Strings.kOverrideExistingConfirm);
					}

					if (bOK)
					{
						CloseDataset();

						Global.CurrentDataset = this.folderBrowserDialog.SelectedPath;
						OpenDataset();
					}              
				}
			}
		}

		// Open an existing dataset
		private void bbOpenDatasetItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.folderBrowserDialog.Description = "Select the location of the dataset you want to open:";
			this.folderBrowserDialog.SelectedPath = !string.IsNullOrEmpty(Global.CurrentDataset) ? Global.CurrentDataset : Global.DefaultDatasetPath;
			this.folderBrowserDialog.ShowNewFolderButton = false;
			if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				CloseDataset();

				Global.CurrentDataset = this.folderBrowserDialog.SelectedPath;
				OpenDataset();
			}
		}

		private void bbDefaultDatasetItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Choosing the default while it is already open only shows a message. Confirmation is
			// asked only when another dataset is open.
			if (datasetOpen && Global.CurrentDataset == Global.DefaultDatasetPath)
			{
				CAMessageBox.DisplayMessage("The default dataset is already the current dataset.");
				return;
			}

			if (!datasetOpen || CAMessageBox.DisplayConfirm(Strings.kDefaultDatasetConfirm))
			{
				CloseDataset();

				Global.CurrentDataset = Global.DefaultDatasetPath;
				OpenDataset();
			}
		}

		private void bbSampleDatasetItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (!datasetOpen || CAMessageBox.DisplayConfirm(Strings.kSampleDatasetConfirm))
			{
				CloseDataset();

				// The sample dataset lives in a "Sample" subfolder of the default dataset
				// location.
				Global.CurrentDataset = Path.Combine(Global.DefaultDatasetPath, "Sample");
				OpenDataset();
			}
		}

		///<summary>
		/// Save the current dataset using a new name. Copy all of the current database files to the new location
		///</summary>
		private void bbSaveDatasetAsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (CAMessageBox.DisplayConfirm(Strings.kSaveDatasetAsConfirm))
			{
				this.folderBrowserDialog.Description = "Select the location where the current dataset should be saved:";
				this.folderBrowserDialog.SelectedPath = Global.CurrentDataset;
				this.folderBrowserDialog.ShowNewFolderButton = true;
				if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					bool bOK = true;
					if (DatabaseUtils.DatasetExists(this.folderBrowserDialog.SelectedPath))
					{
						bOK = CAMessageBox.DisplayConfirm(Strings.kOverrideExistingConfirm);
					}

					if (bOK)
					{
						// The file list is gathered before CloseDataset, and only files matching
						// the SQLite file name pattern at the top level are copied.
						string[] dbFiles = Directory.GetFiles(Global.CurrentDataset, Global.SQLiteFileName, SearchOption.TopDirectoryOnly);
						string dstPath = this.folderBrowserDialog.SelectedPath + "\\";

						CloseDataset();

						foreach (string dbFile in dbFiles)
						{
							string dstFile = dstPath + Path.GetFileName(dbFile);
							// A file whose full source and destination paths match, ignoring case,
							// is skipped. This lets the current folder be chosen without copying a
							// file onto itself. Other existing files are overwritten.
							if (!string.Equals(Path.GetFullPath(dbFile), Path.GetFullPath(dstFile), StringComparison.OrdinalIgnoreCase))
							{
								File.Copy(dbFile, dstFile, true);
							}
						}

						Global.CurrentDataset = this.folderBrowserDialog.SelectedPath;
						OpenDataset();
					}
				}
			}
		}

		private void bbCloseDatasetItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseDataset();
		}

		private void bbUpgradeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (CAMessageBox.DisplayConfirm(string.Format(Strings.kUpgradeOverrideDatasetConfirm, "Upgrading", "5")))
			{
				// The open manager windows are closed first so none is showing data during the
				// conversion. The cursor is restored in the finally block even if the conversion
				// throws.
				CloseAllManagers();

				this.Cursor = Cursors.WaitCursor;
				try
				{
					DBISAMManager.UpgradeFromDBISAM();
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void bbDowngradeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (CAMessageBox.DisplayConfirm(string.Format(Strings.kUpgradeOverrideDatasetConfirm, "Downgrading", "4")))
			{
				CloseAllManagers();

				this.Cursor = Cursors.WaitCursor;
				try
				{
					DBISAMManager.DowngradeToDBISAM(DatabaseUtils.TableList);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void bbCalculateUsageItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
		}

		private void bbCopyLyricsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
			if (CAMessageBox.DisplayConfirm(Strings.kWACopyLyrics))
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;
					// Lyrics are copied only into songs whose Lyrics2 is null or empty. Songs that
					// already have a Lyrics2 value keep it.
					DatabaseUtils.ExecuteQuery("Update WA5Songs set Lyrics2=Lyrics where (Lyrics2 is null) or (Lyrics2 = '')");
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void bbMergeSongsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
			MergeSongs form = new MergeSongs();
			form.ShowDialog();
		}

		private void bbImportTextItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ImportSongs form = new ImportSongs();
			form.ShowDialog();
		}

		private void bbExportSongsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ExportSongs form = new ExportSongs();
			form.ShowDialog();
		}

		private void bbSyncOnlineItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();

			Synchronize frm = new Synchronize();
			frm.ShowDialog();

            // The host setting may have changed in the dialog, so the Synchronize link visibility
            // is re-evaluated afterwards.
            nbiSynchronize.Visible = !string.IsNullOrEmpty(MySQLSettings.MySQLHost);
		}

		private void bbRebuildDataItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
			RebuildData();
		}

		private void RebuildData()
		{
			// The wait cursor and message window are cleared in the finally block, so an exception
			// during reindexing does not leave them showing.
			this.Cursor = Cursors.WaitCursor;
			MessageForm.ShowMessage("Verifying and optimizing tables...");
			try
			{
				DatabaseUtils.ReindexAllTables();
			}
			finally
			{
				MessageForm.CloseMessage();
				this.Cursor = Cursors.Default;
			}
		}

		private void bbBackupItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();

			BackupForm.BackupDataset();
			Global.WriteSettings();
		}

		private void bbRestoreItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
			RestoreForm frm = new RestoreForm();
			if(frm.ShowDialog() == DialogResult.OK)
			{
				if (frm.ceRestoreSettings.Checked)
				{
					// Remember the current dataset
					string currentDataset = Global.CurrentDataset;

					// Read the global settings so we can get the group, church name, and app data folder name
					// of the backup file that was retored.
					Global.ReadSettings();

					// Now restore the group, church, and app data folder name from the restored file.
					BackupRestoreSettings.RestoreName = frm.beBackupName.Text;
					BackupRestoreSettings.RestoreData = frm.ceRestoreData.Checked;
					BackupRestoreSettings.RestoreLocal = frm.ceRestoreSettings.Checked;

					// The dataset path saved before Global.ReadSettings is put back, so the open
					// dataset is not replaced by the value read from the restored settings.
					Global.CurrentDataset = currentDataset;
				}
			}

			Global.WriteSettings();

			UpdateMenu();
		}

		private void bbExitItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Close();
		}

		private void bbNavigationBarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The new check state is applied to the control and written to settings immediately,
			// and the constructor reads it back at the next start.
			this.navBarControl.Visible = this.bbNavigationBar.Checked;
			Global.ShowNavigationBar = this.bbNavigationBar.Checked;
			Global.WriteSettings();
		}

		private void bcToolBarItemClick(object sender, ItemClickEventArgs e)
		{
			this.Toolbar.Visible = this.bcToolbar.Checked;
			Global.ShowToolbar = this.bcToolbar.Checked;
			Global.WriteSettings();
		}

		private void bcDarkThemeItemClick(object sender, ItemClickEventArgs e)
		{
			// The check box switches between the dark and the standard DevExpress skin. The choice
			// is stored in Global.ThemeName, which Global.WriteSettings saves on exit.
			Global.ThemeName = bcDarkTheme.Checked ? "DevExpress Dark Style" : "DevExpress Style";
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Global.ThemeName;
		}

		private void bbMediaPlayer2ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Only one player window is kept. The Closing handler clears the field, so the next
			// click creates a fresh window instead of reusing a closed one. Both Media Player menu
			// items route here.
			if (mediaPlayer2 == null)
			{
				mediaPlayer2 = new MediaPlayer2();
				mediaPlayer2.Closing += (o, args) => mediaPlayer2 = null;
				mediaPlayer2.Show();
			}
			mediaPlayer2.BringToFront();
		}

		private void bbPowerPointViewerItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (ppViewer == null)
			{
				ppViewer = new PowerPointViewer();
				ppViewer.Closing += (o, args) => ppViewer = null;
				ppViewer.Show();
			}
			ppViewer.BringToFront();
		}

		private void bbSongReports_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// When the evaluation has expired, each report handler shows the demo form and returns
			// without building a report.
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			SongReportSetupForm frm = new SongReportSetupForm();
			frm.ShowDialog();
		}

		/// <summary>
		/// {0} takes an optional WHERE clause. For example, "where Active=1" gives "... from
		/// WA5Songs where Active=1 order by Title", and an empty string selects every song.
		/// </summary>
		const string songQuery = "select SongID,SongNr,Title,Author,Copyright,Lyrics,Lyrics2,Info,Roadmap,Overmap from WA5Songs {0} order by Title";

		private void bbSongbook_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs args)
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			// Create custom report with Songbook=true records
			Songsheet2 report = new Songsheet2(String.Format(songQuery, "where Songbook=1"), true);
			ReportViewer viewer = new ReportViewer(report);

			// Set the report name. We'll refer to this name later to set the group and header text options in PrintSetupForm
			report.Name = "Songbook";
			report.Run();

			viewer.SetupPage = 3;
			viewer.AllowCSVAndXLS = false;

			viewer.Show();
		}

		private void bbLeadSheetsAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs args)
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			// The wait cursor covers building and running the report, and it is reset before the
			// viewer is shown.
			this.Cursor = Cursors.WaitCursor;

			// Create custom report with all records
			LeadSheet2 report = new LeadSheet2(String.Format(songQuery, ""));
			ReportViewer viewer = new ReportViewer(report);
			report.Run();

			viewer.SetupPage = 1;
			viewer.AllowCSVAndXLS = false;

			this.Cursor = Cursors.Default;

			viewer.Show();
		}

		private void bbLeadSheetsActive_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs args)
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			this.Cursor = Cursors.WaitCursor;

			// Create custom report with Active=true records
			LeadSheet2 report = new LeadSheet2(String.Format(songQuery, "where Active=1"));
			ReportViewer viewer = new ReportViewer(report);
			report.Run();

			viewer.SetupPage = 1;
			viewer.AllowCSVAndXLS = false;

			this.Cursor = Cursors.Default;

			viewer.Show();
		}

		private void bbWorshipTeamReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			WorshipTeamReportSetup frm = new WorshipTeamReportSetup();
			frm.ShowDialog();
		}

		private void bbCCLIReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs args)
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}

			this.Cursor = Cursors.WaitCursor;

			CCLIReport2 report = new CCLIReport2();
			ReportViewer viewer = new ReportViewer(report);
			report.Run();

			viewer.SetupPage = 6;

			this.Cursor = Cursors.Default;

			viewer.Show();
		}

		private void bbGeneralSetupItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs args)
		{
			GeneralSetupForm frm = new GeneralSetupForm();
			if (frm.ShowDialog() == DialogResult.OK)
			{
				CAMessageBox.DisplayMessage("You may need to close and reopen manager windows for changes to take effect.");
			}
		}

		private void bbPrintSetupItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			PrintSetupForm frm = new PrintSetupForm();
			frm.ShowDialog();
		}

		private void bbSelectionListsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

			// Call DoneSelectionLists on all the managers to unbind the selection list data sources
			foreach (Form childForm in this.MdiChildren)
			{
				BaseManagerForm mgr;
				if ((mgr = childForm as BaseManagerForm) != null)
				{
					mgr.DoneSelectionLists();
				}
			}

			SelectionListsForm frm = new SelectionListsForm();
			frm.ShowDialog();

			// Call InitSelectionLists on all the managers to reload data and rebind the selection list data sources
			foreach (Form childForm in this.MdiChildren)
			{
				BaseManagerForm mgr;
				if ((mgr = childForm as BaseManagerForm) != null)
				{
					mgr.InitSelectionLists();
				}
			}
		}

		private void bbPresentationSetupItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			PresentSetupForm frm = new PresentSetupForm();
			frm.ShowDialog();
		}

		private void subWindowItemClick(object sender, ItemClickEventArgs e)
		{
			// The enabled state of Cascade and Close All is refreshed each time the Window menu is
			// clicked, since windows may have been closed since the last UpdateMenu.
			this.bbCascade.Enabled = this.MdiChildren.Length != 0;
			this.bbCloseAll.Enabled = this.MdiChildren.Length != 0;
		}

		private void bbCascadeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void bbCloseAllItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
		}

		private void bbHelpContentsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Help.ShowHelp(this, "WA.chm", HelpNavigator.TableOfContents);
		}

		private void bbTutorialItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, 50.ToString());
		}

		private void bbPurchaseItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, 5.ToString());
		}

		private void bbActivateItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ActivateForm frm = new ActivateForm();
			frm.ShowDialog();

			// The dialog may change the registration state, so UpdateMenu refreshes the status
			// caption and the Purchase and Activate items afterwards.
			UpdateMenu();
		}

		private void bbVisitWebSiteItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Platform.ViewWebsite("http://www.product-site.example/" + "WorshipAssistant".ToLower() + ".html");
		}

		private void bbCheckNewVersionItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			NewVersionCheck.Instance.CheckForNewVersion(false);
		}

		private void bbAboutItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog();

			UpdateMenu();
		}

		private void bbSubmitSupportRequestItemClick(object sender, ItemClickEventArgs e)
		{
			Platform.ViewWebsite("http://www.product-site.example/helpdesk");
		}

		private void bbZipDataLogFilesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CloseAllManagers();
			ZipHelper.ZipDataAndLogFiles();
		}

		private void bbOpenAppDataFolderItemClick(object sender, ItemClickEventArgs e)
		{
			// Make sure our settings are readable
			Global.WriteSettings();
			LogHelper.Flush();

			// Explore to the app data folder
			Process.Start(Global.AppDataPath);
		}


		private void nbiAddSongLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// OpenManager leaves exactly one Song Manager open, so Add runs once, on that window.
			this.OpenManager("SongManagerForm");

			foreach (Form childForm in this.MdiChildren)
			{
				SongManagerForm mgr;
				if ((mgr = childForm as SongManagerForm) != null)
				{
					mgr.Add();
				}
			}
		}

		private void nbiAddSetLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			this.OpenManager("SetManagerForm");

			foreach (Form childForm in this.MdiChildren)
			{
				SetManagerForm mgr;
				if ((mgr = childForm as SetManagerForm) != null)
				{
					mgr.Add();
				}
			}
		}

		private void nbiBackupLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// The sender and event arguments are passed as null. The backup handler does not read
			// them.
			bbBackupItemClick(null, null);
		}

		private void nbiSynchronizeLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			bbSyncOnlineItemClick(null, null);
		}

		private void bbCurrentDatasetItemClick(object sender, ItemClickEventArgs e)
		{
			// Starting a folder path through the shell opens it in a file browser.
			Process.Start(Global.CurrentDataset);
		}

		/// <summary>
		/// These flags and window references are shared by the handlers above. datasetOpen drives
		/// UpdateMenu, and the two window fields are cleared by their Closing handlers.
		/// </summary>
		private bool bypassShowManagers;
		private bool datasetOpen;
		private MediaPlayer2 mediaPlayer2;
		private PowerPointViewer ppViewer;

		// Temporary function used to compare the DBISAM database to the SQLite database
		private void bbCompareVersionsItemClick(object sender, ItemClickEventArgs e)
		{
			DBISAMManager.CompareVersions();
		}

		private void bbCompareSimulatorItemClick(object sender, ItemClickEventArgs e)
		{
			CompareDB.CompareDatabase(Global.CurrentDataset + "\\WorshipAssistant.sqlite", "\\\\192.168.1.130\\devuser\\Library\\Application Support\\iPhone Simulator\\4.2\\Applications\\49289A40-307B-462C-9E0B-794C8EF9B966\\Documents\\WorshipAssistant.sqlite");
		}

		private void RefreshManagerWindows(string tableName)
		{
			// Refresh manager windows
			foreach	(Form frm in DevExHelper.MainForm.MdiChildren)
			{
				// Each table name reloads only the manager windows that show that table. The
				// null-conditional casts skip every other window type, and table names with an
				// empty case, or unknown names, do nothing.
				switch (tableName)
				{
					case "WA5Songs":
						(frm as SongManagerForm)?.RecreateMainDataSet();
						(frm as SetManagerForm)?.RefreshSongs();
						break;
					case "WA5SngCrd":
						break;
					case "WA5Sets":
						(frm as SetManagerForm)?.RecreateMainDataSet();
						break;
					case "WA5SetSng":
						break;
					case "WA5SetMem":
						break;
					case "WA5Member":
						(frm as TeamMemberManagerForm)?.RecreateMainDataSet();
						(frm as SetManagerForm)?.RefreshMembers();
						break;
					case "WA5Team":
						(frm as WorshipTeamManagerForm)?.RecreateMainDataSet();
						break;
					case "WA5TemMem":
						break;
					case "WA5Chords":
						(frm as ChordManagerForm)?.RecreateMainDataSet();
						break;
					default:
						break;
				}
			}
		}
	}
}
