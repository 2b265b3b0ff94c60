namespace WA
{
	partial class WorshipTeamManagerForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorshipTeamManagerForm));
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.teTeamName = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.btnEmailAll = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeleteMember = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddMember = new DevExpress.XtraEditors.SimpleButton();
			this.gridTeamMembers = new DevExpress.XtraGrid.GridControl();
			this.gvTeamMember = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTeamMembers = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rileTeamMember = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teTeamName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridTeamMembers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTeamMember)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rileTeamMember)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.teTeamName);
			this.panelControl1.Controls.Add(this.label1);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 31);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(660, 56);
			this.panelControl1.TabIndex = 2;
			// 
			// teTeamName
			// 
			this.teTeamName.Location = new System.Drawing.Point(83, 18);
			this.teTeamName.Name = "teTeamName";
			this.teTeamName.Size = new System.Drawing.Size(253, 20);
			this.teTeamName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Team Name";
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.btnEmailAll);
			this.panelControl2.Controls.Add(this.btnDeleteMember);
			this.panelControl2.Controls.Add(this.btnAddMember);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl2.Location = new System.Drawing.Point(0, 432);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(660, 52);
			this.panelControl2.TabIndex = 3;
			// 
			// btnEmailAll
			// 
			this.btnEmailAll.Location = new System.Drawing.Point(172, 17);
			this.btnEmailAll.Name = "btnEmailAll";
			this.btnEmailAll.Size = new System.Drawing.Size(75, 23);
			this.btnEmailAll.TabIndex = 2;
			this.btnEmailAll.Text = "Email All";
			this.btnEmailAll.ToolTip = "Email everyone on this team";
			this.btnEmailAll.Click += new System.EventHandler(this.btnEmailAllClick);
			// 
			// btnDeleteMember
			// 
			this.btnDeleteMember.Location = new System.Drawing.Point(91, 17);
			this.btnDeleteMember.Name = "btnDeleteMember";
			this.btnDeleteMember.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteMember.TabIndex = 1;
			this.btnDeleteMember.Text = "Delete";
			this.btnDeleteMember.ToolTip = "Delete the currently selected member from this team";
			this.btnDeleteMember.Click += new System.EventHandler(this.btnDeleteMemberClick);
			// 
			// btnAddMember
			// 
			this.btnAddMember.Location = new System.Drawing.Point(10, 17);
			this.btnAddMember.Name = "btnAddMember";
			this.btnAddMember.Size = new System.Drawing.Size(75, 23);
			this.btnAddMember.TabIndex = 0;
			this.btnAddMember.Text = "Add Member";
			this.btnAddMember.ToolTip = "Add a new member to this team";
			this.btnAddMember.Click += new System.EventHandler(this.btnAddMemberClick);
			// 
			// gridTeamMembers
			// 
			this.gridTeamMembers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTeamMembers.Location = new System.Drawing.Point(0, 87);
			this.gridTeamMembers.MainView = this.gvTeamMember;
			this.gridTeamMembers.Name = "gridTeamMembers";
			this.gridTeamMembers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rileTeamMember});
			this.gridTeamMembers.Size = new System.Drawing.Size(660, 345);
			this.gridTeamMembers.TabIndex = 4;
			this.gridTeamMembers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTeamMember});
			// 
			// gvTeamMember
			// 
			this.gvTeamMember.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTeamMembers});
			this.gvTeamMember.GridControl = this.gridTeamMembers;
			this.gvTeamMember.Name = "gvTeamMember";
			this.gvTeamMember.OptionsCustomization.AllowColumnMoving = false;
			this.gvTeamMember.OptionsCustomization.AllowColumnResizing = false;
			this.gvTeamMember.OptionsCustomization.AllowFilter = false;
			this.gvTeamMember.OptionsCustomization.AllowGroup = false;
			this.gvTeamMember.OptionsCustomization.AllowSort = false;
			this.gvTeamMember.OptionsMenu.EnableColumnMenu = false;
			this.gvTeamMember.OptionsView.ShowGroupPanel = false;
			this.gvTeamMember.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTeamMembers, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// colTeamMembers
			// 
			this.colTeamMembers.Caption = "Team Members";
			this.colTeamMembers.ColumnEdit = this.rileTeamMember;
			this.colTeamMembers.FieldName = "MemberID";
			this.colTeamMembers.Name = "colTeamMembers";
			this.colTeamMembers.Visible = true;
			this.colTeamMembers.VisibleIndex = 0;
			// 
			// rileTeamMember
			// 
			this.rileTeamMember.AutoHeight = false;
			this.rileTeamMember.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.rileTeamMember.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", 200, "Name2")});
			this.rileTeamMember.DisplayMember = "FullName";
			this.rileTeamMember.Name = "rileTeamMember";
			this.rileTeamMember.NullText = "";
			this.rileTeamMember.ShowHeader = false;
			this.rileTeamMember.ValueMember = "MemberID";
			// 
			// WorshipTeamManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(660, 484);
			this.Controls.Add(this.gridTeamMembers);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.MinimumSize = new System.Drawing.Size(350, 520);
			this.Name = "WorshipTeamManagerForm";
			this.Text = "Worship Team Manager";
			this.Controls.SetChildIndex(this.panelControl1, 0);
			this.Controls.SetChildIndex(this.panelControl2, 0);
			this.Controls.SetChildIndex(this.gridTeamMembers, 0);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teTeamName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridTeamMembers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTeamMember)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rileTeamMember)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.TextEdit teTeamName;
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraGrid.GridControl gridTeamMembers;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTeamMember;
		private DevExpress.XtraEditors.SimpleButton btnEmailAll;
		private DevExpress.XtraEditors.SimpleButton btnDeleteMember;
		private DevExpress.XtraEditors.SimpleButton btnAddMember;
		private DevExpress.XtraGrid.Columns.GridColumn colTeamMembers;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileTeamMember;
	}
}
