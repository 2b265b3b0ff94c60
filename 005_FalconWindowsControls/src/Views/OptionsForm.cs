using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Chooses the laser connection and the linear unit; typing a custom setting name and pressing Add
    /// hands it to the presenter.
    /// </summary>
    public class OptionsForm : Form, IOptionsScreen
    {
        private Label LaserST;
        private ComboBox LaserCB;
        private Label UnitST;
        private ComboBox UnitCB;
        private Label CustomST;
        private TextBox CustomET;
        private Button AddCustomPB;
        private Button OKPB;

        public OptionsForm()
        {
            InitializeComponent();
            Name = "OptionsForm";
        }

        public List<string> AvailableLaserConnections { get; set; }
        public string CurrentLaserConnection { get; set; }
        public List<string> AvailableLinearUnits { get; set; }
        public string CurrentLinearUnit { get; set; }
        public Action<string> AddCustomSetting { get; set; }

        public void ShowView()
        {
            LaserCB.Items.Clear();
            AvailableLaserConnections.ForEach(x => LaserCB.Items.Add(x));
            LaserCB.SelectedItem = CurrentLaserConnection;
            UnitCB.Items.Clear();
            AvailableLinearUnits.ForEach(x => UnitCB.Items.Add(x));
            UnitCB.SelectedItem = CurrentLinearUnit;
            ShowDialog();
        }

        private void OKPB_Click(object sender, EventArgs e)
        {
            if (LaserCB.SelectedItem != null) CurrentLaserConnection = (string)LaserCB.SelectedItem;
            if (UnitCB.SelectedItem != null) CurrentLinearUnit = (string)UnitCB.SelectedItem;
            DialogResult = DialogResult.OK;
        }

        private void AddCustomPB_Click(object sender, EventArgs e)
        {
            if (AddCustomSetting != null && !string.IsNullOrEmpty(CustomET.Text)) AddCustomSetting(CustomET.Text.Trim());
            CustomET.Text = string.Empty;
        }

        private void InitializeComponent()
        {
            this.LaserST = new Label { Name = "LaserST", Text = "Laser Connection:", Location = new Point(12, 15), Size = new Size(110, 20) };
            this.LaserCB = new ComboBox { Name = "LaserCB", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Size = new Size(220, 21) };
            this.UnitST = new Label { Name = "UnitST", Text = "Linear Units:", Location = new Point(12, 45), Size = new Size(110, 20) };
            this.UnitCB = new ComboBox { Name = "UnitCB", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 42), Size = new Size(220, 21) };
            this.CustomST = new Label { Name = "CustomST", Text = "Custom Setting:", Location = new Point(12, 75), Size = new Size(110, 20) };
            this.CustomET = new TextBox { Name = "CustomET", Location = new Point(130, 72), Size = new Size(140, 20) };
            this.AddCustomPB = new Button { Name = "AddCustomPB", Text = "Add", Location = new Point(275, 70), Size = new Size(75, 23) };
            this.OKPB = new Button { Name = "OKPB", Text = "OK", Location = new Point(275, 110), Size = new Size(75, 23) };
            this.AddCustomPB.Click += this.AddCustomPB_Click;
            this.OKPB.Click += this.OKPB_Click;
            this.SuspendLayout();
            this.Text = "Options";
            this.AcceptButton = this.OKPB;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(365, 145);
            this.Controls.AddRange(new Control[] { LaserST, LaserCB, UnitST, UnitCB, CustomST, CustomET, AddCustomPB, OKPB });
            this.ResumeLayout(false);
        }
    }
}
