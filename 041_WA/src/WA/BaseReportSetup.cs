/*
 * Base dialog for report templates. Each template holds a title, an orientation, a sort order, a
 * filter and an ordered list of fields with widths. On load it binds the filter editor to the
 * schema and fills the template list and combo box from the INI file. Picking a template copies it
 * into the editors through ReadReportTemplate, and saving copies the editors back through
 * SaveReportTemplate. Printing saves the current template, calls the derived-form hooks, builds a
 * filtered and sorted DataView over dataTable and shows the report in a viewer. Closing writes
 * every template back to the INI file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace WA
{
	public class BaseReportSetup : XtraForm
    {

        /// <summary>
        /// Kept in step with ceReportTemplates.Properties.Items: handlers index this list with the
        /// combo's SelectedIndex, so items must be added to and removed from both at the same
        /// position.
        /// </summary>
        protected readonly List<ReportTemplate> Templates = new List<ReportTemplate>();
        /// <summary>
        /// Set by btnPrintClick so OnInitializePrint, raised later by the report, can read the
        /// printed template's orientation.
        /// </summary>
        private ReportTemplate printTemplate;
        protected DataSet Schema;
        protected DataSet dataSet;
        protected DataTable dataTable;
        /// <summary>
        /// Comma-separated names of the non-hidden schema columns; for example, visible columns Id
        /// and Name give "Id,Name".
        /// </summary>
        protected string fieldList;
        /// <summary>
        /// Base INI section name: the template count sits here, and template n (counting from 1)
        /// uses this name with n appended, so "X" gives "X1", "X2".
        /// </summary>
        protected string iniSectionName;
        /// <summary>
        /// Tab index opened in PrintSetupForm and passed to the ReportViewer.
        /// </summary>
        protected int setupPageNr;
        protected int HelpID;
	    private System.ComponentModel.IContainer components;
	    private XtraTabPage tpSetup;
	    private XtraTabPage tpFieldSelection;
	    private PanelControl panelControl1;
	    private SimpleButton btnClose;
	    private SimpleButton btnPrint;
	    private GroupControl groupControl1;
	    private SimpleButton btnDeleteReport;
	    private SimpleButton btnSaveAsReport;
	    private SimpleButton btnSaveReport;
	    private SimpleButton btnNewReport;
	    private LabelControl labelControl3;
	    private TextEdit teReportTitle;
	    private SimpleButton btnPageSetup;
	    private LabelControl labelControl2;
	    private LabelControl labelControl1;
	    private TreeListColumn colAllFieldsDisplayName;
	    private TreeList tlReportFields;
	    private TreeListColumn colReportDisplayName;
	    private TreeListColumn colReportFieldWidth;
	    private SimpleButton btnMoveDown;
	    private SimpleButton btnMoveUp;
	    private SimpleButton btnRemoveAllFields;
	    private SimpleButton btnRemoveField;
	    private SimpleButton btnAddField;
	    private LabelControl labelControl4;
	    private TreeListColumn colAllFieldsFieldName;
	    private TreeListColumn colReportFieldName;
	    private ComboBoxEdit ceOrientation;
	    private LabelControl labelControl5;
        protected XtraTabControl TabControl;
        protected XtraTabPage tpAdvanced;
        protected SimpleButton btnHelp;
        protected ComboBoxEdit ceSortOrder;
        protected FilterControl filterControl;
        protected TreeList tlAllFields;
        private LabelControl labelControl7;
        private LabelControl labelControl6;
        protected ComboBoxEdit ceReportTemplates;

        protected BaseReportSetup()
		{
			InitializeComponent();
			// Hidden by default; the page is protected, so a derived form can fill it and set
			// PageVisible.
			tpAdvanced.PageVisible = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// The designer skips the database and INI access, which need Schema and the INI file.
			if (!DesignMode)
			{
				InitializeDatabase();
				ReadReportsFromINI();
			}

			UpdateButtons();
			base.OnLoad(e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close path, including the Close button and the title bar, so unsaved
			// list changes still reach the INI file.
			SaveReportsToINI();
			base.OnClosing(e);
		}

		/// <summary>
		/// Most controls need at least one template; the move buttons depend on how many fields the
		/// report list holds.
		/// </summary>
		void UpdateButtons()
		{
			btnNewReport.Enabled = true;
			btnSaveReport.Enabled = (Templates.Count > 0);
			btnSaveAsReport.Enabled = (Templates.Count > 0);
			btnDeleteReport.Enabled = (Templates.Count > 0);

			teReportTitle.Enabled = (Templates.Count > 0);
			ceOrientation.Enabled = (Templates.Count > 0);

			ceSortOrder.Enabled = (Templates.Count > 0);
			btnPrint.Enabled = (Templates.Count > 0);
			filterControl.Enabled = (Templates.Count > 0);

			btnAddField.Enabled = (Templates.Count > 0);
			btnRemoveField.Enabled = (Templates.Count > 0);
			btnRemoveAllFields.Enabled = (Templates.Count > 0);

			btnMoveDown.Enabled = (tlReportFields.Nodes.Count > 0);
			btnMoveUp.Enabled = (tlReportFields.Nodes.Count > 0);
		}

		protected virtual void InitializeDatabase()
		{
            // Schema must already hold a table before OnLoad reaches this base version.
            filterControl.SourceControl = Schema.Tables[0];
			DevExHelper.UpdateFilterControl(filterControl, Schema.Tables[0]);
		}

		protected void CreateFieldListFromSchema(DataSet schema)
		{
			fieldList = "";
			foreach (DataColumn dc in schema.Tables[0].Columns)
			{
				// Every column needs a bool "Hidden" extended property for this unboxing cast to
				// succeed.
				if ((bool) dc.ExtendedProperties["Hidden"] == false)
				{
					// Caption goes in node column 0 and the column name in column 1;
					// btnAddFieldClick reads them in that order.
					tlAllFields.AppendNode(new object[] {dc.Caption, dc.ColumnName}, -1);

					if (fieldList != "")
					{
						fieldList += ",";
					}

					fieldList += dc.ColumnName;
				}
			}
		}

		/// <summary>
		/// Called by btnPrintClick before the DataView is built, so a derived form refreshes
		/// dataTable here.
		/// </summary>
		protected virtual void RecreateReportDataset()
		{

		}

		/// <summary>
		/// Lets a derived form rewrite the sort expression before it is handed to DataView.
		/// </summary>
		protected virtual void FixupSortField(ref string sortField) 
		{

		}

		#region -- Report Management --

		private void btnNewReportClick(object sender, EventArgs e)
		{
			string name = InputBoxForm.InputBox("Report Name", "New Report Name:");
			if (name != "")
			{
				var t = new ReportTemplate();
				Templates.Add(t);

				t.Name = name;
                ceReportTemplates.Properties.Items.Add(t.Name);
                // Setting SelectedIndex raises ceReportTemplatesSelectedIndexChanged, which loads
                // the new template; ClearReportFields then blanks the editors.
                ceReportTemplates.SelectedIndex = Templates.Count - 1;

				ClearReportFields();
				UpdateButtons();
			}
		}

		private void btnSaveReportClick(object sender, EventArgs e)
		{
            // The button is only enabled while Templates is non-empty, and the combo selection
            // picks the template.
            var t = Templates[ceReportTemplates.SelectedIndex];
			t.Title = teReportTitle.Text;

			SaveReportTemplate(t);
			UpdateButtons();
		}

		private void btnSaveAsReportClick(object sender, EventArgs e)
		{
			string name = InputBoxForm.InputBox("Report Name", "New Report Name:");
			if (name != "")
			{
				var t = new ReportTemplate {Name = name};
				Templates.Add(t);

				// Copies the current editor state into the new template before it enters the
				// combo, so the selection change that follows reloads the same values.
				SaveReportTemplate(t);

                ceReportTemplates.Properties.Items.Add(t.Name);
                ceReportTemplates.SelectedIndex = Templates.Count - 1;

				UpdateButtons();
			}
		}

		private void btnDeleteReportClick(object sender, EventArgs e)
		{
            var t = Templates[ceReportTemplates.SelectedIndex];
			Templates.Remove(t);

            int idx = ceReportTemplates.SelectedIndex;
            ceReportTemplates.Properties.Items.RemoveAt(ceReportTemplates.SelectedIndex);
			// Example: with [A,B,C] and B (index 1) deleted, the list becomes [A,C] and 1 < 2
			// selects C; deleting C (index 2) fails the test and selects A.
			if (idx < Templates.Count)
			{
                ceReportTemplates.SelectedIndex = idx;
			}
			else
			{
			    if (Templates.Count > 0)
			    {
			        ceReportTemplates.SelectedIndex = 0;
			    }
			    else
			    {
			        // With the last template gone, the name and field list are cleared; the other
			        // editors keep their values but UpdateButtons disables them.
			        ceReportTemplates.Properties.Items.Clear();
			        ceReportTemplates.Text = "";
			        tlReportFields.ClearNodes();
			    }
			}

		    UpdateButtons();
		}

		private void ceReportTemplatesSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, and the index can run past Templates
			// when the two lists are briefly out of step.
			if (ceReportTemplates.SelectedIndex < 0 || ceReportTemplates.SelectedIndex >= Templates.Count)
			{
				UpdateButtons();
				return;
			}

            var t = Templates[ceReportTemplates.SelectedIndex];
			ReadReportTemplate(t);
			UpdateButtons();
		}

		private void btnPageSetupClick(object sender, EventArgs e)
		{
            var s = new PrintSetupForm();
            s.tabControl.SelectedTabPageIndex = setupPageNr;
            s.ShowDialog();
		}

		protected int ReadIntProperty(Dictionary<string, object> props, string propName)
		{
			// A missing key gives the type's empty value (0, Guid.Empty, DateTime.MinValue); the
			// Guid and date readers expect the stored value to be a string.
			if (props.ContainsKey(propName) == false)
			{
				return 0;
			}

			return Convert.ToInt32(props[propName]);
		}

		protected Guid ReadGuidProperty(Dictionary<string, object> props, string propName)
		{
			if (props.ContainsKey(propName) == false)
			{
				return Guid.Empty;
			}

			return Guid.Parse((string)props[propName]);
		}

		protected DateTime ReadDateProperty(Dictionary<string, object> props, string propName)
		{
			if (props.ContainsKey(propName) == false)
			{
				return DateTime.MinValue;
			}

			return DateTime.Parse((string)props[propName]);
		}

		protected virtual void ReadReportTemplate(ReportTemplate template)
		{
            teReportTitle.Text = template.Title;
			// Index 0 is Portrait and 1 is Landscape, matching ceOrientation's items;
			// OnInitializePrint treats 1 as landscape.
			ceOrientation.SelectedIndex = template.Orientation;

			tlReportFields.ClearNodes();
			foreach (var fld in template.Fields)
			{
				// Node column order is display name, width, field name, the same order
				// SaveReportTemplate reads with GetValue(0..2).
				tlReportFields.AppendNode(new object[]{
					fld.DisplayName, fld.FieldWidth, fld.FieldName}, -1);
			}

			filterControl.FilterString = template.Filter;
			// IndexOf returns -1 when the stored sort text is not in the list, which leaves no
			// sort selected.
			ceSortOrder.SelectedIndex = ceSortOrder.Properties.Items.IndexOf(template.SortFields);
		}

		protected virtual void SaveReportTemplate(ReportTemplate template)
		{
			template.Title = teReportTitle.Text;
			template.Orientation = ceOrientation.SelectedIndex;
			// The text is stored rather than the index, so ReadReportTemplate matches it back by
			// text.
			template.SortFields = ceSortOrder.Text;
			template.Filter = filterControl.FilterString;

			template.Fields.Clear();
			foreach (TreeListNode node in tlReportFields.Nodes)
			{
				var f = new ReportField {
						DisplayName = (string)node.GetValue(0), 
						FieldWidth = Convert.ToSingle(node.GetValue(1)),
						FieldName = (string)node.GetValue(2)
				};
				template.Fields.Add(f);
			}
		}

		#endregion

		#region -- Field Select Functions  --

		private void btnAddFieldClick(object sender, EventArgs e)
		{
			TreeListNode node = tlAllFields.FocusedNode;
			// A newly added field starts 1.0 wide (the column caption gives inches), with caption
			// and column name taken from the focused node in the All Fields list.
			tlReportFields.AppendNode(new object[]{node.GetValue(0), 1.0f, node.GetValue(1)}, -1);
			UpdateButtons();
		}

		private void tlAllFieldsMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Adds only when a node is focused and a template exists, the same rule that enables
			// btnAddField.
			if (tlAllFields.FocusedNode != null && Templates.Count > 0)
			{
				btnAddFieldClick(null, null);
			}

			UpdateButtons();
		}

		private void btnRemoveFieldClick(object sender, EventArgs e)
		{
			tlReportFields.DeleteNode(tlReportFields.FocusedNode);
			UpdateButtons();
		}

		private void btnRemoveAllFieldsClick(object sender, EventArgs e)
		{
			tlReportFields.ClearNodes();
			UpdateButtons();
		}

		private void btnMoveUpClick(object sender, EventArgs e)
		{
			TreeListNode node = tlReportFields.FocusedNode;
			int idx = tlReportFields.GetNodeIndex(node);
			// The top node stays where it is; a node at index 2 moves to 1.
			if (idx != 0)
			{
				tlReportFields.SetNodeIndex(node, idx - 1);
			}
		}

		private void btnMoveDownClick(object sender, EventArgs e)
		{
			TreeListNode node = tlReportFields.FocusedNode;
			int idx = tlReportFields.GetNodeIndex(node);
			// The last node stays where it is; a node at index 0 of 3 moves to 1.
			if (idx != tlReportFields.Nodes.Count - 1)
			{
				tlReportFields.SetNodeIndex(node, idx + 1);
			}
		}

		#endregion

		#region -- Print Data Functions  --

		private void btnPrintClick(object sender, EventArgs e)
		{
			// Saves the on-screen settings into the selected template first, so the printout
			// matches the editors.
			btnSaveReportClick(null, null);
            printTemplate = Templates[ceReportTemplates.SelectedIndex];

			RecreateReportDataset();

			string sortFields = printTemplate.SortFields;
			FixupSortField(ref sortFields);

			// Converts the filter editor's criteria into DataTable row-filter syntax for the
			// DataView.
			string filter = CriteriaToWhereClauseHelper.GetDataSetWhere(filterControl.FilterCriteria);

		    var vw = new DataView(dataTable, filter, sortFields, DataViewRowState.CurrentRows);
		    var rpt = new BaseReport2(vw, printTemplate.Fields, printTemplate.Title);
		    // Attached before rpt.Run so margins and fonts are set while the report runs.
		    rpt.OnInitializePrint += OnInitializePrint;
			var rptView = new ReportViewer(rpt);
			rpt.Run();

			// The viewer is created before Run but given its setup page and shown only afterwards.
			rptView.SetupPage = setupPageNr;
			rptView.Show();
		}

        protected virtual void SetReportMarginsAndFonts(BaseReport2 rpt, bool landscape)
        {

        }

        private void OnInitializePrint(object sender, EventArgs e)
        {
            // The sender is cast with as, so any other sender type arrives as null.
            SetReportMarginsAndFonts(sender as BaseReport2, (printTemplate.Orientation == 1));
        }

        #endregion

        #region -- Misc  --

        protected virtual void ClearReportFields()
        {
			filterControl.FilterString = "";
			teReportTitle.Text = "";
			// Resets sort and orientation to their first items (orientation becomes Portrait).
			ceSortOrder.SelectedIndex = 0;
            ceOrientation.SelectedIndex = 0;
			tlReportFields.ClearNodes();
		}

		/// <summary>
		/// Called after the INI templates are loaded and before the selection is restored; anything
		/// added here must go into both Templates and the combo.
		/// </summary>
		protected virtual void ReadDefaultReports()
		{
			
		}

		private void ReadReportsFromINI()
		{
			var ini = new IniFile(Global.IniFileName);
			string section = iniSectionName;
			int count = ini.GetValue<int>(section, "TemplateCount", 0);
			// Defaults: no templates and LastTemplate -1 when the keys are absent.
			int lastTemplate = ini.GetValue<int>(section, "LastTemplate", -1);

			for (int l = 1; l <= count; l++)
			{
				var template = new ReportTemplate();
				template.LoadFromIni(ini, section + l);
				Templates.Add(template);
				ceReportTemplates.Properties.Items.Add(template.Name);
			}

			ReadDefaultReports();

			// -1 with items present selects the first; -1 with no items leaves nothing selected.
			if (lastTemplate == -1 && ceReportTemplates.Properties.Items.Count > 0)
			{
				lastTemplate = 0;
			}

			// Raises the selection-changed handler, which loads the template into the editors.
			ceReportTemplates.SelectedIndex = lastTemplate;
		}

		private void SaveReportsToINI()
		{
			var ini = new IniFile(Global.IniFileName);
			string section = iniSectionName;

			ini.SetValue(section, "TemplateCount", Templates.Count);
			// Stored as -1 when nothing is selected, and ReadReportsFromINI then falls back to the
			// first item.
			ini.SetValue(section, "LastTemplate", ceReportTemplates.SelectedIndex);

			// Sections are renumbered from 1 in list order on each save, so a deleted template's
			// slot is taken by the next one.
			int count = 1;
			foreach (var t in Templates)
			{
				t.SaveToIni(ini, section + count);
				count ++;
			}

			// Something's changed - force an update.
			ini.UpdateFile();
		}

		private void btnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		private void btnHelpClick(object sender, EventArgs e)
		{
			// HelpID is used as the topic id within WA.chm.
			Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, HelpID.ToString());
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// tlReportFields' three columns line up with node values display name, width, field name;
		/// the field-name column is never set Visible, so users see only the first two.
		/// </summary>
		private void InitializeComponent()
		{
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tpSetup = new DevExpress.XtraTab.XtraTabPage();
            this.ceOrientation = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnDeleteReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveAsReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewReport = new DevExpress.XtraEditors.SimpleButton();
            this.ceReportTemplates = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.teReportTitle = new DevExpress.XtraEditors.TextEdit();
            this.ceSortOrder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnPageSetup = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.filterControl = new DevExpress.XtraEditors.FilterControl();
            this.tpFieldSelection = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAllFields = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveField = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddField = new DevExpress.XtraEditors.SimpleButton();
            this.tlReportFields = new DevExpress.XtraTreeList.TreeList();
            this.colReportDisplayName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colReportFieldWidth = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colReportFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlAllFields = new DevExpress.XtraTreeList.TreeList();
            this.colAllFieldsDisplayName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAllFieldsFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tpAdvanced = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tpSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceReportTemplates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teReportTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSortOrder.Properties)).BeginInit();
            this.tpFieldSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlReportFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlAllFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.tpSetup;
            this.TabControl.Size = new System.Drawing.Size(545, 408);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpSetup,
            this.tpFieldSelection,
            this.tpAdvanced});
            // 
            // tpSetup
            // 
            this.tpSetup.Controls.Add(this.ceOrientation);
            this.tpSetup.Controls.Add(this.labelControl5);
            this.tpSetup.Controls.Add(this.labelControl4);
            this.tpSetup.Controls.Add(this.groupControl1);
            this.tpSetup.Controls.Add(this.teReportTitle);
            this.tpSetup.Controls.Add(this.ceSortOrder);
            this.tpSetup.Controls.Add(this.btnPageSetup);
            this.tpSetup.Controls.Add(this.labelControl2);
            this.tpSetup.Controls.Add(this.labelControl1);
            this.tpSetup.Controls.Add(this.filterControl);
            this.tpSetup.Name = "tpSetup";
            this.tpSetup.Size = new System.Drawing.Size(539, 380);
            this.tpSetup.Text = "Setup";
            // 
            // ceOrientation
            // 
            this.ceOrientation.Location = new System.Drawing.Point(374, 276);
            this.ceOrientation.Name = "ceOrientation";
            this.ceOrientation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceOrientation.Properties.Items.AddRange(new object[] {
            "Portrait",
            "Landscape"});
            this.ceOrientation.Size = new System.Drawing.Size(123, 20);
            this.ceOrientation.TabIndex = 7;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(374, 257);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(54, 13);
            this.labelControl5.TabIndex = 6;
            this.labelControl5.Text = "Orientation";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(9, 157);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(29, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Filters";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btnDeleteReport);
            this.groupControl1.Controls.Add(this.btnSaveAsReport);
            this.groupControl1.Controls.Add(this.btnSaveReport);
            this.groupControl1.Controls.Add(this.btnNewReport);
            this.groupControl1.Controls.Add(this.ceReportTemplates);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Location = new System.Drawing.Point(9, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(521, 100);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Report Templates";
            // 
            // btnDeleteReport
            // 
            this.btnDeleteReport.Location = new System.Drawing.Point(361, 67);
            this.btnDeleteReport.Name = "btnDeleteReport";
            this.btnDeleteReport.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteReport.TabIndex = 5;
            this.btnDeleteReport.Text = "Delete";
            this.btnDeleteReport.Click += new System.EventHandler(this.btnDeleteReportClick);
            // 
            // btnSaveAsReport
            // 
            this.btnSaveAsReport.Location = new System.Drawing.Point(269, 67);
            this.btnSaveAsReport.Name = "btnSaveAsReport";
            this.btnSaveAsReport.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAsReport.TabIndex = 4;
            this.btnSaveAsReport.Text = "Save As";
            this.btnSaveAsReport.Click += new System.EventHandler(this.btnSaveAsReportClick);
            // 
            // btnSaveReport
            // 
            this.btnSaveReport.Location = new System.Drawing.Point(177, 68);
            this.btnSaveReport.Name = "btnSaveReport";
            this.btnSaveReport.Size = new System.Drawing.Size(75, 23);
            this.btnSaveReport.TabIndex = 3;
            this.btnSaveReport.Text = "Save";
            this.btnSaveReport.Click += new System.EventHandler(this.btnSaveReportClick);
            // 
            // btnNewReport
            // 
            this.btnNewReport.Location = new System.Drawing.Point(85, 68);
            this.btnNewReport.Name = "btnNewReport";
            this.btnNewReport.Size = new System.Drawing.Size(75, 23);
            this.btnNewReport.TabIndex = 2;
            this.btnNewReport.Text = "New";
            this.btnNewReport.Click += new System.EventHandler(this.btnNewReportClick);
            // 
            // ceReportTemplates
            // 
            this.ceReportTemplates.Location = new System.Drawing.Point(57, 29);
            this.ceReportTemplates.Name = "ceReportTemplates";
            this.ceReportTemplates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceReportTemplates.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ceReportTemplates.Size = new System.Drawing.Size(446, 20);
            this.ceReportTemplates.TabIndex = 1;
            this.ceReportTemplates.SelectedIndexChanged += new System.EventHandler(this.ceReportTemplatesSelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 32);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(27, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Name";
            // 
            // teReportTitle
            // 
            this.teReportTitle.Location = new System.Drawing.Point(71, 124);
            this.teReportTitle.Name = "teReportTitle";
            this.teReportTitle.Size = new System.Drawing.Size(259, 20);
            this.teReportTitle.TabIndex = 2;
            // 
            // ceSortOrder
            // 
            this.ceSortOrder.Location = new System.Drawing.Point(370, 146);
            this.ceSortOrder.Name = "ceSortOrder";
            this.ceSortOrder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceSortOrder.Size = new System.Drawing.Size(123, 20);
            this.ceSortOrder.TabIndex = 5;
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Location = new System.Drawing.Point(370, 305);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(123, 25);
            this.btnPageSetup.TabIndex = 8;
            this.btnPageSetup.Text = "Page Setup";
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetupClick);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(370, 127);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(51, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "&Sort Order";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 127);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Report &Title";
            // 
            // filterControl
            // 
            this.filterControl.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.filterControl.Location = new System.Drawing.Point(9, 176);
            this.filterControl.Name = "filterControl";
            this.filterControl.Size = new System.Drawing.Size(321, 154);
            this.filterControl.TabIndex = 3;
            this.filterControl.Text = "filterControl";
            // 
            // tpFieldSelection
            // 
            this.tpFieldSelection.Controls.Add(this.labelControl7);
            this.tpFieldSelection.Controls.Add(this.labelControl6);
            this.tpFieldSelection.Controls.Add(this.btnMoveDown);
            this.tpFieldSelection.Controls.Add(this.btnMoveUp);
            this.tpFieldSelection.Controls.Add(this.btnRemoveAllFields);
            this.tpFieldSelection.Controls.Add(this.btnRemoveField);
            this.tpFieldSelection.Controls.Add(this.btnAddField);
            this.tpFieldSelection.Controls.Add(this.tlReportFields);
            this.tpFieldSelection.Controls.Add(this.tlAllFields);
            this.tpFieldSelection.Name = "tpFieldSelection";
            this.tpFieldSelection.Size = new System.Drawing.Size(539, 380);
            this.tpFieldSelection.Text = "Field Selection";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(339, 30);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(63, 13);
            this.labelControl7.TabIndex = 8;
            this.labelControl7.Text = "Report Fields";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(8, 30);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(41, 13);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "All Fields";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(222, 196);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(75, 23);
            this.btnMoveDown.TabIndex = 5;
            this.btnMoveDown.Text = "MoveDown";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDownClick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(222, 167);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(75, 23);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "MoveUp";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUpClick);
            // 
            // btnRemoveAllFields
            // 
            this.btnRemoveAllFields.Location = new System.Drawing.Point(222, 124);
            this.btnRemoveAllFields.Name = "btnRemoveAllFields";
            this.btnRemoveAllFields.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveAllFields.TabIndex = 3;
            this.btnRemoveAllFields.Text = "Remove All";
            this.btnRemoveAllFields.Click += new System.EventHandler(this.btnRemoveAllFieldsClick);
            // 
            // btnRemoveField
            // 
            this.btnRemoveField.Location = new System.Drawing.Point(222, 95);
            this.btnRemoveField.Name = "btnRemoveField";
            this.btnRemoveField.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveField.TabIndex = 2;
            this.btnRemoveField.Text = "Remove";
            this.btnRemoveField.Click += new System.EventHandler(this.btnRemoveFieldClick);
            // 
            // btnAddField
            // 
            this.btnAddField.Location = new System.Drawing.Point(222, 66);
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.Size = new System.Drawing.Size(75, 23);
            this.btnAddField.TabIndex = 1;
            this.btnAddField.Text = "Add";
            this.btnAddField.Click += new System.EventHandler(this.btnAddFieldClick);
            // 
            // tlReportFields
            // 
            this.tlReportFields.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colReportDisplayName,
            this.colReportFieldWidth,
            this.colReportFieldName});
            this.tlReportFields.Location = new System.Drawing.Point(339, 49);
            this.tlReportFields.Name = "tlReportFields";
            this.tlReportFields.OptionsView.AutoWidth = false;
            this.tlReportFields.OptionsView.ShowIndicator = false;
            this.tlReportFields.OptionsView.ShowRoot = false;
            this.tlReportFields.Size = new System.Drawing.Size(190, 244);
            this.tlReportFields.TabIndex = 6;
            // 
            // colReportDisplayName
            // 
            this.colReportDisplayName.Caption = "Field Name";
            this.colReportDisplayName.FieldName = "treeListColumn1";
            this.colReportDisplayName.Name = "colReportDisplayName";
            this.colReportDisplayName.Visible = true;
            this.colReportDisplayName.VisibleIndex = 0;
            this.colReportDisplayName.Width = 100;
            // 
            // colReportFieldWidth
            // 
            this.colReportFieldWidth.Caption = "Width (inches)";
            this.colReportFieldWidth.FieldName = "treeListColumn2";
            this.colReportFieldWidth.Format.FormatString = "#.##";
            this.colReportFieldWidth.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colReportFieldWidth.Name = "colReportFieldWidth";
            this.colReportFieldWidth.Visible = true;
            this.colReportFieldWidth.VisibleIndex = 1;
            this.colReportFieldWidth.Width = 80;
            // 
            // colReportFieldName
            // 
            this.colReportFieldName.Caption = "treeListColumn1";
            this.colReportFieldName.FieldName = "treeListColumn1";
            this.colReportFieldName.Name = "colReportFieldName";
            // 
            // tlAllFields
            // 
            this.tlAllFields.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colAllFieldsDisplayName,
            this.colAllFieldsFieldName});
            this.tlAllFields.Location = new System.Drawing.Point(8, 49);
            this.tlAllFields.Name = "tlAllFields";
            this.tlAllFields.OptionsBehavior.Editable = false;
            this.tlAllFields.OptionsView.AutoWidth = false;
            this.tlAllFields.OptionsView.ShowColumns = false;
            this.tlAllFields.OptionsView.ShowIndicator = false;
            this.tlAllFields.OptionsView.ShowRoot = false;
            this.tlAllFields.Size = new System.Drawing.Size(190, 244);
            this.tlAllFields.TabIndex = 0;
            this.tlAllFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlAllFieldsMouseDoubleClick);
            // 
            // colAllFieldsDisplayName
            // 
            this.colAllFieldsDisplayName.Caption = "treeListColumn1";
            this.colAllFieldsDisplayName.FieldName = "treeListColumn1";
            this.colAllFieldsDisplayName.Name = "colAllFieldsDisplayName";
            this.colAllFieldsDisplayName.Visible = true;
            this.colAllFieldsDisplayName.VisibleIndex = 0;
            this.colAllFieldsDisplayName.Width = 155;
            // 
            // colAllFieldsFieldName
            // 
            this.colAllFieldsFieldName.Caption = "treeListColumn1";
            this.colAllFieldsFieldName.FieldName = "treeListColumn1";
            this.colAllFieldsFieldName.Name = "colAllFieldsFieldName";
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.PageVisible = false;
            this.tpAdvanced.Size = new System.Drawing.Size(539, 380);
            this.tpAdvanced.Text = "Advanced";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnHelp);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Controls.Add(this.btnPrint);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 361);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(545, 47);
            this.panelControl1.TabIndex = 1;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(316, 10);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 25);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelpClick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(235, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnCloseClick);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(154, 10);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 25);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrintClick);
            // 
            // BaseReportSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 408);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.TabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseReportSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Base Reports";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tpSetup.ResumeLayout(false);
            this.tpSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceReportTemplates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teReportTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSortOrder.Properties)).EndInit();
            this.tpFieldSelection.ResumeLayout(false);
            this.tpFieldSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlReportFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlAllFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion
	}
}
