using System;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Name, colour and dash of a new or edited layer; the colour is chosen through the presenter.
    /// </summary>
    public class AddLayerView : UserControl, IAddLayerView
    {
        private Label NameST;
        private TextBox NameET;
        private Button ColorPB;
        private CheckBox DashedCB;
        private ViewLayer _layer;

        public AddLayerView()
        {
            InitializeComponent();
        }

        public ViewLayer NewLayer
        {
            get
            {
                _layer.Name = NameET.Text.Trim();
                _layer.Dashed = DashedCB.Checked;
                return _layer;
            }
            set
            {
                _layer = value;
                NameET.Text = _layer.Name;
                DashedCB.Checked = _layer.Dashed;
                RefreshColor();
            }
        }

        public event EventHandler ChooseColor;

        public void RefreshColor()
        {
            ColorPB.BackColor = _layer.DrawColor;
            ColorPB.Text = _layer.DXFColorCode;
        }

        public string Title
        {
            get { return "Layer"; }
        }

        public bool ValidateView()
        {
            return !string.IsNullOrWhiteSpace(NameET.Text);
        }

        private void InitializeComponent()
        {
            this.NameST = new Label { Name = "NameST", Text = "Layer Name:", Location = new Point(12, 15), Size = new Size(80, 20) };
            this.NameET = new TextBox { Name = "NameET", Location = new Point(100, 12), Size = new Size(250, 20) };
            this.ColorPB = new Button { Name = "ColorPB", Location = new Point(100, 42), Size = new Size(100, 23) };
            this.ColorPB.Click += (s, e) => ChooseColor?.Invoke(this, EventArgs.Empty);
            this.DashedCB = new CheckBox { Name = "DashedCB", Text = "Dashed", Location = new Point(100, 72), Size = new Size(100, 20) };
            this.SuspendLayout();
            this.Name = "AddLayerView";
            this.Size = new Size(400, 120);
            this.Controls.AddRange(new Control[] { NameST, NameET, ColorPB, DashedCB });
            this.ResumeLayout(false);
        }
    }
}
