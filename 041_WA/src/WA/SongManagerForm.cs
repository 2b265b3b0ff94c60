/*
 * Maintains the song table in an editing form built on BaseManagerForm, which keeps the song rows
 * in dataTable and bindingSource while this class binds each column to an editor. Each time the
 * current row changes, HandlePositionChange stores the song's GUID in currentSongID and reloads
 * two secondary datasets: the sets that used the song, and the song's chord rows from WA5SngCrd.
 * New chord rows take currentSongID as their SongID. The Chords tab shows the full chord table
 * (dsAllChords) beside the song's chords and draws a diagram for each in unbound columns, and the
 * chord rows are posted after the song. Further commands present the song, print overhead and
 * lead-sheet reports, duplicate or merge songs, and build a new song from clipboard text.
 */
using ALROREN.Shared;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WA
{
	/// <summary>
	/// The overrides below are BaseManagerForm hooks; currentSongID and the chord datasets are the
	/// per-song state they share with the button and menu handlers.
	/// </summary>
	public class SongManagerForm : BaseManagerForm
	{
		// Define a dataset for holding chords used in this song.
		readonly DataSet dsSongChords = new DataSet();
		// Define a dataset for holding song usage.
		readonly DataSet dsSongUsage = new DataSet();
		// Define a data adapter for the chords used in this song.
		DbDataAdapter daSongChords;
		// Define a dataset for holding chords.
		DataSet dsAllChords;
		// ID of selected song
		Guid currentSongID;
		// Presentation dialog
		PresentForm presentForm;
		// Observer for the post notification
		private readonly NotificationManager.NotificationDelegate postDelegate;

		/// <summary>
		/// Notification name: posting this name through NotificationManager makes an open song
		/// manager post its row if it is editing, via the observer added in the constructor.
		/// </summary>
		public const string kPostSongManager = "PostSongManager";

		/// <summary>
		/// Format string whose {0} receives currentSongID; both print handlers use it to hand their
		/// report a one-song query over ten song columns.
		/// </summary>
		readonly string songQuery = "select SongID,SongNr,Title,Author,Copyright,Lyrics,Lyrics2,Info,Roadmap,Overmap from WA5Songs where SongID='{0}' ";

		/// <summary>
		/// Container that owns designer components such as spellChecker; Dispose releases it with
		/// the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem overheadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem leadSheetToolStripMenuItem;
		private DevExpress.XtraTab.XtraTabControl tabControl;
		private DevExpress.XtraTab.XtraTabPage tpInfo;
		private DevExpress.XtraTab.XtraTabPage tpLyrics;
		private DevExpress.XtraTab.XtraTabPage tpPresentation;
		private DevExpress.XtraTab.XtraTabPage tpChords;
		private DevExpress.XtraTab.XtraTabPage tpUsage;
		private DevExpress.XtraTab.XtraTabPage tpNotes;
		private DevExpress.XtraEditors.PanelControl panel1;
		private DevExpress.XtraEditors.LabelControl label2;
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.CheckEdit cbSongbook;
		private DevExpress.XtraEditors.CheckEdit cbActive;
		private DevExpress.XtraEditors.TextEdit tbAuthor;
		private DevExpress.XtraEditors.TextEdit tbTitle;
		private DevExpress.XtraEditors.PanelControl panel5;
		private DevExpress.XtraEditors.PanelControl panel4;
		private DevExpress.XtraEditors.SimpleButton btnCopyLyrics;
		private DevExpress.XtraEditors.SimpleButton btnCheckPresent;
		private DevExpress.XtraEditors.PanelControl panel3;
		private DevExpress.XtraEditors.TextEdit tbScripture;
		private DevExpress.XtraEditors.TextEdit tbCCLINr;
		private DevExpress.XtraEditors.SimpleButton btnCheckLyrics;
		private DevExpress.XtraEditors.SimpleButton btnCheckNotes;
		private DevExpress.XtraEditors.LabelControl label5;
		private DevExpress.XtraEditors.LabelControl label4;
		private DevExpress.XtraEditors.ComboBoxEdit cbAltKey;
		private DevExpress.XtraEditors.ComboBoxEdit cbKey;
		private DevExpress.XtraEditors.LabelControl label3;
		private DevExpress.XtraEditors.TextEdit tbSongNr;
		private DevExpress.XtraEditors.TextEdit tbUser5;
		private DevExpress.XtraEditors.TextEdit tbUser4;
		private DevExpress.XtraEditors.TextEdit tbUser3;
		private DevExpress.XtraEditors.TextEdit tbUser2;
		private DevExpress.XtraEditors.TextEdit tbUser1;
		private DevExpress.XtraEditors.LabelControl label20;
		private DevExpress.XtraEditors.LabelControl label19;
		private DevExpress.XtraEditors.LabelControl label18;
		private DevExpress.XtraEditors.LabelControl label17;
		private DevExpress.XtraEditors.LabelControl label16;
		private DevExpress.XtraEditors.LabelControl label15;
		private DevExpress.XtraEditors.LabelControl label14;
		private DevExpress.XtraEditors.LabelControl lblUser1;
		private DevExpress.XtraEditors.LabelControl lblUser2;
		private DevExpress.XtraEditors.LabelControl lblUser3;
		private DevExpress.XtraEditors.LabelControl lblUser4;
		private DevExpress.XtraEditors.LabelControl lblUser5;
		private DevExpress.XtraEditors.LabelControl label8;
		private DevExpress.XtraEditors.LabelControl label7;
		private DevExpress.XtraEditors.LabelControl label6;
		private DevExpress.XtraEditors.SimpleButton btnTranspose;
		private DevExpress.XtraEditors.PanelControl panel2;
		private DevExpress.XtraEditors.TextEdit tbOverRoadmap;
		private DevExpress.XtraEditors.TextEdit tbPresentRoadmap;
		private DevExpress.XtraEditors.LabelControl label24;
		private DevExpress.XtraEditors.LabelControl label25;
		private DevExpress.XtraEditors.LabelControl label21;
		private DevExpress.XtraEditors.LabelControl label23;
		private DevExpress.XtraEditors.LabelControl label22;
		private DevExpress.XtraEditors.SimpleButton btnRemoveChord;
		private DevExpress.XtraEditors.SimpleButton btnAddOneChord;
		private DevExpress.XtraEditors.SimpleButton btnAutoAddChords;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ToolStripDropDownButton btnPrint;
		/// <summary>
		/// Both file link editors share beFileLinkButtonClick and beFileLink1MouseClick; button
		/// index 0 selects a file and any other index opens it.
		/// </summary>
		private DevExpress.XtraEditors.ButtonEdit beFileLink2;
		private DevExpress.XtraEditors.ButtonEdit beFileLink1;
		private DevExpress.XtraEditors.ButtonEdit beBackground;
		private DevExpress.XtraEditors.MemoEdit meLyrics;
		private DevExpress.XtraEditors.MemoEdit mePresentation;
		private DevExpress.XtraEditors.MemoEdit meNotes;
		/// <summary>
		/// Shows dsSongChords; its Chord and Fret columns both bind ChordID and display it through
		/// lookups into dsAllChords.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridSongChords;
		private DevExpress.XtraGrid.Views.Grid.GridView gridSongChordsView;
		private DevExpress.XtraGrid.GridControl gridAllChords;
		private DevExpress.XtraGrid.Views.Grid.GridView gridAllChordsView;
		private DevExpress.XtraGrid.GridControl gridUsage;
		private DevExpress.XtraGrid.Views.Grid.GridView gridUsageView;
		private DevExpress.XtraGrid.Columns.GridColumn gcSongChordsChord;
		private DevExpress.XtraGrid.Columns.GridColumn gcSongChordsFret;
		private DevExpress.XtraGrid.Columns.GridColumn colCHORD;
		private DevExpress.XtraGrid.Columns.GridColumn colFRET;
		/// <summary>
		/// Unbound picture column filled on demand by gridAllChordsViewCustomUnboundColumnData.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gcAllChordsForm;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit ripeAllChordsForm;
		private DevExpress.XtraGrid.Columns.GridColumn gcSongChordsForm;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit ripeSongChordsForm;
		private DevExpress.XtraGrid.Columns.GridColumn colSETDATE;
		private DevExpress.XtraGrid.Columns.GridColumn colDESCR;
		private DevExpress.XtraGrid.Columns.GridColumn colFULLNAME;
		/// <summary>
		/// MRU editors whose history lists are loaded by InitSelectionLists and saved by
		/// DoneSelectionLists.
		/// </summary>
		private DevExpress.XtraEditors.MRUEdit cbTimeSig;
		private DevExpress.XtraEditors.ComboBoxEdit cbTempo;
		private DevExpress.XtraEditors.MRUEdit cbTheme;
		private DevExpress.XtraEditors.ComboBoxEdit cbFocus;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileSongChordsChord;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileSongChordsFret;
		/// <summary>
		/// Items of the inherited print popup menu, linked to it in InitializeComponent.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem bbPrintOverhead;
		private DevExpress.XtraBars.BarButtonItem bbPrintLeadSheet;
		private DevExpress.XtraSpellChecker.SpellChecker spellChecker;
		private DevExpress.XtraGrid.Columns.GridColumn colPRIKEY;
		/// <summary>
		/// Items of the inherited tasks popup menu; UpdateButtons enables them by row count.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem bbDuplicate;
		private DevExpress.XtraBars.BarButtonItem bbMerge;
		private DevExpress.XtraBars.BarButtonItem bbAddSongSelect;
		private DevExpress.XtraEditors.TextEdit tbFirstLine;
		private DevExpress.XtraEditors.TextEdit tbCopyright;

		#region Constructor

		/// <summary>
		/// Class constructor
		/// </summary>
		public SongManagerForm()
		{
			// Creates the controls before anything below refers to them, including
			// FirstActiveControl and the bbPresent handler.
			InitializeComponent();
			// Set class variables
			tableName = "WA5Songs";
			// These settings configure the inherited loading, key and find behaviour; songs are
			// listed sorted by title.
			selectCommand = "select * from WA5Songs order by Title";
			primaryKey = "SongID";
			findColumn = "Title";
			HelpID = 120;
			FirstActiveControl = tbTitle;

			// Show the tasks, print and present buttons
			bbTasks.Visibility =
			bbPrint.Visibility =
			bbPresent.Visibility =
				BarItemVisibility.Always;
			// F5 in OnKeyDown calls the same Present method, which also closes a presentation that
			// is already open.
			bbPresent.ItemClick += (sender, args) => Present();
			// Observe the post notification so we can post if the Post button is hidden
			postDelegate = NotificationManager.Instance.AddObserver(delegate (Notification notification)
			{
				// Posts only while a row is being edited, so the notification does nothing while
				// browsing. The returned delegate is kept in postDelegate so OnClosing can remove
				// exactly this observer.
				if (Editing)
					Post();
			}, kPostSongManager);
		}

		/// <summary>
		/// Closing the presentation raises its FormClosed event, which runs presentFormFormClosed
		/// and clears presentForm; removing the observer stops later notifications from reaching
		/// the closed form.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Close the present dialog
			presentForm?.Close();
			// Remove post
			NotificationManager.Instance.RemoveObserver(postDelegate, kPostSongManager);
			// Continue closing
			base.OnClosing(e);
		}

		#endregion

		#region Default selection lists
		
		/// <summary>
		/// Loads the stored theme and time-signature histories into the two MRU editors;
		/// DoneSelectionLists writes them back under the same keys, so the key strings must match
		/// in both methods.
		/// </summary>
		public override void InitSelectionLists()
		{
			// Fill the theme list
			DevExHelper.FillComboBoxFromList(cbTheme.Properties, Global.SelectionListFromKey("ThemeHistory"));
			// Fill the time signature list
			DevExHelper.FillComboBoxFromList(cbTimeSig.Properties, Global.SelectionListFromKey("TimeHistory"));
		}

		/// <summary>
		/// Reverse of InitSelectionLists: copies the entries the MRU editors now hold back into the
		/// global lists, which keeps values typed during this session.
		/// </summary>
		public override void DoneSelectionLists()
		{
			// Save the theme list
			DevExHelper.FillListFromComboBox(cbTheme.Properties, Global.SelectionListFromKey("ThemeHistory"));
			// Save the time signature list
			DevExHelper.FillListFromComboBox(cbTimeSig.Properties, Global.SelectionListFromKey("TimeHistory"));
		}

		#endregion

		#region CRUD

		protected override void InitializeControls()
		{
			// Call the base class
			base.InitializeControls();

			// Setup the grid control
			gridUsageView.OptionsCustomization.AllowSort = true;

			// Fill the combo boxes
			WAGlobal.FillComboWithKeys(cbKey.Properties.Items);
			// Both key combos get the same list, so any key offered as primary can also be chosen
			// as alternate.
			WAGlobal.FillComboWithKeys(cbAltKey.Properties.Items);

			// Set fonts
			meLyrics.Font = WAGlobal.Instance.LyricsFont.Font;
			mePresentation.Font = WAGlobal.Instance.LyricsFont.Font;
			meNotes.Font = WAGlobal.Instance.NotesFont.Font;

			// Set the user defined labels
			lblUser1.Text = WAGlobal.Instance.UserLabel1;
			lblUser2.Text = WAGlobal.Instance.UserLabel2;
			lblUser3.Text = WAGlobal.Instance.UserLabel3;
			lblUser4.Text = WAGlobal.Instance.UserLabel4;
			lblUser5.Text = WAGlobal.Instance.UserLabel5;

			// Auto-capitalize
			tbTitle.KeyPress += WAGlobal.Instance.AutoCapsKeyPress;
			// The shared AutoCapsKeyPress handler is attached only to title and author, after the
			// base setup has run.
			tbAuthor.KeyPress += WAGlobal.Instance.AutoCapsKeyPress;

			// Opens on the lyrics page even though Info is the first tab page.
			tabControl.SelectedTabPage = tpLyrics;
		}

		/// <summary>
		/// Merge needs a second song to merge in, so it stays disabled until the list holds at
		/// least two rows; Present and Duplicate need only one row.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Call the base class
			base.UpdateButtons();
			// Present
			bbPresent.Enabled = bindingSource.Count > 0;
			// Tasks
			bbMerge.Enabled = bindingSource.Count > 1;
			bbDuplicate.Enabled = bindingSource.Count > 0;
		}

		/// <summary>
		/// Each special button is enabled when enable is true or when Global.ShowChangeButton is
		/// false; e.g. enable=false with ShowChangeButton=true gives false || !true = false.
		/// </summary>
		protected override void EnableControls(bool enable)
		{
			// Do the normal enabling
			base.EnableControls(enable);
			// Handle special controls
			btnTranspose.Enabled = enable || !Global.ShowChangeButton;
			btnCheckLyrics.Enabled = enable || !Global.ShowChangeButton;
			btnCopyLyrics.Enabled = enable || !Global.ShowChangeButton;
			btnCheckPresent.Enabled = enable || !Global.ShowChangeButton;
			btnCheckNotes.Enabled = enable || !Global.ShowChangeButton;
			btnAutoAddChords.Enabled = enable || !Global.ShowChangeButton;
			btnAddOneChord.Enabled = enable || !Global.ShowChangeButton;
			btnRemoveChord.Enabled = enable || !Global.ShowChangeButton;
			// Grids
			SetGridViewEditable(gridUsageView, false);
			// The three grids stay read-only in every mode; song chords change only through the
			// add, auto-add and remove buttons.
			SetGridViewEditable(gridAllChordsView, false);
			SetGridViewEditable(gridSongChordsView, false);
		}

		/// <summary>
		/// Static so any song DataTable can get the same column captions. The third argument is
		/// true for SONGID, the three memo columns and the usage and timestamp columns, and false
		/// for the rest.
		/// </summary>
		public static void InitializeSongData(DataTable table)
		{
			// Initialize the basic data
			InitializeDisplayData(table);
			// Add friendly names
			DatabaseUtils.UpdateColumn(table, "SONGID", "SongID", true);
			DatabaseUtils.UpdateColumn(table, "SONGNR", "Song #", false);
			DatabaseUtils.UpdateColumn(table, "TITLE", "Title", false);
			DatabaseUtils.UpdateColumn(table, "AUTHOR", "Author", false);
			DatabaseUtils.UpdateColumn(table, "FIRSTLINE", "First Line", false);
			DatabaseUtils.UpdateColumn(table, "COPYRIGHT", "Copyright", false);
			DatabaseUtils.UpdateColumn(table, "ACTIVE", "Active", false);
			DatabaseUtils.UpdateColumn(table, "SONGBOOK", "Songbook", false);
			DatabaseUtils.UpdateColumn(table, "PRIKEY", "Key", false);
			DatabaseUtils.UpdateColumn(table, "ALTKEY", "Alt Key", false);
			DatabaseUtils.UpdateColumn(table, "TEMPO", "Tempo", false);
			DatabaseUtils.UpdateColumn(table, "FOCUS", "Focus", false);
			DatabaseUtils.UpdateColumn(table, "SCRIPTURE", "Scripture", false);
			DatabaseUtils.UpdateColumn(table, "THEME", "Theme", false);
			DatabaseUtils.UpdateColumn(table, "TIMESIG", "Time Sig", false);
			DatabaseUtils.UpdateColumn(table, "CCLINR", "CCLI #", false);
			DatabaseUtils.UpdateColumn(table, "ROADMAP", "Roadmap", false);
			DatabaseUtils.UpdateColumn(table, "OVERMAP", "Overheads", false);
			DatabaseUtils.UpdateColumn(table, "BACKGROUND", "Background", false);
			DatabaseUtils.UpdateColumn(table, "LYRICS", "Lyrics", true);
			DatabaseUtils.UpdateColumn(table, "LYRICS2", "Presentation", true);
			DatabaseUtils.UpdateColumn(table, "INFO", "Notes", true);
			DatabaseUtils.UpdateColumn(table, "INTRODUCED", "Introduced", true);
			DatabaseUtils.UpdateColumn(table, "LASTUSED", "Last Used", true);
			DatabaseUtils.UpdateColumn(table, "TIMESUSED", "Count", true);
			DatabaseUtils.UpdateColumn(table, "UPDATED", "Updated", true);
			// The five user columns take their captions from the same WAGlobal labels that
			// InitializeControls puts on lblUser1 to lblUser5, so grid headers and form labels
			// match.
			DatabaseUtils.UpdateColumn(table, "USER1", WAGlobal.Instance.UserLabel1, false);
			DatabaseUtils.UpdateColumn(table, "USER2", WAGlobal.Instance.UserLabel2, false);
			DatabaseUtils.UpdateColumn(table, "USER3", WAGlobal.Instance.UserLabel3, false);
			DatabaseUtils.UpdateColumn(table, "USER4", WAGlobal.Instance.UserLabel4, false);
			DatabaseUtils.UpdateColumn(table, "USER5", WAGlobal.Instance.UserLabel5, false);
			DatabaseUtils.UpdateColumn(table, "FILELINK1", "File Link 1", false);
			DatabaseUtils.UpdateColumn(table, "FILELINK2", "File Link 2", false);
		}

		/// <summary>
		/// The TableNewRow handler is attached here, after the captions are applied, so every row
		/// the table creates afterwards gets its defaults at the moment it is made.
		/// </summary>
		protected override void InitializeData()
		{
			// Do the base class
			base.InitializeData();
			// Initialize the data
			InitializeSongData(dataTable);
			// Supply default values for those tables with defaults
			dataTable.TableNewRow += delegate (object sender, DataTableNewRowEventArgs args)
			{
				// Supply a GUID primary key
				args.Row[primaryKey] = Guid.NewGuid();
				// Set the defaults
				args.Row["Active"] = SongDataSettings.AutoMarkNew;
				// Each new song gets a fresh GUID key, and Active and Songbook both start as
				// SongDataSettings.AutoMarkNew; a song number is supplied later in Add when
				// auto-numbering is on.
				args.Row["Songbook"] = SongDataSettings.AutoMarkNew;
			};
			// Song lyrics are currently generated with non-breaking dashes and other bad characters (#208).
			// We want to find those and then clean them up
			if (Global.DeveloperMode)
			{
				// Diagnostic pass run only in developer mode; it logs titles and changes no row.
				foreach (DataRow row in dataTable.Rows)
				{
					// Lyrics and Lyrics2 are joined so one scan covers both; a DBNull column adds
					// nothing.
					var words = "";
					// Get the hand lyrics
					if (row["Lyrics"] != DBNull.Value)
						words += (string)row["Lyrics"];
					// Get the projected lyrics
					if (row["Lyrics2"] != DBNull.Value)
						words += (string)row["Lyrics2"];
					var wordChars = words.ToCharArray();
					var bad = false;
					foreach (var c in wordChars)
					{
						// Look for a bad character (dashes and typographic quotes)
						if (c == 8212)
							bad = true;
						if (c == 8216)
							bad = true;
						if (c == 8217)
							bad = true;
						if (c == 8220)
							bad = true;
						if (c == 8221)
							bad = true;
					}
					// A song is logged once, however many flagged characters it holds.
					if (bad)
					{
						var name = (string)row["Title"];
						LogHelper.LogInfo("Found bad characters in " + name);
					}
				}
			}
		}

		/// <summary>
		/// Builds the two chord datasets. The full chord list backs the left grid and both lookups.
		/// The WA5SngCrd detail dataset and adapter are refilled with the current song's rows by
		/// HandlePositionChange.
		/// </summary>
		protected override void CreateSecondaryDatasets()
		{
			// Fill the total chord table
			dsAllChords = DatabaseUtils.FillDataSet("select * from WA5Chords order by Chord");
			// Give the dataset a primary key
			//NOTE: this dataset will be referred to later to update the form image
			dsAllChords.Tables[0].PrimaryKey = new[] { dsAllChords.Tables[0].Columns["UID"] };
			// Bind to the all chords grid
			gridAllChords.DataMember = dsAllChords.Tables[0].TableName;
			gridAllChords.DataSource = dsAllChords;
			// Fill the song chord table lookup controls for easy viewing
			DevExHelper.ConfigureLookup(rileSongChordsChord, dsAllChords, "Chord", "UID");
			// Both lookups use UID as their value member, so a song-chord row holding a ChordID
			// shows that chord's name in one column and its fret in the other.
			DevExHelper.ConfigureLookup(rileSongChordsFret, dsAllChords, "Fret", "UID");
			// Create a data adapter to use for song chord lookups
			daSongChords = DatabaseUtils.CreateDetailDataAdapter(dsSongChords, "select * from WA5SngCrd");
			// Give the song chord dataset a primary key
			dsSongChords.Tables[0].PrimaryKey = new[] { dsSongChords.Tables[0].Columns["UID"] };
			// Set the defaults for new detail records
			dsSongChords.Tables[0].TableNewRow += delegate (object sender, DataTableNewRowEventArgs args)
			{
				// Give the record a primary key
				args.Row["UID"] = Guid.NewGuid();
				// Add the parent primary key
				args.Row["SongID"] = currentSongID;
			};
			// Set up the detail grid for use
			gridSongChords.DataMember = dsSongChords.Tables[0].TableName;
			// The new-row handler reads currentSongID when each row is created, so chord rows take
			// the song that is current at that moment; before any position change that value is
			// Guid.Empty.
			gridSongChords.DataSource = dsSongChords;
		}

		/// <summary>
		/// Every binding passes formattingEnabled true, which lets the Binding convert between the
		/// column type and the control property, e.g. a numeric SongNr shown as Text in tbSongNr.
		/// </summary>
		protected override void CreateBindings()
		{

			// Exception: add song nr and book bindings because this form allows editing
			tbSongNr.DataBindings.Add(new Binding("Text", bindingSource, "SongNr", true));
			tbTitle.DataBindings.Add(new Binding("Text", bindingSource, "Title", true));
			tbAuthor.DataBindings.Add(new Binding("Text", bindingSource, "Author", true));
			cbActive.DataBindings.Add(new Binding("Checked", bindingSource, "Active", true));
			cbSongbook.DataBindings.Add(new Binding("Checked", bindingSource, "Songbook", true));
			// Keys
			cbKey.DataBindings.Add(new Binding("Text", bindingSource, "PriKey", true));
			cbAltKey.DataBindings.Add(new Binding("Text", bindingSource, "AltKey", true));
			// Copyright
			tbFirstLine.DataBindings.Add(new Binding("Text", bindingSource, "FirstLine", true));
			tbCopyright.DataBindings.Add(new Binding("Text", bindingSource, "Copyright", true));
			tbCCLINr.DataBindings.Add(new Binding("Text", bindingSource, "CCLINr", true));
			// Focus
			cbFocus.DataBindings.Add(new Binding("Text", bindingSource, "Focus", true));
			cbTheme.DataBindings.Add(new Binding("Text", bindingSource, "Theme", true));
			tbScripture.DataBindings.Add(new Binding("Text", bindingSource, "Scripture", true));
			// Personal attributes
			cbTempo.DataBindings.Add(new Binding("Text", bindingSource, "Tempo", true));
			cbTimeSig.DataBindings.Add(new Binding("Text", bindingSource, "TimeSig", true));
			tbUser1.DataBindings.Add(new Binding("Text", bindingSource, "User1", true));
			tbUser2.DataBindings.Add(new Binding("Text", bindingSource, "User2", true));
			tbUser3.DataBindings.Add(new Binding("Text", bindingSource, "User3", true));
			tbUser4.DataBindings.Add(new Binding("Text", bindingSource, "User4", true));
			tbUser5.DataBindings.Add(new Binding("Text", bindingSource, "User5", true));
			// File links
			beFileLink1.DataBindings.Add(new Binding("Text", bindingSource, "FileLink1", true));
			beFileLink2.DataBindings.Add(new Binding("Text", bindingSource, "FileLink2", true));
			// Projection
			tbPresentRoadmap.DataBindings.Add(new Binding("Text", bindingSource, "Roadmap", true));
			// OverMap here and Overmap in songQuery name the same column; DataTable column lookup
			// ignores case when no other column differs only by case.
			tbOverRoadmap.DataBindings.Add(new Binding("Text", bindingSource, "OverMap", true));
			// Background
			beBackground.DataBindings.Add(new Binding("Text", bindingSource, "Background", true));
			// Memos
			meLyrics.DataBindings.Add(new Binding("Text", bindingSource, "Lyrics", true));
			// The Presentation page edits Lyrics2 and the Notes page edits Info, the columns
			// InitializeSongData captions Presentation and Notes.
			mePresentation.DataBindings.Add(new Binding("Text", bindingSource, "Lyrics2", true));
			meNotes.DataBindings.Add(new Binding("Text", bindingSource, "Info", true));
		}

		/// <summary>
		/// Must run before any chord button or report uses currentSongID, because it sets that ID
		/// and reloads both secondary datasets. A new row already has its GUID from the TableNewRow
		/// handler, so the cast to Guid holds for it as well.
		/// </summary>
		protected override void HandlePositionChange()
		{
			// Grab the current row
			currentSongID = (Guid)currentRow["SongID"];
			// Fill in the song usage dataset with the song usage for this set
			var query = "select S.SetDate, S.Descr, SS.PriKey, M.FullName from WA5SetSng SS join WA5Sets S on (SS.SetID=S.SetID) " +
						$"left outer join WA5Member M on (M.MemberID=S.LeaderID) where SS.SongID = '{ currentSongID}' order by S.SetDate";
			// The usage query joins set songs to their sets and, through a left outer join, to the
			// leader, so a set with no leader still appears, with an empty Leader.
			DatabaseUtils.FillDataSet(dsSongUsage, query);
			gridUsage.DataSource = dsSongUsage;
			// The grid's own SortInfo sorts Set Date descending, so the newest set shows first
			// even though the query orders ascending.
			gridUsage.DataMember = dsSongUsage.Tables[0].TableName;
			// Fill in the chords alotted for this song
			DatabaseUtils.FillDataSet(daSongChords, dsSongChords, $"select * from WA5SngCrd SC where SC.SongID = '{currentSongID}' ");
		}

		/// <summary>
		/// With auto-numbering on, the new song number is one more than the largest SongNr in the
		/// loaded table. For example, numbers 3, 17 and 9 give 18, and a table with no numbers
		/// gives -1 + 1 = 0.
		/// </summary>
		public override void Add()
		{
			// Insert a new row
			base.Add();
			// See if we are auto-numbering
			if (SongDataSettings.AutoNumberSongs)
			{
				long nextNr = -1;
				// Find the highest existing song number
				foreach (DataRow row in dataTable.Rows)
				{
					if (row["SongNr"] != DBNull.Value)
					{
						// Rows with a DBNull SongNr are skipped; Convert.ToInt64 accepts numeric
						// values and numeric strings, and a non-numeric value throws here.
						var nr = Convert.ToInt64(row["SongNr"]);
						if (nr > nextNr)
							nextNr = nr;
					}
				}
				// Set the next number
				tbSongNr.EditValue = nextNr + 1;
			}
		}

		/// <summary>
		/// Writes the chord changes into WA5SngCrd through their own adapter, separately from the
		/// song row.
		/// </summary>
		protected override void PostSecondaryDataSets()
		{
			// Post song chords
			PostDataAdapter(daSongChords, dsSongChords, "WA5SngCrd");
		}

		/// <summary>
		/// Removes the rows of dsSongChords, which holds only the current song's chords.
		/// </summary>
		protected override void DeleteDetailRecords()
		{
			// Delete all the song's chords
			DeleteAllInDataset(dsSongChords);
		}

		/// <summary>
		/// After each post, every SetManagerForm among the main form's MDI children refreshes its
		/// song list, so added, renamed or removed songs show there.
		/// </summary>
		protected override void AfterPost()
		{
			// Add or remove songs from open set manager
			foreach (Form form in DevExHelper.MainForm.MdiChildren)
			{
				if (form is SetManagerForm sf) sf.RefreshSongs();
			}
		}

		/// <summary>
		/// Opens the linked file through the shell. A missing path shows an error instead. So does
		/// a null value, including one from a sender that is not a ButtonEdit, because File.Exists
		/// returns false for null.
		/// </summary>
		private void DisplayFileLink(object sender)
		{
			var edit = sender as ButtonEdit;
			var file = (string)edit?.EditValue;
			if (!File.Exists(file))
			{
				CAMessageBox.DisplayError("This file does not exist.");
				return;
			}
			try
			{
				// Process.Start with a file path opens it in the program associated with its type;
				// any exception, such as a missing association, is shown as a message instead of
				// being thrown.
				System.Diagnostics.Process.Start(file);
			}
			catch (Exception ex)
			{
				CAMessageBox.DisplayError($"There was an error opening this file.\\n{ex.Message}");
			}
		}

		/// <summary>
		/// Display a file link by activating its target
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void beFileLink1MouseClick(object sender, MouseEventArgs e)
		{
			// Check that we are read-only and the button was clicked
			if (((ButtonEdit)sender).Properties.ReadOnly && e.X > 222)
			{
				// Is there a link to display?
				if ((sender as ButtonEdit)?.EditValue != null) DisplayFileLink(sender);
			}
		}

		/// <summary>
		/// File Link button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void beFileLinkButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Check that we have some data defined
			if ((sender as ButtonEdit)?.EditValue != null)
			{
				// Get the button that was pressed
				if (e.Button.Index == 0)
				{
					// Select file button
					openFileDialog.Title = "Select File";
					// Reached only when the editor already holds a value; a null link makes both
					// buttons do nothing, the select button included.
					openFileDialog.Filter = "All files (*.*)|*.*";
					openFileDialog.FileName = (string)((ButtonEdit)sender).EditValue;
					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						// The form is flagged as modified before the editor receives the path
						// returned by CheckCopyToMediaFolder.
						EditValueModified();
						// If it is in the media location, shorten it up
						((ButtonEdit)sender).EditValue = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
					}
				}
				else
				{
					// Display button selected
					DisplayFileLink(sender);
				}
			}
		}

		/// <summary>
		/// Checks the lyrics with the shared spellChecker, which also supplies the spelling context
		/// menu set on each text editor in InitializeComponent.
		/// </summary>
		private void btnCheckLyricsClick(object sender, EventArgs e)
		{
			// Check the lyrics
			DevExHelper.SpellCheck(meLyrics, spellChecker);
		}

		private void btnTransposeClick(object sender, EventArgs e)
		{
			// The dialog receives the current key and lyrics. Only on a true result is the form
			// marked modified and both editors replaced together, so the key and the chords in the
			// text change as one.
			if (TransposeForm.TransposeSongDialog(cbKey.Text, meLyrics.Text, out var newKey, out var newText))
			{
				EditValueModified();
				cbKey.Text = newKey;
				meLyrics.Text = newText;
			}
		}

		private void btnCheckPresentClick(object sender, EventArgs e)
		{
			// Check the presentation
			DevExHelper.SpellCheck(mePresentation, spellChecker);
		}

		/// <summary>
		/// Rebuilds the Presentation text from the Lyrics/Chords page. Every line starting with '.'
		/// is dropped as a chord line, and each remaining line passes through
		/// WAGlobal.ReplaceAsterisks and Trim.
		/// </summary>
		private void btnCopyLyricsClick(object sender, EventArgs e)
		{
			if (CAMessageBox.DisplayConfirm("Are you sure you want to copy the lyrics from the Lyrics/Chords page?"))
			{
				// Splitting on '\n' alone leaves a trailing '\r' on CRLF text; the Trim call on
				// each kept line removes it.
				if (meLyrics.EditValue != null)
				{
					// Get an array of lines from the lyrics page
					var lines = (meLyrics.EditValue as string)?.Split('\n');
					// Create a buffer to hold all the lyrics
					var buffer = new StringBuilder();
					// Build a new list
					if (lines != null)
						foreach (var line in lines)
						{
							// Check to see if this is a chord line
							if (!line.StartsWith("."))
							buffer.AppendLine(WAGlobal.ReplaceAsterisks(line, false).Trim());
						}
					// Copy the lyrics
					EditValueModified();
					// Assign the lyrics
					currentRow.BeginEdit();
					// This replaces whatever was on the Presentation page; the confirmation above
					// is the only guard.
					mePresentation.Text = buffer.ToString();
					// Update the UI
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Picks an image or video file for the song background. An existing value seeds the dialog
		/// with the stored path; otherwise the dialog starts in the media folder when one is set.
		/// </summary>
		private void beBackgroundClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			//Show dialog
			openFileDialog.Title = "Select Background";
			openFileDialog.FileName = "";
			openFileDialog.Filter = "All image files (*.bmp *.jpg *.jpeg *.png)|*.bmp;*.jpg;*.jpeg;*.png" +
				"|All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi" +
				"|All files (*.*)|*.*";
			// If we already have a filename, use that one
			if (!string.IsNullOrEmpty(beBackground.Text)) openFileDialog.FileName = (string) currentRow["Background"];
			// Otherwise see if we need to set a default location
			else
			{
				openFileDialog.FileName = "";
				// If we have a media folder, set the default folder
				if (!string.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
					openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
			}
			// On OK the chosen path, possibly rewritten by CheckCopyToMediaFolder, replaces the
			// editor text; cancelling changes nothing.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Mark as modified
				EditValueModified();
				// Start editing the row
				currentRow.BeginEdit();
				// If it is in the media location, shorten it up
				beBackground.Text = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
				// Update the UI
				UpdateButtons();
			}
		}

		private void btnCheckNotesClick(object sender, EventArgs e)
		{
			// Check the notes
			DevExHelper.SpellCheck(meNotes, spellChecker);
		}

		/// <summary>
		/// Display unbound columns for all chords grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridAllChordsViewCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			// Check to see if we are being asked to display a chord
			if ((e.Column == gcAllChordsForm) && e.IsGetData)
			{
				// ListSourceRowIndex indexes the data source, so the row comes straight from
				// dsAllChords whatever order the grid displays.
				var row = dsAllChords.Tables[0].Rows[e.ListSourceRowIndex];
				// Chord Form
				// Set the viewing params for the form display
				var chordSize = ChordPainter.Instance;
				// Sizes are set on the shared ChordPainter instance before every draw because both
				// chord grids use the same painter and the same 60 by 65 buffer.
				chordSize.BoxSize = 10;
				chordSize.LeftMargin = 5;
				chordSize.TopMargin = 10;
				// Since we want the most space as is possible, make the buffer bigger than shown and display only the topmost part of the image
				var r = new Rectangle(0, 0, 60, 65);
				// Get a new form
				e.Value = ChordPainter.Instance.GetChordForm(row, r);
			}
		}

		/// <summary>
		/// Display unbound columns for song chords grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridSongChordsViewCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			// Check to see if we are being asked to display a chord
			if ((e.Column == gcSongChordsForm) && e.IsGetData)
			{
				// Deleted rows stay in the table until posted and their current values cannot be
				// read, which is why they return early. A song-chord row holds only ChordID, so
				// its diagram is drawn from dsAllChords by that ID.
				var row = dsSongChords.Tables[0].Rows[e.ListSourceRowIndex];
				// Skip the row if it is being deleted
				if (row.RowState == DataRowState.Deleted)
					return;
				// Chord Form
				// Set the viewing params for the form display
				var chordSize = ChordPainter.Instance;
				chordSize.BoxSize = 10;
				chordSize.LeftMargin = 5;
				chordSize.TopMargin = 10;
				// Since we want the most space as is possible, make the buffer bigger than shown and display only the topmost part of the image
				var r = new Rectangle(0, 0, 60, 65);
				// Get a new form
				e.Value = ChordPainter.Instance.GetChordForm(dsAllChords.Tables[0], Convert.ToString(row["ChordID"]), r);
			}
		}

		/// <summary>
		/// Rebuilds the song's chords from the lyrics page. Existing chord rows are deleted. Each
		/// distinct chord name on a line starting with '.' is then matched against dsAllChords by
		/// exact Chord text and added once.
		/// </summary>
		private void btnAutoAddChordsClick(object sender, EventArgs e)
		{
			// Check with the user
			if (CAMessageBox.DisplayConfirm("This will delete all chords currently assigned to this song.\nDo you want to continue?"))
			{
				// Rows are deleted from the last index down because deleting a newly added row
				// removes it from the collection and shifts later indexes; rows already marked
				// deleted are skipped.
				EditValueModified();
				// Clear the existing rows
				for (var i = dsSongChords.Tables[0].Rows.Count - 1; i >= 0; i--)
					if (dsSongChords.Tables[0].Rows[i].RowState != DataRowState.Deleted)
						dsSongChords.Tables[0].Rows[i].Delete();
				// Refresh the grid
				gridSongChordsView.RefreshData();
				// Add a new row for each chord in the list
				var lines = meLyrics.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				// RemoveEmptyEntries guarantees each line has at least one character, so reading
				// line[0] below is always in range.
				var chordList = new List<string>();
				foreach (var line in lines)
				{
					// Only look at chord lines
					if (line[0] == '.')
					{
						// A chord line such as '.G  D-Em' splits on spaces, dashes and dots into
						// G, D and Em; the leading dot itself yields nothing.
						var words = line.Split(new[] { ' ', '-', '.' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (var chord in words)
						{
							var altChord = chord;
							// If configured to use H instead of B, make the conversion
							if (chord == "H" && SongDataSettings.UseHChord) altChord = "B";
							// An H is stored as B when SongDataSettings.UseHChord is set.
							// chordList keeps first-seen order without duplicates, so '.G D G'
							// yields G then D.
							if (!chordList.Contains(altChord)) chordList.Add(altChord);
						}
					}
				}
				// Single quotes are doubled for the DataTable.Select filter; names not found in
				// the chord table are skipped without any message.
				foreach (var chord in chordList)
				{
					// Find the chord row that will match
					var rows = dsAllChords.Tables[0].Select($"Chord='{chord.Replace("'", "''")}'");
					// If we don't have the chord in the database, skip it
					if (rows.Length > 0)
					{
						// SongID is set here as well as by the new-row handler; both use
						// currentSongID.
						var row = dsSongChords.Tables[0].NewRow();
						row["ChordID"] = rows[0]["UID"];
						row["SongID"] = currentSongID;
						dsSongChords.Tables[0].Rows.Add(row);
					}
				}
				// Update the grid
				gridSongChordsView.RefreshData();
			}
		}

		/// <summary>
		/// Add Chord button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddOneChordClick(object sender, EventArgs e)
		{
			// The focused row handle is mapped to a data source index, so the chord added is the
			// one focused in the left grid whatever its display order. No duplicate check is made,
			// so the same chord can be added twice.
			EditValueModified();
			// Get a reference to the row currently selected in the all chords grid
			var srcChordIndex = gridAllChordsView.GetDataSourceRowIndex(gridAllChordsView.FocusedRowHandle);
			var srcRow = dsAllChords.Tables[0].Rows[srcChordIndex];
			// Create a new row that we can add to the target grid
			var destRow = dsSongChords.Tables[0].NewRow();
			// Copy the values we want
			destRow["ChordID"] = srcRow["UID"];
			// Add it
			dsSongChords.Tables[0].Rows.Add(destRow);
			// Update the grid
			gridSongChordsView.RefreshData();
		}

		/// <summary>
		/// Remove Chord button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemoveChordClick(object sender, EventArgs e)
		{
			// Make sure the user really wants to do this
			if (CAMessageBox.DisplayConfirm("Are you sure you want to delete this chord?"))
			{
				// The selected song-chord rows are deleted from dsSongChords and leave WA5SngCrd
				// when the chords are next posted.
				EditValueModified();
				// Remove the selected row from the song chord grid
				gridSongChordsView.DeleteSelectedRows();
			}
		}

		/// <summary>
		/// Only height follows the page: both grids stay 24 pixels shorter, e.g. a 333-pixel page
		/// gives 309-pixel grids, and their widths stay fixed.
		/// </summary>
		private void tpChordsResize(object sender, EventArgs e)
		{
			// Resize the grids
			gridAllChords.Height = tpChords.Height - 24;
			gridSongChords.Height = tpChords.Height - 24;
		}

		/// <summary>
		/// Toggles the presentation: a call while it is open just closes it. Otherwise any edit is
		/// posted, the search form is closed, and the shared SetItems list is reset to hold only
		/// this song before the show starts at item 0.
		/// </summary>
		private void Present()
		{
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			// Spot check for already open form
			if (presentForm != null)
			{
				presentForm.Close();
				return;
			}
			// Post the data if we are editing
			if (Editing)
				Post();
			// Close the search form
			searchForm?.Close();
			// Fill in the set item
			SetItems.Instance.Clear();
			// currentRow.Row is the DataRow behind the current view row; because SetItems is
			// shared, anything loaded there before is replaced.
			SetItems.Instance.AddSetItem(currentRow.Row);
			presentForm = new PresentForm();
			// presentFormFormClosed clears the field however the window is closed, which the
			// toggle test above depends on.
			presentForm.FormClosed += presentFormFormClosed;
			presentForm.Show();
			SetItems.StartShow(0);
		}

		private void presentFormFormClosed(object sender, FormClosedEventArgs e)
		{
			// Remove the event handler
			presentForm.FormClosed -= presentFormFormClosed;
			// Setting the field to null lets Present open a new window and stops OnKeyDown and
			// OnKeyPress from forwarding keys.
			presentForm = null;
		}

		/// <summary>
		/// F5 toggles the presentation, and then every key, F5 included, is passed to an open
		/// presentation and to the base class; a presentation just opened by F5 therefore receives
		/// that F5 too.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Start presentation going
			if (e.KeyCode == Keys.F5)
			{
				Present();
				e.Handled = true;
			}
			// Pass the key to the presentation if it is open
			presentForm?.HandleKeyDown(e);
			// Pass to the base class
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Character keys reach an open presentation before the base form.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Handle if we are executing a set
			presentForm?.HandleKeyPress(e);
			// Now call the base class
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Posts any pending edit first so the report, which queries the database by currentSongID,
		/// sees saved values; the post happens even when the expired-evaluation check then stops
		/// the print.
		/// </summary>
		private void bbPrintOverheadItemClick(object sender, ItemClickEventArgs e)
		{
			// Check for editing
			if (Editing)
				Post();

			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			// Get an overpage rendering
			var report = new OverheadPrint2(string.Format(songQuery, currentSongID));
			var viewer = new ReportViewer(report);
			report.Run();
			// Show the view of the report preview
			viewer.SetupPage = 0;
			viewer.AllowCSVAndXLS = false;
			viewer.Show();
		}

		/// <summary>
		/// Same flow as the overhead print, using the lead sheet report and page setup 1.
		/// </summary>
		private void bbPrintLeadSheetItemClick(object sender, ItemClickEventArgs e)
		{
			// Check for editing
			if (Editing)
				Post();

			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			// Get a lead sheet rendering
			var report = new LeadSheet2(string.Format(songQuery, currentSongID));
			var viewer = new ReportViewer(report);
			report.Run();
			// Show the view of the report preview
			viewer.SetupPage = 1;
			viewer.AllowCSVAndXLS = false;
			viewer.Show();
		}

		/// <summary>
		/// Merges a chosen song into the current one in four steps. Empty fields of the current row
		/// take the other song's values, and its chords not already present are copied with new
		/// keys. Its set entries are copied to point at the current song, and finally the other
		/// song and its set entries are deleted. Cancelling or choosing the current song does
		/// nothing.
		/// </summary>
		private void bbMergeItemClick(object sender, ItemClickEventArgs e)
		{
			// Display the song selector
			var dialog = new SelectSong { Query = "select * from WA5Songs order by Title", Text = "Select Song to Merge" };
			if (dialog.ShowDialog() == DialogResult.OK && dialog.SelectedID != currentSongID)
			{
				Cursor = Cursors.WaitCursor;
				// Merge in information from this song into the currently selected song ignoring fields that already have a value
				DbDataReader reader = DatabaseUtils.OpenReader($"select * from WA5Songs where SongID='{dialog.SelectedID}'");
				// The query returns at most the one song with that ID. Only columns that are
				// DBNull in the current row take its value, so filled fields never change, and
				// SongID, never DBNull, keeps its key.
				while (reader.Read())
				{
					foreach (DataColumn column in dataTable.Columns)
					{
						// Skip columns that already have a value
						if (currentRow[column.ColumnName] != DBNull.Value)
							continue;
						LogHelper.LogInfo($"Copy field:{column.ColumnName} value:{reader[column.ColumnName]}");
						currentRow[column.ColumnName] = reader[column.ColumnName];
					}
				}
				reader.Close();
				reader.Dispose();
				// The reader and the shared connection are closed after each query, before the
				// next OpenReader.
				DatabaseUtils.Connection.Close();
				// Get the song chords from the merged song to see if we need to add any new ones
				reader = DatabaseUtils.OpenReader($"select * from WA5SngCrd where SongID='{dialog.SelectedID}'");
				while (reader.Read())
				{
					// Only add a song chord if it doesn't already exist
					var chordID = (Guid)reader["ChordID"];
					// Select on ChordID looks only at the current song's chord rows, so a chord
					// both songs use is kept once.
					if (dsSongChords.Tables[0].Select($"ChordID='{chordID}'").Length == 0)
					{
						var newRow = dsSongChords.Tables[0].NewRow();
						foreach (DataColumn column in dsSongChords.Tables[0].Columns)
							newRow[column.ColumnName] = reader[column.ColumnName];
						// Assign a new primary key
						newRow["UID"] = Guid.NewGuid();
						// Assign the current song's ID
						newRow["SongID"] = currentSongID;
						// Add the row
						dsSongChords.Tables[0].Rows.Add(newRow);
					}
				}
				reader.Close();
				reader.Dispose();
				DatabaseUtils.Connection.Close();
				// Post these changes
				Post();
				// Move all set songs from the merged song to this song
				var dataSet = new DataSet();
				// A fresh dataset and detail adapter over WA5SetSng receive copies of the merged
				// song's set entries, each with a new SetSngID, the current SongID and Updated
				// stamped with the UTC time.
				var setSongDA = DatabaseUtils.CreateDetailDataAdapter(dataSet, "select * from WA5SetSng");
				reader = DatabaseUtils.OpenReader($"select * from WA5SetSng where SongID='{dialog.SelectedID}'");
				while (reader.Read())
				{
					// Copy the data into a new row
					var newRow = dataSet.Tables[0].NewRow();
					// Copy the values
					foreach (DataColumn column in dataSet.Tables[0].Columns)
						newRow[column.ColumnName] = reader[column.ColumnName];
					// Change the primary key
					newRow["SetSngID"] = Guid.NewGuid();
					// Change the parents
					newRow["SongID"] = currentSongID;
					newRow["Updated"] = DateTime.UtcNow;
					dataSet.Tables[0].Rows.Add(newRow);
				}
				reader.Close();
				reader.Dispose();
				DatabaseUtils.Connection.Close();
				// Post these rows
				PostDataAdapter(setSongDA, dataSet, "WA5SetSng");
				// Delete the song that are merging away (including all set songs that reference this song!!)
				var index = bindingSource.Find("SongID", dialog.SelectedID);
				// Find returns the list index of the merged song and RemoveAt drops it; the table
				// is then passed to JournalChanges and the adapter writes the deletion to
				// WA5Songs.
				bindingSource.RemoveAt(index);
				JournalChanges(this.dataSet.Tables[0], tableName);
				dataAdapter.Update(this.dataSet.Tables[0]);
				// Delete song SetSong rows
				DatabaseUtils.DeleteDetailRecords("WA5SetSng", "SetSngID", "SongID", dialog.SelectedID);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the current song. The new row takes every column except SongID from the source
		/// row, and its title gets ' (Duplicate)'. The source song's chord rows are loaded and
		/// turned into new rows for the copy.
		/// </summary>
		private void bbDuplicateItemClick(object sender, ItemClickEventArgs e)
		{
			// Save the current ID so we can copy its chords
			var sourceRow = currentRow; // store since Add changes the reference
			var duplicateFrom = (Guid)sourceRow["SongID"];
			// Add moves currentRow to the new row, which is why the source was captured first; any
			// auto-assigned SongNr is then overwritten by the copy loop.
			Add();
			// Copy values from other row
			foreach (DataColumn column in dataSet.Tables[0].Columns)
			{
				if (column.ColumnName != "SongID")
					currentRow[column.ColumnName] = sourceRow[column.ColumnName];
			}
			// Modify the title so we can see it is a duplicate
			currentRow["Title"] += " (Duplicate)";
			// Copy the chords
			DatabaseUtils.FillDataSet(daSongChords, dsSongChords, $"select * from WA5SngCrd where SongID='{duplicateFrom}'");
			foreach (DataRow row in dsSongChords.Tables[0].Rows)
			{
				// Rows loaded from the database are unchanged, so SetAdded marks them for insert;
				// the new UID and SongID make them the copy's rows when posted.
				row.SetAdded();
				row["UID"] = Guid.NewGuid();
				row["SongID"] = currentSongID;
			}
			// Update the current row to refresh the UI
			bindingSource.ResetCurrentItem();
		}

		private void bbAddSongSelectItemClick(object sender, ItemClickEventArgs e)
		{
			// Assume the song is multi-line text from the clipboard (#24)
			// 1st line: Title
			// Verse 1 ...Body... 
			// Chorus ...Body...
			// Verse 2 ...Body...
			// CCLI song # {number}
			// Words: ...
			// Copyright @ yr
			// Verion for use
			// Check to see if this looks like a SS lyrics
			string lyrics = Clipboard.GetText();
			// Text containing no 'CCLI' anywhere is ignored before any row is added.
			if (!lyrics.Contains("CCLI"))
				return;
			// Assume this will be a new song
			Add();
			// Break into separate lines
			var parts = lyrics.Split(new[] {"\r\n"}, StringSplitOptions.None );
			// Assume title is first
			currentRow["Title"] = parts[0];
			// Process the body of the song
			var words = "";
			// Ends as the index of the line starting with 'CCLI'; it stays 0 if the loop finds no
			// such line, e.g. when 'CCLI' appears only in the title.
			var cclinr = 0;
			var firstLine = "";
			// Limits FirstLine to the first two lyric lines joined with a space; blank lines and
			// bracket tags don't count.
			var firstCount = 0;
			for (var i = 3; i < parts.Length; i++)
			{
				var line = parts[i];
				// Stop at the CCLI line
				if (line.StartsWith("CCLI"))
				{
					cclinr = i;
					break;
				}
				// Collapse double blank lines
				if (line.IsEmpty() && parts[i+1].IsEmpty())
				{
					// Of two blank lines in a row only the first is kept; the test reads
					// parts[i+1], so it relies on a line following.
					i++;	// Skip over the next one since we know there are two
				}
				// Convert lyrics lines
				if (line.StartsWith("Verse"))
				{
					// The tag is the character at index 6: 'Verse 2' gives [2], and a bare
					// 'Verse', shorter than 7 characters, gives [1].
					line = line.Length < 7 ? "[1]" : $"[{line[6]}]";
				}
				else if (line.StartsWith("Chorus 1"))
				{
					// 'Chorus 1' and 'Chorus 2' are tested before plain 'Chorus', which would
					// otherwise catch both; they map to [C] and [D].
					line = "[C]";

				}
				else if (line.StartsWith("Chorus 2"))
				{
					line = "[D]";

				}
				else if (line.StartsWith("Chorus"))
				{
					line = "[C]";

				}
				else if (line.StartsWith("Bridge"))
				{
					line = "[B]";
				}
				else if(line.StartsWith("Pre-Chorus"))
				{
					line = "[P]";
				}
				else if (line.StartsWith("Interlude"))
				{
					line = "[I]";
				}
				else if (line.StartsWith("Ending"))
				{
					line = "[E]";
				}
				else if (line.StartsWith("Misc"))
				{
					// A 'Misc' heading takes its tag from the next line's bracketed name,
					// Pre-Chorus, Bridge or Ending, else [M]; that next line is then skipped.
					if (parts[i + 1].StartsWith("(Pre-Chorus"))
						line = "[P]";
					else if (parts[i + 1].StartsWith("(Bridge"))
						line = "[B]";
					else if (parts[i + 1].StartsWith("(Ending"))
						line = "[E]";
					else
						line = "[M]";
					// Skip over the extra line
					i++;
				}
				// Add the line separator if we aren't the first
				if (!words.IsEmpty())
					words += "\r\n";
				// Add the processed line
				words += line;
				// If this is the first line of lyrics, grab it for the first line field
				if (firstCount < 2 && !line.IsEmpty() && !line.StartsWith("["))
				{
					if (firstLine.IsEmpty())
						firstLine = line;
					else
						firstLine += " " + line;
					firstCount++;
				}
			}
			// Lyrics and Lyrics2 get the same converted text, bracket tags included.
			currentRow["Lyrics"] = words;
			currentRow["Lyrics2"] = words;
			currentRow["FirstLine"] = firstLine;
			// CCLI Number
			currentRow["CCLINr"] = parts[cclinr].Substring(12);
			// The CCLI number is the CCLI line after its first 12 characters; the author comes
			// from the line right after it.
			cclinr++;
			// Authors
			currentRow["Author"] = parts[cclinr];
			cclinr++;
			// Copyright
			var copyright = "";
			for (; cclinr < parts.Length && !parts[cclinr].StartsWith("For use"); cclinr++)
			{
				if (parts[cclinr].StartsWith("©"))
					copyright += parts[cclinr].Substring(2);
				else
					copyright += "|" + parts[cclinr];
			}
			// ResetBindings below pushes the values written straight into currentRow out to the
			// bound editors.
			currentRow["Copyright"] = copyright;
			// Update the current row
			bindingSource.ResetBindings(false);
		}

		#endregion

		/// <summary>
		/// Disposes the designer components with the form; base.Dispose runs in every case,
		/// including when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates the controls and wires the click, resize and grid handlers. It
		/// also sets fixed options such as the Tempo and Focus choices, the descending Set Date
		/// sort and the unbound picture columns. Layout stays suspended until every child has been
		/// added.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SongManagerForm));
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling1 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling2 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling3 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling4 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling5 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling6 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling7 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling8 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling9 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling10 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling11 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling12 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling13 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling14 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling15 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling16 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling17 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
			overheadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			leadSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			tabControl = new DevExpress.XtraTab.XtraTabControl();
			tpLyrics = new DevExpress.XtraTab.XtraTabPage();
			meLyrics = new DevExpress.XtraEditors.MemoEdit();
			panel5 = new DevExpress.XtraEditors.PanelControl();
			btnTranspose = new DevExpress.XtraEditors.SimpleButton();
			btnCheckLyrics = new DevExpress.XtraEditors.SimpleButton();
			tpInfo = new DevExpress.XtraTab.XtraTabPage();
			cbTimeSig = new DevExpress.XtraEditors.MRUEdit();
			cbTempo = new DevExpress.XtraEditors.ComboBoxEdit();
			cbTheme = new DevExpress.XtraEditors.MRUEdit();
			cbFocus = new DevExpress.XtraEditors.ComboBoxEdit();
			beFileLink2 = new DevExpress.XtraEditors.ButtonEdit();
			beFileLink1 = new DevExpress.XtraEditors.ButtonEdit();
			label20 = new DevExpress.XtraEditors.LabelControl();
			label19 = new DevExpress.XtraEditors.LabelControl();
			label18 = new DevExpress.XtraEditors.LabelControl();
			label17 = new DevExpress.XtraEditors.LabelControl();
			label16 = new DevExpress.XtraEditors.LabelControl();
			label15 = new DevExpress.XtraEditors.LabelControl();
			label14 = new DevExpress.XtraEditors.LabelControl();
			lblUser1 = new DevExpress.XtraEditors.LabelControl();
			lblUser2 = new DevExpress.XtraEditors.LabelControl();
			lblUser3 = new DevExpress.XtraEditors.LabelControl();
			lblUser4 = new DevExpress.XtraEditors.LabelControl();
			lblUser5 = new DevExpress.XtraEditors.LabelControl();
			label8 = new DevExpress.XtraEditors.LabelControl();
			label7 = new DevExpress.XtraEditors.LabelControl();
			label6 = new DevExpress.XtraEditors.LabelControl();
			tbUser5 = new DevExpress.XtraEditors.TextEdit();
			tbUser4 = new DevExpress.XtraEditors.TextEdit();
			tbUser3 = new DevExpress.XtraEditors.TextEdit();
			tbUser2 = new DevExpress.XtraEditors.TextEdit();
			tbUser1 = new DevExpress.XtraEditors.TextEdit();
			tbScripture = new DevExpress.XtraEditors.TextEdit();
			tbCCLINr = new DevExpress.XtraEditors.TextEdit();
			tpPresentation = new DevExpress.XtraTab.XtraTabPage();
			mePresentation = new DevExpress.XtraEditors.MemoEdit();
			panel2 = new DevExpress.XtraEditors.PanelControl();
			beBackground = new DevExpress.XtraEditors.ButtonEdit();
			label24 = new DevExpress.XtraEditors.LabelControl();
			label25 = new DevExpress.XtraEditors.LabelControl();
			label21 = new DevExpress.XtraEditors.LabelControl();
			tbOverRoadmap = new DevExpress.XtraEditors.TextEdit();
			tbPresentRoadmap = new DevExpress.XtraEditors.TextEdit();
			panel4 = new DevExpress.XtraEditors.PanelControl();
			btnCopyLyrics = new DevExpress.XtraEditors.SimpleButton();
			btnCheckPresent = new DevExpress.XtraEditors.SimpleButton();
			tpChords = new DevExpress.XtraTab.XtraTabPage();
			gridSongChords = new DevExpress.XtraGrid.GridControl();
			gridSongChordsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			gcSongChordsChord = new DevExpress.XtraGrid.Columns.GridColumn();
			rileSongChordsChord = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			gcSongChordsFret = new DevExpress.XtraGrid.Columns.GridColumn();
			rileSongChordsFret = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			gcSongChordsForm = new DevExpress.XtraGrid.Columns.GridColumn();
			ripeSongChordsForm = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			gridAllChords = new DevExpress.XtraGrid.GridControl();
			gridAllChordsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			colCHORD = new DevExpress.XtraGrid.Columns.GridColumn();
			colFRET = new DevExpress.XtraGrid.Columns.GridColumn();
			gcAllChordsForm = new DevExpress.XtraGrid.Columns.GridColumn();
			ripeAllChordsForm = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			label23 = new DevExpress.XtraEditors.LabelControl();
			label22 = new DevExpress.XtraEditors.LabelControl();
			btnRemoveChord = new DevExpress.XtraEditors.SimpleButton();
			btnAddOneChord = new DevExpress.XtraEditors.SimpleButton();
			btnAutoAddChords = new DevExpress.XtraEditors.SimpleButton();
			tpUsage = new DevExpress.XtraTab.XtraTabPage();
			gridUsage = new DevExpress.XtraGrid.GridControl();
			gridUsageView = new DevExpress.XtraGrid.Views.Grid.GridView();
			colSETDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			colDESCR = new DevExpress.XtraGrid.Columns.GridColumn();
			colFULLNAME = new DevExpress.XtraGrid.Columns.GridColumn();
			colPRIKEY = new DevExpress.XtraGrid.Columns.GridColumn();
			tpNotes = new DevExpress.XtraTab.XtraTabPage();
			meNotes = new DevExpress.XtraEditors.MemoEdit();
			panel3 = new DevExpress.XtraEditors.PanelControl();
			btnCheckNotes = new DevExpress.XtraEditors.SimpleButton();
			panel1 = new DevExpress.XtraEditors.PanelControl();
			label5 = new DevExpress.XtraEditors.LabelControl();
			label4 = new DevExpress.XtraEditors.LabelControl();
			cbAltKey = new DevExpress.XtraEditors.ComboBoxEdit();
			cbKey = new DevExpress.XtraEditors.ComboBoxEdit();
			label3 = new DevExpress.XtraEditors.LabelControl();
			tbSongNr = new DevExpress.XtraEditors.TextEdit();
			tbAuthor = new DevExpress.XtraEditors.TextEdit();
			tbTitle = new DevExpress.XtraEditors.TextEdit();
			label2 = new DevExpress.XtraEditors.LabelControl();
			label1 = new DevExpress.XtraEditors.LabelControl();
			cbSongbook = new DevExpress.XtraEditors.CheckEdit();
			cbActive = new DevExpress.XtraEditors.CheckEdit();
			openFileDialog = new System.Windows.Forms.OpenFileDialog();
			bbPrintOverhead = new DevExpress.XtraBars.BarButtonItem();
			bbPrintLeadSheet = new DevExpress.XtraBars.BarButtonItem();
			spellChecker = new DevExpress.XtraSpellChecker.SpellChecker(components);
			bbDuplicate = new DevExpress.XtraBars.BarButtonItem();
			bbMerge = new DevExpress.XtraBars.BarButtonItem();
			bbAddSongSelect = new DevExpress.XtraBars.BarButtonItem();
			tbFirstLine = new DevExpress.XtraEditors.TextEdit();
			tbCopyright = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(popupMenuPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(popupMenuTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tabControl)).BeginInit();
			tabControl.SuspendLayout();
			tpLyrics.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(meLyrics.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panel5)).BeginInit();
			panel5.SuspendLayout();
			tpInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cbTimeSig.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbTempo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbTheme.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbFocus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(beFileLink2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(beFileLink1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbUser5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbUser4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbUser3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbUser2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbUser1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbScripture.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbCCLINr.Properties)).BeginInit();
			tpPresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(mePresentation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panel2)).BeginInit();
			panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(beBackground.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbOverRoadmap.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbPresentRoadmap.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panel4)).BeginInit();
			panel4.SuspendLayout();
			tpChords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gridSongChords)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridSongChordsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(rileSongChordsChord)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(rileSongChordsFret)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(ripeSongChordsForm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridAllChords)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridAllChordsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(ripeAllChordsForm)).BeginInit();
			tpUsage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gridUsage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridUsageView)).BeginInit();
			tpNotes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(meNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panel3)).BeginInit();
			panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(panel1)).BeginInit();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cbAltKey.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbKey.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbSongNr.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbAuthor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbSongbook.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbActive.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbFirstLine.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tbCopyright.Properties)).BeginInit();
			SuspendLayout();
			// 
			// popupMenuPrint
			// 
			popupMenuPrint.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(bbPrintOverhead),
				new DevExpress.XtraBars.LinkPersistInfo(bbPrintLeadSheet)});
			// 
			// popupMenuTasks
			// 
			popupMenuTasks.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(bbDuplicate),
				new DevExpress.XtraBars.LinkPersistInfo(bbMerge),
				new DevExpress.XtraBars.LinkPersistInfo(bbAddSongSelect)});
			// 
			// imageCollection
			// 
			imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			// 
			// btnPrint
			// 
			btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				overheadToolStripMenuItem,
				leadSheetToolStripMenuItem});
			btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
			btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnPrint.Name = "btnPrint";
			btnPrint.Size = new System.Drawing.Size(29, 22);
			btnPrint.Text = "Print";
			// 
			// overheadToolStripMenuItem
			// 
			overheadToolStripMenuItem.Name = "overheadToolStripMenuItem";
			overheadToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			overheadToolStripMenuItem.Text = "&Overhead";
			// 
			// leadSheetToolStripMenuItem
			// 
			leadSheetToolStripMenuItem.Name = "leadSheetToolStripMenuItem";
			leadSheetToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			leadSheetToolStripMenuItem.Text = "&Lead Sheet";
			// 
			// tabControl
			// 
			tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
			tabControl.Location = new System.Drawing.Point(0, 123);
			tabControl.Name = "tabControl";
			tabControl.SelectedTabPage = tpLyrics;
			tabControl.Size = new System.Drawing.Size(663, 361);
			tabControl.TabIndex = 1;
			tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				tpInfo,
				tpLyrics,
				tpPresentation,
				tpChords,
				tpUsage,
				tpNotes});
			// 
			// tpLyrics
			// 
			tpLyrics.Controls.Add(meLyrics);
			tpLyrics.Controls.Add(panel5);
			tpLyrics.Name = "tpLyrics";
			tpLyrics.Size = new System.Drawing.Size(657, 333);
			tpLyrics.Text = "Lyrics/Chords";
			// 
			// meLyrics
			// 
			meLyrics.Dock = System.Windows.Forms.DockStyle.Fill;
			meLyrics.Location = new System.Drawing.Point(0, 0);
			meLyrics.Name = "meLyrics";
			spellChecker.SetShowSpellCheckMenu(meLyrics, true);
			meLyrics.Size = new System.Drawing.Size(533, 333);
			spellChecker.SetSpellCheckerOptions(meLyrics, optionsSpelling1);
			meLyrics.TabIndex = 0;
			// 
			// panel5
			// 
			panel5.Controls.Add(btnTranspose);
			panel5.Controls.Add(btnCheckLyrics);
			panel5.Dock = System.Windows.Forms.DockStyle.Right;
			panel5.Location = new System.Drawing.Point(533, 0);
			panel5.Name = "panel5";
			panel5.Size = new System.Drawing.Size(124, 333);
			panel5.TabIndex = 1;
			// 
			// btnTranspose
			// 
			btnTranspose.ImageList = imageCollection;
			btnTranspose.Location = new System.Drawing.Point(25, 45);
			btnTranspose.Name = "btnTranspose";
			btnTranspose.Size = new System.Drawing.Size(75, 23);
			btnTranspose.TabIndex = 1;
			btnTranspose.Text = "&Transpose";
			btnTranspose.ToolTip = "Transpose chords in lyrics to a different key";
			btnTranspose.Click += new System.EventHandler(btnTransposeClick);
			// 
			// btnCheckLyrics
			// 
			btnCheckLyrics.ImageIndex = 26;
			btnCheckLyrics.ImageList = imageCollection;
			btnCheckLyrics.Location = new System.Drawing.Point(25, 16);
			btnCheckLyrics.Name = "btnCheckLyrics";
			btnCheckLyrics.Size = new System.Drawing.Size(75, 23);
			btnCheckLyrics.TabIndex = 0;
			btnCheckLyrics.Text = "Spelling";
			btnCheckLyrics.ToolTip = "Check spelling of lyrics";
			btnCheckLyrics.Click += new System.EventHandler(btnCheckLyricsClick);
			// 
			// tpInfo
			// 
			tpInfo.Controls.Add(cbTimeSig);
			tpInfo.Controls.Add(cbTempo);
			tpInfo.Controls.Add(cbTheme);
			tpInfo.Controls.Add(cbFocus);
			tpInfo.Controls.Add(beFileLink2);
			tpInfo.Controls.Add(beFileLink1);
			tpInfo.Controls.Add(label20);
			tpInfo.Controls.Add(label19);
			tpInfo.Controls.Add(label18);
			tpInfo.Controls.Add(label17);
			tpInfo.Controls.Add(label16);
			tpInfo.Controls.Add(label15);
			tpInfo.Controls.Add(label14);
			tpInfo.Controls.Add(lblUser1);
			tpInfo.Controls.Add(lblUser2);
			tpInfo.Controls.Add(lblUser3);
			tpInfo.Controls.Add(lblUser4);
			tpInfo.Controls.Add(lblUser5);
			tpInfo.Controls.Add(label8);
			tpInfo.Controls.Add(label7);
			tpInfo.Controls.Add(label6);
			tpInfo.Controls.Add(tbUser5);
			tpInfo.Controls.Add(tbUser4);
			tpInfo.Controls.Add(tbUser3);
			tpInfo.Controls.Add(tbUser2);
			tpInfo.Controls.Add(tbUser1);
			tpInfo.Controls.Add(tbScripture);
			tpInfo.Controls.Add(tbCCLINr);
			tpInfo.Controls.Add(tbFirstLine);
			tpInfo.Controls.Add(tbCopyright);
			tpInfo.Name = "tpInfo";
			tpInfo.Padding = new System.Windows.Forms.Padding(3);
			tpInfo.Size = new System.Drawing.Size(657, 333);
			tpInfo.Text = "Info";
			// 
			// cbTimeSig
			// 
			cbTimeSig.Location = new System.Drawing.Point(559, 45);
			cbTimeSig.Name = "cbTimeSig";
			cbTimeSig.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbTimeSig.Size = new System.Drawing.Size(81, 20);
			cbTimeSig.TabIndex = 25;
			// 
			// cbTempo
			// 
			cbTempo.Location = new System.Drawing.Point(519, 19);
			cbTempo.Name = "cbTempo";
			cbTempo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbTempo.Properties.Items.AddRange(new object[] {
				"Very Fast",
				"Fast",
				"Moderate",
				"Slow",
				"Very Slow"});
			cbTempo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cbTempo.Size = new System.Drawing.Size(121, 20);
			cbTempo.TabIndex = 23;
			// 
			// cbTheme
			// 
			cbTheme.Location = new System.Drawing.Point(317, 97);
			cbTheme.Name = "cbTheme";
			cbTheme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbTheme.Properties.Sorted = true;
			cbTheme.Size = new System.Drawing.Size(121, 20);
			cbTheme.TabIndex = 9;
			// 
			// cbFocus
			// 
			cbFocus.Location = new System.Drawing.Point(103, 97);
			cbFocus.Name = "cbFocus";
			cbFocus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbFocus.Properties.Items.AddRange(new object[] {
				"To God",
				"About God",
				"From God",
				"Only To Others"});
			cbFocus.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cbFocus.Size = new System.Drawing.Size(121, 20);
			cbFocus.TabIndex = 7;
			// 
			// beFileLink2
			// 
			beFileLink2.Location = new System.Drawing.Point(398, 192);
			beFileLink2.Name = "beFileLink2";
			beFileLink2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "Select a media file", null, null, true),
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinRight, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "Display the media file", null, null, true)});
			beFileLink2.Size = new System.Drawing.Size(242, 20);
			beFileLink2.TabIndex = 29;
			beFileLink2.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beFileLinkButtonClick);
			beFileLink2.MouseClick += new System.Windows.Forms.MouseEventHandler(beFileLink1MouseClick);
			// 
			// beFileLink1
			// 
			beFileLink1.Location = new System.Drawing.Point(398, 165);
			beFileLink1.Name = "beFileLink1";
			beFileLink1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "Select a media file", null, null, true),
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinRight, ">", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, "Display the media file", null, null, false)});
			beFileLink1.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beFileLinkButtonClick);
			beFileLink1.Size = new System.Drawing.Size(242, 20);
			beFileLink1.TabIndex = 27;
			beFileLink1.MouseClick += new System.Windows.Forms.MouseEventHandler(beFileLink1MouseClick);
			// 
			// label20
			// 
			label20.Location = new System.Drawing.Point(271, 100);
			label20.Name = "label20";
			label20.Size = new System.Drawing.Size(32, 13);
			label20.TabIndex = 8;
			label20.Text = "Theme";
			// 
			// label19
			// 
			label19.Location = new System.Drawing.Point(334, 168);
			label19.Name = "label19";
			label19.Size = new System.Drawing.Size(46, 13);
			label19.TabIndex = 26;
			label19.Text = "File Link 1";
			// 
			// label18
			// 
			label18.Location = new System.Drawing.Point(334, 195);
			label18.Name = "label18";
			label18.Size = new System.Drawing.Size(46, 13);
			label18.TabIndex = 28;
			label18.Text = "File Link 2";
			// 
			// label17
			// 
			label17.Location = new System.Drawing.Point(8, 48);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(47, 13);
			label17.TabIndex = 2;
			label17.Text = "&Copyright";
			// 
			// label16
			// 
			label16.Location = new System.Drawing.Point(8, 74);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(34, 13);
			label16.TabIndex = 4;
			label16.Text = "CCLI #";
			// 
			// label15
			// 
			label15.Location = new System.Drawing.Point(8, 100);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(28, 13);
			label15.TabIndex = 6;
			label15.Text = "&Focus";
			// 
			// label14
			// 
			label14.Location = new System.Drawing.Point(8, 127);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(43, 13);
			label14.TabIndex = 10;
			label14.Text = "&Scripture";
			// 
			// lblUser1
			// 
			lblUser1.Location = new System.Drawing.Point(8, 168);
			lblUser1.Name = "lblUser1";
			lblUser1.Size = new System.Drawing.Size(71, 13);
			lblUser1.TabIndex = 12;
			lblUser1.Text = "User Defined 1";
			// 
			// lblUser2
			// 
			lblUser2.Location = new System.Drawing.Point(8, 195);
			lblUser2.Name = "lblUser2";
			lblUser2.Size = new System.Drawing.Size(71, 13);
			lblUser2.TabIndex = 14;
			lblUser2.Text = "User Defined 2";
			// 
			// lblUser3
			// 
			lblUser3.Location = new System.Drawing.Point(8, 221);
			lblUser3.Name = "lblUser3";
			lblUser3.Size = new System.Drawing.Size(71, 13);
			lblUser3.TabIndex = 16;
			lblUser3.Text = "User Defined 3";
			// 
			// lblUser4
			// 
			lblUser4.Location = new System.Drawing.Point(8, 247);
			lblUser4.Name = "lblUser4";
			lblUser4.Size = new System.Drawing.Size(71, 13);
			lblUser4.TabIndex = 18;
			lblUser4.Text = "User Defined 4";
			// 
			// lblUser5
			// 
			lblUser5.Location = new System.Drawing.Point(8, 273);
			lblUser5.Name = "lblUser5";
			lblUser5.Size = new System.Drawing.Size(71, 13);
			lblUser5.TabIndex = 20;
			lblUser5.Text = "User Defined 5";
			// 
			// label8
			// 
			label8.Location = new System.Drawing.Point(458, 21);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(32, 13);
			label8.TabIndex = 22;
			label8.Text = "Tempo";
			// 
			// label7
			// 
			label7.Location = new System.Drawing.Point(458, 48);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(71, 13);
			label7.TabIndex = 24;
			label7.Text = "Time Signature";
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(8, 21);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(43, 13);
			label6.TabIndex = 0;
			label6.Text = "&First Line";
			// 
			// tbUser5
			// 
			tbUser5.Location = new System.Drawing.Point(103, 270);
			tbUser5.Name = "tbUser5";
			spellChecker.SetShowSpellCheckMenu(tbUser5, true);
			tbUser5.Size = new System.Drawing.Size(208, 20);
			spellChecker.SetSpellCheckerOptions(tbUser5, optionsSpelling2);
			tbUser5.TabIndex = 21;
			// 
			// tbUser4
			// 
			tbUser4.Location = new System.Drawing.Point(103, 244);
			tbUser4.Name = "tbUser4";
			spellChecker.SetShowSpellCheckMenu(tbUser4, true);
			tbUser4.Size = new System.Drawing.Size(208, 20);
			spellChecker.SetSpellCheckerOptions(tbUser4, optionsSpelling3);
			tbUser4.TabIndex = 19;
			// 
			// tbUser3
			// 
			tbUser3.Location = new System.Drawing.Point(103, 218);
			tbUser3.Name = "tbUser3";
			spellChecker.SetShowSpellCheckMenu(tbUser3, true);
			tbUser3.Size = new System.Drawing.Size(208, 20);
			spellChecker.SetSpellCheckerOptions(tbUser3, optionsSpelling4);
			tbUser3.TabIndex = 17;
			// 
			// tbUser2
			// 
			tbUser2.Location = new System.Drawing.Point(103, 192);
			tbUser2.Name = "tbUser2";
			spellChecker.SetShowSpellCheckMenu(tbUser2, true);
			tbUser2.Size = new System.Drawing.Size(208, 20);
			spellChecker.SetSpellCheckerOptions(tbUser2, optionsSpelling5);
			tbUser2.TabIndex = 15;
			// 
			// tbUser1
			// 
			tbUser1.Location = new System.Drawing.Point(103, 165);
			tbUser1.Name = "tbUser1";
			spellChecker.SetShowSpellCheckMenu(tbUser1, true);
			tbUser1.Size = new System.Drawing.Size(208, 20);
			spellChecker.SetSpellCheckerOptions(tbUser1, optionsSpelling6);
			tbUser1.TabIndex = 13;
			// 
			// tbScripture
			// 
			tbScripture.Location = new System.Drawing.Point(103, 124);
			tbScripture.Name = "tbScripture";
			spellChecker.SetShowSpellCheckMenu(tbScripture, true);
			tbScripture.Size = new System.Drawing.Size(175, 20);
			spellChecker.SetSpellCheckerOptions(tbScripture, optionsSpelling7);
			tbScripture.TabIndex = 11;
			// 
			// tbCCLINr
			// 
			tbCCLINr.Location = new System.Drawing.Point(103, 71);
			tbCCLINr.Name = "tbCCLINr";
			spellChecker.SetShowSpellCheckMenu(tbCCLINr, true);
			tbCCLINr.Size = new System.Drawing.Size(185, 20);
			spellChecker.SetSpellCheckerOptions(tbCCLINr, optionsSpelling8);
			tbCCLINr.TabIndex = 5;
			// 
			// tpPresentation
			// 
			tpPresentation.Controls.Add(mePresentation);
			tpPresentation.Controls.Add(panel2);
			tpPresentation.Controls.Add(panel4);
			tpPresentation.Name = "tpPresentation";
			tpPresentation.Size = new System.Drawing.Size(657, 333);
			tpPresentation.Text = "Presentation";
			// 
			// mePresentation
			// 
			mePresentation.Dock = System.Windows.Forms.DockStyle.Fill;
			mePresentation.Location = new System.Drawing.Point(0, 0);
			mePresentation.Name = "mePresentation";
			spellChecker.SetShowSpellCheckMenu(mePresentation, true);
			mePresentation.Size = new System.Drawing.Size(533, 236);
			spellChecker.SetSpellCheckerOptions(mePresentation, optionsSpelling9);
			mePresentation.TabIndex = 0;
			// 
			// panel2
			// 
			panel2.Controls.Add(beBackground);
			panel2.Controls.Add(label24);
			panel2.Controls.Add(label25);
			panel2.Controls.Add(label21);
			panel2.Controls.Add(tbOverRoadmap);
			panel2.Controls.Add(tbPresentRoadmap);
			panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel2.Location = new System.Drawing.Point(0, 236);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(533, 97);
			panel2.TabIndex = 2;
			// 
			// beBackground
			// 
			beBackground.Location = new System.Drawing.Point(142, 68);
			beBackground.Name = "beBackground";
			beBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, "Click here to select a picture or video file to use as a background for this song", null, null, true)});
			beBackground.Size = new System.Drawing.Size(387, 20);
			beBackground.TabIndex = 5;
			beBackground.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beBackgroundClick);
			// 
			// label24
			// 
			label24.Location = new System.Drawing.Point(14, 71);
			label24.Name = "label24";
			label24.Size = new System.Drawing.Size(56, 13);
			label24.TabIndex = 4;
			label24.Text = "Background";
			// 
			// label25
			// 
			label25.Location = new System.Drawing.Point(14, 45);
			label25.Name = "label25";
			label25.Size = new System.Drawing.Size(96, 13);
			label25.TabIndex = 2;
			label25.Text = "Overhead Roadmap";
			// 
			// label21
			// 
			label21.Location = new System.Drawing.Point(14, 19);
			label21.Name = "label21";
			label21.Size = new System.Drawing.Size(109, 13);
			label21.TabIndex = 0;
			label21.Text = "Presentation Roadmap";
			// 
			// tbOverRoadmap
			// 
			tbOverRoadmap.Location = new System.Drawing.Point(142, 40);
			tbOverRoadmap.Name = "tbOverRoadmap";
			spellChecker.SetShowSpellCheckMenu(tbOverRoadmap, true);
			tbOverRoadmap.Size = new System.Drawing.Size(387, 20);
			spellChecker.SetSpellCheckerOptions(tbOverRoadmap, optionsSpelling10);
			tbOverRoadmap.TabIndex = 3;
			// 
			// tbPresentRoadmap
			// 
			tbPresentRoadmap.Location = new System.Drawing.Point(142, 14);
			tbPresentRoadmap.Name = "tbPresentRoadmap";
			spellChecker.SetShowSpellCheckMenu(tbPresentRoadmap, true);
			tbPresentRoadmap.Size = new System.Drawing.Size(387, 20);
			spellChecker.SetSpellCheckerOptions(tbPresentRoadmap, optionsSpelling11);
			tbPresentRoadmap.TabIndex = 1;
			// 
			// panel4
			// 
			panel4.Controls.Add(btnCopyLyrics);
			panel4.Controls.Add(btnCheckPresent);
			panel4.Dock = System.Windows.Forms.DockStyle.Right;
			panel4.Location = new System.Drawing.Point(533, 0);
			panel4.Name = "panel4";
			panel4.Size = new System.Drawing.Size(124, 333);
			panel4.TabIndex = 1;
			// 
			// btnCopyLyrics
			// 
			btnCopyLyrics.Location = new System.Drawing.Point(25, 45);
			btnCopyLyrics.Name = "btnCopyLyrics";
			btnCopyLyrics.Size = new System.Drawing.Size(75, 23);
			btnCopyLyrics.TabIndex = 1;
			btnCopyLyrics.Text = "Copy Lyrics";
			btnCopyLyrics.ToolTip = "Copy the lyrics entered on the Lyrics/Chords page";
			btnCopyLyrics.Click += new System.EventHandler(btnCopyLyricsClick);
			// 
			// btnCheckPresent
			// 
			btnCheckPresent.ImageIndex = 26;
			btnCheckPresent.ImageList = imageCollection;
			btnCheckPresent.Location = new System.Drawing.Point(25, 16);
			btnCheckPresent.Name = "btnCheckPresent";
			btnCheckPresent.Size = new System.Drawing.Size(75, 23);
			btnCheckPresent.TabIndex = 0;
			btnCheckPresent.Text = "Spelling";
			btnCheckPresent.ToolTip = "Check spelling of lyrics";
			btnCheckPresent.Click += new System.EventHandler(btnCheckPresentClick);
			// 
			// tpChords
			// 
			tpChords.Controls.Add(gridSongChords);
			tpChords.Controls.Add(gridAllChords);
			tpChords.Controls.Add(label23);
			tpChords.Controls.Add(label22);
			tpChords.Controls.Add(btnRemoveChord);
			tpChords.Controls.Add(btnAddOneChord);
			tpChords.Controls.Add(btnAutoAddChords);
			tpChords.Name = "tpChords";
			tpChords.Size = new System.Drawing.Size(657, 333);
			tpChords.Text = "Chords";
			tpChords.Resize += new System.EventHandler(tpChordsResize);
			// 
			// gridSongChords
			// 
			gridSongChords.DataMember = "Table";
			gridSongChords.Location = new System.Drawing.Point(369, 23);
			gridSongChords.MainView = gridSongChordsView;
			gridSongChords.Name = "gridSongChords";
			gridSongChords.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				ripeSongChordsForm,
				rileSongChordsChord,
				rileSongChordsFret});
			gridSongChords.Size = new System.Drawing.Size(240, 265);
			gridSongChords.TabIndex = 6;
			gridSongChords.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				gridSongChordsView});
			// 
			// gridSongChordsView
			// 
			gridSongChordsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				gcSongChordsChord,
				gcSongChordsFret,
				gcSongChordsForm});
			gridSongChordsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			gridSongChordsView.GridControl = gridSongChords;
			gridSongChordsView.Name = "gridSongChordsView";
			gridSongChordsView.OptionsBehavior.Editable = false;
			gridSongChordsView.OptionsCustomization.AllowColumnMoving = false;
			gridSongChordsView.OptionsCustomization.AllowColumnResizing = false;
			gridSongChordsView.OptionsCustomization.AllowFilter = false;
			gridSongChordsView.OptionsCustomization.AllowGroup = false;
			gridSongChordsView.OptionsCustomization.AllowSort = false;
			gridSongChordsView.OptionsView.ColumnAutoWidth = false;
			gridSongChordsView.OptionsView.ShowGroupPanel = false;
			gridSongChordsView.RowHeight = 75;
			gridSongChordsView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(gridSongChordsViewCustomUnboundColumnData);
			// 
			// gcSongChordsChord
			// 
			gcSongChordsChord.Caption = "Chord";
			gcSongChordsChord.ColumnEdit = rileSongChordsChord;
			gcSongChordsChord.FieldName = "ChordID";
			gcSongChordsChord.Name = "gcSongChordsChord";
			gcSongChordsChord.Visible = true;
			gcSongChordsChord.VisibleIndex = 0;
			gcSongChordsChord.Width = 69;
			// 
			// rileSongChordsChord
			// 
			rileSongChordsChord.AutoHeight = false;
			rileSongChordsChord.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			rileSongChordsChord.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Chord", "Chord")});
			rileSongChordsChord.Name = "rileSongChordsChord";
			// 
			// gcSongChordsFret
			// 
			gcSongChordsFret.Caption = "Fret";
			gcSongChordsFret.ColumnEdit = rileSongChordsFret;
			gcSongChordsFret.FieldName = "ChordID";
			gcSongChordsFret.Name = "gcSongChordsFret";
			gcSongChordsFret.Visible = true;
			gcSongChordsFret.VisibleIndex = 1;
			gcSongChordsFret.Width = 69;
			// 
			// rileSongChordsFret
			// 
			rileSongChordsFret.AutoHeight = false;
			rileSongChordsFret.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			rileSongChordsFret.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Fret", "Fret")});
			rileSongChordsFret.Name = "rileSongChordsFret";
			// 
			// gcSongChordsForm
			// 
			gcSongChordsForm.Caption = "Form";
			gcSongChordsForm.ColumnEdit = ripeSongChordsForm;
			gcSongChordsForm.FieldName = "gcSongChordsForm";
			gcSongChordsForm.Name = "gcSongChordsForm";
			gcSongChordsForm.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			gcSongChordsForm.Visible = true;
			gcSongChordsForm.VisibleIndex = 2;
			gcSongChordsForm.Width = 70;
			// 
			// ripeSongChordsForm
			// 
			ripeSongChordsForm.Name = "ripeSongChordsForm";
			// 
			// gridAllChords
			// 
			gridAllChords.Location = new System.Drawing.Point(12, 23);
			gridAllChords.MainView = gridAllChordsView;
			gridAllChords.Name = "gridAllChords";
			gridAllChords.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				ripeAllChordsForm});
			gridAllChords.Size = new System.Drawing.Size(240, 265);
			gridAllChords.TabIndex = 1;
			gridAllChords.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				gridAllChordsView});
			// 
			// gridAllChordsView
			// 
			gridAllChordsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				colCHORD,
				colFRET,
				gcAllChordsForm});
			gridAllChordsView.GridControl = gridAllChords;
			gridAllChordsView.Name = "gridAllChordsView";
			gridAllChordsView.OptionsBehavior.Editable = false;
			gridAllChordsView.OptionsCustomization.AllowColumnMoving = false;
			gridAllChordsView.OptionsCustomization.AllowColumnResizing = false;
			gridAllChordsView.OptionsCustomization.AllowFilter = false;
			gridAllChordsView.OptionsCustomization.AllowGroup = false;
			gridAllChordsView.OptionsCustomization.AllowSort = false;
			gridAllChordsView.OptionsView.ColumnAutoWidth = false;
			gridAllChordsView.OptionsView.ShowGroupPanel = false;
			gridAllChordsView.RowHeight = 75;
			gridAllChordsView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(gridAllChordsViewCustomUnboundColumnData);
			// 
			// colCHORD
			// 
			colCHORD.Caption = "Chord";
			colCHORD.FieldName = "Chord";
			colCHORD.Name = "colCHORD";
			colCHORD.Visible = true;
			colCHORD.VisibleIndex = 0;
			colCHORD.Width = 69;
			// 
			// colFRET
			// 
			colFRET.Caption = "Fret";
			colFRET.FieldName = "Fret";
			colFRET.Name = "colFRET";
			colFRET.Visible = true;
			colFRET.VisibleIndex = 1;
			colFRET.Width = 69;
			// 
			// gcAllChordsForm
			// 
			gcAllChordsForm.Caption = "Form";
			gcAllChordsForm.ColumnEdit = ripeAllChordsForm;
			gcAllChordsForm.FieldName = "gcAllChordsForm";
			gcAllChordsForm.Name = "gcAllChordsForm";
			gcAllChordsForm.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			gcAllChordsForm.Visible = true;
			gcAllChordsForm.VisibleIndex = 2;
			gcAllChordsForm.Width = 70;
			// 
			// ripeAllChordsForm
			// 
			ripeAllChordsForm.Name = "ripeAllChordsForm";
			// 
			// label23
			// 
			label23.Location = new System.Drawing.Point(366, 7);
			label23.Name = "label23";
			label23.Size = new System.Drawing.Size(91, 13);
			label23.TabIndex = 5;
			label23.Text = "Chords in this song";
			// 
			// label22
			// 
			label22.Location = new System.Drawing.Point(8, 7);
			label22.Name = "label22";
			label22.Size = new System.Drawing.Size(91, 13);
			label22.TabIndex = 0;
			label22.Text = "All available chords";
			// 
			// btnRemoveChord
			// 
			btnRemoveChord.Location = new System.Drawing.Point(270, 82);
			btnRemoveChord.Name = "btnRemoveChord";
			btnRemoveChord.Size = new System.Drawing.Size(75, 23);
			btnRemoveChord.TabIndex = 4;
			btnRemoveChord.Text = "<- Remove";
			btnRemoveChord.ToolTip = "Remvoe the currently selected chord";
			btnRemoveChord.Click += new System.EventHandler(btnRemoveChordClick);
			// 
			// btnAddOneChord
			// 
			btnAddOneChord.Location = new System.Drawing.Point(270, 53);
			btnAddOneChord.Name = "btnAddOneChord";
			btnAddOneChord.Size = new System.Drawing.Size(75, 23);
			btnAddOneChord.TabIndex = 3;
			btnAddOneChord.Text = "Add One ->";
			btnAddOneChord.ToolTip = "Add the currently selected chord to this song";
			btnAddOneChord.Click += new System.EventHandler(btnAddOneChordClick);
			// 
			// btnAutoAddChords
			// 
			btnAutoAddChords.Location = new System.Drawing.Point(270, 24);
			btnAutoAddChords.Name = "btnAutoAddChords";
			btnAutoAddChords.Size = new System.Drawing.Size(75, 23);
			btnAutoAddChords.TabIndex = 2;
			btnAutoAddChords.Text = "Auto Add ->";
			btnAutoAddChords.ToolTip = "Add all the chords entered on the Lyrics/Chords page";
			btnAutoAddChords.Click += new System.EventHandler(btnAutoAddChordsClick);
			// 
			// tpUsage
			// 
			tpUsage.Controls.Add(gridUsage);
			tpUsage.Name = "tpUsage";
			tpUsage.Size = new System.Drawing.Size(657, 333);
			tpUsage.Text = "Usage";
			// 
			// gridUsage
			// 
			gridUsage.DataMember = "Table";
			gridUsage.Dock = System.Windows.Forms.DockStyle.Fill;
			gridUsage.Location = new System.Drawing.Point(0, 0);
			gridUsage.MainView = gridUsageView;
			gridUsage.Name = "gridUsage";
			gridUsage.Size = new System.Drawing.Size(657, 333);
			gridUsage.TabIndex = 1;
			gridUsage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				gridUsageView});
			// 
			// gridUsageView
			// 
			gridUsageView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				colSETDATE,
				colDESCR,
				colFULLNAME,
				colPRIKEY});
			gridUsageView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			gridUsageView.GridControl = gridUsage;
			gridUsageView.Name = "gridUsageView";
			gridUsageView.OptionsBehavior.Editable = false;
			gridUsageView.OptionsCustomization.AllowColumnMoving = false;
			gridUsageView.OptionsCustomization.AllowColumnResizing = false;
			gridUsageView.OptionsCustomization.AllowFilter = false;
			gridUsageView.OptionsCustomization.AllowGroup = false;
			gridUsageView.OptionsMenu.EnableColumnMenu = false;
			gridUsageView.OptionsView.ColumnAutoWidth = false;
			gridUsageView.OptionsView.ShowGroupPanel = false;
			gridUsageView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colSETDATE, DevExpress.Data.ColumnSortOrder.Descending)});
			// 
			// colSETDATE
			// 
			colSETDATE.Caption = "Set Date";
			colSETDATE.FieldName = "SetDate";
			colSETDATE.Name = "colSETDATE";
			colSETDATE.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			colSETDATE.Visible = true;
			colSETDATE.VisibleIndex = 0;
			colSETDATE.Width = 74;
			// 
			// colDESCR
			// 
			colDESCR.Caption = "Description";
			colDESCR.FieldName = "Descr";
			colDESCR.Name = "colDESCR";
			colDESCR.Visible = true;
			colDESCR.VisibleIndex = 1;
			colDESCR.Width = 275;
			// 
			// colFULLNAME
			// 
			colFULLNAME.Caption = "Leader";
			colFULLNAME.FieldName = "FullName";
			colFULLNAME.Name = "colFULLNAME";
			colFULLNAME.Visible = true;
			colFULLNAME.VisibleIndex = 3;
			colFULLNAME.Width = 273;
			// 
			// colPRIKEY
			// 
			colPRIKEY.Caption = "Key";
			colPRIKEY.FieldName = "PriKey";
			colPRIKEY.Name = "colPRIKEY";
			colPRIKEY.Visible = true;
			colPRIKEY.VisibleIndex = 2;
			// 
			// tpNotes
			// 
			tpNotes.Controls.Add(meNotes);
			tpNotes.Controls.Add(panel3);
			tpNotes.Name = "tpNotes";
			tpNotes.Size = new System.Drawing.Size(657, 333);
			tpNotes.Text = "Notes";
			// 
			// meNotes
			// 
			meNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			meNotes.Location = new System.Drawing.Point(0, 0);
			meNotes.Name = "meNotes";
			spellChecker.SetShowSpellCheckMenu(meNotes, true);
			meNotes.Size = new System.Drawing.Size(533, 333);
			spellChecker.SetSpellCheckerOptions(meNotes, optionsSpelling12);
			meNotes.TabIndex = 0;
			// 
			// panel3
			// 
			panel3.Controls.Add(btnCheckNotes);
			panel3.Dock = System.Windows.Forms.DockStyle.Right;
			panel3.Location = new System.Drawing.Point(533, 0);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(124, 333);
			panel3.TabIndex = 1;
			// 
			// btnCheckNotes
			// 
			btnCheckNotes.ImageIndex = 26;
			btnCheckNotes.ImageList = imageCollection;
			btnCheckNotes.Location = new System.Drawing.Point(25, 16);
			btnCheckNotes.Name = "btnCheckNotes";
			btnCheckNotes.Size = new System.Drawing.Size(75, 23);
			btnCheckNotes.TabIndex = 0;
			btnCheckNotes.Text = "Spelling";
			btnCheckNotes.ToolTip = "Check spelling of notes";
			btnCheckNotes.Click += new System.EventHandler(btnCheckNotesClick);
			// 
			// panel1
			// 
			panel1.Controls.Add(label5);
			panel1.Controls.Add(label4);
			panel1.Controls.Add(cbAltKey);
			panel1.Controls.Add(cbKey);
			panel1.Controls.Add(label3);
			panel1.Controls.Add(tbSongNr);
			panel1.Controls.Add(tbAuthor);
			panel1.Controls.Add(tbTitle);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(cbSongbook);
			panel1.Controls.Add(cbActive);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 31);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(663, 92);
			panel1.TabIndex = 1;
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(403, 40);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(34, 13);
			label5.TabIndex = 9;
			label5.Text = "Alt Key";
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(403, 14);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(18, 13);
			label4.TabIndex = 7;
			label4.Text = "Key";
			// 
			// cbAltKey
			// 
			cbAltKey.Location = new System.Drawing.Point(465, 37);
			cbAltKey.Name = "cbAltKey";
			cbAltKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbAltKey.Size = new System.Drawing.Size(121, 20);
			cbAltKey.TabIndex = 10;
			// 
			// cbKey
			// 
			cbKey.Location = new System.Drawing.Point(465, 11);
			cbKey.Name = "cbKey";
			cbKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cbKey.Size = new System.Drawing.Size(121, 20);
			cbKey.TabIndex = 8;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(12, 14);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(37, 13);
			label3.TabIndex = 0;
			label3.Text = "&Number";
			// 
			// tbSongNr
			// 
			tbSongNr.Location = new System.Drawing.Point(70, 11);
			tbSongNr.Name = "tbSongNr";
			spellChecker.SetShowSpellCheckMenu(tbSongNr, true);
			tbSongNr.Size = new System.Drawing.Size(100, 20);
			spellChecker.SetSpellCheckerOptions(tbSongNr, optionsSpelling13);
			tbSongNr.TabIndex = 1;
			// 
			// tbAuthor
			// 
			tbAuthor.Location = new System.Drawing.Point(70, 63);
			tbAuthor.Name = "tbAuthor";
			spellChecker.SetShowSpellCheckMenu(tbAuthor, true);
			tbAuthor.Size = new System.Drawing.Size(306, 20);
			spellChecker.SetSpellCheckerOptions(tbAuthor, optionsSpelling14);
			tbAuthor.TabIndex = 6;
			// 
			// tbTitle
			// 
			tbTitle.Location = new System.Drawing.Point(70, 37);
			tbTitle.Name = "tbTitle";
			spellChecker.SetShowSpellCheckMenu(tbTitle, true);
			tbTitle.Size = new System.Drawing.Size(306, 20);
			spellChecker.SetSpellCheckerOptions(tbTitle, optionsSpelling15);
			tbTitle.TabIndex = 4;
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(12, 66);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(33, 13);
			label2.TabIndex = 5;
			label2.Text = "Author";
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(12, 40);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(20, 13);
			label1.TabIndex = 3;
			label1.Text = "Title";
			// 
			// cbSongbook
			// 
			cbSongbook.Location = new System.Drawing.Point(465, 65);
			cbSongbook.Name = "cbSongbook";
			cbSongbook.Properties.Caption = "Include in songbook";
			cbSongbook.Size = new System.Drawing.Size(122, 19);
			cbSongbook.TabIndex = 11;
			// 
			// cbActive
			// 
			cbActive.Location = new System.Drawing.Point(196, 13);
			cbActive.Name = "cbActive";
			cbActive.Properties.Caption = "Active";
			cbActive.Size = new System.Drawing.Size(56, 19);
			cbActive.TabIndex = 2;
			// 
			// openFileDialog
			// 
			openFileDialog.FileName = "openFileDialog";
			// 
			// bbPrintOverhead
			// 
			bbPrintOverhead.Caption = "Print &Overhead";
			bbPrintOverhead.Id = 18;
			bbPrintOverhead.Name = "bbPrintOverhead";
			bbPrintOverhead.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbPrintOverheadItemClick);
			// 
			// bbPrintLeadSheet
			// 
			bbPrintLeadSheet.Caption = "Print &Lead Sheet";
			bbPrintLeadSheet.Id = 19;
			bbPrintLeadSheet.Name = "bbPrintLeadSheet";
			bbPrintLeadSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbPrintLeadSheetItemClick);
			// 
			// spellChecker
			// 
			spellChecker.Culture = new System.Globalization.CultureInfo("en-US");
			spellChecker.ParentContainer = null;
			// 
			// bbDuplicate
			// 
			bbDuplicate.Caption = "&Duplicate this song";
			bbDuplicate.Id = 27;
			bbDuplicate.Name = "bbDuplicate";
			bbDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbDuplicateItemClick);
			// 
			// bbMerge
			// 
			bbMerge.Caption = "Merge with another song";
			bbMerge.Id = 28;
			bbMerge.Name = "bbMerge";
			bbMerge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbMergeItemClick);
			// 
			// bbAddSongSelect
			// 
			bbAddSongSelect.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			bbAddSongSelect.Caption = "&Add a song from Song Select";
			bbAddSongSelect.Id = 29;
			bbAddSongSelect.Name = "bbAddSongSelect";
			bbAddSongSelect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbAddSongSelectItemClick);
			// 
			// tbFirstLine
			// 
			tbFirstLine.Location = new System.Drawing.Point(103, 19);
			tbFirstLine.Name = "tbFirstLine";
			spellChecker.SetShowSpellCheckMenu(tbFirstLine, true);
			tbFirstLine.Size = new System.Drawing.Size(269, 20);
			spellChecker.SetSpellCheckerOptions(tbFirstLine, optionsSpelling16);
			tbFirstLine.TabIndex = 1;
			// 
			// tbCopyright
			// 
			tbCopyright.Location = new System.Drawing.Point(103, 45);
			tbCopyright.Name = "tbCopyright";
			spellChecker.SetShowSpellCheckMenu(tbCopyright, true);
			tbCopyright.Size = new System.Drawing.Size(269, 20);
			spellChecker.SetSpellCheckerOptions(tbCopyright, optionsSpelling17);
			tbCopyright.TabIndex = 3;
			// 
			// SongManagerForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(663, 484);
			Controls.Add(tabControl);
			Controls.Add(panel1);
			MinimumSize = new System.Drawing.Size(679, 503);
			Name = "SongManagerForm";
			Text = "Song Manager";
			Controls.SetChildIndex(panel1, 0);
			Controls.SetChildIndex(tabControl, 0);
			((System.ComponentModel.ISupportInitialize)(dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(popupMenuPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(popupMenuTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tabControl)).EndInit();
			tabControl.ResumeLayout(false);
			tpLyrics.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(meLyrics.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panel5)).EndInit();
			panel5.ResumeLayout(false);
			tpInfo.ResumeLayout(false);
			tpInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(cbTimeSig.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbTempo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbTheme.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbFocus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(beFileLink2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(beFileLink1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbUser5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbUser4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbUser3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbUser2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbUser1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbScripture.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbCCLINr.Properties)).EndInit();
			tpPresentation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(mePresentation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panel2)).EndInit();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(beBackground.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbOverRoadmap.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbPresentRoadmap.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panel4)).EndInit();
			panel4.ResumeLayout(false);
			tpChords.ResumeLayout(false);
			tpChords.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(gridSongChords)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridSongChordsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(rileSongChordsChord)).EndInit();
			((System.ComponentModel.ISupportInitialize)(rileSongChordsFret)).EndInit();
			((System.ComponentModel.ISupportInitialize)(ripeSongChordsForm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridAllChords)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridAllChordsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(ripeAllChordsForm)).EndInit();
			tpUsage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(gridUsage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridUsageView)).EndInit();
			tpNotes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(meNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panel3)).EndInit();
			panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(panel1)).EndInit();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(cbAltKey.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbKey.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbSongNr.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbAuthor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbSongbook.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cbActive.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbFirstLine.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tbCopyright.Properties)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
