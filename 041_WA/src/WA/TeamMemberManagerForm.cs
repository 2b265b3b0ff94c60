using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;

namespace WA
{
	/// <summary>Manager of the team members (WA5Member): names, role, e-mail and phone of each.</summary>
	public class TeamMemberManagerForm : BaseManagerForm
	{
		private readonly TextEdit teFullName = new TextEdit();
		private readonly TextEdit teFirstName = new TextEdit();
		private readonly TextEdit teLastName = new TextEdit();
		private readonly TextEdit tePriRole = new TextEdit();
		private readonly TextEdit teEmail = new TextEdit();
		private readonly TextEdit tePhone = new TextEdit();
		private readonly CheckEdit ceActive = new CheckEdit();

		public TeamMemberManagerForm()
		{
			Text = "Team Member Manager";
			// The main window reopens the managers by this name.
			Name = "TeamMemberManagerForm";
			var panel = new PanelControl { Dock = DockStyle.Fill };
			AddField(panel, "Name", teFullName, 0);
			AddField(panel, "First name", teFirstName, 1);
			AddField(panel, "Last name", teLastName, 2);
			AddField(panel, "Role", tePriRole, 3);
			AddField(panel, "E-mail", teEmail, 4);
			AddField(panel, "Phone", tePhone, 5);
			ceActive.Properties.Caption = "Active";
			ceActive.Location = new Point(100, 16 + 6 * 28);
			panel.Controls.Add(ceActive);
			Controls.Add(panel);
			panel.BringToFront();

			selectCommand = "select * from WA5Member order by FullName";
			primaryKey = "MemberID";
			findColumn = "FullName";
			tableName = "WA5Member";
			FirstActiveControl = teFullName;
		}

		private static void AddField(Control parent, string caption, Control editor, int row)
		{
			parent.Controls.Add(new LabelControl { Text = caption, Location = new Point(16, 19 + row * 28) });
			editor.Location = new Point(100, 16 + row * 28);
			editor.Width = 300;
			parent.Controls.Add(editor);
		}

		/// <summary>Captions and hidden flags of the member table's columns, for this form and the team report.</summary>
		public static void InitializeWorshipTeamMember(DataTable table)
		{
			DatabaseUtils.UpdateColumn(table, "MemberID", "MemberID", true);
			DatabaseUtils.UpdateColumn(table, "FullName", "Name", false);
			DatabaseUtils.UpdateColumn(table, "FName", "First Name", false);
			DatabaseUtils.UpdateColumn(table, "LName", "Last Name", false);
			DatabaseUtils.UpdateColumn(table, "PriRole", "Role", false);
			DatabaseUtils.UpdateColumn(table, "Email", "E-mail", false);
			DatabaseUtils.UpdateColumn(table, "Phone", "Phone", false);
			DatabaseUtils.UpdateColumn(table, "Active", "Active", false);
		}

		protected override void InitializeData()
		{
			base.InitializeData();
			InitializeWorshipTeamMember(dataTable);
			dataTable.TableNewRow += (sender, args) =>
			{
				args.Row[primaryKey] = Guid.NewGuid();
				args.Row["Active"] = true;
			};
		}

		protected override void BeforePost()
		{
			// A member entered without a name gets the full name the 5.5 update gives: first and last name.
			if (teFullName.Text.Trim() == "")
				teFullName.Text = (teFirstName.Text + " " + teLastName.Text).Trim();
		}

		protected override void CreateBindings()
		{
			Bind(teFullName, "FullName");
			Bind(teFirstName, "FName");
			Bind(teLastName, "LName");
			Bind(tePriRole, "PriRole");
			Bind(teEmail, "Email");
			Bind(tePhone, "Phone");
			if (dataTable.Columns.Contains("Active"))
				ceActive.DataBindings.Add("EditValue", bindingSource, "Active");
		}

		private void Bind(Control editor, string column)
		{
			if (dataTable.Columns.Contains(column))
				editor.DataBindings.Add("EditValue", bindingSource, column);
		}
	}
}
