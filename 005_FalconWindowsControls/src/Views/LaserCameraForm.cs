using System;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Device;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Tool window for a laser with a camera: the live picture with its crosshair (a click aims the
    /// laser there), nudge and fast-move arrows, zoom, jog and brightness levels, flip and save picture.
    /// </summary>
    public class LaserCameraForm : Form, ILaserControlCameraDevice
    {
        private PictureBox CameraPB;
        private Panel ControlsPanel;
        private NumericUpDown ZoomUD;
        private NumericUpDown JogUD;
        private NumericUpDown BrightnessUD;
        private CheckBox FastCB;
        private CheckBox FlipCB;
        private Button SavePB;
        private Button TakeMeasurementPB;
        private bool _loading;

        public LaserCameraForm()
        {
            InitializeComponent();
            Name = "LaserCameraForm";
        }

        public event EventHandler<NudgeEventArgs> Nudge;
        public event EventHandler<NudgeEventArgs> FastMove;
        public event EventHandler LaserControlClosed;
        public event EventHandler SaveImage;
        public event EventHandler<ZoomJogLevelChanged> ZoomChanged;
        public event EventHandler<BrightnessLevelChanged> BrightnessChanged;
        public event EventHandler<ZoomJogLevelChanged> JogChanged;
        public event EventHandler<ImageClicked> ImageClicked;
        public event EventHandler<LaserCameraFlipClicked> FlipClicked;

        public bool Flipped
        {
            get { return FlipCB.Checked; }
            set
            {
                _loading = true;
                FlipCB.Checked = value;
                _loading = false;
            }
        }

        /// <summary>
        /// Shows the picture with a red crosshair drawn at the given pixel.
        /// </summary>
        public void SetCameraImage(Image image, Point crosshair)
        {
            if (IsDisposed || image == null) return;
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetCameraImage(image, crosshair)));
                return;
            }
            var shown = new Bitmap(image);
            using (var g = Graphics.FromImage(shown))
            using (var pen = new Pen(Color.Red, 2))
            {
                g.DrawLine(pen, crosshair.X - 15, crosshair.Y, crosshair.X + 15, crosshair.Y);
                g.DrawLine(pen, crosshair.X, crosshair.Y - 15, crosshair.X, crosshair.Y + 15);
            }
            var old = CameraPB.Image;
            CameraPB.Image = shown;
            old?.Dispose();
        }

        public void ShowControl()
        {
            if (InvokeRequired) { BeginInvoke((Action)ShowControl); return; }
            Show();
            BringToFront();
        }

        public void SetVisibility(bool visibility)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)(() => SetVisibility(visibility)));
            else Visible = visibility;
        }

        public void CloseView()
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)Close);
            else Close();
        }

        public void HideView()
        {
            SetVisibility(false);
        }

        public void DisableTakeMeasurement()
        {
            TakeMeasurementPB.Enabled = false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            LaserControlClosed?.Invoke(this, EventArgs.Empty);
            base.OnFormClosed(e);
        }

        private void Move(NudgeDirection direction)
        {
            var args = new NudgeEventArgs(direction);
            if (FastCB.Checked) FastMove?.Invoke(this, args);
            else Nudge?.Invoke(this, args);
        }

        /// <summary>
        /// A click on the zoomed picture is turned back into a pixel of the camera image.
        /// </summary>
        private void CameraPB_MouseClick(object sender, MouseEventArgs e)
        {
            var image = CameraPB.Image;
            if (image == null) return;
            var scale = Math.Min((double)CameraPB.Width / image.Width, (double)CameraPB.Height / image.Height);
            var left = (CameraPB.Width - image.Width * scale) / 2;
            var top = (CameraPB.Height - image.Height * scale) / 2;
            var x = (int)((e.X - left) / scale);
            var y = (int)((e.Y - top) / scale);
            if (x < 0 || y < 0 || x >= image.Width || y >= image.Height) return;
            ImageClicked?.Invoke(this, new ImageClicked(new Point(x, y)));
        }

        private Button Arrow(string text, NudgeDirection direction, int x, int y)
        {
            var button = new Button { Name = direction + "PB", Text = text, Location = new Point(x, y), Size = new Size(40, 30) };
            button.Click += (s, e) => Move(direction);
            ControlsPanel.Controls.Add(button);
            return button;
        }

        private NumericUpDown Level(string name, string label, int y, int max)
        {
            ControlsPanel.Controls.Add(new Label { Text = label, Location = new Point(140, y + 2), Size = new Size(70, 20) });
            var box = new NumericUpDown { Name = name, Minimum = 1, Maximum = max, Value = 1, Location = new Point(210, y), Size = new Size(50, 20) };
            ControlsPanel.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.CameraPB = new PictureBox { Name = "CameraPB", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
            this.CameraPB.MouseClick += this.CameraPB_MouseClick;
            this.ControlsPanel = new Panel { Name = "ControlsPanel", Dock = DockStyle.Bottom, Height = 110 };
            this.SuspendLayout();
            Arrow("^", NudgeDirection.Up, 45, 5);
            Arrow("<", NudgeDirection.Left, 5, 38);
            Arrow(">", NudgeDirection.Right, 85, 38);
            Arrow("v", NudgeDirection.Down, 45, 71);
            this.ZoomUD = Level("ZoomUD", "Zoom", 5, 4);
            this.JogUD = Level("JogUD", "Jog", 32, 10);
            this.BrightnessUD = Level("BrightnessUD", "Brightness", 59, 10);
            this.ZoomUD.ValueChanged += (s, e) => ZoomChanged?.Invoke(this, new ZoomJogLevelChanged((int)ZoomUD.Value));
            this.JogUD.ValueChanged += (s, e) => JogChanged?.Invoke(this, new ZoomJogLevelChanged((int)JogUD.Value));
            this.BrightnessUD.ValueChanged += (s, e) => BrightnessChanged?.Invoke(this, new BrightnessLevelChanged((int)BrightnessUD.Value));
            this.FastCB = new CheckBox { Name = "FastCB", Text = "Fast", Location = new Point(140, 86), Size = new Size(60, 20) };
            this.FlipCB = new CheckBox { Name = "FlipCB", Text = "Flip", Location = new Point(205, 86), Size = new Size(60, 20) };
            this.FlipCB.CheckedChanged += (s, e) => { if (!_loading) FlipClicked?.Invoke(this, new LaserCameraFlipClicked(FlipCB.Checked)); };
            this.SavePB = new Button { Name = "SavePB", Text = "Save Picture", Location = new Point(275, 5), Size = new Size(110, 30) };
            this.SavePB.Click += (s, e) => SaveImage?.Invoke(this, EventArgs.Empty);
            this.TakeMeasurementPB = new Button { Name = "TakeMeasurementPB", Text = "Take Measurement", Location = new Point(275, 40), Size = new Size(110, 30) };
            this.TakeMeasurementPB.Click += (s, e) => Falcon.Core.Engine.DomainEvents.Raise(new Falcon.Core.Events.TakeMeasurementEvent());
            this.ControlsPanel.Controls.AddRange(new Control[] { FastCB, FlipCB, SavePB, TakeMeasurementPB });
            this.Text = "Laser Camera";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(400, 420);
            this.Controls.Add(this.CameraPB);
            this.Controls.Add(this.ControlsPanel);
            this.ResumeLayout(false);
        }
    }
}
