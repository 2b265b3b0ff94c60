using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Shows this machine's key and the keys entered so far; a new key is handed to the presenter,
    /// which checks it.
    /// </summary>
    public class SetLicenseKeysView : UserControl, ISetLicenseKeysView
    {
        private Label MachineKeyST;
        private TextBox MachineKeyET;
        private Label ExistingST;
        private ListBox ExistingLB;
        private Label KeyST;
        private TextBox KeyET;
        private Button EnterPB;

        public SetLicenseKeysView()
        {
            InitializeComponent();
        }

        public string MachineKey
        {
            set { MachineKeyET.Text = value; }
        }

        public List<string> ExistingKeys
        {
            set
            {
                ExistingLB.Items.Clear();
                value.ForEach(x => ExistingLB.Items.Add(x));
            }
        }

        public event EventHandler<EnterKeyEventHandler> KeyEntered;

        private void EnterPB_Click(object sender, EventArgs e)
        {
            KeyEntered?.Invoke(this, new EnterKeyEventHandler { Key = KeyET.Text.Trim() });
            KeyET.Text = string.Empty;
        }

        private void InitializeComponent()
        {
            this.MachineKeyST = new Label { Name = "MachineKeyST", Text = "Machine Key:", Location = new Point(12, 15), Size = new Size(90, 20) };
            this.MachineKeyET = new TextBox { Name = "MachineKeyET", ReadOnly = true, Location = new Point(110, 12), Size = new Size(420, 20) };
            this.ExistingST = new Label { Name = "ExistingST", Text = "Entered Keys:", Location = new Point(12, 45), Size = new Size(90, 20) };
            this.ExistingLB = new ListBox { Name = "ExistingLB", Location = new Point(110, 42), Size = new Size(420, 150) };
            this.KeyST = new Label { Name = "KeyST", Text = "New Key:", Location = new Point(12, 205), Size = new Size(90, 20) };
            this.KeyET = new TextBox { Name = "KeyET", Location = new Point(110, 202), Size = new Size(340, 20) };
            this.EnterPB = new Button { Name = "EnterPB", Text = "Enter", Location = new Point(455, 200), Size = new Size(75, 23) };
            this.EnterPB.Click += this.EnterPB_Click;
            this.SuspendLayout();
            this.Name = "SetLicenseKeysView";
            this.Size = new Size(545, 335);
            this.Controls.AddRange(new Control[] { MachineKeyST, MachineKeyET, ExistingST, ExistingLB, KeyST, KeyET, EnterPB });
            this.ResumeLayout(false);
        }
    }
}
