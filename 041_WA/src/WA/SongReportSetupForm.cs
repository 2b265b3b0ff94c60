/*
 * Defines how report columns and saved report templates are stored in an INI file, and the song
 * report setup form that builds and runs the song report query. ReportField and ReportTemplate
 * turn settings to and from INI keys. The form puts its own date options into the template's
 * Properties dictionary, so they are saved alongside the base settings. InitializeDatabase loads
 * the song schema and the sort choices. RecreateReportDataset then builds a column list from that
 * schema, fills placeholders in one of two SQL files, and runs the query to get the report rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;

namespace WA
{
    /// <summary>
    /// One report column, stored as the comma-joined text "DisplayName,Width,FieldName". The width
    /// uses the invariant culture, so a value such as 1.5 reads back the same on machines that use
    /// a comma as the decimal separator.
    /// </summary>
    public class ReportField
    {
        public string DisplayName = "";
        public float FieldWidth = 1.5f;
        public string FieldName = "";

        public ReportField()
        {
        }

        /// <summary>
        /// The field name starts out equal to the display text. It differs only when FromString
        /// reads a third part.
        /// </summary>
        public ReportField(string display, float width)
        {
            DisplayName = display;
            FieldWidth = width;
            FieldName = display;
        }

        public override string ToString()
        {
            return string.Join(",", new string[] {DisplayName, FieldWidth.ToString(CultureInfo.InvariantCulture), FieldName});
        }

        /// <summary>
        /// Expects at least two comma-separated parts. With only two, FieldName keeps its current
        /// value, which is empty on a new field. For example, "Title,2" gives DisplayName "Title"
        /// and a width of 2.
        /// </summary>
        public void FromString(string s)
        {
            var fields = s.Split(',');
            DisplayName = fields[0];
            FieldWidth = Convert.ToSingle(fields[1], CultureInfo.InvariantCulture);
            if (fields.Length > 2) FieldName = fields[2];
        }
    }

    /// <summary>
    /// Settings for one saved report. Properties holds extra values from the setup form and is
    /// written as "key,value" text entries.
    /// </summary>
    public class ReportTemplate
    {
        public string Name = "<Untitled>";
        public string Title = "";
        public int Orientation;
        public string Filter = "";
        public string SortFields = "";
        public readonly System.Collections.Generic.List<ReportField> Fields = new System.Collections.Generic.List<ReportField>();
        public readonly System.Collections.Generic.Dictionary<string, object> Properties = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// Appends to Fields and Properties without clearing them, so call it on a new template. A
        /// missing count key reads as 0 and loads no entries. Property values always come back as
        /// strings, whatever their type was when saved. A property key that appears twice makes
        /// Dictionary.Add throw.
        /// </summary>
        public void LoadFromIni(IniFile ini, string section)
        {
            Name = ini.GetValue(section, "Name", "");
            Title = ini.GetValue(section, "Title", "");
            Orientation = ini.GetValue(section, "Orientation", 0);
            SortFields = ini.GetValue(section, "SortOrder", "");
            // A SortOrder key takes precedence and is then deleted from the INI. SaveToIni writes
            // only SortFields, so loading and then saving moves the value to that key.
            if (SortFields != "")
            {
                ini.RemoveKey(section, "SortOrder");
            }
            else
            {
                SortFields = ini.GetValue(section, "SortFields", "");
            }
            // Handled the same way as SortOrder: SongFilter wins over Filter and is removed once
            // read.
            Filter = ini.GetValue(section, "SongFilter", "");
            if (Filter != "")
            {
                ini.RemoveKey(section, "SongFilter");
            }
            else
            {
                Filter = ini.GetValue(section, "Filter", "");
            }
            var fieldCount = ini.GetValue(section, "FieldCount", 0);
            for (var i = 0; i < fieldCount; i++)
            {
                var field = new ReportField();
                field.FromString(ini.GetValue(section, "Field" + i, ""));
                Fields.Add(field);
            }
            fieldCount = ini.GetValue(section, "PropertyCount", 0);
            for (var i = 0; i < fieldCount; i++)
            {
                var fields = ini.GetValue(section, "Property" + i, "").Split(',');
                Properties.Add(fields[0], fields[1]);
            }
        }

        /// <summary>
        /// Property values become text through string concatenation, which uses the current
        /// culture. A DateTime is therefore written in local format and parsed back later with
        /// DateTime.Parse.
        /// </summary>
        public void SaveToIni(IniFile ini, string section)
        {
            ini.SetValue(section, "Name", Name);
            ini.SetValue(section, "Title", Title);
            ini.SetValue(section, "Orientation", Orientation);
            ini.SetValue(section, "Filter", Filter);
            ini.SetValue(section, "SortFields", SortFields);
            ini.SetValue(section, "FieldCount", Fields.Count);
            for (var i = 0; i < Fields.Count; i++)
            {
                ini.SetValue(section, "Field" + i, Fields[i].ToString());
            }
            ini.SetValue(section, "PropertyCount", Properties.Count);
            var cnt = 0;
            foreach (var pair in Properties)
            {
                ini.SetValue(section, "Property" + cnt, pair.Key + "," + pair.Value);
                cnt++;
            }
        }
    }

    /// <summary>
    /// Song-specific overrides of the report setup. They cover the sort choices, the query text, a
    /// date restriction on the Advanced page, and fonts and margins.
    /// </summary>
    public class SongReportSetupForm : BaseReportSetup
    {
        private IContainer components;

        private GroupControl gcRestrictByDate;
        private DateEdit deEndDate;
        private DateEdit deStartDate;
        private LabelControl labelControl7;
        private LabelControl labelControl6;
        private RadioGroup rgRestrictDates;
        private LabelControl labelControl9;
        private LabelControl labelControl8;
        private CheckEdit ceRestrictByDate;

        private readonly WAGlobal WAGlobal = WA.WAGlobal.Instance;

        /// <summary>
        /// Shows the Advanced page and sets the default custom range to the last year, from today
        /// minus one year up to today.
        /// </summary>
        public SongReportSetupForm()
        {
            InitializeComponent();
            HelpID = 345;
            tpAdvanced.PageVisible = true;
            deStartDate.DateTime = DateTime.Today.AddYears(-1);
            deEndDate.DateTime = DateTime.Today;
        }

        /// <summary>
        /// The sort captions added here must match the cases in FixupSortField. Any caption that is
        /// not listed there is used as a column name as it stands.
        /// </summary>
        protected override void InitializeDatabase()
        {
            iniSectionName = "Song Reports";
            setupPageNr = 4;

            ceSortOrder.Properties.Items.Add("Song #");
            ceSortOrder.Properties.Items.Add("Title");
            ceSortOrder.Properties.Items.Add("Author");
            ceSortOrder.Properties.Items.Add("User 1");
            ceSortOrder.Properties.Items.Add("Times Used");
            ceSortOrder.Properties.Items.Add("Last Used");
            ceSortOrder.Properties.Items.Add("Introduced");
            ceSortOrder.Text = "Title";

            // read schema
            Schema = DatabaseUtils.OpenSchema("select * from WA5Songs S");
            SongManagerForm.InitializeSongData(Schema.Tables[0]);
            // Forces the three usage columns to visible after InitializeSongData, so they appear
            // in the field list built next.
            Schema.Tables[0].Columns["LastUsed"].ExtendedProperties["Hidden"] = false;
            Schema.Tables[0].Columns["TimesUsed"].ExtendedProperties["Hidden"] = false;
            Schema.Tables[0].Columns["Introduced"].ExtendedProperties["Hidden"] = false;

            CreateFieldListFromSchema(Schema);

            base.InitializeDatabase();
        }

        /// <summary>
        /// Every column must carry a Hidden extended property, because the cast to bool fails on a
        /// missing one. LastUsed and TimesUsed are always left out of the list, even when visible.
        /// A typical result is "S.SongNr as SongNr,S.Title as Title".
        /// </summary>
        protected override void RecreateReportDataset()
        {
            fieldList = "";
            foreach (DataColumn col in Schema.Tables[0].Columns)
            {
                if (col.ColumnName == "LastUsed" || col.ColumnName == "TimesUsed" || (bool)(col.ExtendedProperties["Hidden"]))
                {
                    continue;
                }

                if (fieldList != "") fieldList += ",";
                fieldList = fieldList + "S." + col.ColumnName + " as " + col.ColumnName;
            }
            string sql;
            if (!ceRestrictByDate.Checked)
            {
                var sr = File.OpenText(Global.ProgramPath + "\\SQL\\SongReportNormal.sql");
                sql = sr.ReadToEnd();
                sr.Close();

                // The normal query has one placeholder, {0}, which receives the column list.
                sql = string.Format(sql, fieldList);
            }
            else
            {
                var sr = File.OpenText(Global.ProgramPath + "\\SQL\\SongReportAdvanced.sql");
                sql = sr.ReadToEnd();
                sr.Close();

                var start = deStartDate.DateTime;
                var end = deEndDate.DateTime;
                // A non-zero value is a month count taken from the radio group. For example, 3
                // gives a range from today minus three months up to today. A value of 0 ("Custom
                // Dates") keeps the two date editors. The dates fill {1} and {2} as yyyy-MM-dd.
                if ((int)rgRestrictDates.EditValue != 0)
                {
                    start = DateTime.Today.AddMonths(-(int)rgRestrictDates.EditValue);
                    end = DateTime.Today;
                }

                sql = string.Format(sql, fieldList, start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"));
            }

            // re-read the data given our sql query
            dataSet = DatabaseUtils.OpenQuery(sql);
            dataTable = dataSet.Tables[0];
            // Both SQL files must return an Introduced1 column. Its value is copied into
            // Introduced for every row before the song data is set up.
            foreach (DataRow row in dataTable.Rows)
            {
                row["Introduced"] = row["Introduced1"];
            }
            SongManagerForm.InitializeSongData(dataTable);
        }

        /// <summary>
        /// Turns sort captions into ORDER BY expressions. Title and Author pass through unchanged.
        /// Times Used breaks ties by the most recent use.
        /// </summary>
        protected override void FixupSortField(ref string sortField)
        {
            switch (sortField)
            {
                case "Song #":
                    sortField = "SongNr";
                    break;
                case "Times Used":
                    sortField = "TimesUsed desc, LastUsed desc";
                    break;
                case "Last Used":
                    sortField = "LastUsed desc";
                    break;
                case "User 1":
                    sortField = "User1";
                    break;
                case "Introduced":
                    sortField = "Introduced desc";
                    break;
            }
        }

        /// <summary>
        /// Keys missing from the template fall back to defaults. The start date becomes
        /// DateTime.MinValue, the end date DateTime.MaxValue, and Months becomes 12, which is "Last
        /// Year". The handler is called directly so the enabled states match the loaded values even
        /// when Checked did not change and raised no event.
        /// </summary>
        protected override void ReadReportTemplate(ReportTemplate template)
        {
            base.ReadReportTemplate(template);
            if (template.Properties.ContainsKey("UseDate"))
            {
                ceRestrictByDate.Checked = template.Properties["UseDate"].ToString() == "True";
            }
            else
            {
                ceRestrictByDate.Checked = false;
            }
            deStartDate.DateTime = template.Properties.ContainsKey("BeginDate") ? DateTime.Parse(template.Properties["BeginDate"].ToString()) : DateTime.MinValue;
            deEndDate.DateTime = template.Properties.ContainsKey("EndDate") ? DateTime.Parse(template.Properties["EndDate"].ToString()) : DateTime.MaxValue;
            rgRestrictDates.EditValue = template.Properties.ContainsKey("Months") ? Convert.ToInt32(template.Properties["Months"]) : 12;
            ceRestrictByDate_CheckedChanged(null, null);
        }

        /// <summary>
        /// Stores typed values, such as a bool, DateTime and int. They turn into text only when the
        /// template is written with SaveToIni.
        /// </summary>
        protected override void SaveReportTemplate(ReportTemplate template)
        {
            base.SaveReportTemplate(template);
            if (!template.Properties.ContainsKey("UseDate"))
                template.Properties.Add("UseDate", ceRestrictByDate.Checked);
            else
                template.Properties["UseDate"] = ceRestrictByDate.Checked;
            if (!template.Properties.ContainsKey("BeginDate"))
                template.Properties.Add("BeginDate", deStartDate.DateTime);
            else
                template.Properties["BeginDate"] = deStartDate.DateTime;
            if (!template.Properties.ContainsKey("EndDate"))
                template.Properties.Add("EndDate", deEndDate.DateTime);
            else
                template.Properties["EndDate"] = deEndDate.DateTime;
            if (!template.Properties.ContainsKey("Months"))
                template.Properties.Add("Months", (int)rgRestrictDates.EditValue);
            else
                template.Properties["Months"] = (int)rgRestrictDates.EditValue;
        }

        /// <summary>
        /// Disabling the check box also disables the date editors, through the radio group handler.
        /// </summary>
        private void ceRestrictByDate_CheckedChanged(object sender, EventArgs e)
        {
            rgRestrictDates.Enabled = ceRestrictByDate.Checked;
            rgRestrictDates_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Index 4 is the "Custom Dates" item. Only that choice, with the restriction turned on,
        /// lets the user edit the dates.
        /// </summary>
        private void rgRestrictDates_SelectedIndexChanged(object sender, EventArgs e)
        {
            deStartDate.Enabled = (ceRestrictByDate.Checked && rgRestrictDates.SelectedIndex == 4);
            deEndDate.Enabled = (ceRestrictByDate.Checked && rgRestrictDates.SelectedIndex == 4);
        }

        /// <summary>
        /// Resets the date options to the same state the constructor sets up.
        /// </summary>
        protected override void ClearReportFields()
        {
            base.ClearReportFields();
            ceRestrictByDate.Checked = false;
            deStartDate.DateTime = DateTime.Today.AddYears(-1);
            deEndDate.DateTime = DateTime.Today;
            ceRestrictByDate_CheckedChanged(null, null);
        }

        protected override void SetReportMarginsAndFonts(BaseReport2 rpt, bool landscape)
        {
            // Orientation is set on the margins object after it is assigned from the shared song
            // report setup.
            rpt.ReportMargins = WAGlobal.SongReportSetup.Margins;
            rpt.ReportMargins.Orientation = landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            rpt.HeaderFont = WAGlobal.SongReportSetup.Caption;
            rpt.ItemFont = WAGlobal.SongReportSetup.Items;
            rpt.DateFields.Add("LastUsed");
        }

        /// <summary>
        /// Adds the default report templates unless they are already present
        /// </summary>
        protected override void ReadDefaultReports()
        {
            // Treats a template titled "All Active Songs" as proof that the defaults are already
            // loaded. If none is found, it loads the sections "Song Reports1" and "Song Reports2"
            // from the defaults INI.
            foreach (var t in Templates)
            {
                if (t.Title == "All Active Songs") return;
            }
            // Otherwise, create report templates from defaults file
            var ini = new IniFile(Global.DefaultsINIPathName);
            for (var i = 1; i <= 2; ++i)
            {
                // create a report template from the ini file
                var t = new ReportTemplate();
                t.LoadFromIni(ini, "Song Reports" + i);
                Templates.Add(t);
                ceReportTemplates.Properties.Items.Add(t.Name);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio group item values are month counts, with 0 meaning "Custom Dates".
        /// RecreateReportDataset uses these values directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.deStartDate = new DevExpress.XtraEditors.DateEdit();
            this.deEndDate = new DevExpress.XtraEditors.DateEdit();
            this.gcRestrictByDate = new DevExpress.XtraEditors.GroupControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.ceRestrictByDate = new DevExpress.XtraEditors.CheckEdit();
            this.rgRestrictDates = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();

            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tpAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSortOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReportTemplates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcRestrictByDate)).BeginInit();
            this.gcRestrictByDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceRestrictByDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgRestrictDates.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.gcRestrictByDate);
            this.tpAdvanced.Size = new System.Drawing.Size(537, 380);
            // 
            // deStartDate
            // 
            this.deStartDate.EditValue = null;
            this.deStartDate.Location = new System.Drawing.Point(88, 150);
            this.deStartDate.Name = "deStartDate";
            this.deStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deStartDate.Size = new System.Drawing.Size(100, 20);
            this.deStartDate.TabIndex = 3;
            // 
            // deEndDate
            // 
            this.deEndDate.EditValue = null;
            this.deEndDate.Location = new System.Drawing.Point(88, 176);
            this.deEndDate.Name = "deEndDate";
            this.deEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deEndDate.Size = new System.Drawing.Size(100, 20);
            this.deEndDate.TabIndex = 5;
            // 
            // gcRestrictByDate
            // 
            this.gcRestrictByDate.Controls.Add(this.labelControl9);
            this.gcRestrictByDate.Controls.Add(this.labelControl8);
            this.gcRestrictByDate.Controls.Add(this.ceRestrictByDate);
            this.gcRestrictByDate.Controls.Add(this.rgRestrictDates);
            this.gcRestrictByDate.Controls.Add(this.deEndDate);
            this.gcRestrictByDate.Controls.Add(this.deStartDate);
            this.gcRestrictByDate.Location = new System.Drawing.Point(8, 16);
            this.gcRestrictByDate.Name = "gcRestrictByDate";
            this.gcRestrictByDate.Size = new System.Drawing.Size(475, 249);
            this.gcRestrictByDate.TabIndex = 0;
            this.gcRestrictByDate.Text = "Restrict By Set Date";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(10, 179);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(44, 13);
            this.labelControl9.TabIndex = 4;
            this.labelControl9.Text = "End Date";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(10, 153);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(50, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Start Date";
            // 
            // ceRestrictByDate
            // 
            this.ceRestrictByDate.Location = new System.Drawing.Point(8, 24);
            this.ceRestrictByDate.Name = "ceRestrictByDate";
            this.ceRestrictByDate.Properties.Caption = "Restrict report to songs used between dates below:";
            this.ceRestrictByDate.Size = new System.Drawing.Size(311, 18);
            this.ceRestrictByDate.TabIndex = 0;
            this.ceRestrictByDate.CheckedChanged += new System.EventHandler(this.ceRestrictByDate_CheckedChanged);
            // 
            // rgRestrictDates
            // 
            this.rgRestrictDates.Location = new System.Drawing.Point(10, 48);
            this.rgRestrictDates.Name = "rgRestrictDates";
            this.rgRestrictDates.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Last Month"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Last Three Months"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(12, "Last Year"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(24, "Last Two Years"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Custom Dates")});
            this.rgRestrictDates.Size = new System.Drawing.Size(281, 96);
            this.rgRestrictDates.TabIndex = 1;
            this.rgRestrictDates.SelectedIndexChanged += new System.EventHandler(this.rgRestrictDates_SelectedIndexChanged);
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(54, 95);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(44, 13);
            this.labelControl7.TabIndex = 3;
            this.labelControl7.Text = "End Date";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(54, 69);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(50, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Start Date";
            // 
            // SongReportSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(545, 408);
            this.Name = "SongReportSetupForm";
            this.Text = "Song Reports";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tpAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceSortOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReportTemplates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcRestrictByDate)).EndInit();
            this.gcRestrictByDate.ResumeLayout(false);
            this.gcRestrictByDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceRestrictByDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgRestrictDates.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
