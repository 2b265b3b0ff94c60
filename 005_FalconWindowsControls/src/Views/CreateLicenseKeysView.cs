using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Takes a machine key and lists the keys the presenter makes for it.
    /// </summary>
    public class CreateLicenseKeysView : UserControl, ICreateLicenseKeysView
    {
        private Label MachineKeyST;
        private TextBox MachineKeyET;
        private Button CreatePB;
        private ListView KeysLV;

        public CreateLicenseKeysView()
        {
            InitializeComponent();
        }

        public event EventHandler<CreateKeysEventHandler> CreateKey;

        public List<AvailableKey> Keys
        {
            set
            {
                KeysLV.Items.Clear();
                foreach (var key in value)
                    KeysLV.Items.Add(new ListViewItem(new[] { key.Name, key.Key }));
            }
        }

        private void CreatePB_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(MachineKeyET.Text))
                CreateKey?.Invoke(this, new CreateKeysEventHandler { MachineKey = MachineKeyET.Text.Trim() });
        }

        private void InitializeComponent()
        {
            this.MachineKeyST = new Label { Name = "MachineKeyST", Text = "Machine Key:", Location = new Point(12, 15), Size = new Size(90, 20) };
            this.MachineKeyET = new TextBox { Name = "MachineKeyET", Location = new Point(110, 12), Size = new Size(340, 20) };
            this.CreatePB = new Button { Name = "CreatePB", Text = "Create", Location = new Point(455, 10), Size = new Size(75, 23) };
            this.CreatePB.Click += this.CreatePB_Click;
            this.KeysLV = new ListView { Name = "KeysLV", View = View.Details, FullRowSelect = true, Location = new Point(12, 42), Size = new Size(520, 285), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right };
            this.KeysLV.Columns.Add("Profile", 220);
            this.KeysLV.Columns.Add("Key", 290);
            this.SuspendLayout();
            this.Name = "CreateLicenseKeysView";
            this.Size = new Size(545, 335);
            this.Controls.AddRange(new Control[] { MachineKeyST, MachineKeyET, CreatePB, KeysLV });
            this.ResumeLayout(false);
        }
    }
}
