/*
 * Sets up worship team reports over WA5Member. It registers the two sort choices and opens a
 * schema, which TeamMemberManagerForm.InitializeWorshipTeamMember adjusts before the field list is
 * built. RecreateReportDataset then queries only the columns not flagged as hidden. Margins and
 * fonts come from WAGlobal.TeamReportSetup. Default templates are read from the defaults file
 * unless a template titled "Active Team Members" is already loaded.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;

using ALROREN.Shared;

namespace WA
{
    public partial class WorshipTeamReportSetup : BaseReportSetup {
		private readonly WAGlobal WAGlobal = WAGlobal.Instance;

        public WorshipTeamReportSetup()
        {
            InitializeComponent();
            HelpID = 350;
        }

        protected override void InitializeDatabase()
        {
            iniSectionName = "Worship Team Reports";
            setupPageNr = 5;

			ceSortOrder.Properties.Items.Add("Full Name");
			ceSortOrder.Properties.Items.Add("Birth Date");
            ceSortOrder.Text = "Full Name";

            Schema = DatabaseUtils.OpenSchema("select * from WA5Member M");
            TeamMemberManagerForm.InitializeWorshipTeamMember(Schema.Tables[0]);

            CreateFieldListFromSchema(Schema);

            base.InitializeDatabase();
        }

        protected override void RecreateReportDataset()
        {
            fieldList = "";
            foreach (DataColumn column in Schema.Tables[0].Columns) {
                // Unboxing to bool requires every column to carry a boolean "Hidden" extended
                // property; a missing one throws here.
                if (!(bool)column.ExtendedProperties["Hidden"]) {
                    tlAllFields.AppendNode(new object[] {column.Caption,column.ColumnName},-1);
                    // Commas go only between names, so FullName then BirthDate gives
                    // "FullName,BirthDate".
                    if (fieldList != "") fieldList += ",";
                    fieldList += column.ColumnName;
                }
            }

            dataSet = DatabaseUtils.OpenQuery("select " + fieldList + " from WA5Member M");
            dataTable = dataSet.Tables[0];
        }

        protected override void FixupSortField(ref string sortField)
        {
            // Captions other than the two listed pass through unchanged.
            switch (sortField) {
                case "Full Name":
                    sortField = "FullName";
                    break;

                case "Birth Date":
                    sortField = "BirthDate";
                    break;
            }
        }

		protected override void SetReportMarginsAndFonts(BaseReport2 rpt, bool landscape)
		{
			rpt.ReportMargins = WAGlobal.TeamReportSetup.Margins;
			// Landscape gives orientation 1 and portrait gives 0.
			rpt.ReportMargins.Orientation = landscape ? 1 : 0;

			rpt.HeaderFont = WAGlobal.TeamReportSetup.Caption;
			rpt.ItemFont = WAGlobal.TeamReportSetup.Items;
		}

        protected override void ReadDefaultReports()
        {
            foreach (ReportTemplate template in Templates) {
                // Returning early when this title is already present keeps the defaults from being
                // added a second time.
                if (template.Title == "Active Team Members") return;
            }

            IniFile ini = new IniFile(Global.DefaultsINIPathName);

            // With both bounds at 1, only the section "Worship Team Reports1" is read.
            for (int i = 1; i <= 1; i++) {
                ReportTemplate template = new ReportTemplate();
                template.LoadFromIni(ini, "Worship Team Reports" + i);
                Templates.Add(template);

                ceReportTemplates.Properties.Items.Add(template.Name);
            }
        }
    }
}
