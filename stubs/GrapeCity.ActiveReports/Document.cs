// Stand-in for GrapeCity ActiveReports' section document: pages that record drawing calls in inches
// and replay them on any System.Drawing surface (screen, printer, bitmap).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Document.Section
{
    public enum TextAlignment { Left, Center, Right, Justify }

    public class Margins
    {
        public Margins() { }
        public Margins(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    /// <summary>One recorded drawing call (all measures in inches).</summary>
    public abstract class PageItem
    {
        internal abstract void Render(Graphics g);
    }

    public class TextItem : PageItem
    {
        public string Text; public RectangleF Bounds; public Font Font; public Color Color; public TextAlignment Alignment;
        /// <summary>
        /// Draws in device pixels at the place the inches map to (g's page unit is inches): libgdiplus lays out no
        /// text in inches.
        /// </summary>
        internal override void Render(Graphics g)
        {
            var corners = new[] { new PointF(Bounds.Left, Bounds.Top), new PointF(Bounds.Right, Bounds.Bottom) };
            using (var world = g.Transform) world.TransformPoints(corners);
            float sx = g.DpiX * g.PageScale, sy = g.DpiY * g.PageScale;
            var state = g.Save();
            g.ResetTransform();
            g.PageUnit = GraphicsUnit.Pixel;
            g.PageScale = 1f;
            using (var font = new Font(Font.FontFamily, Font.SizeInPoints / 72f * sy, Font.Style, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(Color))
            using (var format = Page.CreateFormat(Alignment))
                g.DrawString(Text, font, brush, new RectangleF(corners[0].X * sx, corners[0].Y * sy, (corners[1].X - corners[0].X) * sx, (corners[1].Y - corners[0].Y) * sy), format);
            g.Restore(state);
        }
    }

    public class LineItem : PageItem
    {
        public PointF From, To; public Color Color; public float PenWidth;
        internal override void Render(Graphics g)
        {
            using (var pen = new Pen(Color, Math.Max(PenWidth, 1f) / 72f)) g.DrawLine(pen, From, To);
        }
    }

    public class EllipseItem : PageItem
    {
        public RectangleF Bounds; public Color Color; public Color Fill; public float PenWidth;
        internal override void Render(Graphics g)
        {
            if (Fill.A != 0) using (var brush = new SolidBrush(Fill)) g.FillEllipse(brush, Bounds);
            using (var pen = new Pen(Color, Math.Max(PenWidth, 1f) / 72f)) g.DrawEllipse(pen, Bounds);
        }
    }

    public class RectangleItem : PageItem
    {
        public RectangleF Bounds; public Color Color; public Color Fill; public float PenWidth;
        internal override void Render(Graphics g)
        {
            if (Fill.A != 0) using (var brush = new SolidBrush(Fill)) g.FillRectangle(brush, Bounds);
            using (var pen = new Pen(Color, Math.Max(PenWidth, 1f) / 72f)) g.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
        }
    }

    public class ImageItem : PageItem
    {
        public Image Image; public RectangleF Bounds;
        internal override void Render(Graphics g) { if (Image != null) g.DrawImage(Image, Bounds); }
    }

    /// <summary>A report page drawn by hand: the pen settings (Font, ForeColor, BackColor, TextAlignment,
    /// PenWidth) apply to the calls that follow them.</summary>
    public class Page : IDisposable
    {
        private static readonly Bitmap measureBitmap = new Bitmap(1, 1);
        public Page()
        {
            Font = new Font("Arial", 10f);
            ForeColor = Color.Black;
            BackColor = Color.Transparent;
            Margins = new Margins(1f, 1f, 1f, 1f);
            Width = 8.5f;
            Height = 11f;
            PenWidth = 1f;
        }
        public List<PageItem> Items { get; } = new List<PageItem>();
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public float PenWidth { get; set; }
        public Margins Margins { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int Units { get; set; }

        public void DrawText(string text, float x, float y, float width, float height)
        {
            Items.Add(new TextItem { Text = text ?? "", Bounds = new RectangleF(x, y, width, height), Font = Font, Color = ForeColor, Alignment = TextAlignment });
        }
        public void DrawText(string text, RectangleF bounds) { DrawText(text, bounds.X, bounds.Y, bounds.Width, bounds.Height); }
        public void DrawLine(float x1, float y1, float x2, float y2)
        {
            Items.Add(new LineItem { From = new PointF(x1, y1), To = new PointF(x2, y2), Color = ForeColor, PenWidth = PenWidth });
        }
        public void DrawEllipse(float x, float y, float width, float height)
        {
            Items.Add(new EllipseItem { Bounds = new RectangleF(x, y, width, height), Color = ForeColor, Fill = BackColor, PenWidth = PenWidth });
        }
        public void DrawRect(float x, float y, float width, float height)
        {
            Items.Add(new RectangleItem { Bounds = new RectangleF(x, y, width, height), Color = ForeColor, Fill = BackColor, PenWidth = PenWidth });
        }
        public void DrawImage(Image image, float x, float y, float width, float height)
        {
            Items.Add(new ImageItem { Image = image, Bounds = new RectangleF(x, y, width, height) });
        }

        /// <summary>Size in inches of the text on one line in the current font (measured in pixels: libgdiplus measures
        /// nothing in inches).</summary>
        public SizeF MeasureText(string text)
        {
            lock (measureBitmap)
                using (var g = Graphics.FromImage(measureBitmap))
                using (var f = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces })
                {
                    SizeF s = g.MeasureString(string.IsNullOrEmpty(text) ? " " : text, Font, PointF.Empty, f);
                    return new SizeF(string.IsNullOrEmpty(text) ? 0 : s.Width / g.DpiX, Font.GetHeight(g.DpiY) / g.DpiY);
                }
        }

        /// <summary>Size in inches of the text wrapped to the width.</summary>
        public SizeF MeasureParagraphHeight(string text, float width)
        {
            lock (measureBitmap)
                using (var g = Graphics.FromImage(measureBitmap))
                {
                    SizeF s = g.MeasureString(text ?? "", Font, new SizeF(width * g.DpiX, float.MaxValue));
                    return new SizeF(width, s.Height / g.DpiY);
                }
        }

        internal static StringFormat CreateFormat(TextAlignment alignment)
        {
            var f = new StringFormat();
            f.Alignment = alignment == TextAlignment.Center ? StringAlignment.Center : alignment == TextAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            f.Trimming = StringTrimming.None;
            return f;
        }

        /// <summary>Draws the page on g, whose unit is set to inches here.</summary>
        public void Render(Graphics g)
        {
            var state = g.Save();
            g.PageUnit = GraphicsUnit.Inch;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            if (BackColor.A != 0) using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, 0, 0, Width, Height);
            foreach (var item in Items) item.Render(g);
            g.Restore(state);
        }

        /// <summary>The page as a bitmap at the given resolution.</summary>
        public Bitmap ToBitmap(float dpi)
        {
            var bmp = new Bitmap(Math.Max(1, (int)(Width * dpi)), Math.Max(1, (int)(Height * dpi)));
            bmp.SetResolution(dpi, dpi);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                Render(g);
            }
            return bmp;
        }

        public void Dispose() { Items.Clear(); }
    }

    public class PagesCollection : IEnumerable<Page>
    {
        private readonly List<Page> pages = new List<Page>();
        public int Count { get { return pages.Count; } }
        public Page this[int index] { get { return pages[index]; } }
        public void Add(Page page) { pages.Add(page); }
        public void Insert(int index, Page page) { pages.Insert(index, page); }
        public void RemoveAt(int index) { pages.RemoveAt(index); }
        public void Clear() { pages.Clear(); }
        public IEnumerator<Page> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return pages.GetEnumerator(); }
    }
}

