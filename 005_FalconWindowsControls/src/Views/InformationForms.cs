using System;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// A dialog of text with a picture and a Close button, the base of the information windows.
    /// </summary>
    public class InformationForm : Form
    {
        protected PictureBox PicturePB;
        protected TextBox InformationET;
        private Button ClosePB;

        public InformationForm()
        {
            InitializeComponent();
        }

        public string Information => InformationET.Text;

        private void InitializeComponent()
        {
            this.PicturePB = new PictureBox { Name = "PicturePB", Dock = DockStyle.Left, Width = 180, SizeMode = PictureBoxSizeMode.Zoom };
            this.InformationET = new TextBox { Name = "InformationET", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            this.ClosePB = new Button { Name = "ClosePB", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            this.SuspendLayout();
            this.AcceptButton = this.ClosePB;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(520, 300);
            this.Controls.Add(this.InformationET);
            this.Controls.Add(this.PicturePB);
            this.Controls.Add(this.ClosePB);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The product, its maker, version and copyright.
    /// </summary>
    public class AboutForm : InformationForm, IAboutScreen
    {
        private readonly IProvideWhiteLabeling _whiteLabeling;
        private readonly IProvideVersionInformation _versionInformation;

        public AboutForm(IProvideWhiteLabeling whiteLabeling, IProvideVersionInformation versionInformation)
        {
            _whiteLabeling = whiteLabeling;
            _versionInformation = versionInformation;
            Name = "AboutForm";
        }

        public void ShowView()
        {
            Text = "About " + _whiteLabeling.ApplicationTitle;
            PicturePB.Image = _whiteLabeling.AboutImage;
            InformationET.Text = string.Join(Environment.NewLine, _whiteLabeling.ApplicationTitle, "Version " + _versionInformation.VersionNumber,
                _whiteLabeling.CompanyName, _whiteLabeling.CopyrightInformation, string.Empty, _whiteLabeling.ProductDescription);
            ShowDialog();
        }
    }

    /// <summary>
    /// Where the change log of this version is published.
    /// </summary>
    public class ChangeLogViewerForm : InformationForm, IChangeLogViewer
    {
        private readonly IProvideWhiteLabeling _whiteLabeling;
        private readonly IProvideVersionInformation _versionInformation;

        public ChangeLogViewerForm(IProvideWhiteLabeling whiteLabeling, IProvideVersionInformation versionInformation)
        {
            _whiteLabeling = whiteLabeling;
            _versionInformation = versionInformation;
            Name = "ChangeLogViewerForm";
        }

        public void ShowView()
        {
            Text = "Change Log";
            PicturePB.Visible = false;
            InformationET.Text = string.Format("{0} version {1}{2}The changes of each version are listed at {3}", _whiteLabeling.ApplicationTitle, _versionInformation.VersionNumber, Environment.NewLine, _whiteLabeling.ChangeLogURL);
            ShowDialog();
        }
    }

    /// <summary>
    /// Explains how a plane is set: three measured points on the surface, not in one line.
    /// </summary>
    public class SetPlaneExampleForm : InformationForm, ISetPlaneExample
    {
        public SetPlaneExampleForm()
        {
            Name = "SetPlaneExampleForm";
        }

        public void ShowView()
        {
            Text = "Set Plane";
            PicturePB.Image = DrawExample();
            InformationET.Text = "To set a plane, measure three points on the surface (a wall, the floor or the ceiling)." + Environment.NewLine +
                                 "Spread the points apart and do not put all three in one line.";
            ShowDialog();
        }

        private static Image DrawExample()
        {
            var image = new Bitmap(180, 180);
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                g.FillPolygon(Brushes.LightSteelBlue, new[] { new Point(20, 140), new Point(100, 160), new Point(160, 60), new Point(80, 40) });
                foreach (var p in new[] { new Point(45, 120), new Point(110, 130), new Point(95, 65) })
                    g.FillEllipse(Brushes.Red, p.X - 5, p.Y - 5, 10, 10);
            }
            return image;
        }
    }
}
