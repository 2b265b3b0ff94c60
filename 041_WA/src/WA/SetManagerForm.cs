/*
 * Edits worship sets: BaseManagerForm drives the master WA5Sets table through bindingSource and
 * currentRow, and this class fills in the queries and the hook overrides that load, post and
 * delete each set's detail rows. On every position change the set's items (WA5SetSng) and members
 * (WA5SetMem) are refilled into dsSetItems and dsSetMembers. The set-builder grid and the usage
 * grid both show that one items table. A song catalog (dsAllSongs) feeds new items by button,
 * Enter, double-click or drag-and-drop, and every reorder rewrites ListPos values that the sorted
 * views display. Presenting and printing first post pending edits, because both read the set back
 * from the database rather than from the in-memory rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;

namespace WA
{
	public partial class SetManagerForm : BaseManagerForm
	{
		/// <summary>
		/// Static, so every SetManagerForm instance sees the same running presentation;
		/// StartPresentation creates each form only when this is null, and the FormClosed handlers
		/// set it back to null.
		/// </summary>
		public static PresentControlForm PresentControlForm { get; private set; }
		public static PresentForm PresentForm { get; private set; }

		/// <summary>
		/// Loaded into dsAllMembers for the leader and team-member lookups; the Active column is
		/// what both popup filters test, and PriRole feeds the default role for new members.
		/// </summary>
		const string kAllMembersQuery = @"select MemberID, FullName, PriRole, Active from WA5Member order by FullName";
		/// <summary>
		/// The {0} placeholder here and in kSetItemsQuery is filled with currentSetID in
		/// HandlePositionChange.
		/// </summary>
		const string kSetMembersQuery = "select * from WA5SetMem where SetID='{0}'";
		const string kSetItemsQuery = "select * from WA5SetSng where SetID='{0}'";
		/// <summary>
		/// Shared by the overhead, lead-sheet and songsheet reports: it returns the song's own
		/// PriKey plus the key chosen in the set (aliased Key), in set order.
		/// </summary>
		const string setSongQuery = "select S.SongID,SongNr,Title,Author,Copyright,Lyrics,Lyrics2,Info,Roadmap,Overmap,SS.ListPos,S.PriKey,SS.PriKey as Key from WA5Songs S left join WA5SetSng SS on (SS.SongID=S.SongID) where SetID='{0}' order by SS.ListPos";

		/// <summary>
		/// Catalog rows for gridAllSongs, rebuilt by FillAllSongs whenever songFilter changes.
		/// </summary>
		readonly DataSet dsAllSongs = new DataSet();
		readonly DataSet dsAllMembers = new DataSet();
		readonly DataSet dsSetItems = new DataSet();
		readonly DataSet dsSetMembers = new DataSet();
		/// <summary>
		/// Compared in gridSetMembersViewHiddenEditor; a member id equal to this value gets no
		/// default role.
		/// </summary>
		readonly Guid savedMemberID = Guid.Empty;

		/// <summary>
		/// Both adapters are created once in CreateSecondaryDatasets, refilled for each set in
		/// HandlePositionChange, and written back in PostSecondaryDataSets.
		/// </summary>
		private System.Data.Common.DbDataAdapter daSetItems;
		private System.Data.Common.DbDataAdapter daSetMembers;
		private DataTable setItemsTable;
		private DataTable setMembersTable;
		/// <summary>
		/// Cached on each position change and used to build the detail, presentation and AfterPost
		/// queries; the print handlers read currentRow directly instead.
		/// </summary>
		private Guid currentSetID;

		enum SongFilter { AllSongs, ActiveSongs, InactiveSongs }
		/// <summary>
		/// Starts as AllSongs, the first enum value; OnClosing saves only whether it is still
		/// AllSongs.
		/// </summary>
		SongFilter songFilter;

		public SetManagerForm()
		{
			InitializeComponent();

			// Sorting by SetDate puts the latest set last, which is why OnLoad calls MoveLast.
			selectCommand = "select * from WA5Sets order by SetDate";
			primaryKey = "SetID";
			findColumn = "SetDate";
			tableName = "WA5Sets";
			HelpID = 130;
			FirstActiveControl = deDate;

			this.bbTasks.Visibility = BarItemVisibility.Always;
			this.bbPrint.Visibility = BarItemVisibility.Always;
			this.bbPresent.Visibility = BarItemVisibility.Always;

			// F5 in OnKeyDown reaches the same Present method.
			bbPresent.ItemClick += (sender, args) => Present();
		}

		/// <summary>
		/// Raises the <see cref="Form.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// When the saved setting says not to show all songs, the catalog is refilled with
			// active songs only. An Inactive filter is saved as "not all", so it comes back as
			// Active.
			if (!WA.SetManagerSettings.AllSongsGridShowAll) miActiveSongsClick(null, null);
			// Because selectCommand sorts by SetDate, this selects the most recent set.
			bindingSource.MoveLast();
		}

		/// <summary>
		/// Raises the <see cref="Form.Shown"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Saved heights of 20 or less, including an unset 0, are ignored, so the splitter
			// keeps its initial position of 158.
			if (WA.SetManagerSettings.SplitterHeight > 20)
				splitContainerControl.SplitterPosition = WA.SetManagerSettings.SplitterHeight;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// The layout saved here is restored in CreateSecondaryDatasets when this registry key
			// exists.
			gridAllSongsView.SaveLayoutToRegistry(ALROREN.Shared.Global.RegSubKey + @"\SetManagerAllSongs");
			WA.SetManagerSettings.SplitterHeight = splitContainerControl.SplitterPosition;
			WA.SetManagerSettings.AllSongsGridShowAll = songFilter == SongFilter.AllSongs;
		}

		public override void InitSelectionLists()
		{
			// Fills the description and role drop-downs from stored history lists;
			// DoneSelectionLists writes them back so entries typed this session persist.
			ALROREN.Shared.DevExHelper.FillComboBoxFromList(meDescription.Properties, ALROREN.Shared.Global.SelectionListFromKey("SetDescHistory"));
			ALROREN.Shared.DevExHelper.FillComboBoxFromList(ricbRole, ALROREN.Shared.Global.SelectionListFromKey("RoleHistory"));
		}

		public override void DoneSelectionLists()
		{
			ALROREN.Shared.DevExHelper.FillListFromComboBox(meDescription.Properties, ALROREN.Shared.Global.SelectionListFromKey("SetDescHistory"));
			ALROREN.Shared.DevExHelper.FillListFromComboBox(ricbRole, ALROREN.Shared.Global.SelectionListFromKey("RoleHistory"));
		}

		protected override void InitializeControls()
		{
			base.InitializeControls();

			gridAllSongsView.OptionsCustomization.AllowFilter = true;
			gridAllSongsView.OptionsCustomization.AllowSort = true;
			gridAllSongsView.OptionsCustomization.AllowColumnMoving = true;
			// Fills the set-item key drop-down; the key cell can only be edited on song rows (see
			// gridSetItemsViewShowingEditor).
			WAGlobal.FillComboWithKeys(ricbKey.Items);
			// Developer mode reveals the hidden set ID and Updated boxes and the ListPos column.
			if (ALROREN.Shared.Global.DeveloperMode)
			{
				teUpdated.Visible = true;
				teSetID.Visible = true;
				colListPos.Visible = true;
			}
		}

		protected override void EnableControls(bool enable)
		{
			base.EnableControls(enable);
			// The catalog grid stays read-only in every edit state; it is only a source to pick
			// songs from.
			SetGridViewEditable(gridAllSongsView, false);
			// Duplicate and Present both need a current set to act on.
			bbDuplicate.Enabled = (bindingSource.Count > 0);
			bbPresent.Enabled = (bindingSource.Count > 0);
		}

		protected override void InitializeData()
		{
			base.InitializeData();
			// Gives the master columns readable captions.
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "SetID", "Set ID", true);
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "SetDate", "Set Date", false);
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "Descr", "Description", false);
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "LeaderID", "Leader ID", true);
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "CntUsage", "Count Usage", false);
			ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "Notes", "Notes", true);

			// Each new set gets a fresh id, is counted in usage, and is dated today or the next
			// Sunday. For example, on a Wednesday the loop adds one day four times to reach
			// Sunday; on a Sunday the loop body never runs and today is kept.
			dataTable.TableNewRow += (sender, args) =>
			{
				args.Row[primaryKey] = Guid.NewGuid();
				DateTime setDate = DateTime.Today;
				if (WA.SetManagerSettings.DefaultDateToNextSunday)
				{
					for (; setDate.DayOfWeek != DayOfWeek.Sunday; setDate = setDate.AddDays(1))
						;
				}
				args.Row["SetDate"] = setDate;
				args.Row["CntUsage"] = true;
			};
		}

		protected override void CreateBindings()
		{
			// teSetID and teUpdated are bound even while hidden, so developer mode shows live
			// values.
			deDate.DataBindings.Add("EditValue", bindingSource, "SetDate");
			meDescription.DataBindings.Add("Text", bindingSource, "Descr");
			leWorshipLeader.DataBindings.Add("EditValue", bindingSource, "LeaderID");
			ceCountUsage.DataBindings.Add("EditValue", bindingSource, "CntUsage");
			meSetNotes.DataBindings.Add("Text", bindingSource, "Notes");

			teSetID.DataBindings.Add("EditValue", bindingSource, "SetID");
			teUpdated.DataBindings.Add("EditValue", bindingSource, "Updated");
		}

		protected override void CreateSecondaryDatasets()
		{
			// Members are loaded before both lookups are configured, so the lookups have rows to
			// show.
			ALROREN.Shared.DatabaseUtils.FillDataSet(dsAllMembers, kAllMembersQuery);
			ALROREN.Shared.DevExHelper.ConfigureLookup(leWorshipLeader.Properties, dsAllMembers, "FullName", "MemberID");
			ALROREN.Shared.DevExHelper.ConfigureLookup(rileTeamMember, dsAllMembers, "FullName", "MemberID");

			// FillAllSongs must run first, because it creates the Tables[0] whose name the grid
			// binds to.
			FillAllSongs();
			gridAllSongs.DataMember = dsAllSongs.Tables[0].TableName;
			gridAllSongs.DataSource = dsAllSongs;
			// The key exists only if OnClosing saved a layout in an earlier session; otherwise
			// default columns are built.
			if (Registry.CurrentUser.OpenSubKey(ALROREN.Shared.Global.RegSubKey + @"\SetManagerAllSongs") != null)
			{
				gridAllSongsView.RestoreLayoutFromRegistry(ALROREN.Shared.Global.RegSubKey + @"\SetManagerAllSongs");
				GridColumn column = gridAllSongsView.Columns["SongID"];
				// The key column stays in the data, so GetDataRow still returns rows that carry
				// SongID for adding items and drag-and-drop.
				gridAllSongsView.Columns.Remove(column); // This can only happen after RestoreLayoutFromRegistry
			}
			else ResetAllSongsGridColumns();

			// Runs after the restore or reset, so incremental search is limited to Title unless
			// the setting allows all columns. Captions are always copied from the data columns,
			// overriding whatever the layout or the reset set.
			foreach (GridColumn col in gridAllSongsView.Columns)
			{
				if (!WA.SetManagerSettings.AllowIncrementalSearchInAllColumns && col.FieldName != "Title")
					col.OptionsColumn.AllowIncrementalSearch = false;
				if (col.FieldName == "LastUsed") col.SortMode = ColumnSortMode.Custom;
				col.Caption = dsAllSongs.Tables[0].Columns[col.FieldName].Caption;
			}

			// The generic select only defines the schema and update target; the per-set query is
			// supplied at fill time.
			daSetItems = ALROREN.Shared.DatabaseUtils.CreateDetailDataAdapter(dsSetItems, "select * from WA5SetSng");
			setItemsTable = dsSetItems.Tables[0];
			// New item rows take their SetID from currentRow when they are created, so items must
			// be added while the owning set is current.
			dsSetItems.Tables[0].TableNewRow += (sender, args) =>
			{
				args.Row["SetSngID"] = Guid.NewGuid();
				args.Row["SetID"] = currentRow["SetID"];
			};
			gridSetItems.DataMember = dsSetItems.Tables[0].TableName;
			gridSetItems.DataSource = dsSetItems;

			// The usage grid shares the items table, so usage edits change the same rows that
			// PostSecondaryDataSets posts.
			gridUsage.DataMember = dsSetItems.Tables[0].TableName;
			gridUsage.DataSource = dsSetItems;

			daSetMembers = ALROREN.Shared.DatabaseUtils.CreateDetailDataAdapter(dsSetMembers, "select * from WA5SetMem");
			setMembersTable = dsSetMembers.Tables[0];
			dsSetMembers.Tables[0].TableNewRow += (sender, args) =>
			{
				args.Row["SetMemID"] = Guid.NewGuid();
				args.Row["SetID"] = currentRow["SetID"];
			};
			gridSetMembers.DataMember = dsSetMembers.Tables[0].TableName;
			gridSetMembers.DataSource = dsSetMembers;
		}

		protected override void HandlePositionChange()
		{
			// Runs on every move to another set, so both detail grids always show the current
			// set's rows.
			currentSetID = (Guid)currentRow["SetID"];
			LogHelper.LogVerbose(String.Format("PositionChange: pos={0} id={1}", bindingSource.Position, currentSetID));
			ALROREN.Shared.DatabaseUtils.FillDataSet(daSetMembers, dsSetMembers, String.Format(kSetMembersQuery, currentSetID));
			// Logs the provider's type for ListPos, because the reorder code converts it with
			// Convert.ToInt32.
			LogHelper.LogInfo(String.Format("WA5SetMem ListPos type={0}", dsSetMembers.Tables[0].Columns["ListPos"].DataType));
			ALROREN.Shared.DatabaseUtils.FillDataSet(daSetItems, dsSetItems, String.Format(kSetItemsQuery, currentSetID));
			LogHelper.LogInfo(String.Format("WA5SetSng ListPos type={0}", dsSetItems.Tables[0].Columns["ListPos"].DataType));

			// Fix the items that have text values missing
			foreach (DataRow row in dsSetItems.Tables[0].Rows)
			{
				// Song items saved without text get the song's title. Assigning the column marks
				// the row Modified, so the filled title is saved with the next post.
				if (row["TheText"] == DBNull.Value && row["SongID"] != DBNull.Value)
				{
					Guid songID = (Guid)row["SongID"];
					object val = ALROREN.Shared.DatabaseUtils.ExecuteScalar(String.Format(@"select Title from WA5Songs where SongID = '{0}'", songID));
					// A missing title leaves the text empty and the row unchanged.
					if (val != DBNull.Value)
						row["TheText"] = (string)val;
				}
			}
		}

		/// <summary>
		/// When the base deletes a set, every item and member row is marked deleted, so the next
		/// post removes them too.
		/// </summary>
		protected override void DeleteDetailRecords()
		{
			LogHelper.LogVerbose(String.Format("DeleteDetailRecords: pos={0} id={1}", bindingSource.Position, currentSetID));
			DeleteAllInDataset(dsSetItems);
			DeleteAllInDataset(dsSetMembers);
		}

		protected override void PostSecondaryDataSets()
		{
			LogHelper.LogVerbose(String.Format("PostSecondaryDataSets: pos={0} id={1}", bindingSource.Position, currentSetID));
			// Items are posted before members, each through the adapter that filled it.
			PostDataAdapter(daSetItems, dsSetItems, "WA5SetSng");
			PostDataAdapter(daSetMembers, dsSetMembers, "WA5SetMem");
		}

		protected override void AfterPost()
		{
			if (WA.SongDataSettings.AutoMarkUsed)
			{
				// Only songs that are in this set and currently inactive are returned, so songs
				// already active are never rewritten.
				var ds = ALROREN.Shared.DatabaseUtils.FillDataSet(String.Format(@"select S.SongID,S.Active from WA5Songs S left join WA5SetSng SS on (SS.SongID=S.SongID) where (SS.SetID='{0}') and (S.Active = 0)", currentSetID));
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					Guid songID = (Guid)row["SongID"];
					// Each activated song also gets a journal entry, like any other edit to
					// WA5Songs.
					ALROREN.Shared.DatabaseUtils.ExecuteQuery(String.Format("update WA5Songs set Active = 1 where SongID='{0}'", songID));
					ALROREN.Shared.DatabaseUtils.PostJournalChanges("WA5Songs", songID, ALROREN.Shared.JournalAction.Modified);
				}
			}
		}

		private void leWorshipLeaderPopupFilter(object sender, PopupFilterEventArgs e)
		{
			// Only active members appear in the leader popup.
			e.Criteria = CriteriaOperator.Parse("Active=true");
		}

		/// <summary>
		/// Builds or reuses the presentation forms. If no PresentForm exists, it reloads the set's
		/// items from the database, drops files IsPowerPointFile accepts in single-monitor mode,
		/// and loads the rest into SetItems. With multiple monitors it then shows the presentation
		/// and blocks on a modal control window.
		/// </summary>
		void StartPresentation()
		{
			if (WA.PresentSettings.UseMultipleMonitors)
			{
				if (PresentControlForm == null)
				{
					// The control window's tree uses the same image list as the set grid's
					// item-type icons.
					PresentControlForm = new PresentControlForm { treeList = { StateImageList = imageCollection2 } };
					PresentControlForm.FormClosed += presentControlFormClosed;
				}
				else
				{
					PresentControlForm.Activate();
				}
			}

			if (PresentForm == null)
			{
				// The shared item list is rebuilt only when a new presentation form is about to be
				// made; a running one keeps its items.
				SetItems.Instance.Clear();

				// Reads saved rows, not the grid, which is why Present posts first.
				var query = "select * from WA5SetSng SS left join WA5Songs S on (SS.SongID=S.SongID) " +
					String.Format("where SS.SetID = '{0}' order by SS.ListPos", currentSetID);
				var ds = ALROREN.Shared.DatabaseUtils.OpenQuery(query);

				if (SetItems.SingleMonitorMode)
				{
					bool shownMessage = false;
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// we can't show powerpoint files on a single monitor
						if ((row["Bitmap"] != DBNull.Value) && WAGlobal.IsPowerPointFile((string)row["Bitmap"]))
						{
							if (!shownMessage)
							{
								// The notice is shown once per start, however many rows are
								// dropped.
								ALROREN.Shared.CAMessageBox.DisplayMessage("PowerPoint files will not be displayed when using a single monitor.");
								shownMessage = true;
							}
							// The deleted row is skipped by the RowState check in the copy loop
							// below.
							row.Delete();
						}
					}
				}

				if (WA.PresentSettings.UseBitmap)
				{
					// Only a warning; the presentation still starts.
					if (!System.IO.File.Exists(WAGlobal.Instance.ResolveFileName(WA.PresentSettings.Bitmap)))
					{
						ALROREN.Shared.CAMessageBox.DisplayWarning("The default background file does not exist!");
					}
				}

				foreach (DataRow row in ds.Tables[0].Rows)
					if (row.RowState != DataRowState.Deleted)
						SetItems.Instance.AddSetItem(row);

				// Nothing is shown if the set has no saved items or every one was dropped.
				if (SetItems.ItemCount == 0)
				{
					ALROREN.Shared.CAMessageBox.DisplayMessage("There are no set items to display.");
					return;
				}

				PresentForm = new PresentForm();
				PresentForm.FormClosed += presentFormClosed;
			}

			if (WA.PresentSettings.UseMultipleMonitors)
			{
				// Initialize runs after PresentForm exists and after SetItems was filled.
				PresentControlForm.Initialize();
				PresentForm.Show();
				// Set Selection
				if (WA.PresentSettings.ShowImmediately) SetItems.StartShow(0);
				else SetItems.StartShow(-1);
				// Blocks until the control window closes; its FormClosed handler closes
				// PresentForm and clears it, hence the null-conditional close that follows.
				PresentControlForm.ShowDialog();
				// Mono refuses to close the presentation while the control window is still the active modal one
				PresentForm?.Close();
			}
			else
			{
				// I don't need a control panel to show a single monitor
				PresentForm.Show();
			}
		}

		void presentControlFormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing the presentation here runs presentFormClosed, which clears PresentForm
			// before this handler clears the control form.
			PresentForm.Close();
			PresentControlForm.FormClosed -= presentControlFormClosed;
			PresentControlForm = null;
		}

		void presentFormClosed(object sender, FormClosedEventArgs e)
		{
			// Detaching the handler and nulling the property lets StartPresentation build a fresh
			// form next time.
			PresentForm.FormClosed -= presentFormClosed;
			PresentForm = null;
			ALROREN.Shared.DevExHelper.MainForm.Activate();
		}

		void Present()
		{
			// An expired evaluation shows the demo form and stops, the same gate the print items
			// use.
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			// Checks the loaded detail rows of the current set; an empty set never reaches the
			// database query.
			if (dsSetItems.Tables[0].Rows.Count == 0)
			{
				ALROREN.Shared.CAMessageBox.DisplayError("No items have been added to this set");
				return;
			}
			// Posting first makes pending grid edits visible to the query in StartPresentation.
			if (Editing) Post();
			searchForm?.Close();

			StartPresentation();
		}

		public void RefreshSongs()
		{
			// Can be called from another thread; the work is re-queued on the UI thread.
			if (InvokeRequired)
			{
				this.Invoke(new System.Action(RefreshSongs));
				return;
			}
			// Re-runs the active filter's handler, which refills the catalog without changing the
			// filter.
			switch (songFilter)
			{
			case SongFilter.AllSongs:
				miAllSongsClick(null, null);
				break;
			case SongFilter.ActiveSongs:
				miActiveSongsClick(null, null);
				break;
			case SongFilter.InactiveSongs:
				miInactiveSongsClick(null, null);
				break;
			default:
				break;
			}
		}

		void gridAllSongsEnter(object sender, EventArgs e)
		{
			// Focuses Title on entry so incremental search looks at song titles.
			gridAllSongsView.FocusedColumn = gridAllSongsView.Columns["Title"];
		}

		void gridAllSongsViewKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter adds the focused song, but only in edit mode.
			if (Editing && e.KeyChar == '\r')
				btnAddSongClick(null, null);
		}

		void gridAllSongsViewDoubleClick(object sender, EventArgs e)
		{
			if (dsAllSongs.Tables[0].Rows.Count == 0) return;
			// A double-click first puts the form into edit mode, creating a set if none exists, so
			// the song always has a set to go into.
			if (!Editing)
			{
				if (dataTable.Rows.Count == 0) Add();
				else Edit();
			}
			btnAddSongClick(null, null);
		}

		/// <summary>
		/// Shared by the mouse handlers of all three grids, and read by HandleGridDragDrop to find
		/// the row being moved.
		/// </summary>
		GridHitInfo downHitInfo = null;

		void gridAllSongsMouseDown(object sender, MouseEventArgs e)
		{
			if (Editing && e.Button == MouseButtons.Left)
			{
				GridView gridView = (GridView)((GridControl)sender).MainView;
				GridHitInfo hitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));
				// Only presses on data rows (non-negative handles) are kept, so clicks on headers
				// or empty space never start a drag.
				downHitInfo = hitInfo.RowHandle >= 0 ? hitInfo : null;
			}
		}

		/// <summary>
		/// Starts a drag once the pointer leaves the system drag rectangle centred on the press
		/// point. With a 4x4 DragSize and a press at (100,50), the rectangle covers x 98-101 and y
		/// 48-51, so a move to (102,50) starts the drag.
		/// </summary>
		void gridAllSongsMouseMove(object sender, MouseEventArgs e)
		{
			if (Editing && e.Button == MouseButtons.Left && downHitInfo != null)
			{
				Size dragSize = SystemInformation.DragSize;
				Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
					downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

				if (!dragRect.Contains(new Point(e.X, e.Y)))
				{
					GridView view = (GridView)((GridControl)sender).MainView;
					DataRow row = view.GetDataRow(downHitInfo.RowHandle);
					// DoDragDrop blocks until the drop is done, so downHitInfo is still set while
					// HandleGridDragDrop reads it and is cleared only afterwards. Catalog rows
					// offer only Copy; rows from the set grids offer All.
					view.GridControl.DoDragDrop(row, view == gridAllSongsView ? DragDropEffects.Copy : DragDropEffects.All);
					downHitInfo = null;
					DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
				}
			}
		}

		/// <summary>
		/// Adds every WA5Songs row, within the current filter, whose SongID the catalog does not
		/// yet hold. Values are copied column by column from the reader, except LastUsed and
		/// TimesUsed, which stay empty. Each remaining catalog column must therefore also exist in
		/// WA5Songs.
		/// </summary>
		void AddUnusedSongsToAllSongs()
		{
			DataTable tab = dsAllSongs.Tables[0];
			var query = "select * from WA5Songs";
			if (songFilter == SongFilter.ActiveSongs) query += " where Active = 1";
			if (songFilter == SongFilter.InactiveSongs) query += " where Active = 0";
			System.Data.Common.DbDataReader rdr = ALROREN.Shared.DatabaseUtils.OpenReader(query);

			while (rdr.Read())
			{
				object songID = rdr["SongID"];
				string filter = "SongID='" + Convert.ToString(songID) + "'";

				// If there is no matching row, insert a new row in allSongs.
				if (tab.Select(filter).Length == 0)
				{
					DataRow row = tab.NewRow();
					foreach (DataColumn col in tab.Columns)
					{
						if ((col.ColumnName != "LastUsed") && (col.ColumnName != "TimesUsed"))
						{
							row[col.ColumnName] = rdr[col.ColumnName];
						}
					}
					tab.Rows.Add(row);
				}
			}
			rdr.Close();
			rdr.Dispose();
			// The reader runs on the shared connection, which is closed here once reading ends.
			ALROREN.Shared.DatabaseUtils.Connection.Close();
		}

		void FillAllSongs()
		{
			// The query file carries a {0} placeholder for the Active condition. ActiveSongs
			// replaces it with "and Active = 1"; the second Replace then finds nothing. Otherwise
			// it becomes "and Active = 0" for InactiveSongs or is removed for AllSongs.
			var query = ALROREN.Shared.DatabaseUtils.ReadQueryFile("SetManagerAllSongs.sql");
			if (songFilter == SongFilter.ActiveSongs) query = query.Replace("{0}", "and Active = 1");
			query = query.Replace("{0}", songFilter == SongFilter.InactiveSongs ? "and Active = 0" : "");
			ALROREN.Shared.DatabaseUtils.FillDataSet(dsAllSongs, query);
			// The shared song setup runs before unused songs are appended, so both kinds of row go
			// into a table that was set up once.
			SongManagerForm.InitializeSongData(dsAllSongs.Tables[0]);
			AddUnusedSongsToAllSongs();

			foreach (DataRow row in dsAllSongs.Tables[0].Rows)
			{
				// LastUsed is a string column here; filled values are cut to their first 10
				// characters.
				if (row["LastUsed"] != DBNull.Value)
				{
					row["LastUsed"] = ((string)row["lastUsed"]).Substring(0, 10);
				}
			}
		}

		void miAllSongsClick(object sender, EventArgs e)
		{
			// Each filter handler sets songFilter before refilling, because both FillAllSongs and
			// AddUnusedSongsToAllSongs read it.
			songFilter = SongFilter.AllSongs;
			FillAllSongs();
		}

		void miActiveSongsClick(object sender, EventArgs e)
		{
			songFilter = SongFilter.ActiveSongs;
			FillAllSongs();
		}

		void miInactiveSongsClick(object sender, EventArgs e)
		{
			songFilter = SongFilter.InactiveSongs;
			FillAllSongs();
		}

		private void miFilterDropDownOpening(object sender, EventArgs e)
		{
			// The check marks are synced when the menu opens, because OnLoad and RefreshSongs
			// change the filter without clicking these items.
			miAllSongs.Checked = songFilter == SongFilter.AllSongs;
			miActiveSongs.Checked = songFilter == SongFilter.ActiveSongs;
			miInactiveSongs.Checked = songFilter == SongFilter.InactiveSongs;
		}

		void miViewSongManagerClick(object sender, EventArgs e)
		{
			// Both context menus share this handler; the owning menu tells whether the catalog row
			// or the set item is meant.
			bool fromSearch = (sender as ToolStripDropDownItem)?.Owner == menuAllSongs;
			DataRow row = fromSearch ? gridAllSongsView.GetDataRow(gridAllSongsView.FocusedRowHandle) :
									   gridSetItemsView.GetDataRow(gridSetItemsView.FocusedRowHandle);
			if (row != null && row["SongID"] != DBNull.Value)
			{
				// Navigation goes through the first open MainForm; rows without a SongID do
				// nothing.
				foreach (var x in Application.OpenForms)
				{
					var mainForm = x as MainForm;
					if (mainForm != null)
					{
						ALROREN.Shared.NotificationManager.Instance.PostNotification("PostSongManager");
						mainForm.GotoSongInSongManager((Guid)row["SongID"]);
						break;
					}
				}
			}
		}

		void miViewPresentationLyricsClick(object sender, EventArgs e)
		{
			bool fromSearch = (sender as ToolStripDropDownItem)?.Owner == menuAllSongs;
			DataRow row;
			string title;
			// Catalog rows name the song by Title, set items by their stored TheText.
			if (fromSearch)
			{
				row = gridAllSongsView.GetDataRow(gridAllSongsView.FocusedRowHandle);
				if (row == null) return;
				title = (string)row["Title"];
			}
			else
			{
				row = gridSetItemsView.GetDataRow(gridSetItemsView.FocusedRowHandle);
				title = (string)row["TheText"];
			}
			if (row["SongID"] != DBNull.Value)
			{
				ALROREN.Shared.NotificationManager.Instance.PostNotification("PostSongManager");
				// Passing Editing lets the lyrics window allow changes only while the set is being
				// edited.
				LyricsForm.EditPresentationLyrics(title, Convert.ToString(row["SongID"]), Editing);
			}
		}

		void miResetColumns_Click(object sender, EventArgs e)
		{
			// PopulateColumns rebuilds the columns from the data, discarding the user's layout,
			// before the defaults are applied again.
			gridAllSongsView.PopulateColumns();
			ResetAllSongsGridColumns();
		}

		/// <summary>
		/// Builds the default catalog layout: hides SongID, renames the abbreviated columns, and
		/// best-fits widths measured over the first 20 rows.
		/// </summary>
		private void ResetAllSongsGridColumns()
		{
			GridColumn column = gridAllSongsView.Columns["SongID"];
			gridAllSongsView.Columns.Remove(column);
			gridAllSongsView.Columns["SongNr"].Caption = "Song #";
			gridAllSongsView.Columns["Overmap"].Caption = "Overhead Map";
			gridAllSongsView.Columns["PriKey"].Caption = "Key";
			gridAllSongsView.Columns["AltKey"].Caption = "Alt Key";
			gridAllSongsView.Columns["FirstLine"].Caption = "First Line";
			gridAllSongsView.Columns["CCLINr"].Caption = "CCLI #";
			gridAllSongsView.Columns["TimeSig"].Caption = "Time Sig";
			gridAllSongsView.OptionsView.ColumnAutoWidth = false;
			gridAllSongsView.BestFitMaxRowCount = 20;
			gridAllSongsView.BestFitColumns();
		}

		void gridAllSongsKeyPress(object sender, KeyPressEventArgs e)
		{
			// Typing a letter moves focus to Title when search is limited to that column, so the
			// keystroke searches titles.
			if (!WA.SetManagerSettings.AllowIncrementalSearchInAllColumns && char.IsLetter(e.KeyChar) &&
					gridAllSongsView.FocusedColumn != gridAllSongsView.Columns["Title"])
				gridAllSongsView.FocusedColumn = gridAllSongsView.Columns["Title"];
		}

		/// <summary>
		/// Appends a set item and flags the form modified. A newPos of -1 means after the last row.
		/// Text is cut to 50 characters, so a 62-character title keeps its first 50, and a
		/// non-string text becomes "". The row's ids come from the TableNewRow handler.
		/// </summary>
		void AddNewSetItem(int newPos, Guid songID, object text, object priKey, object background)
		{
			EditValueModified();
			// The view is sorted by ListPos, so the last visible row holds the highest position.
			if (newPos == -1) newPos = GetNextListPos(gridSetItemsView);
			string str = text as string;
			if (str != null)
			{
				if (str.Length > 50) str = str.Substring(0, 50);
			}
			else str = "";

			DataRow row = setItemsTable.NewRow();
			row["ListPos"] = newPos;
			row["SongID"] = songID;
			row["TheText"] = str;
			row["PriKey"] = priKey;
			row["Bitmap"] = background;
			setItemsTable.Rows.Add(row);
		}

		void btnAddSongClick(object sender, EventArgs e)
		{
			DataRow songRow = null;
			try
			{
				int rowHandle = gridAllSongsView.FocusedRowHandle;
				songRow = gridAllSongsView.GetDataRow(rowHandle);
				// A missing focused row is only logged with a stack trace and a screenshot;
				// nothing is added.
				if (songRow == null)
				{
					LogHelper.LogError(String.Format("btnAddSongs_Click: songRow=null rowHandle={0}", rowHandle));
					LogHelper.LogStackTrace("btnAddSongs_Click");
					LogHelper.LogScreenShot("btnAddSongs_Click", DevExHelper.MainForm.Handle);
				}
				else
				{
					LogHelper.LogDataRow("songRow", songRow);
					// The catalog's Background becomes the item's Bitmap, which later drives its
					// type icon and editing rules.
					AddNewSetItem(-1, (Guid)songRow["SongID"], songRow["Title"], songRow["PriKey"], songRow["Background"]);
					gridSetItemsView.MoveLast();
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("btnAddSongs_Click", ex);
				if (songRow != null) LogHelper.LogCollection("songRow.itemArray", songRow.ItemArray);
				LogHelper.LogStackTrace("btnAddSongs_Click");
				LogHelper.LogScreenShot("btnAddSongs_Click", DevExHelper.MainForm.Handle);
			}
		}

		void btnAddTextClick(object sender, EventArgs e)
		{
			AddFreeTextForm dlg = new AddFreeTextForm();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Free text uses Guid.Empty as SongID, which ValidSong treats as not a song.
				AddNewSetItem(-1, Guid.Empty, dlg.cbDescription.Text, null, null);
				gridSetItemsView.MoveLast();
			}
		}

		void btnAddPowerPointClick(object sender, EventArgs e)
		{
			openFileDialog.Title = "Select PowerPoint";
			openFileDialog.FileName = "";
			openFileDialog.Filter = "PowerPoint presentations (*.ppt *.pptx)|*.ppt;*.pptx|All files (*.*)|*.*";
			if (!String.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
				openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The path stored is the one CheckCopyToMediaFolder returns; the file name alone
				// becomes the visible text.
				string fileName = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
				AddNewSetItem(-1, Guid.Empty, Path.GetFileName(fileName), null, fileName);
				gridSetItemsView.MoveLast();
			}
		}

		void btnAddVideoClick(object sender, EventArgs e)
		{
			openFileDialog.Title = "Select Video";
			openFileDialog.FileName = "";
			openFileDialog.Filter = "All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi|All files (*.*)|*.*";
			if (!String.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
				openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
				AddNewSetItem(-1, Guid.Empty, Path.GetFileName(fileName), null, fileName);
				gridSetItemsView.MoveLast();
			}
		}

		/// <summary>
		/// Both DBNull and Guid.Empty mean the item is not a song.
		/// </summary>
		bool ValidSong(object songID)
		{
			return songID != DBNull.Value && ((Guid)songID != Guid.Empty);
		}

		void gridSetItemsViewCustomUnboundColumnData(object sender,
			CustomColumnDataEventArgs e)
		{
			// Supplies the two unbound columns. The type icon is 0 for songs; for other items,
			// chosen by Bitmap, it is 2 for files IsPowerPointFile accepts, 3 for video, 5 for
			// audio, and 4 for a picture with no display text. A picture with display text, or
			// anything else, gets 1. For example, a picture background with an empty TxtDisplay
			// gets 4.
			DataRow row = ((DataRowView)e.Row).Row;
			if (e.Column == colItemType)
			{
				if (ValidSong(row["SongID"])) e.Value = 0;
				else
				{
					string bitmap = (row["Bitmap"] == DBNull.Value) ? "" : (string)(row["Bitmap"]);
					string display = (row["TxtDisplay"] == DBNull.Value) ? "" : (string)(row["TxtDisplay"]);
					if (WAGlobal.IsPowerPointFile(bitmap)) e.Value = 2;
					else if (WAGlobal.IsPictureFile(bitmap))
					{
						if (display.Length == 0) e.Value = 4;
						else e.Value = 1;
					}
					else if (WAGlobal.IsVideoFile(bitmap)) e.Value = 3;
					else if (WAGlobal.IsAudioFile(bitmap)) e.Value = 5;
					else e.Value = 1;
				}
			}
			// The font cell shows "name, size" only when a font name is stored.
			if (e.Column == colFont && row["FontName"] != DBNull.Value)
				e.Value = (string)row["FontName"] + ", " + row["FontSize"];
		}

		void ribeFontButtonClick(object sender, ButtonPressedEventArgs e)
		{
			var row = gridSetItemsView.GetFocusedDataRow();
			// Index 1 is the Delete button added after the default button; it clears every font
			// field.
			if (e.Button.Index == 1)
			{
				row["FontName"] = DBNull.Value;
				row["FontSize"] = 0;
				row["FontStyle"] = 0;
				row["FontColor"] = 0;
				((ButtonEdit)sender).Text = "";
				if (row.RowState != DataRowState.Unchanged) EditValueModified();
			}
			else
			{
				// The dialog starts from the row's stored font, or from the default lyric font
				// when none is set.
				var fd = new FontDialog { ShowColor = true };
				if (row["FontName"] != DBNull.Value)
				{
					fd.Font = new System.Drawing.Font((string)row["FontName"],
						System.Convert.ToInt32(row["FontSize"]),
						(System.Drawing.FontStyle)System.Convert.ToInt32(row["FontStyle"]));
					if (row["FontColor"] != DBNull.Value)
						fd.Color = WAGlobal.FixColor(System.Convert.ToInt32(row["FontColor"]),
							System.Drawing.Color.Black);
				}
				else
				{
					fd.Font = WA.PresentSettings.LyricFont.Font;
					fd.Color = WA.PresentSettings.LyricFont.Color;
				}
				if (fd.ShowDialog() == DialogResult.OK)
				{
					row["FontName"] = fd.Font.Name;
					// Math.Round rounds halves to even: 13.5 points is stored as 14 and 12.5 as
					// 12.
					row["FontSize"] = Math.Round(fd.Font.Size);
					row["FontStyle"] = Convert.ToInt32(fd.Font.Style);
					// The colour is stored as an ARGB integer and read back through
					// WAGlobal.FixColor with black as the fallback.
					row["FontColor"] = fd.Color.ToArgb();
					if (row.RowState != DataRowState.Unchanged) EditValueModified();
					((ButtonEdit)sender).Text = fd.Font.Name + ", " + Math.Round(fd.Font.Size);
				}
			}
		}

		void ribeBackgroundMediaButtonClick(object sender, ButtonPressedEventArgs e)
		{
			DataRow row = gridSetItemsView.GetFocusedDataRow();
			// Index 1 is the Delete button and clears the background. Setting the editor text
			// raises its EditValueChanged, which InitializeComponent wires to EditValueModified.
			if (e.Button.Index == 1)
			{
				row["Bitmap"] = DBNull.Value;
				((ButtonEdit)sender).Text = "";
			}
			else
			{
				openFileDialog.Filter = "All image files (*.bmp *.jpg *.jpeg *.png)|*.bmp;*.jpg;*.jpeg;*.png" +
					"|All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi" +
					"|All files (*.*)|*.*";
				openFileDialog.Title = "Select Background";
				// An existing background preselects that file; otherwise the dialog opens in the
				// media folder when one is set.
				if (row["Bitmap"] != DBNull.Value && ((string)row["Bitmap"]) != string.Empty)
					openFileDialog.FileName = (string)row["Bitmap"];
				else
				{
					openFileDialog.FileName = "";
					if (!String.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
						openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
				}
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					string fileName = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
					row["Bitmap"] = fileName;
					((ButtonEdit)sender).Text = fileName;
				}
			}
		}

		void gridSetItemsViewShowingEditor(object sender, CancelEventArgs e)
		{
			DataRow row = gridSetItemsView.GetFocusedDataRow();
			GridColumn col = gridSetItemsView.FocusedColumn;
			bool valid = ValidSong(row["SongID"]);

			// Key is editable only on songs and title only on non-songs. Font is editable on
			// songs, pictures and videos.
			if (col == colKey) e.Cancel = !valid;
			else if (col == colTitle) e.Cancel = valid;
			else if (col == colFont)
			{
				string bitmap = (row["Bitmap"] == DBNull.Value) ? "" : (string)(row["Bitmap"]);
				e.Cancel = (!valid && (!WAGlobal.IsPictureFile(bitmap) && !WAGlobal.IsVideoFile(bitmap)));
			}
		}

		void gridSetItemsViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			var gridView = sender as GridView;
			if (gridView != null && !gridView.IsRowSelected(e.RowHandle))
			{
				DataRow row = gridView.GetDataRow(e.RowHandle);
				ValidSong(row["SongID"]);
			}
			// Drawing is always left to the grid.
			e.Handled = false;
		}

		void gridSetItemsViewRowUpdated(object sender, RowObjectEventArgs e)
		{
			EditValueModified();
		}

		void btnDeleteItemClick(object sender, System.EventArgs e)
		{
			if (ALROREN.Shared.CAMessageBox.DisplayConfirm("Are you sure you want to delete this item?"))
			{
				EditValueModified();
				// The row is only marked deleted here; the adapter removes it from the database on
				// the next post.
				gridSetItemsView.DeleteRow(gridSetItemsView.FocusedRowHandle);
			}
		}

		/// <summary>
		/// Swaps the ListPos values of the focused row and the row above; gaps in the numbering are
		/// kept. With positions 2 and 3, the focused row becomes 2 and the other 3.
		/// BeginSort/EndSort make the view re-sort once after both writes, and focus follows the
		/// moved row.
		/// </summary>
		void btnMoveItemUpClick(object sender, System.EventArgs e)
		{
			if (!gridSetItemsView.IsFirstRow)
			{
				EditValueModified();
                // NOTE: visibleCurrent and visiblePrev might not be consecutive if grid is filtered.
                int current = gridSetItemsView.FocusedRowHandle; // This is row#
				int visibleCurrent = gridSetItemsView.GetVisibleIndex(current); // This is grid row
				int prev = gridSetItemsView.GetPrevVisibleRow(visibleCurrent);
				object savePos = gridSetItemsView.GetRowCellValue(current, colListPos);
				object otherPos = gridSetItemsView.GetRowCellValue(prev, colListPos);
				gridSetItemsView.BeginSort();
				gridSetItemsView.SetRowCellValue(prev, colListPos, savePos);
				gridSetItemsView.SetRowCellValue(current, colListPos, otherPos);
				gridSetItemsView.EndSort();
				gridSetItemsView.FocusedRowHandle = prev;
				gridSetItemsView.MakeRowVisible(prev, false);
			}
		}

		/// <summary>
		/// Mirrors the move-up swap with the next visible row.
		/// </summary>
		void btnMoveItemDownClick(object sender, System.EventArgs e)
		{
			if (!gridSetItemsView.IsLastRow)
			{
				EditValueModified();
                // NOTE: visibleCurrent and visibleNext might not be consecutive if grid is filtered.
                int current = gridSetItemsView.FocusedRowHandle; // This is row#
				int visibleCurrent = gridSetItemsView.GetVisibleIndex(current); // This is grid row
				int next = gridSetItemsView.GetNextVisibleRow(visibleCurrent);
				object savePos = gridSetItemsView.GetRowCellValue(current, colListPos);
				object otherPos = gridSetItemsView.GetRowCellValue(next, colListPos);
				gridSetItemsView.BeginSort();
				gridSetItemsView.SetRowCellValue(next, colListPos, savePos);
				gridSetItemsView.SetRowCellValue(current, colListPos, otherPos);
				gridSetItemsView.EndSort();
				gridSetItemsView.FocusedRowHandle = next;
				gridSetItemsView.MakeRowVisible(next, false);
			}
		}

		/// <summary>
		/// Shared EditValueChanged handler for the grid editors, so any cell change flags the set
		/// as modified.
		/// </summary>
		void EditValueChanged(object sender, EventArgs e)
		{
			EditValueModified();
		}

		private bool DraggedFileIsValid(DragEventArgs e)
		{
			var files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files == null) return false;
			// Only the first dropped file is checked, and it must be a presentation, video or
			// picture file.
			string fileName = files[0];
			return (WAGlobal.IsPowerPointFile(fileName) || WAGlobal.IsVideoFile(fileName) || WAGlobal.IsPictureFile(fileName));
		}

		private void SetItemsDragOver(object sender, DragEventArgs e)
		{
			// Valid file drops show Link; all other drags fall through to the shared grid handler,
			// which always offers Copy.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				if (DraggedFileIsValid(e))
					e.Effect = DragDropEffects.Link;
			}
			else HandleGridDragOver(sender, e);
		}

		private void SetItemsDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				var files = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (files != null)
				{
					// Files are accepted only in edit mode; like the checks above, only the first
					// file is added, after copying it to the media folder.
					if (!Editing)
					{
						ALROREN.Shared.CAMessageBox.DisplayError("You must put Set Manager in Edit mode before adding items to the current set.");
					}
					else
					{
						string fileName = WAGlobal.Instance.CheckCopyToMediaFolder(files[0]);
						AddNewSetItem(-1, Guid.Empty, Path.GetFileName(fileName), null, fileName);
						gridSetItemsView.MoveLast();
					}
				}
				// The effect is reset to None so the source takes no further action on the data.
				e.Effect = DragDropEffects.None;
				return;
			}
			else HandleGridDragDrop(sender, e);
		}

		// ugly hack to hide context items that don't apply to this type of row
		private void menuSetItemsOpening(object sender, CancelEventArgs e)
		{
			// The menu opens only over a focused row. Song actions show only for song rows, and
			// display text only for non-songs that are not presentation files.
			DataRow row = gridSetItemsView.GetDataRow(gridSetItemsView.FocusedRowHandle);
			if (row == null)
			{
				e.Cancel = true;
				return;
			}
			bool hasSongID = row["SongID"] != DBNull.Value && !ALROREN.Shared.DatabaseUtils.IsEmptyGuid(row["SongID"]);
			miViewSongManager2.Visible = hasSongID;
			miViewPresentationLyrics2.Visible = hasSongID;
			miViewDisplayText.Visible = !hasSongID && (row["Bitmap"] == DBNull.Value || !WAGlobal.IsPowerPointFile((string)row["Bitmap"]));
			miViewInPowerPoint.Visible = false;
			// The captions say whether the windows opened from here allow edits, which follows
			// Editing.
			if (Editing)
			{
				miViewPresentationLyrics2.Text = "View/Edit &Presentation Lyrics";
				miViewDisplayText.Text = "View/Edit &Display Text";
				miDisplayComments.Text = "View/Edit &Comments";
			}
			else
			{
				miViewPresentationLyrics2.Text = "View &Presentation Lyrics";
				miViewDisplayText.Text = "View &Display Text";
				miDisplayComments.Text = "View &Comments";
			}
		}

		void miViewDisplayTextClick(object sender, EventArgs e)
		{
			DataRow row = gridSetItemsView.GetDataRow(gridSetItemsView.FocusedRowHandle);
			// Display text and comments both edit the set item row itself, read-only unless
			// Editing.
			if (row != null) LyricsForm.EditDisplayText(row, Editing);
		}

		void miViewCommentsClick(object sender, EventArgs e)
		{
			DataRow row = gridSetItemsView.GetDataRow(gridSetItemsView.FocusedRowHandle);
			if (row != null) LyricsForm.EditComments(row, Editing);
		}

		public void RefreshMembers()
		{
			// Marshals to the UI thread like RefreshSongs, then reloads the member list both
			// lookups use.
			if (InvokeRequired)
			{
				this.Invoke(new System.Action(RefreshMembers));
				return;
			}
			ALROREN.Shared.DatabaseUtils.FillDataSet(dsAllMembers, kAllMembersQuery);
		}

		int GetNextListPos(GridView gv)
		{
			// One more than the last sorted row's ListPos, or 1 when empty: positions 1, 2 and 5
			// give 6.
			if (gv.RowCount == 0) return 1;
			return Convert.ToInt32(gv.GetDataRow(gv.RowCount - 1)["ListPos"]) + 1;
		}

		/// <summary>
		/// Does not flag the form modified itself; its callers call EditValueModified first.
		/// </summary>
		void AddNewSetMember(Guid memberID, object role)
		{
			int newPos = GetNextListPos(gridSetMembersView);
			DataRow row = setMembersTable.NewRow();
			row["ListPos"] = newPos;
			row["MemberID"] = memberID;
			row["Role"] = role;
			setMembersTable.Rows.Add(row);
		}

		void btnAddMemberClick(object sender, System.EventArgs e)
		{
			EditValueModified();
			// Adds an empty row for the user to fill from the name lookup; Guid.Empty matches
			// savedMemberID, so no role is filled until a member is picked.
			AddNewSetMember(Guid.Empty, null);
			gridSetMembersView.MoveLast();
			ActiveControl = gridSetMembers;
		}

		void btnAddTeamClick(object sender, System.EventArgs e)
		{
			EditValueModified();
			SelectWorshipTeam dlg = new SelectWorshipTeam();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Guid teamID = dlg.SelectedID;
				// Each team member is appended in query order with their primary role as the
				// starting role.
				DataSet ds = ALROREN.Shared.DatabaseUtils.OpenQuery("select TM.MemberID, M.PriRole from WA5TemMem TM join WA5Member M on (M.MemberID=TM.MemberID) where TM.TeamID = '" + teamID + "'");
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					AddNewSetMember((Guid)row["MemberID"], row["PriRole"]);
				}
				gridSetMembersView.MoveLast();
				ActiveControl = gridSetMembers;
			}
		}

		void btnDeleteMemberClick(object sender, System.EventArgs e)
		{
			if (ALROREN.Shared.CAMessageBox.DisplayConfirm("Are you sure you want to delete this member?"))
			{
				EditValueModified();
				gridSetMembersView.DeleteRow(gridSetMembersView.FocusedRowHandle);
			}
		}

		void btnMoveMemberUpClick(object sender, System.EventArgs e)
		{
			if (!gridSetMembersView.IsFirstRow)
			{
				EditValueModified();
                // NOTE: visibleCurrent and visiblePrev might not be consecutive if grid is filtered.
                int current = gridSetMembersView.FocusedRowHandle;
				int visibleCurrent = gridSetMembersView.GetVisibleIndex(current);
				int prev = gridSetMembersView.GetPrevVisibleRow(visibleCurrent);
				object savePos = gridSetMembersView.GetRowCellValue(current, colMemListPos);
				object otherPos = gridSetMembersView.GetRowCellValue(prev, colMemListPos);
				gridSetMembersView.BeginSort();
				gridSetMembersView.SetRowCellValue(prev, colMemListPos, savePos);
				gridSetMembersView.SetRowCellValue(current, colMemListPos, otherPos);
				gridSetMembersView.EndSort();
				gridSetMembersView.FocusedRowHandle = prev;
				gridSetMembersView.MakeRowVisible(prev, false);
			}
		}

		void btnMoveMemberDownClick(object sender, System.EventArgs e)
		{
			if (!gridSetMembersView.IsLastRow)
			{
				EditValueModified();
                // NOTE: visibleCurrent and visibleNext might not be consecutive if grid is filtered.
                int current = gridSetMembersView.FocusedRowHandle;
				int visibleCurrent = gridSetMembersView.GetVisibleIndex(current);
				int next = gridSetMembersView.GetNextVisibleRow(visibleCurrent);
				object savePos = gridSetMembersView.GetRowCellValue(current, colMemListPos);
				object otherPos = gridSetMembersView.GetRowCellValue(next, colMemListPos);
				gridSetMembersView.BeginSort();
				gridSetMembersView.SetRowCellValue(next, colMemListPos, savePos);
				gridSetMembersView.SetRowCellValue(current, colMemListPos, otherPos);
				gridSetMembersView.EndSort();
				gridSetMembersView.FocusedRowHandle = next;
				gridSetMembersView.MakeRowVisible(next, false);
			}
		}

		void gridSetMembersViewHiddenEditor(object sender, EventArgs e)
		{
			// After the name editor closes, the chosen member's primary role is written into Role,
			// replacing any role already there.
			if (gridSetMembersView.FocusedColumn == colMemberID)
			{
				Guid memberID = (Guid)gridSetMembersView.GetFocusedRowCellValue(colMemberID);
				LogHelper.LogVerbose(String.Format("HiddenEditor memberID={0}", memberID));
				if (memberID != savedMemberID)
				{
					var rows = dsAllMembers.Tables[0].Select("MemberID = '" + memberID + "'");
					if (rows.Length > 0 && rows[0]["PriRole"] != DBNull.Value)
					{
						string pri = (string)rows[0]["PriRole"];
						gridSetMembersView.SetFocusedRowCellValue(colRole, pri);
						LogHelper.LogVerbose("setting role to " + pri);
					}
				}
			}
		}

		void HandleGridDragOver(object sender, DragEventArgs e)
		{
			// Accepts every drag as Copy; HandleGridDragDrop decides what actually happens.
			e.Effect = DragDropEffects.Copy;
		}

		void HandleGridDragDrop(object sender, DragEventArgs e)
		{
			GridControl gridControl = sender as GridControl;
			GridView gridView = (GridView)gridControl?.MainView;
			// The drop point comes in screen coordinates and is converted to grid coordinates
			// before the hit test.
			GridHitInfo info = gridView?.CalcHitInfo(gridView.GridControl.PointToClient(new Point(e.X, e.Y)));
			if (info != null)
			{
				DataRow row = (DataRow)e.Data.GetData(typeof(DataRow));
				// A catalog row dropped on a row takes that row's ListPos, and that row and every
				// later row move up one. Dropping on position 2 of 1, 2, 3 makes the old rows 3
				// and 4 and inserts the song as 2; a drop outside rows appends.
				if (row.Table == dsAllSongs.Tables[0]) // Copy the song to the set
				{
					int ListPos = -1;
					EditValueModified();
					gridView.BeginSort();
					if (info.InRow)
					{
						int pos = Convert.ToInt32(gridView.GetDataRow(info.RowHandle)["ListPos"]);
						ListPos = pos;
						for (int i = info.RowHandle; i < gridView.RowCount; ++i)
						{
							gridView.SetRowCellValue(i, "ListPos", ++pos);
						}
					}
					AddNewSetItem(ListPos, (Guid)row["SongID"],
						row["Title"], row["PriKey"], row["Background"]);
					gridView.EndSort();
					if (info.InRow) gridView.FocusedRowHandle = info.RowHandle;
                   else gridView.FocusedRowHandle = gridView.RowCount - 1;
				}
				else if (info.InRow) // internal move
				{
					// Row handles stand for order here because the view has no filters and is
					// sorted by ListPos. InsertPos is read before any shifting, so the moved row
					// takes the target's original position.
					int fromPos = downHitInfo.RowHandle;
					int toPos = info.RowHandle;
					object InsertPos = gridView.GetDataRow(info.RowHandle)["ListPos"];
					// Moving down: rows 2 to 5 with positions 2 to 5, dragging position 2 onto
					// position 4, shift 3 and 4 down to 2 and 3, and the moved row gets 4.
					if (fromPos < toPos)
					{
						EditValueModified();
						gridView.BeginSort();
						for (int i = fromPos + 1; i <= toPos; ++i)
						{
							int pos = Convert.ToInt32(gridView.GetRowCellValue(i, "ListPos"));
							gridView.SetRowCellValue(i, "ListPos", --pos);
						}
						gridView.SetRowCellValue(fromPos, "ListPos", InsertPos);
						gridView.EndSort();
						gridView.FocusedRowHandle = toPos;
					}
					else if (toPos < fromPos)
					{
						EditValueModified();
						gridView.BeginSort();
						for (int i = toPos; i < fromPos; ++i)
						{
							int pos = Convert.ToInt32(gridView.GetRowCellValue(i, "ListPos"));
							gridView.SetRowCellValue(i, "ListPos", ++pos);
						}
						gridView.SetRowCellValue(fromPos, "ListPos", InsertPos);
						gridView.EndSort();
						gridView.FocusedRowHandle = toPos;
					}
				}
			}
			e.Effect = DragDropEffects.None;
		}

		void rileTeamMemberPopupFilter(object sender, PopupFilterEventArgs e)
		{
			// The member-name popup, like the leader popup, lists only active members.
			e.Criteria = CriteriaOperator.Parse("Active=true");
		}

		void gridUsageViewRowUpdated(object sender, RowObjectEventArgs e)
		{
			// Usage edits share the items table, so they flag the same modified state as item
			// edits.
			EditValueModified();
		}

		void btnSpellCheckClick(object sender, EventArgs e)
		{
			DevExHelper.SpellCheck(meSetNotes, spellChecker);
		}

		void bbPrintOverheadItemClick(object sender, ItemClickEventArgs e)
		{
			// Each report posts pending edits before checking the evaluation, then runs against
			// the database for the current set. The report runs before its viewer is shown, and
			// each report uses its own SetupPage value.
			if (Editing) Post();
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			var data = new OverheadPrint2(string.Format(setSongQuery, currentRow["SetID"]));
			var reportViewer = new ReportViewer(data);
			data.Run();
			reportViewer.SetupPage = 0;
			reportViewer.AllowCSVAndXLS = false;
			reportViewer.Show();
		}

		void bbLeadSheetsItemClick(object sender, ItemClickEventArgs e)
		{
			if (Editing) Post();
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			var data = new LeadSheet2(string.Format(setSongQuery, currentRow["SetID"]));
			var reportViewer = new ReportViewer(data);
			data.Run();
			reportViewer.SetupPage = 1;
			reportViewer.AllowCSVAndXLS = false;
			reportViewer.Show();
		}

		void bbSongsheetItemClick(object sender, ItemClickEventArgs e)
		{
			if (Editing) Post();
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			var data = new Songsheet2(string.Format(setSongQuery, currentRow["SetID"]), false);
			var reportViewer = new ReportViewer(data);
			data.Run();
			reportViewer.SetupPage = 3;
			reportViewer.AllowCSVAndXLS = false;
			reportViewer.Show();
		}

		void bbSetListItemClick(object sender, ItemClickEventArgs e)
		{
			if (Editing) Post();
			if (Registration.EvaluationExpired)
			{
				DemoForm.ShowDemoForm();
				return;
			}
			var data = new SetList2((Guid)currentRow["SetID"]);
			var reportViewer = new ReportViewer(data);
			data.Run();
			reportViewer.SetupPage = 2;
			reportViewer.AllowCSVAndXLS = false;
			reportViewer.Show();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// F5 presents and is marked handled, but the base handler still runs.
			if (e.KeyCode == Keys.F5)
			{
				Present();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		void bbDuplicateItemClick(object sender, ItemClickEventArgs e)
        {
            // The old row is captured before Add moves the binding to the new set, whose id and
            // default date come from the TableNewRow handler.
            DataRowView oldRow = currentRow;
            Add();
            var oldsetID = oldRow["SetID"].ToString();

            daSetItems.SelectCommand.CommandText = "select * from WA5SetSng as SS where SetID='" + oldsetID + "'";
			// Rows filled with the old set's query come in Unchanged; SetAdded turns them into new
			// rows, and new ids plus the new SetID make the next post insert copies.
			daSetItems.Fill(dsSetItems);
			foreach (DataRow row in dsSetItems.Tables[0].Rows)
			{
				row.SetAdded();
				row["SetSngID"] = Guid.NewGuid();
				row["SetID"] = currentRow["SetID"];
			}

            daSetMembers.SelectCommand.CommandText = "select * from WA5SetMem where SetID='" + oldsetID + "'";
            daSetMembers.Fill(dsSetMembers);
            foreach (DataRow row in dsSetMembers.Tables[0].Rows)
            {
                row.SetAdded();
                row["SetMemID"] = Guid.NewGuid();
                row["SetID"] = currentRow["SetID"];
            }

            // The date is taken from deDate, which is bound to the new row's default date, not to
            // the old set's date.
            currentRow["SetDate"] = deDate.DateTime;
            currentRow["Descr"] = oldRow["Descr"];
            currentRow["LeaderID"] = oldRow["LeaderID"];
            currentRow["CntUsage"] = oldRow["CntUsage"];
            currentRow["Notes"] = oldRow["Notes"];

            // Refreshes the bound editors so they show the copied values.
            bindingSource.ResetCurrentItem();

            }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the components container before the base form disposes its own resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