namespace GrapeCity.ActiveReports.Document
{
    using GrapeCity.ActiveReports.Document.Section;

    public class SectionDocument : IDisposable
    {
        public string Name { get; set; } = "";
        public PagesCollection Pages { get; } = new PagesCollection();
        public PageSettings PrinterSettings { get; set; }

        public bool Print() { return Print(true, true); }
        public bool Print(bool showPrintDialog, bool showPrintProgressDialog) { return Print(showPrintDialog, showPrintProgressDialog, false); }
        /// <summary>Prints the pages; with showPrintDialog the printer dialog comes first.</summary>
        public bool Print(bool showPrintDialog, bool showPrintProgressDialog, bool usePrintingThread)
        {
            if (Pages.Count == 0) return false;
            using (var doc = CreatePrintDocument())
            {
                if (showPrintDialog)
                    using (var dlg = new PrintDialog { Document = doc, AllowSomePages = true, UseEXDialog = true })
                        if (dlg.ShowDialog() != DialogResult.OK) return false;
                doc.Print();
            }
            return true;
        }

        public PrintDocument CreatePrintDocument()
        {
            int index = 0;
            var doc = new PrintDocument { DocumentName = Name };
            doc.BeginPrint += (s, e) => index = doc.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Max(0, doc.PrinterSettings.FromPage - 1) : 0;
            doc.PrintPage += (s, e) =>
            {
                var g = e.Graphics;
                g.PageUnit = GraphicsUnit.Inch;
                Pages[index].Render(g);
                index++;
                int last = doc.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Min(Pages.Count, doc.PrinterSettings.ToPage) : Pages.Count;
                e.HasMorePages = index < last;
            };
            return doc;
        }

        public void Dispose() { Pages.Clear(); }
    }
}
