/*
 * Edits worship teams stored in WA5Team, one row per team keyed by a Guid, and for the selected
 * team a grid of its member rows from WA5TemMem. The member column shows the full names of active
 * members but stores their MemberID. CreateSecondaryDatasets must run before HandlePositionChange,
 * because it creates daTeamMembers, which HandlePositionChange uses to load the current team's
 * members.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ALROREN.Shared;
using System.Data.Common;
using System.Data;

namespace WA
{
	public partial class WorshipTeamManagerForm : BaseManagerForm
	{
		public WorshipTeamManagerForm()
		{
			InitializeComponent();

			selectCommand = "select * from WA5Team order by TeamName";
			primaryKey = "TeamID";
			findColumn = "TeamName";
			tableName = "WA5Team";
            HelpID = 380;

            FirstActiveControl = teTeamName;
		}

		protected override void UpdateButtons()
		{
			base.UpdateButtons();

			// Email All needs a selected team (Position is -1 when there is none), no edit in
			// progress, and at least one member row, so a team with zero members leaves it
			// disabled.
			btnEmailAll.Enabled = (!Editing && bindingSource.Position != -1 && dsTeamMembers.Tables[0].Rows.Count > 0);
		}

		private readonly DataSet dsAllMembers = new DataSet();
		private readonly DataSet dsTeamMembers = new DataSet();
		private DbDataAdapter daTeamMembers;

		protected override void InitializeData()
		{
			base.InitializeData();

			DatabaseUtils.UpdateColumn(dataTable,"TEAMNAME","Team Name",false);
            DatabaseUtils.UpdateColumn(dataTable, "NOTES", "Notes", true);

            // Each new team gets its key as soon as the row is created, so member rows can copy
            // its TeamID before the team has been saved.
            dataTable.TableNewRow += (sender, args) => {
                args.Row[primaryKey] = Guid.NewGuid();
            };

        }

		protected override void CreateSecondaryDatasets()
		{
			string cmd = "select MemberID, FullName from WA5Member where Active=1 order by FullName";
			DatabaseUtils.FillDataSet(dsAllMembers, cmd);
			DevExHelper.ConfigureLookup(rileTeamMember, dsAllMembers, "FullName", "MemberID");

			daTeamMembers = DatabaseUtils.CreateDetailDataAdapter(dsTeamMembers, "select * from WA5TemMem");

            // Each new member row gets its own key and the TeamID of currentRow, which ties it to
            // the team on screen; this depends on currentRow being set when the row is added.
            dsTeamMembers.Tables[0].TableNewRow += (sender, args) => {
                args.Row["TeamMemID"] = Guid.NewGuid();
                args.Row["TeamID"] = currentRow["TeamID"];
            };

            gridTeamMembers.DataMember = dsTeamMembers.Tables[0].TableName;
			gridTeamMembers.DataSource = dsTeamMembers;
		}

		protected override void CreateBindings()
		{
			teTeamName.DataBindings.Add("EditValue",bindingSource,"TeamName");
		}

		private Guid currentTeamID;
		protected override void HandlePositionChange()
		{
			// The cast requires TeamID to hold a Guid.
			currentTeamID = (Guid)currentRow["TeamID"];

			// Loads only the member rows whose TeamID matches the current team.
			DatabaseUtils.FillDataSet(daTeamMembers, dsTeamMembers, string.Format("select * from WA5TemMem where TeamID='{0}'", currentTeamID));
		}

		protected override void DeleteDetailRecords()
		{
			DeleteAllInDataset(dsTeamMembers);
		}

		protected override void PostSecondaryDataSets()
		{
			PostDataAdapter(daTeamMembers, dsTeamMembers, "WA5TemMem");
		}

		private void btnAddMemberClick(object sender, EventArgs e)
		{
			gvTeamMember.AddNewRow();
			ActiveControl = gridTeamMembers;
		}

		private void btnDeleteMemberClick(object sender, EventArgs e)
		{
			// Only the focused grid row is removed, and only after the user confirms.
			if (CAMessageBox.DisplayConfirm("Are you sure you want to delete this team member?")) {
				EditValueModified();
				gvTeamMember.DeleteRow(gvTeamMember.FocusedRowHandle);
			}
		}

		private void btnEmailAllClick(object sender, EventArgs e)
		{
			// The left join supplies email and name columns from WA5Member for each of the team's
			// member rows, rows without an email are left out, and the result is sorted by full
			// name.
			string cmd =
				"SELECT Email, FName as FirstName, LName as LastName, FullName FROM WA5TemMem as TM LEFT JOIN WA5Member as M ON (M.MemberID = TM.MemberID) " +
				string.Format("WHERE (TM.TeamID = '{0}') AND (Email IS NOT NULL) ", currentRow["TeamID"]) +
				"ORDER BY FullName";

			EmailForm.EmailAll(cmd);
		}
	}
}
