// Stand-in for the GrapeCity ActiveReports WinForms viewer: shows the document's pages at a zoom,
// one page, continuous or several at once, with a (hidden) toolbar whose page box the program hooks.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.Viewer.Common.Model
{
    public enum ViewType { SinglePage, Multipage, Continuous }
}

namespace GrapeCity.ActiveReports.Viewer.Win
{
    using GrapeCity.Viewer.Common.Model;

    public class ZoomChangedEventArgs : EventArgs
    {
        public ZoomChangedEventArgs(float zoom) { Zoom = zoom; }
        public float Zoom { get; private set; }
    }
    public delegate void ZoomChangedEventHandler(object sender, ZoomChangedEventArgs e);

    public class ViewerToolbar
    {
        internal ViewerToolbar()
        {
            ToolStrip = new ToolStrip();
            // Item 21 is the current page box, as in the full viewer's toolbar.
            for (int i = 0; i < 21; i++) ToolStrip.Items.Add(new ToolStripSeparator());
            ToolStrip.Items.Add(new ToolStripTextBox("txtCurrentPage"));
        }
        public ToolStrip ToolStrip { get; private set; }
    }

    public class SidebarPanel
    {
        public ContextMenu ContextMenu { get; set; }
        public int Width { get; set; } = 200;
        public bool Visible { get; set; }
    }

    public class ViewerSidebar
    {
        public SidebarPanel ParametersPanel { get; } = new SidebarPanel();
        public SidebarPanel SearchPanel { get; } = new SidebarPanel();
        public SidebarPanel ThumbnailsPanel { get; } = new SidebarPanel();
        public SidebarPanel TocPanel { get; } = new SidebarPanel();
        public int Width { get; set; } = 200;
        public bool Visible { get; set; }
    }

    /// <summary>Zoom -1 fits the page width, -2 the whole page; otherwise it is a factor (1 = 100%).</summary>
    public class Viewer : ScrollableControl
    {
        private SectionDocument document;
        private float zoom = 1f;
        private int currentPage = 1;
        private ViewType viewType = ViewType.SinglePage;
        private const float Gap = 0.2f;
        public Viewer()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
            Toolbar = new ViewerToolbar();
            var box = (ToolStripTextBox)Toolbar.ToolStrip.Items[21];
            box.KeyDown += (s, e) => { int p; if (e.KeyCode == Keys.Enter && int.TryParse(box.Text, out p)) CurrentPage = p; };
        }
        public ViewerToolbar Toolbar { get; private set; }
        public ViewerSidebar Sidebar { get; } = new ViewerSidebar();
        public int PreviewPages { get; set; }
        public int MultiplePageRows { get; set; } = 1;
        public int MultiplePageCols { get; set; } = 1;
        public event ZoomChangedEventHandler ZoomChanged;

        public SectionDocument Document
        {
            get { return document; }
            set { document = value; currentPage = 1; UpdateLayout(); }
        }
        public float Zoom
        {
            get { return zoom; }
            set
            {
                if (Math.Abs(zoom - value) < 0.0001f) return;
                zoom = value;
                UpdateLayout();
                ZoomChanged?.Invoke(this, new ZoomChangedEventArgs(zoom));
            }
        }
        public ViewType ViewType { get { return viewType; } set { viewType = value; UpdateLayout(); } }
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                int count = document == null ? 0 : document.Pages.Count;
                currentPage = Math.Max(count == 0 ? 0 : 1, Math.Min(count, value));
                ((ToolStripTextBox)Toolbar.ToolStrip.Items[21]).Text = currentPage.ToString();
                if (viewType == ViewType.Continuous) AutoScrollPosition = new Point(0, (int)(Math.Max(0, currentPage - 1) * (PageSize().Height + Gap) * Dpi * EffectiveZoom()));
                Invalidate();
            }
        }
        private float Dpi { get { using (var g = CreateGraphics()) return g.DpiX; } }
        private SizeF PageSize()
        {
            if (document == null || document.Pages.Count == 0) return new SizeF(8.5f, 11f);
            var p = document.Pages[0];
            return new SizeF(p.Width, p.Height);
        }
        private int Cols { get { return viewType == ViewType.Multipage ? Math.Max(1, MultiplePageCols) : 1; } }
        private int Rows { get { return viewType == ViewType.Multipage ? Math.Max(1, MultiplePageRows) : 1; } }
        private float EffectiveZoom()
        {
            SizeF size = PageSize();
            float dpi = Dpi;
            if (zoom == -1f) return Math.Max(0.05f, (ClientSize.Width / dpi - Gap * (Cols + 1)) / (size.Width * Cols));
            if (zoom == -2f)
                return Math.Max(0.05f, Math.Min((ClientSize.Width / dpi - Gap * (Cols + 1)) / (size.Width * Cols), (ClientSize.Height / dpi - Gap * (Rows + 1)) / (size.Height * Rows)));
            return zoom > 0 ? zoom : 1f;
        }
        private void UpdateLayout()
        {
            if (!IsHandleCreated) return;
            SizeF size = PageSize();
            float z = EffectiveZoom();
            int pages = document == null ? 0 : document.Pages.Count;
            int rows = viewType == ViewType.Continuous ? Math.Max(1, pages) : Rows;
            AutoScrollMinSize = new Size((int)((size.Width * Cols + Gap * (Cols + 1)) * Dpi * z), (int)((size.Height * rows + Gap * (rows + 1)) * Dpi * z));
            Invalidate();
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); UpdateLayout(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateLayout(); }
        public override void Refresh() { UpdateLayout(); base.Refresh(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (document == null || document.Pages.Count == 0) return;
            SizeF size = PageSize();
            float z = EffectiveZoom();
            var g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            g.PageUnit = GraphicsUnit.Inch;
            g.PageScale = z;
            int first = viewType == ViewType.Continuous ? 0 : Math.Max(0, currentPage - 1);
            int count = viewType == ViewType.Continuous ? document.Pages.Count : Rows * Cols;
            for (int i = 0; i < count && first + i < document.Pages.Count; i++)
            {
                int col = viewType == ViewType.Continuous ? 0 : i % Cols;
                int row = viewType == ViewType.Continuous ? i : i / Cols;
                float x = Gap + col * (size.Width + Gap), y = Gap + row * (size.Height + Gap);
                var state = g.Save();
                g.TranslateTransform(x, y);
                g.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
                document.Pages[first + i].Render(g);
                g.PageUnit = GraphicsUnit.Inch;
                g.PageScale = z;
                g.Restore(state);
            }
        }

        /// <summary>Asks for a text and moves to the first page that draws it.</summary>
        public void ShowFindDialog()
        {
            if (document == null) return;
            string text = Prompt("Find what:");
            if (string.IsNullOrEmpty(text)) return;
            for (int p = 0; p < document.Pages.Count; p++)
                foreach (var item in document.Pages[(currentPage + p) % document.Pages.Count].Items)
                {
                    var t = item as TextItem;
                    if (t != null && t.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        CurrentPage = (currentPage + p) % document.Pages.Count + 1;
                        return;
                    }
                }
            MessageBox.Show("The text was not found.", "Find");
        }

        private string Prompt(string caption)
        {
            using (var f = new Form { Text = "Find", Width = 320, Height = 120, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var label = new Label { Text = caption, Left = 8, Top = 10, AutoSize = true };
                var box = new TextBox { Left = 80, Top = 8, Width = 220 };
                var ok = new Button { Text = "Find", DialogResult = DialogResult.OK, Left = 144, Top = 40 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 224, Top = 40 };
                f.Controls.AddRange(new Control[] { label, box, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                return f.ShowDialog(this) == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
