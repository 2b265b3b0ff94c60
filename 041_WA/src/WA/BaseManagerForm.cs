/*
 * Base form for viewing and editing one database table record by record, with a DevExpress toolbar
 * for navigation, editing, find, text search and a browse grid. OnLoad runs a fixed chain of
 * virtual hooks that subclasses fill in: configure grids, fill the main table through a provider
 * adapter, set display metadata, load secondary data and create bindings. All movement goes
 * through one shared BindingSource, whose position handler keeps currentRow and the toolbar in
 * step. The Editing property is the single switch between read-only and edit state. Add, Edit,
 * Cancel, Delete and Post drive the row through its edit cycle, and Post stamps date columns,
 * journals each changed row and sends the changes through the adapter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace WA
{
    using ALROREN.Shared;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;

    public class BaseManagerForm : XtraForm
	{
		/// <summary>
		/// Created in CreateMainDataSet; it fills the main table and later writes its changes back
		/// in PostDataAdapter.
		/// </summary>
		protected DbDataAdapter dataAdapter;
		/// <summary>
		/// Attached to dataAdapter so the adapter can build insert, update and delete commands from
		/// its select command when Update runs.
		/// </summary>
		DbCommandBuilder cmdBuilder = null;
		protected DataTable dataTable;
        /// <summary>
        /// Holds the main table; both CreateMainDataSet and PostDataAdapter work on Tables[0] of
        /// this set.
        /// </summary>
        protected DataSet dataSet = new DataSet( );
		protected ManagerSearch searchForm;
		/// <summary>
		/// Backing field for Editing; set it through the property so controls and buttons stay in
		/// step.
		/// </summary>
		private bool editing = false;
		BrowseForm browseForm = null;
		/// <summary>
		/// Row the editors show; reloaded from bindingSource.Current on each position change unless
		/// ignorePositionChange is set, and null when the list is empty.
		/// </summary>
		protected DataRowView currentRow;
		/// <summary>
		/// Non-null only between Add and the matching Post or Cancel, so those methods can tell a
		/// new row from a change to an existing one.
		/// </summary>
		DataRowView addedRow = null;
		/// <summary>
		/// Set while RemoveCurrent and EndEdit run, so the position changes they cause leave
		/// currentRow alone and skip the hooks.
		/// </summary>
		bool ignorePositionChange = false;

        /// <summary>
        /// Position before Add or Edit; Cancel returns to it when a new row is dropped.
        /// </summary>
        private int savePosition;

        private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;


		/// <summary>
		/// Together with the next three fields, these must be set by the subclass before OnLoad,
		/// because CreateMainDataSet reads them.
		/// </summary>
		protected string tableName;
		protected string selectCommand;
		/// <summary>
		/// Column whose values are Guids: Add fills it with Guid.NewGuid, and JournalChanges and
		/// GotoCurrent treat it as a Guid.
		/// </summary>
		protected string primaryKey;
		/// <summary>
		/// Used as the BindingSource sort order and as the display column of the Find lookup.
		/// </summary>
		protected string findColumn;
		protected int HelpID;
		protected BindingSource bindingSource;
		/// <summary>
		/// Gets focus after Add and after the Change button, when set.
		/// </summary>
		protected Control FirstActiveControl;
		private DevExpress.XtraBars.BarButtonItem bbFirst;
		private DevExpress.XtraBars.BarButtonItem bbPrev;
		private DevExpress.XtraBars.BarButtonItem bbNext;
		private DevExpress.XtraBars.BarButtonItem bbLast;
		private DevExpress.XtraBars.BarButtonItem bbAdd;
		private DevExpress.XtraBars.BarButtonItem bbChange;
		private DevExpress.XtraBars.BarButtonItem bbDelete;
		private DevExpress.XtraBars.BarButtonItem bbPost;
		private DevExpress.XtraBars.BarButtonItem bbCancel;
		private DevExpress.XtraBars.BarButtonItem bbFind;
		private DevExpress.XtraBars.BarButtonItem bbSearch;
		private DevExpress.XtraBars.BarButtonItem bbBrowse;
		private DevExpress.XtraBars.BarButtonItem bbHelp;
		/// <summary>
		/// Row index in dataTable where the next "search next" starts.
		/// </summary>
		int	lastSearchIndex;
		string searchString;
		private DevExpress.XtraBars.Bar StatuBar;
		public DevExpress.XtraBars.Bar ToolBar;
		protected DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarStaticItem lblStatus1;
		private DevExpress.XtraBars.BarStaticItem lblStatus2;
		protected DevExpress.XtraBars.BarButtonItem bbPrint;
		protected PopupMenu popupMenuPrint;
        protected PopupMenu popupMenuTasks;
        protected DevExpress.Utils.ImageCollection imageCollection;
        protected DevExpress.XtraBars.BarButtonItem bbPresent;
        protected DevExpress.XtraBars.BarButtonItem bbTasks;

		protected BaseManagerForm( )
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent( );
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Reuses the icon of the application's first open form.
            this.Icon = Application.OpenForms[0].Icon;
            this.MinimumSize = new System.Drawing.Size(350, 520);

            // Data setup runs only at runtime, so the designer can open subclasses without a
            // database.
            if (!DesignMode)
            {
                // Order matters: InitializeData needs the dataTable made by CreateMainDataSet, and
                // CreateBindings needs every dataset already built.
                InitializeControls();
                CreateMainDataSet();
                InitializeData();
                CreateSecondaryDatasets();
                CreateBindings();

                // restore window position/dimensions from registry
                DevExHelper.RestoreWindowPos(this, Global.RegSubKey);

                // add handler to all datasource editors
                foreach (Control c in Controls)
                    AddChangeHandler(c);

                // Called directly because the first row became current before any position change
                // could run the handler; this sets currentRow, runs HandlePositionChange and
                // enables the buttons.
                bindingSourcePositionChanged(null, null);

                // init selection lists. This is to catch any lookups that are referencing
                // data that is currently now being loaded.
                this.InitSelectionLists();

                // Starts in view state: controls are made read-only (unless
                // Global.ShowChangeButton is false) and only non-edit buttons are enabled.
                this.Editing = false;
            }
        }

        // event handler for form close
        protected override void OnClosing(CancelEventArgs e)
        {
            // check for any edits not saved
            if (this.Editing)
                Post();

            // save window position and dimensions
            DevExHelper.SaveWindowPos(this, Global.RegSubKey);

            // close browse and search forms if necessary
            browseForm?.Close();
            searchForm?.Close();

            // Counterpart of InitSelectionLists, called once as the form closes.
            this.DoneSelectionLists();

            base.OnClosing(e);
        }

		// notification to get selection lists ready
		virtual public void InitSelectionLists( )
		{
		}

		virtual public void DoneSelectionLists( )
		{
		}		

		/// <summary>
		/// Walks the top-level controls; ConfigureGridView recurses, so grids nested in panels or
		/// tabs are set up too.
		/// </summary>
		virtual protected void InitializeControls( )
		{
			foreach ( Control c in Controls )
			{
				ConfigureGridView(c);
			}		
		}

		// add CustomEditorLeave event handler to each control and recurse
		private void AddChangeHandler( Control c )
		{
			// Hooks Properties.Modified on every editor at any depth so a change can start edit
			// mode; it runs once in OnLoad, so editors added later are not hooked.
			if ( c is BaseEdit )
			{
				BaseEdit e = (BaseEdit)c;
				e.Properties.Modified+= new EventHandler(EditValueModified);
			}

			foreach ( Control child in c.Controls )
				AddChangeHandler(child);
		}

		/// <summary>
		/// Worked case: Count=5, Position=4, not editing gives First/Prev on and Next/Last off;
		/// Count=0 leaves only Add on; while editing only Post and Cancel are on.
		/// </summary>
		virtual protected void UpdateButtons( )
		{
			bool notEmpty = bindingSource.Count != 0;

            bbFirst.Enabled = notEmpty && !editing && bindingSource.Position != 0;
            bbPrev.Enabled = notEmpty && !editing && bindingSource.Position != 0;
            bbNext.Enabled = notEmpty && !editing && bindingSource.Position != bindingSource.Count - 1;
            bbLast.Enabled = notEmpty && !editing && bindingSource.Position != bindingSource.Count - 1;

            bbAdd.Enabled = !editing;
            bbChange.Enabled = notEmpty && !editing;
            bbDelete.Enabled = notEmpty && !editing;

            bbPost.Enabled = editing;
            bbCancel.Enabled = editing;

            bbFind.Enabled = notEmpty && !editing;
            bbSearch.Enabled = notEmpty && !editing;
            bbBrowse.Enabled = notEmpty && !editing;
		}

		/// <summary>
		/// Editors are made read-only rather than disabled so they stay readable; a control can
		/// match more than one check (a ButtonEdit is also a BaseEdit), and then each applies.
		/// </summary>
		void EnableControl( Control c, bool enable )
		{
			if ( c is BaseEdit )
			{
				BaseEdit e = (BaseEdit)c;
				e.Properties.ReadOnly = !enable;
			}
			if ( c is GridControl )
			{
				GridControl g = (GridControl)c;
				// Only the grid's first view is handled, and it is assumed to be a GridView.
				GridView gv = (GridView)g.Views[0];
				SetGridViewEditable(gv,enable);
			}
			if ( c is DevExpress.XtraEditors.SimpleButton )
			{
				((DevExpress.XtraEditors.SimpleButton)c).Enabled=enable;
			}
			if ( c is ButtonEdit )
			{
				ButtonEdit be = c as ButtonEdit;
				foreach ( DevExpress.XtraEditors.Controls.EditorButton but in be.Properties.Buttons)
					but.Enabled = enable;
			}

			foreach( Control ctrl in c.Controls)
			{
				EnableControl( ctrl, enable );
			}

		}

		virtual protected void EnableControls( bool enable )
		{
			foreach ( Control c in Controls )
			{
				EnableControl(c,enable);
			}		
		}


        /// <summary>
        /// When Global.ShowChangeButton is false this always passes true, so editors stay writable
        /// and typing enters edit mode through EditValueModified; otherwise it follows enable.
        /// </summary>
        private void EnableAllControls (bool enable)
        {
            this.EnableControls (!Global.ShowChangeButton || enable);
        }

        /// <summary>
        /// In edit state the focused cell is highlighted and the focus frame goes round the row; in
        /// view state the frame goes round the cell.
        /// </summary>
        protected void SetGridViewEditable( GridView gv, bool editable )
		{
            gv.OptionsBehavior.Editable = editable;
			gv.OptionsSelection.EnableAppearanceFocusedCell = editable;
			gv.FocusRectStyle = editable ? DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus : DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus; 
		}

		/// <summary>
		/// Locks the grid's filter, group, sort and column moving, and routes cell changes to
		/// EditValueModified so grid edits start edit mode the same way editors do.
		/// </summary>
		private void ConfigureGridView(GridView gv)
		{
			gv.OptionsCustomization.AllowFilter = false;
			gv.OptionsCustomization.AllowGroup = false;
			gv.OptionsCustomization.AllowSort = false;
			gv.OptionsCustomization.AllowColumnMoving = false;
			gv.OptionsMenu.EnableColumnMenu = false;
			gv.OptionsView.ShowGroupPanel = false;
			gv.OptionsCustomization.AllowQuickHideColumns = false;
			gv.CellValueChanged += delegate ( object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs args )
			{
				EditValueModified();
			};
		}

		private void ConfigureGridView( Control c )
		{
			
			if ( c is GridControl )
			{
				GridControl g = (GridControl)c;
				GridView gv = (GridView)g.Views[0];
				ConfigureGridView(gv);
			}

			foreach ( Control ctrl in c.Controls)
			{
				ConfigureGridView( ctrl );
			}
		}

		/// <summary>
		/// Closes any open in-cell editor and commits the grid's current row so its values reach
		/// the data source before Post writes them.
		/// </summary>
		private void UpdateGridView(Control control)
		{
			if (control is GridControl)
			{
				GridControl gc = control as GridControl;
				GridView gv = (GridView)gc.Views[0];
				gv.CloseEditor();
				gv.UpdateCurrentRow();
			}

			foreach ( Control c in control.Controls )
			{
				UpdateGridView( c );
			}
		}


		/// <summary>
		/// Throws away the uncommitted changes of each grid's current row, at any depth.
		/// </summary>
		private void CancelGridView(Control control)
		{
			if (control is GridControl)
			{
				GridControl gc = control as GridControl;
				GridView gv = (GridView)gc.Views[0];
                gv?.CancelUpdateCurrentRow();
            }

			foreach ( Control c in control.Controls )
			{
				CancelGridView( c );
			}

		}

		/// <summary>
		/// Runs selectCommand on DatabaseUtils.Connection and fills a table named tableName, which
		/// becomes Tables[0] only if the set was empty before.
		/// </summary>
		virtual protected void CreateMainDataSet( )
		{
            // create data adapter and command builder
			dataAdapter = DatabaseUtils.Provider.CreateDataAdapter( );
			cmdBuilder = DatabaseUtils.Provider.CreateCommandBuilder( );
			cmdBuilder.DataAdapter = dataAdapter;

			dataAdapter.SelectCommand = DatabaseUtils.Provider.CreateCommand( );
			dataAdapter.SelectCommand.Connection = DatabaseUtils.Connection;
			dataAdapter.SelectCommand.CommandText = selectCommand;

            dataAdapter.Fill( dataSet, tableName );

			dataTable = dataSet.Tables[0];

			// add unique index on primary key. This will make sure edit values are unique
			dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[primaryKey] };

			// bind datatable to binding source
			if (bindingSource == null)
			    bindingSource = new BindingSource(dataSet, tableName) { Sort = this.findColumn };

			// Hooked after the fill, so the initial position is handled by the explicit call in
			// OnLoad.
			this.bindingSource.PositionChanged += new System.EventHandler(this.bindingSourcePositionChanged);
		}


        // common method used by manager classes to init display stuff for main data table
        protected static void InitializeDisplayData (DataTable dt)
        {
            // hide all ID columns by default
            foreach (DataColumn column in dt.Columns)
                column.ExtendedProperties["Hidden"] = (column.ColumnName.EndsWith("ID"));

            // members may not have the following columns, so just add them even if we don't use them
            DatabaseUtils.UpdateColumn(dt, "Added", "Added", true);
            DatabaseUtils.UpdateColumn(dt, "AddedBy", "Added By", true);
            DatabaseUtils.UpdateColumn(dt, "Changed", "Changed", true);
            DatabaseUtils.UpdateColumn(dt, "ChangedBy", "Changed By", true);
            DatabaseUtils.UpdateColumn(dt, "Updated", "Updated", true);
        }
        
        /// <summary>
        /// Override to add display settings; call the base to keep the default ones.
        /// </summary>
        virtual protected void InitializeData()
		{
            InitializeDisplayData (this.dataTable);
        }

        virtual protected void CreateSecondaryDatasets()
		{
		}

        virtual protected void CreateBindings()
        {
        }

		// recreate dataset on form, which will sync it with database
		virtual public void RecreateMainDataSet()
		{
            // make sure we're on the UI thread, not the background thread
			if (this.InvokeRequired)
			{
				// Re-enters on the UI thread and returns, so the rest runs only there.
				this.Invoke(new Action(RecreateMainDataSet));
				return;
			}

			// cancel any edits pending
			if ( Editing )
				Cancel();

			// The position is restored by index, so if rows before it were added or removed in the
			// database, a different record may show afterwards.
			int pos = bindingSource.Position;

			// Clearing first means rows deleted in the database also disappear, instead of only
			// being merged by key.
			dataTable.Clear();
			dataAdapter.Fill(dataTable);

			// restore position
			bindingSource.Position = pos;

		}

		virtual protected void HandlePositionChange()
		{
		}

		/// <summary>
		/// Position is -1 when the list is empty; currentRow then becomes null, and neither the
		/// hook nor UpdateButtons runs.
		/// </summary>
		private void bindingSourcePositionChanged(object sender, EventArgs e)
		{
			LogHelper.LogVerbose("bindingSourcePosition=" + bindingSource.Position);
			if ( !ignorePositionChange )
				currentRow = (DataRowView)bindingSource.Current;

			if ( bindingSource.Position != -1 && !ignorePositionChange )
			{
				HandlePositionChange( );
				UpdateButtons( );
			}
		}

		public void GotoCurrent(Guid id)
		{
			bindingSource.Position = bindingSource.Find(primaryKey,id);
		}

		/// <summary>
		/// Starts edit mode automatically only when no Change button is used, and only once, since
		/// later changes find editing already true.
		/// </summary>
		void EditValueModified (object sender, EventArgs e)
		{
			if (!Global.ShowChangeButton && !editing)
				Edit ();
		}

        /// <summary>
        /// Parameterless form used by the grid handler and by subclasses.
        /// </summary>
        protected void EditValueModified()
        {
            EditValueModified(null, null);
        }

        protected bool Editing
        {
            get => editing;
            // The field is set first because EnableAllControls and UpdateButtons both read the new
            // state.
            private set
            {
                editing = value;
                this.EnableAllControls (value);
                UpdateButtons();
            }
        }

        /// <summary>
        /// AddNew appends a row and makes it current, but the row is not kept until Post ends the
        /// edit or Cancel drops it.
        /// </summary>
        virtual public void Add( )
		{
			savePosition = bindingSource.Position;
			currentRow = (DataRowView)bindingSource.AddNew();
			// The editors show the new row (Mono's binding source stays on the row that was current)
			bindingSource.Position = bindingSource.IndexOf(currentRow);
            // A key set by a column default is kept; only an empty key gets a new Guid.
            if (currentRow[primaryKey] == DBNull.Value)
                currentRow[primaryKey] = Guid.NewGuid();
            Editing = true;
			addedRow = currentRow;
			// Shows the new key in the status bar, which is hidden by default.
			lblStatus1.Caption = Convert.ToString(currentRow[primaryKey]);

			if ( FirstActiveControl != null )
				ActiveControl = FirstActiveControl;
		}

		/// <summary>
		/// Clearing addedRow makes Cancel and Post treat this as a change to an existing row;
		/// currentRow must not be null, which the Change button ensures by being disabled on an
		/// empty list.
		/// </summary>
		virtual protected void Edit()
		{
			addedRow = null;
			savePosition = bindingSource.Position;
			currentRow.BeginEdit();
            Editing = true;
		}

		/// <summary>
		/// Grid rows are cancelled first, then CancelEdit reverts the current row or drops a row
		/// added by AddNew.
		/// </summary>
		virtual protected void Cancel( )
		{
			foreach ( Control c in Controls )
			{
				CancelGridView(c);
			}		

			bindingSource.CancelEdit();
            Editing = false;

			if ( addedRow != null )
			{
				// Goes back to where the user was before Add, since the dropped row leaves no
				// current row of its own.
				bindingSource.Position = savePosition;
				addedRow = null;
			}
			else
				bindingSourcePositionChanged(null,null);
		}

		virtual protected void BeforeDelete()
		{
		}

		virtual protected void AfterDelete()
		{
		}

        // mark all records in ds for deletion
        protected void DeleteAllInDataset (DataSet ds)
        {
            foreach (DataRow t in ds.Tables[0].Rows)
            {
                t.Delete();
            }
        }

        /// <summary>
        /// Runs after the main row is removed and before Post, so detail deletions go out in the
        /// same Post.
        /// </summary>
        virtual protected void DeleteDetailRecords( )
		{
		}

		void Delete()
		{
			// Runs before the confirmation, so it also runs when the user answers no.
			BeforeDelete();

			if (CAMessageBox.DisplayConfirm("Are you sure you want to delete this record?"))
			{
				LogHelper.LogVerbose("Delete: pos=" + bindingSource.Position);

                // don't position to next row after deleting this one
				ignorePositionChange = true;
				bindingSource.RemoveCurrent();
				ignorePositionChange = false;

                this.DeleteDetailRecords ();

                // Post sends the deletion to the database and journals it.
                Post();

				AfterDelete();
				// Runs the handler by hand, since the move caused by RemoveCurrent was ignored.
				bindingSourcePositionChanged(null,null);
			}
		}


		/// <summary>
		/// Writes one journal entry per added, modified or deleted row, keyed by the first primary
		/// key column; unchanged rows are skipped, and the table must have a primary key.
		/// </summary>
		protected void JournalChanges( DataTable table, string tblName )
		{
			string pkColumnName = table.PrimaryKey[0].ColumnName;
			foreach (DataRow row in table.Rows)
				switch (row.RowState)
				{
					case DataRowState.Added:
					{
						Guid rowId = (Guid)row[pkColumnName, DataRowVersion.Current];
						DatabaseUtils.PostJournalChanges(tblName,rowId,JournalAction.Added);
						break;
					}

					case DataRowState.Modified:
					{
						Guid rowId = (Guid)row[pkColumnName,DataRowVersion.Current];
						DatabaseUtils.PostJournalChanges(tblName,rowId,JournalAction.Modified);
						break;
					}

					case DataRowState.Deleted:
					{
						// A deleted row has no current version, so its key is read from the
						// original version.
						Guid rowId = (Guid)row[pkColumnName,DataRowVersion.Original];
						DatabaseUtils.PostJournalChanges(tblName,rowId,JournalAction.Deleted);
						break;
					}
				}
		}

		/// <summary>
		/// Stamps UTC time, and ignores tables without the column.
		/// </summary>
		private void UpdateDate( DataTable dt, DataRow row, string fieldName )
		{
			if ( dt.Columns.Contains( fieldName ) )
				row[fieldName] = DateTime.UtcNow;
		}

		private void UpdateDateBy( DataTable dt, DataRow row, string fieldName )
		{
		}

	    /// <summary>
	    /// Must journal before Update, because Update accepts the changes and resets every RowState
	    /// to Unchanged, after which the journal would find nothing.
	    /// </summary>
	    protected void PostDataAdapter(DbDataAdapter da, DataSet ds, string tablName=null)
		{
			int countAdd = 0, countMod = 0, countDel = 0, total=0;
			DataTable dt = ds.Tables[0];

            // update dates and count changes
			foreach ( DataRow row in dt.Rows )
			{
				switch ( row.RowState )
				{
					case DataRowState.Added:
						++countAdd;
						UpdateDate( dt, row, "Updated" );
						UpdateDate( dt, row, "Added" );
						UpdateDate( dt, row, "Changed" );
						UpdateDateBy( dt, row, "AddedBy" );
						UpdateDateBy( dt, row, "ChangedBy" );
						break;

					case DataRowState.Modified:
						++countMod;
						UpdateDate( dt, row, "Updated" );
						UpdateDate( dt, row, "Changed" );
						UpdateDateBy( dt, row, "ChangedBy" );
						break;

					case DataRowState.Deleted:
						++countDel;
						break;
				}
			}

		    // The journal and the log use the DataTable's own name unless a name is given.
		    if (tablName == null)
		        tablName = dt.TableName;

            // journal changes
			JournalChanges(dt, tablName);

            // commit changes to databse
            total = da.Update(dt);
			// For example 2 new rows and 1 deleted row log added=2 modified=0 deleted=1, and total
			// is the row count Update returns.
			LogHelper.LogInfo($"Posting {tablName} added={countAdd} modified={countMod} deleted={countDel} total={total}");
		}

		virtual protected void BeforePost()
		{
		}

        virtual protected void PostSecondaryDataSets()
		{
		}

		virtual protected void AfterPost()
		{
		}

		/// <summary>
		/// Order matters: grids commit, editors lose focus and write their values, the edit ends,
		/// and only then is the adapter updated and the secondary data posted.
		/// </summary>
		virtual protected void Post( )
		{
			foreach ( Control c in Controls )
				UpdateGridView(c);

			// carry out any database reads before posting; these will be executed
			// in the same transaction as the post
			// (no current row is left after deleting the last one)
			if (currentRow != null && currentRow.Row.RowState != DataRowState.Deleted )
				BeforePost();

			// get focus off current edit control
			ActiveControl = null;
			// .NET's EndEdit writes the editors' values to the row; Mono's does not, so they are written here
			foreach (Binding binding in BindingContext[bindingSource].Bindings)
				binding.WriteValue();

			// post the data. this avoids the green/red check dialog in the grid control
			ignorePositionChange = true;
            bindingSource.EndEdit();
			ignorePositionChange = false;

            // Set before the update, so the form is back in view state even if the update throws.
            Editing = false;

			// send data back to the database
			PostDataAdapter( dataAdapter, dataSet );

			// post secondary datasets
			PostSecondaryDataSets();

			if ( addedRow != null )
			{
				// The BindingSource is sorted by findColumn, so ending the edit can move the new
				// row; this finds it and makes it current again.
				bindingSource.Position = bindingSource.IndexOf(addedRow);
				addedRow = null;
			}

            AfterPost();
		}

        /// <summary>
        /// Only one browse window exists; a second click brings it forward. It shares
        /// bindingSource, so moving in its grid moves this form.
        /// </summary>
        private void Browse()
		{
			if ( browseForm == null )
			{
				// create new form and bind it to our data source
				browseForm = new BrowseForm(this);
				browseForm.FormClosed += new FormClosedEventHandler(browseFormFormClosed);		
				browseForm.Text = this.Text + " Browse";
				browseForm.GridBindingSource = bindingSource;
				AddCustomEditors(browseForm.GridView);

				// show it
				browseForm.MdiParent = DevExHelper.MainForm;
				browseForm.Show( );
			}
			else
				browseForm.BringToFront( );
		}

		protected void AddCustomEditors( GridView GridView )
		{
		}

		void browseFormFormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field lets the next Browse create a fresh window.
			browseForm.FormClosed -= new FormClosedEventHandler(browseFormFormClosed);
			browseForm = null;
		}

		/// <summary>
		/// Shows a modal lookup over the whole dataTable, with the key as value and findColumn as
		/// display, preset to the current row; OK moves to the chosen key.
		/// </summary>
		public void Find()
		{
			// create find form atnd bind it to our data source
			ManagerFind findForm = new ManagerFind();
			findForm.lookUpEdit.Properties.DataSource = dataTable;
			findForm.lookUpEdit.Properties.ValueMember = primaryKey;
			findForm.lookUpEdit.Properties.DisplayMember = findColumn;
            findForm.lookUpEdit.Properties.Columns[0].FieldName = findColumn;
			findForm.lookUpEdit.EditValue = currentRow[primaryKey];

			// show it
			if (findForm.ShowDialog( ) == DialogResult.OK)
				GotoCurrent((Guid)findForm.lookUpEdit.EditValue);
		}

		private void searchFormFormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field lets the next Search create a fresh window.
			searchForm = null;
		}

		/// <summary>
		/// Scans dataTable rows in circle from index, checking each string column for the text
		/// without regard to case; for example, with 5 rows, start 3 and a match in row 1, it
		/// checks 3, 4, wraps to 0 with a beep, finds row 1 and leaves lastSearchIndex at 2.
		/// </summary>
		private void Search(int index)
		{
			bool recordFound = false;
			int savedIndex = index;
			DataRow foundRow = null;
			do 
			{
				// look for text in string fields
				DataRow searchRow = dataTable.Rows[index] ;
				foreach (DataColumn col in dataTable.Columns )
				{
                    if (col.DataType == typeof( string )
						&& searchRow[col] != DBNull.Value
						&& ((string)searchRow[col]).IndexOf( searchString, StringComparison.CurrentCultureIgnoreCase ) != -1  )
					{
						recordFound = true;
                        foundRow = searchRow;
                        break;
					}
				}

				// advance to next record or beginning if end is reached
				if (index == dataTable.Rows.Count-1)
				{
					index = 0;
					if (!recordFound)
						NativeMethods.MessageBeep( NativeMethods.MessageBeepType.Ok );
				}
				else
					index++;
			}
			while (!recordFound && index != savedIndex);
			
			// The rows are scanned in table order, not in the sorted view order, so the view
			// position is looked up by key.
			if (recordFound)
                // use Find to get around problem that can't reference the dataview directly
				bindingSource.Position = bindingSource.Find(primaryKey, foundRow[primaryKey]);
			else
				if (index == savedIndex)
					CAMessageBox.DisplayMessage("No records found that contain search string");

			lastSearchIndex = index;
		}

		private void SearchNextClick(object sender, EventArgs e)
		{
			// Index 0 means a wrap or a fresh start, so the beep signals that the scan starts over
			// from the top.
			if ( lastSearchIndex == 0 )
				NativeMethods.MessageBeep( NativeMethods.MessageBeepType.Ok );

			// displayed search string may have changed
			searchString = searchForm.textBox.Text ;

			Search(lastSearchIndex);
		}

		private void SearchClick(object sender, EventArgs e)
		{
			// new search string
			searchString = searchForm.textBox.Text ;

			// search from beginning
			Search(0);
		}		

		/// <summary>
		/// Only one search window exists; opening it resets lastSearchIndex so the first "search
		/// next" starts at row 0.
		/// </summary>
		private void Search()
		{
			if ( searchForm == null )
			{
				// create new search form and show it
				searchForm = new ManagerSearch();
				searchForm.btnSearch.Click += new EventHandler(SearchClick);
				searchForm.btnSearchNext.Click += new EventHandler(SearchNextClick);
				searchForm.FormClosed += new FormClosedEventHandler(searchFormFormClosed);
				searchForm.Show();

				// set up for next search
				lastSearchIndex = 0;
			}
			else
				searchForm.BringToFront( );
		}

		private void bbFirstItemClick(object sender, ItemClickEventArgs e)
		{
            // get focus off the control 
            ActiveControl = null;
			// Each move fires PositionChanged, which reloads currentRow, runs HandlePositionChange
			// and updates the buttons.
			bindingSource.MoveFirst();
		}	

		private void bbPrevItemClick(object sender, ItemClickEventArgs e)
		{
            // get focus off the control 
            ActiveControl = null;
			bindingSource.MovePrevious();
		}	

		private void bbNextItemClick(object sender, ItemClickEventArgs e)
		{
            // get focus off the control 
            ActiveControl = null;
			bindingSource.MoveNext();
		}	

		private void bbLastItemClick(object sender, ItemClickEventArgs e)
		{
            // get focus off the control 
            ActiveControl = null;
			bindingSource.MoveLast();
		}	

		private void bbAddItemClick(object sender, ItemClickEventArgs e)
		{
			Add();
		}	

		private void bbChangeItemClick(object sender, ItemClickEventArgs e)
		{
			Edit();
			if ( FirstActiveControl != null )
				ActiveControl = FirstActiveControl;
		}	

		private void bbDeleteItemClick(object sender, ItemClickEventArgs e)
		{
			Delete();
		}	

		private void bbPostItemClick(object sender, ItemClickEventArgs e)
		{
			Post();
		}

		private void bbCancelItemClick(object sender, ItemClickEventArgs e)
		{
			Cancel();
		}	

		private void bbFindItemClick(object sender, ItemClickEventArgs e)
		{
			Find();
		}	

		private void bbSearchItemClick(object sender, ItemClickEventArgs e)
		{
			Search ();
		}	

		private void bbBrowseItemClick(object sender, ItemClickEventArgs e)
		{
			Browse ();
		}	

		private void bbHelpItemClick(object sender, ItemClickEventArgs e)
		{
			// Opens the topic whose id is the subclass's HelpID.
			Help.ShowHelp (this, "WA.chm", HelpNavigator.TopicId, HelpID.ToString());
		}

		/// <summary>
		/// KeyPreview is set in InitializeComponent, so the form sees these keys before the focused
		/// control; F10 and Escape call Post and Cancel without checking the button state.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Keyboard shortcuts
			if ( e.KeyCode == Keys.F10 )
				bbPostItemClick(null,null);
			else if ( e.KeyCode == Keys.Escape )
				bbCancelItemClick(null,null);
            else if (e.KeyCode == Keys.F2 || (e.Control && e.Shift && e.KeyCode == Keys.C))
            {
                // Checked before the generic Ctrl branch, so Ctrl+Shift+C does not reach it.
                if (bbChange.Enabled)
                    bbChangeItemClick(null, null);
            }
			else if ( e.Control )
			{
				switch ( e.KeyCode )
				{
					case Keys.Prior:
					case Keys.P:
						bbPrevItemClick(null,null);
						break;

					case Keys.Next:
					case Keys.N:
						bbNextItemClick(null,null);
						break;

					case Keys.A:
						if (e.Shift)
							bbAddItemClick(null,null);
						break;

					case Keys.D:
						if (bbDelete.Enabled)
							bbDeleteItemClick(null,null);
						break;

					case Keys.F:
						if (bbFind.Enabled)
							bbFindItemClick(null,null);
						break;

					case Keys.S:
						if (bbSearch.Enabled)
							bbSearchItemClick(null,null);
						break;

					case Keys.R:
						// Clicks the Print button from code, even while that button is hidden.
						bbPrint.PerformClick( );
						break;

					case Keys.B:
						bbBrowseItemClick(null,null);
						break;

					case Keys.H:
						bbHelpItemClick(null,null);
						break;
				}
			}
			else if ( e.Alt )
			{
				switch ( e.KeyCode )
				{
					case Keys.Home:
						bbFirstItemClick(null,null);
						break;

					case Keys.Left:
						bbPrevItemClick(null,null);
						break;

					case Keys.Right:
						bbNextItemClick(null,null);
						break;

					case Keys.End:
						bbLastItemClick(null,null);
						break;
				}
			}

			base.OnKeyDown( e );
		}


        protected override void Dispose (bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose ();

            base.Dispose (disposing);
        }

        /// <summary>
        /// Builds the toolbar at the top and the status bar at the bottom; Present, Print and Tasks
        /// start hidden, and the status bar starts invisible, for subclasses to show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseManagerForm));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ToolBar = new DevExpress.XtraBars.Bar();
            this.bbFirst = new DevExpress.XtraBars.BarButtonItem();
            this.bbPrev = new DevExpress.XtraBars.BarButtonItem();
            this.bbNext = new DevExpress.XtraBars.BarButtonItem();
            this.bbLast = new DevExpress.XtraBars.BarButtonItem();
            this.bbAdd = new DevExpress.XtraBars.BarButtonItem();
            this.bbChange = new DevExpress.XtraBars.BarButtonItem();
            this.bbDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbPost = new DevExpress.XtraBars.BarButtonItem();
            this.bbCancel = new DevExpress.XtraBars.BarButtonItem();
            this.bbFind = new DevExpress.XtraBars.BarButtonItem();
            this.bbSearch = new DevExpress.XtraBars.BarButtonItem();
            this.bbBrowse = new DevExpress.XtraBars.BarButtonItem();
            this.bbPresent = new DevExpress.XtraBars.BarButtonItem();
            this.bbPrint = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuPrint = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbTasks = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuTasks = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.bbHelp = new DevExpress.XtraBars.BarButtonItem();
            this.StatuBar = new DevExpress.XtraBars.Bar();
            this.lblStatus1 = new DevExpress.XtraBars.BarStaticItem();
            this.lblStatus2 = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.ToolBar,
            this.StatuBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollection;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbFirst,
            this.bbPrev,
            this.bbNext,
            this.bbLast,
            this.bbAdd,
            this.bbChange,
            this.bbDelete,
            this.bbPost,
            this.bbCancel,
            this.bbFind,
            this.bbSearch,
            this.bbBrowse,
            this.bbHelp,
            this.bbPresent,
            this.bbPrint,
            this.lblStatus1,
            this.lblStatus2,
            this.bbTasks});
            this.barManager.MaxItemId = 27;
            this.barManager.StatusBar = this.StatuBar;
            // 
            // ToolBar
            // 
            this.ToolBar.BarName = "ToolBar";
            this.ToolBar.DockCol = 0;
            this.ToolBar.DockRow = 0;
            this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.bbFirst, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrev),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbNext),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLast),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAdd, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbChange),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPost, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCancel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbFind, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbBrowse),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPresent, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbTasks),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHelp)});
            this.ToolBar.OptionsBar.AllowQuickCustomization = false;
            this.ToolBar.OptionsBar.DisableCustomization = true;
            this.ToolBar.OptionsBar.DrawDragBorder = false;
            this.ToolBar.OptionsBar.UseWholeRow = true;
            this.ToolBar.Text = "ToolBar";
            // 
            // bbFirst
            // 
            this.bbFirst.Caption = "First";
            this.bbFirst.Hint = "Display the first record.";
            this.bbFirst.Id = 0;
            this.bbFirst.ImageIndex = 0;
            this.bbFirst.Name = "bbFirst";
            this.bbFirst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbFirstItemClick);
            // 
            // bbPrev
            // 
            this.bbPrev.Caption = "Prev";
            this.bbPrev.Hint = "Display the previous record.";
            this.bbPrev.Id = 1;
            this.bbPrev.ImageIndex = 1;
            this.bbPrev.Name = "bbPrev";
            toolTipTitleItem2.Text = "Previous";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Display the previous record.";
            superToolTip1.Items.Add(toolTipTitleItem2);
            superToolTip1.Items.Add(toolTipItem2);
            this.bbPrev.SuperTip = superToolTip1;
            this.bbPrev.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrevItemClick);
            // 
            // bbNext
            // 
            this.bbNext.Caption = "Next";
            this.bbNext.Hint = "Display the next record.";
            this.bbNext.Id = 2;
            this.bbNext.ImageIndex = 2;
            this.bbNext.Name = "bbNext";
            this.bbNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNextItemClick);
            // 
            // bbLast
            // 
            this.bbLast.Caption = "Last";
            this.bbLast.Hint = "Display the last record.";
            this.bbLast.Id = 3;
            this.bbLast.ImageIndex = 3;
            this.bbLast.Name = "bbLast";
            this.bbLast.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLastItemClick);
            // 
            // bbAdd
            // 
            this.bbAdd.Caption = "Add";
            this.bbAdd.Hint = "Create a new record.";
            this.bbAdd.Id = 4;
            this.bbAdd.ImageIndex = 4;
            this.bbAdd.Name = "bbAdd";
            this.bbAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbAddItemClick);
            // 
            // bbChange
            // 
            this.bbChange.Caption = "Change";
            this.bbChange.Hint = "Make changes to the current record.";
            this.bbChange.Id = 5;
            this.bbChange.ImageIndex = 5;
            this.bbChange.Name = "bbChange";
            this.bbChange.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbChangeItemClick);
            // 
            // bbDelete
            // 
            this.bbDelete.Caption = "Delete";
            this.bbDelete.Hint = "Delete the current record.";
            this.bbDelete.Id = 6;
            this.bbDelete.ImageIndex = 6;
            this.bbDelete.Name = "bbDelete";
            this.bbDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDeleteItemClick);
            // 
            // bbPost
            // 
            this.bbPost.Caption = "Post";
            this.bbPost.Hint = "Post changes to the current record.";
            this.bbPost.Id = 7;
            this.bbPost.ImageIndex = 7;
            this.bbPost.Name = "bbPost";
            this.bbPost.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPostItemClick);
            // 
            // bbCancel
            // 
            this.bbCancel.Caption = "Cancel";
            this.bbCancel.Hint = "Cancel changes made to the current record.";
            this.bbCancel.Id = 8;
            this.bbCancel.ImageIndex = 8;
            this.bbCancel.Name = "bbCancel";
            this.bbCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCancelItemClick);
            // 
            // bbFind
            // 
            this.bbFind.Caption = "Find";
            this.bbFind.Hint = "Find a specific record.";
            this.bbFind.Id = 9;
            this.bbFind.ImageIndex = 9;
            this.bbFind.Name = "bbFind";
            this.bbFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbFindItemClick);
            // 
            // bbSearch
            // 
            this.bbSearch.Caption = "Search";
            this.bbSearch.Hint = "Search for text in all records.";
            this.bbSearch.Id = 10;
            this.bbSearch.ImageIndex = 10;
            this.bbSearch.Name = "bbSearch";
            this.bbSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSearchItemClick);
            // 
            // bbBrowse
            // 
            this.bbBrowse.Caption = "Browse";
            this.bbBrowse.Hint = "Display the Browse window.";
            this.bbBrowse.Id = 11;
            this.bbBrowse.ImageIndex = 11;
            this.bbBrowse.Name = "bbBrowse";
            this.bbBrowse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbBrowseItemClick);
            // 
            // bbPresent
            // 
            this.bbPresent.Caption = "Present";
            this.bbPresent.Hint = "Display the presentation.";
            this.bbPresent.Id = 14;
            this.bbPresent.ImageIndex = 14;
            this.bbPresent.Name = "bbPresent";
            this.bbPresent.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbPrint
            // 
            this.bbPrint.ActAsDropDown = true;
            this.bbPrint.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbPrint.Caption = "Print";
            this.bbPrint.DropDownControl = this.popupMenuPrint;
            this.bbPrint.Hint = "Display the Print menu.";
            this.bbPrint.Id = 15;
            this.bbPrint.ImageIndex = 12;
            this.bbPrint.Name = "bbPrint";
            this.bbPrint.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // popupMenuPrint
            // 
            this.popupMenuPrint.Manager = this.barManager;
            this.popupMenuPrint.Name = "popupMenuPrint";
            // 
            // bbTasks
            // 
            this.bbTasks.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbTasks.Caption = "Tasks";
            this.bbTasks.DropDownControl = this.popupMenuTasks;
            this.bbTasks.Id = 22;
            this.bbTasks.Name = "bbTasks";
            this.bbTasks.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // popupMenuTasks
            // 
            this.popupMenuTasks.Manager = this.barManager;
            this.popupMenuTasks.Name = "popupMenuTasks";
            // 
            // bbHelp
            // 
            this.bbHelp.Caption = "Help";
            this.bbHelp.Hint = "Display the help page for this manager window.";
            this.bbHelp.Id = 12;
            this.bbHelp.ImageIndex = 13;
            this.bbHelp.Name = "bbHelp";
            this.bbHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbHelpItemClick);
            // 
            // StatuBar
            // 
            this.StatuBar.BarName = "StatusBar";
            this.StatuBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.StatuBar.DockCol = 0;
            this.StatuBar.DockRow = 0;
            this.StatuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.StatuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblStatus1),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblStatus2)});
            this.StatuBar.OptionsBar.AllowQuickCustomization = false;
            this.StatuBar.OptionsBar.DisableCustomization = true;
            this.StatuBar.OptionsBar.DrawDragBorder = false;
            this.StatuBar.OptionsBar.DrawSizeGrip = true;
            this.StatuBar.Text = "StatusBar";
            this.StatuBar.Visible = false;
            // 
            // lblStatus1
            // 
            this.lblStatus1.Caption = "barStaticItem1";
            this.lblStatus1.Id = 16;
            this.lblStatus1.Name = "lblStatus1";
            this.lblStatus1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblStatus2
            // 
            this.lblStatus2.Caption = "barStaticItem2";
            this.lblStatus2.Id = 17;
            this.lblStatus2.Name = "lblStatus2";
            this.lblStatus2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(674, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 239);
            this.barDockControlBottom.Size = new System.Drawing.Size(674, 25);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 208);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(674, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 208);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(13, "images_support_index_16x16.png");
            // 
            // BaseManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 264);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "BaseManagerForm";
            this.Text = "ManagerBase";
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	}


}
