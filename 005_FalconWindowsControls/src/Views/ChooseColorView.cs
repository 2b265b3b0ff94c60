using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The drawing colours by their DXF number, each shown in its colour.
    /// </summary>
    public class ChooseColorView : UserControl, IChooseColorView
    {
        private ListBox ColorsLB;

        public ChooseColorView()
        {
            InitializeComponent();
            foreach (var color in CADColors.Instance.Colors) ColorsLB.Items.Add(color);
        }

        public CADColor SelectedColor
        {
            get { return ColorsLB.SelectedItem as CADColor; }
            set { ColorsLB.SelectedItem = value == null ? null : ColorsLB.Items.Cast<CADColor>().FirstOrDefault(x => x.DxfNumber == value.DxfNumber); }
        }

        public string Title
        {
            get { return "Choose Color"; }
        }

        public bool ValidateView()
        {
            return SelectedColor != null;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var color = (CADColor)ColorsLB.Items[e.Index];
            e.DrawBackground();
            using (var brush = new SolidBrush(color.DisplayColor)) e.Graphics.FillRectangle(brush, e.Bounds.X + 2, e.Bounds.Y + 2, 40, e.Bounds.Height - 4);
            e.Graphics.DrawString(color.DxfNumber, e.Font, SystemBrushes.ControlText, e.Bounds.X + 50, e.Bounds.Y + 2);
            e.DrawFocusRectangle();
        }

        private void InitializeComponent()
        {
            this.ColorsLB = new ListBox { Name = "ColorsLB", Dock = DockStyle.Fill, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 18 };
            this.ColorsLB.DrawItem += this.OnDrawItem;
            this.SuspendLayout();
            this.Name = "ChooseColorView";
            this.Size = new Size(300, 330);
            this.Controls.Add(this.ColorsLB);
            this.ResumeLayout(false);
        }
    }
}
