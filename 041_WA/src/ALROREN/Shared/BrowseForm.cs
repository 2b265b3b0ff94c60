/*
 * Shows a table in a grid window that remembers its column layout in the registry and its window
 * position, both keyed by the owning form's name. Assigning GridBindingSource or GridDataSet sets
 * the grid's data source and then calls InitializeGrid. InitializeGrid restores a saved layout
 * when one exists, or else best-fits the default columns. Either way, columns flagged "Hidden" are
 * removed. Closing the window saves the layout and position again. The toolbar buttons customize
 * or reset the columns, print, export to an xls file, or close the window.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Win32;
using System.IO;

namespace ALROREN.Shared
    {
    /// <summary>
    /// Summary description for BrowseForm.
    /// </summary>
    public class BrowseForm : Form
        {
        /// <summary>
        /// Registry path for the saved grid layout. It is null when the parameterless constructor
        /// is used.
        /// </summary>
        private readonly string keyName;
        /// <summary>
        /// Name under which DevExHelper stores and restores the window position.
        /// </summary>
        private readonly string parentName;
        public GridControl GridControl;
        public GridView GridView;
        /// <summary>
        /// Table whose column metadata (the Hidden flag and captions) drives which grid columns are
        /// kept.
        /// </summary>
        private DataTable gridTable;

        #region Class attributes created in InitializeComponent
        private BarManager barManager;
        private IContainer components;
        private Bar toolBar;
        private Bar StatusBar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem bbLoadAllRecords;
        private BarButtonItem bbCustomize;
        private BarButtonItem bbResetAllColumns;
        private BarButtonItem bbPrint;
        private BarButtonItem bbSaveToXLS;
        private BarButtonItem bbClose;
        private SaveFileDialog saveFileDialog;
        #endregion

        /// <summary>
        ///   Required designer constructor.
        /// </summary>
        public BrowseForm()
            {
            InitializeComponent();
            }

        public BrowseForm(Form manager)
            {
            InitializeComponent();
            // For example, a manager form named "OrdersForm" gives "OrdersFormBrowse".
            parentName = manager.Name + "Browse";
            keyName = Path.Combine(Global.RegSubKey, parentName);
            // Editing is allowed or refused by one global setting. With editing on, the focus
            // rectangle marks the whole row; with it off, it marks a single cell.
            GridView.OptionsBehavior.Editable = Global.AllowBrowseEdit;
            GridView.OptionsSelection.EnableAppearanceFocusedCell = Global.AllowBrowseEdit;
            GridView.FocusRectStyle = Global.AllowBrowseEdit
                ? DrawFocusRectStyle.RowFocus
                : DrawFocusRectStyle.CellFocus;
            }

        /// <summary>
        ///   Restore the position of the form from the last time it was put away.
        /// </summary>
        /// <param name="e"> passed on to the base class. </param>
        protected override void OnLoad(EventArgs e)
            {
            base.OnLoad(e);
            DevExHelper.RestoreWindowPos(this, parentName);
            }

        /// <summary>
        /// Make the focused row visible when the form is displayed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
            {
            base.OnShown(e);
            GridView.MakeRowVisible(GridView.FocusedRowHandle, true);
            }

        /// <summary>
        ///   Save the grid layout and form position for next time.
        /// </summary>
        /// <param name="e"> as passed in by the framework. </param>
        protected override void OnClosing(CancelEventArgs e)
            {
            // The layout is saved before the customization window is destroyed and before the base
            // class handles closing.
            GridView.SaveLayoutToRegistry(keyName);
            GridView.DestroyCustomization();
            DevExHelper.SaveWindowPos(this, parentName);
            base.OnClosing(e);
            }

        /// <summary>
        /// Expects a grid column with the same name for every table column. A true "Hidden"
        /// extended property, cast to bool, removes that column. Every other column takes its
        /// caption from the table column.
        /// </summary>
        private void RemoveHiddenColumnsFromGrid()
            {
            foreach (DataColumn theColumn in gridTable.Columns)
                {
                GridColumn c = GridView.Columns[theColumn.ColumnName];
                if (theColumn.ExtendedProperties.Contains("Hidden") && (bool)theColumn.ExtendedProperties["Hidden"])
                    {
                    GridView.Columns.Remove(c);
                    }
                else
                    {
                    c.Caption = theColumn.Caption;
                    }
                }
            }

        private void SetGridToDefaultColumns()
            {
            RemoveHiddenColumnsFromGrid();
            // With auto width off, columns keep their fitted widths and the grid scrolls
            // horizontally instead of squeezing them.
            GridView.OptionsView.ColumnAutoWidth = false;
            // Best fit measures only the first 20 rows, so wider values further down can be
            // clipped.
            GridView.BestFitMaxRowCount = 20;
            GridView.BestFitColumns();
            }

        /// <summary>
        /// Set up the default columns in the Grid
        /// </summary>
        private void InitializeGrid()
            {
            // The key exists only if a layout was saved on an earlier close.
            if (Registry.CurrentUser.OpenSubKey(keyName) != null)
                {
                GridView.RestoreLayoutFromRegistry(keyName);
                // A restored layout can bring back hidden columns and stale captions, so both are
                // applied again.
                RemoveHiddenColumnsFromGrid();
                }
            else
                {
                SetGridToDefaultColumns();
                }
            }

        public BindingSource GridBindingSource
            {
            set
                {
                // Binding and rebuilding the columns can move the current record, so the position
                // is saved here and put back at the end.
                int pos = value.Position;
                GridControl.DataSource = value;
                // Null when the binding source's DataSource is not a DataSet.
                gridTable = (value.DataSource as DataSet)?.Tables[0];
                InitializeGrid();
                value.Position = pos;
                }
            }

        public DataSet GridDataSet
            {
            set
                {
                GridControl.DataSource = value;
                // The grid binds the table named "Table", while gridTable is the first table. The
                // two agree only when the first table has that name.
                GridControl.DataMember = "Table";
                gridTable = value.Tables[0];
                InitializeGrid();
                }
            }

        #region Customization

        private void bbCustomizeItemClick(object sender, ItemClickEventArgs e)
            {
            GridView.ColumnsCustomization();
            }

        private void bbResetAllColumnsItemClick(object sender, ItemClickEventArgs e)
            {
            GridView.BeginUpdate();
            // Rebuilding the columns from the table discards the user's arrangement. BeginUpdate
            // and EndUpdate keep the grid from repainting in between.
            GridView.PopulateColumns((DataTable)gridTable);
            SetGridToDefaultColumns();
            GridView.EndUpdate();
            }

        /// <summary>
        /// Print the current content of this browser window.
        /// </summary>
        private void bbPrintItemClick(object sender, ItemClickEventArgs e)
            {
            GridControl.ShowPrintPreview();
            }

        /// <summary>
        /// Save the current contents of the browser window to an XLS File.
        /// </summary>
        private void bbSaveToXLSItemClick(object sender, ItemClickEventArgs e)
            {
            // Nothing is written if the user cancels the dialog.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                GridView.ExportToExcelOld(saveFileDialog.FileName);
                }
            }

        private void bbCloseItemClick(object sender, ItemClickEventArgs e)
            {
            Close();
            }

        #endregion

        /// <summary>
        ///   Clean up any resources being used by this form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            components = new Container();
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            SuperToolTip superToolTip3 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
            ToolTipItem toolTipItem3 = new ToolTipItem();
            SuperToolTip superToolTip4 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem4 = new ToolTipTitleItem();
            ToolTipItem toolTipItem4 = new ToolTipItem();
            SuperToolTip superToolTip5 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem5 = new ToolTipTitleItem();
            ToolTipItem toolTipItem5 = new ToolTipItem();
            var resources = new ComponentResourceManager(typeof(BrowseForm));
            GridControl = new GridControl();
            GridView = new GridView();
            barManager = new BarManager(components);
            toolBar = new Bar();
            bbLoadAllRecords = new BarButtonItem();
            bbCustomize = new BarButtonItem();
            bbResetAllColumns = new BarButtonItem();
            bbPrint = new BarButtonItem();
            bbSaveToXLS = new BarButtonItem();
            bbClose = new BarButtonItem();
            StatusBar = new Bar();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            saveFileDialog = new SaveFileDialog();
            ((ISupportInitialize)GridControl).BeginInit();
            ((ISupportInitialize)GridView).BeginInit();
            ((ISupportInitialize)barManager).BeginInit();
            SuspendLayout();
            // 
            // GridControl
            // 

            GridControl.Dock = DockStyle.Fill;
            GridControl.Location = new System.Drawing.Point(0, 29);
            GridControl.MainView = GridView;
            GridControl.Name = "GridControl";
            GridControl.Size = new System.Drawing.Size(567, 212);
            GridControl.TabIndex = 1;
            GridControl.ViewCollection.AddRange(new BaseView[] {GridView});
            // 
            // GridView
            // 
            GridView.GridControl = GridControl;
            GridView.Name = "GridView";
            GridView.OptionsCustomization.AllowGroup = false;
            GridView.OptionsView.ShowGroupPanel = false;
            // 
            // barManager
            // 
            barManager.AllowCustomization = false;
            barManager.AllowQuickCustomization = false;
            barManager.AllowShowToolbarsPopup = false;
            barManager.Bars.AddRange(new Bar[] {toolBar, StatusBar});
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[]
                {
                bbLoadAllRecords,
                bbCustomize,
                bbResetAllColumns,
                bbPrint,
                bbSaveToXLS,
                bbClose
                });
            barManager.MaxItemId = 6;
            barManager.StatusBar = StatusBar;
            //         
            // toolBar
            // 
            toolBar.BarName = "Toolbar";
            toolBar.DockCol = 0;
            toolBar.DockRow = 0;
            toolBar.DockStyle = BarDockStyle.Top;
            toolBar.LinksPersistInfo.AddRange(new[]
                {
                new LinkPersistInfo(bbLoadAllRecords), 
                new LinkPersistInfo(bbCustomize, true), 
                new LinkPersistInfo(bbResetAllColumns), 
                new LinkPersistInfo(bbPrint, true), 
                new LinkPersistInfo(bbSaveToXLS), 
                new LinkPersistInfo(bbClose, true)
                });
            toolBar.OptionsBar.AllowQuickCustomization = false;
            toolBar.OptionsBar.DisableCustomization = true;
            toolBar.OptionsBar.DrawDragBorder = false;
            toolBar.OptionsBar.UseWholeRow = true;
            toolBar.Text = "ToolBar";
            // 
            // bbLoadAllRecords
            // 
            bbLoadAllRecords.ButtonStyle = BarButtonStyle.Check;
            bbLoadAllRecords.Caption = "&Load All Records";
            bbLoadAllRecords.Id = 0;
            bbLoadAllRecords.Name = "bbLoadAllRecords";
            bbLoadAllRecords.Visibility = BarItemVisibility.Never;
            // 
            // bbCustomize
            // 
            bbCustomize.Caption = "&Customize";
            bbCustomize.Hint = "Open the Customization window to which you can drag columns you no longer want to see " +
                               "in this Browse window.";
            bbCustomize.Id = 1;
            bbCustomize.Name = "bbCustomize";
            toolTipTitleItem1.Text = "Customize";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text =
                    "Open the Customization window to which you can drag columns you no longer want to see " +
                    "in this Browse window. You can also drag columns from the Customization window back " +
                    "onto the grid.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            bbCustomize.SuperTip = superToolTip1;
            bbCustomize.ItemClick += bbCustomizeItemClick;
            // 
            // bbResetAllColumns
            // 
            bbResetAllColumns.Caption = "&Reset All Columns";
            bbResetAllColumns.Hint = "Reset all columns back to their default position and size.";
            bbResetAllColumns.Id = 2;
            bbResetAllColumns.Name = "bbResetAllColumns";
            toolTipTitleItem2.Text = "Reset all Columns\r\n";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Reset all columns back to their default position and size.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            bbResetAllColumns.SuperTip = superToolTip2;
            bbResetAllColumns.ItemClick += bbResetAllColumnsItemClick;
            // 
            // bbPrint
            // 
            bbPrint.Caption = "&Print";
            bbPrint.Hint = "Print the current contents of this browse window.";
            bbPrint.Id = 3;
            bbPrint.Name = "bbPrint";
            toolTipTitleItem3.Text = "Print";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Print the current contents of this browse window.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            bbPrint.SuperTip = superToolTip3;
            bbPrint.ItemClick += bbPrintItemClick;
            // 
            // bbSaveToXLS
            // 
            bbSaveToXLS.Caption = "Save to &XLS";
            bbSaveToXLS.Hint = "Save the current contents of the Browse window to an XLS (Excel) file";
            bbSaveToXLS.Id = 4;
            bbSaveToXLS.Name = "bbSaveToXLS";
            toolTipTitleItem4.Text = "Save to XLS";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text =
                    "Save the current contents of the Browse window to a Microsoft Excel spreadsheet.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            bbSaveToXLS.SuperTip = superToolTip4;
            bbSaveToXLS.ItemClick += bbSaveToXLSItemClick;
            // 
            // bbClose
            // 
            bbClose.Caption = "&Close";
            bbClose.Hint = "Close this window";
            bbClose.Id = 5;
            bbClose.Name = "bbClose";
            toolTipTitleItem5.Text = "Close";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Close this browse window.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            bbClose.SuperTip = superToolTip5;
            bbClose.ItemClick += bbCloseItemClick;
            // 
            // StatusBar
            // 
            StatusBar.BarName = "Status Bar";
            StatusBar.CanDockStyle = BarCanDockStyle.Bottom;
            StatusBar.DockCol = 0;
            StatusBar.DockRow = 0;
            StatusBar.DockStyle = BarDockStyle.Bottom;
            StatusBar.OptionsBar.AllowQuickCustomization = false;
            StatusBar.OptionsBar.DrawDragBorder = false;
            StatusBar.OptionsBar.UseWholeRow = true;
            StatusBar.Text = "Status Bar";
            StatusBar.Visible = false;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(567, 29);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 241);
            barDockControlBottom.Size = new System.Drawing.Size(567, 23);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            barDockControlLeft.Size = new System.Drawing.Size(0, 212);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(567, 29);
            barDockControlRight.Size = new System.Drawing.Size(0, 212);
            // 
            // saveFileDialog
            // 
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.Filter = "Microsoft Excel files (*.xls)|*.xls";
            saveFileDialog.Title = "Save Browser Contents to XLS File";
            // 
            // BrowseForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(567, 264);
            Controls.Add(GridControl);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "BrowseForm";
            Text = "Browse";
            ((ISupportInitialize)GridControl).EndInit();
            ((ISupportInitialize)GridView).EndInit();
            ((ISupportInitialize)barManager).EndInit();
            ResumeLayout(false);
            PerformLayout();
            }

        #endregion
        }
    }
