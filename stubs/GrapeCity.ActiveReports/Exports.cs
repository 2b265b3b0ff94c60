// Stand-in for the GrapeCity ActiveReports section exports: each writes a real file from the
// document's pages (PDF through iTextSharp.LGPLv2.Core, the others written here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export
{
    /// <summary>The text of the pages as lines: items on about the same baseline join into one line.</summary>
    internal static class PageText
    {
        internal static List<List<TextItem>> Lines(Page page)
        {
            var texts = page.Items.OfType<TextItem>().Where(t => t.Text.Length > 0).OrderBy(t => t.Bounds.Y).ThenBy(t => t.Bounds.X).ToList();
            var lines = new List<List<TextItem>>();
            foreach (var t in texts)
            {
                var last = lines.Count == 0 ? null : lines[lines.Count - 1];
                if (last != null && Math.Abs(last[0].Bounds.Y - t.Bounds.Y) < 0.05f) last.Add(t);
                else lines.Add(new List<TextItem> { t });
            }
            foreach (var l in lines) l.Sort((a, b) => a.Bounds.X.CompareTo(b.Bounds.X));
            return lines;
        }
        internal static string Html(string s) { return System.Net.WebUtility.HtmlEncode(s); }
    }
}

namespace GrapeCity.ActiveReports.Export.Tweaks
{
    public enum ExcelExport { Native, Compatible }
}

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
    public enum ImageQuality { Lowest, Medium, Highest }

    public class PdfExportOptions
    {
        public string Application { get; set; }
        public string Author { get; set; }
        public string Title { get; set; }
        public string Keywords { get; set; }
        public string Subject { get; set; }
    }

    public class PdfExport : System.ComponentModel.Component
    {
        public PdfExportOptions Options { get; } = new PdfExportOptions();
        public ImageQuality ImageQuality { get; set; }

        /// <summary>Writes each page's text, lines and shapes as PDF drawing (points, origin at the top).</summary>
        public void Export(SectionDocument document, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Create))
                Export(document, stream);
        }

        public void Export(SectionDocument document, Stream stream)
        {
            var first = document.Pages.Count > 0 ? document.Pages[0] : new Page();
            var pdf = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(first.Width * 72f, first.Height * 72f), 0, 0, 0, 0);
            var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, stream);
            writer.CloseStream = false;
            pdf.AddTitle(Options.Title ?? document.Name);
            if (!string.IsNullOrEmpty(Options.Author)) pdf.AddAuthor(Options.Author);
            if (!string.IsNullOrEmpty(Options.Subject)) pdf.AddSubject(Options.Subject);
            if (!string.IsNullOrEmpty(Options.Keywords)) pdf.AddKeywords(Options.Keywords);
            if (!string.IsNullOrEmpty(Options.Application)) pdf.AddCreator(Options.Application);
            pdf.Open();
            var fonts = new Dictionary<string, iTextSharp.text.pdf.BaseFont>();
            bool firstPage = true;
            foreach (var page in document.Pages)
            {
                pdf.SetPageSize(new iTextSharp.text.Rectangle(page.Width * 72f, page.Height * 72f));
                if (!firstPage) pdf.NewPage();
                firstPage = false;
                var cb = writer.DirectContent;
                float h = page.Height * 72f;
                cb.SetLiteral(" ");
                foreach (var item in page.Items) Write(cb, item, h, fonts);
            }
            if (document.Pages.Count == 0) { pdf.NewPage(); writer.DirectContent.SetLiteral(" "); }
            pdf.Close();
        }

        private static void Write(iTextSharp.text.pdf.PdfContentByte cb, PageItem item, float h, Dictionary<string, iTextSharp.text.pdf.BaseFont> fonts)
        {
            var text = item as TextItem;
            if (text != null)
            {
                var bf = BaseFontFor(text.Font, fonts);
                float size = text.Font.SizeInPoints;
                cb.SetRgbColorFill(text.Color.R, text.Color.G, text.Color.B);
                float baseline = h - text.Bounds.Y * 72f - size;
                float x = text.Bounds.X * 72f;
                int align = iTextSharp.text.Element.ALIGN_LEFT;
                if (text.Alignment == TextAlignment.Center) { x += text.Bounds.Width * 36f; align = iTextSharp.text.Element.ALIGN_CENTER; }
                else if (text.Alignment == TextAlignment.Right) { x += text.Bounds.Width * 72f; align = iTextSharp.text.Element.ALIGN_RIGHT; }
                foreach (var line in text.Text.Replace("\r\n", "\n").Split('\n'))
                {
                    cb.BeginText();
                    cb.SetFontAndSize(bf, size);
                    cb.ShowTextAligned(align, line, x, baseline, 0);
                    cb.EndText();
                    baseline -= size * 1.15f;
                }
                return;
            }
            var lineItem = item as LineItem;
            if (lineItem != null)
            {
                cb.SetRgbColorStroke(lineItem.Color.R, lineItem.Color.G, lineItem.Color.B);
                cb.SetLineWidth(Math.Max(0.5f, lineItem.PenWidth));
                cb.MoveTo(lineItem.From.X * 72f, h - lineItem.From.Y * 72f);
                cb.LineTo(lineItem.To.X * 72f, h - lineItem.To.Y * 72f);
                cb.Stroke();
                return;
            }
            var ellipse = item as EllipseItem;
            if (ellipse != null)
            {
                var b = ellipse.Bounds;
                cb.SetRgbColorStroke(ellipse.Color.R, ellipse.Color.G, ellipse.Color.B);
                cb.SetLineWidth(Math.Max(0.5f, ellipse.PenWidth));
                cb.Ellipse(b.Left * 72f, h - b.Bottom * 72f, b.Right * 72f, h - b.Top * 72f);
                if (ellipse.Fill.A != 0) { cb.SetRgbColorFill(ellipse.Fill.R, ellipse.Fill.G, ellipse.Fill.B); cb.FillStroke(); }
                else cb.Stroke();
                return;
            }
            var rect = item as RectangleItem;
            if (rect != null)
            {
                var b = rect.Bounds;
                cb.SetRgbColorStroke(rect.Color.R, rect.Color.G, rect.Color.B);
                cb.Rectangle(b.Left * 72f, h - b.Bottom * 72f, b.Width * 72f, b.Height * 72f);
                if (rect.Fill.A != 0) { cb.SetRgbColorFill(rect.Fill.R, rect.Fill.G, rect.Fill.B); cb.FillStroke(); }
                else cb.Stroke();
            }
        }

        private static iTextSharp.text.pdf.BaseFont BaseFontFor(Font font, Dictionary<string, iTextSharp.text.pdf.BaseFont> fonts)
        {
            string family = font.FontFamily.Name.ToLowerInvariant();
            bool bold = font.Bold, italic = font.Italic;
            string name;
            if (family.Contains("courier") || family.Contains("mono"))
                name = bold && italic ? iTextSharp.text.pdf.BaseFont.COURIER_BOLDOBLIQUE : bold ? iTextSharp.text.pdf.BaseFont.COURIER_BOLD : italic ? iTextSharp.text.pdf.BaseFont.COURIER_OBLIQUE : iTextSharp.text.pdf.BaseFont.COURIER;
            else if (family.Contains("times") || family.Contains("serif") && !family.Contains("sans"))
                name = bold && italic ? iTextSharp.text.pdf.BaseFont.TIMES_BOLDITALIC : bold ? iTextSharp.text.pdf.BaseFont.TIMES_BOLD : italic ? iTextSharp.text.pdf.BaseFont.TIMES_ITALIC : iTextSharp.text.pdf.BaseFont.TIMES_ROMAN;
            else
                name = bold && italic ? iTextSharp.text.pdf.BaseFont.HELVETICA_BOLDOBLIQUE : bold ? iTextSharp.text.pdf.BaseFont.HELVETICA_BOLD : italic ? iTextSharp.text.pdf.BaseFont.HELVETICA_OBLIQUE : iTextSharp.text.pdf.BaseFont.HELVETICA;
            iTextSharp.text.pdf.BaseFont bf;
            if (!fonts.TryGetValue(name, out bf))
                fonts[name] = bf = iTextSharp.text.pdf.BaseFont.CreateFont(name, iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
            return bf;
        }
    }
}

namespace GrapeCity.ActiveReports.Export.Html.Section
{
    using GrapeCity.ActiveReports.Export;
    public enum HtmlCharacterSet { Unicode, UTF8, Ascii }

    /// <summary>Each page as a block of absolutely placed text.</summary>
    public class HtmlExport : System.ComponentModel.Component
    {
        public bool MultiPage { get; set; }
        public string Title { get; set; }
        public HtmlCharacterSet CharacterSet { get; set; }
        public void Export(SectionDocument document, string filePath)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + PageText.Html(Title ?? document.Name) + "</title></head><body style=\"background:#ccc\">");
            foreach (var page in document.Pages)
            {
                sb.AppendFormat("<div style=\"position:relative;background:#fff;margin:12px auto;width:{0}in;height:{1}in\">", page.Width, page.Height).AppendLine();
                foreach (var t in page.Items.OfType<TextItem>())
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                        "<div style=\"position:absolute;left:{0}in;top:{1}in;width:{2}in;font-family:'{3}';font-size:{4}pt;font-weight:{5};font-style:{6};color:#{7:X2}{8:X2}{9:X2};text-align:{10};white-space:pre\">{11}</div>",
                        t.Bounds.X, t.Bounds.Y, t.Bounds.Width, t.Font.FontFamily.Name, t.Font.SizeInPoints, t.Font.Bold ? "bold" : "normal", t.Font.Italic ? "italic" : "normal",
                        t.Color.R, t.Color.G, t.Color.B, t.Alignment.ToString().ToLowerInvariant(), PageText.Html(t.Text)).AppendLine();
                sb.AppendLine("</div>");
            }
            sb.AppendLine("</body></html>");
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
        }
    }
}

namespace GrapeCity.ActiveReports.Export.Xml.Section
{
    using GrapeCity.ActiveReports.Export;

    /// <summary>The text of the pages, one line a line, the parts of a line separated by TextDelimiter.</summary>
    public class TextExport : System.ComponentModel.Component
    {
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public string TextDelimiter { get; set; } = ",";
        public bool SuppressEmptyLines { get; set; } = true;
        public void Export(SectionDocument document, string filePath)
        {
            var sb = new StringBuilder();
            foreach (var page in document.Pages)
                foreach (var line in PageText.Lines(page))
                    sb.AppendLine(string.Join(TextDelimiter, line.Select(t => Quote(t.Text))));
            File.WriteAllText(filePath, sb.ToString(), Encoding ?? Encoding.UTF8);
        }
        private string Quote(string s)
        {
            return s.IndexOfAny((TextDelimiter + "\"\r\n").ToCharArray()) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }
    }
}

namespace GrapeCity.ActiveReports.Export.Excel.Section
{
    using GrapeCity.ActiveReports.Export;

    /// <summary>A SpreadsheetML workbook (opened by Excel as .xls): one row a text line, one cell a text part.</summary>
    public class XlsExport : System.ComponentModel.Component
    {
        public bool DisplayGridLines { get; set; } = true;
        public GrapeCity.ActiveReports.Export.Tweaks.ExcelExport Tweak { get; set; }
        public void Export(SectionDocument document, string filePath)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\"?><?mso-application progid=\"Excel.Sheet\"?>");
            sb.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"" + PageText.Html(string.IsNullOrEmpty(document.Name) ? "Report" : document.Name.Length > 31 ? document.Name.Substring(0, 31) : document.Name) + "\"><Table>");
            foreach (var page in document.Pages)
                foreach (var line in PageText.Lines(page))
                {
                    sb.Append("<Row>");
                    foreach (var t in line) sb.Append("<Cell><Data ss:Type=\"String\">" + PageText.Html(t.Text) + "</Data></Cell>");
                    sb.AppendLine("</Row>");
                }
            sb.AppendLine("</Table>" + (DisplayGridLines ? "" : "<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\"><DoNotDisplayGridlines/></WorksheetOptions>") + "</Worksheet></Workbook>");
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
        }
    }
}

namespace GrapeCity.ActiveReports.Export.Word.Section
{
    using GrapeCity.ActiveReports.Export;

    /// <summary>An RTF file with the pages' text lines, bold/italic/size kept, a page break between pages.</summary>
    public class RtfExport : System.ComponentModel.Component
    {
        public bool EnableShapes { get; set; }
        public void Export(SectionDocument document, string filePath)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}");
            bool firstPage = true;
            foreach (var page in document.Pages)
            {
                if (!firstPage) sb.Append(@"\page ");
                firstPage = false;
                foreach (var line in PageText.Lines(page))
                {
                    foreach (var t in line)
                        sb.Append(@"{\fs" + (int)(t.Font.SizeInPoints * 2) + (t.Font.Bold ? @"\b" : "") + (t.Font.Italic ? @"\i" : "") + " " + Escape(t.Text) + "} ");
                    sb.Append(@"\par ");
                }
            }
            sb.Append("}");
            File.WriteAllText(filePath, sb.ToString(), Encoding.ASCII);
        }
        private static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\line ");
                else if (c == '\r') continue;
                else if (c > 127) sb.Append(@"\u" + (int)c + "?");
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace GrapeCity.ActiveReports.Export.Image.Tiff.Section
{
    /// <summary>The pages drawn into a TIFF image, one frame a page (the first page alone where the codec has no frames).</summary>
    public class TiffExport : System.ComponentModel.Component
    {
        public int Dpi { get; set; } = 150;
        public void Export(SectionDocument document, string filePath)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/tiff");
            var pages = document.Pages.Select(p => p.ToBitmap(Dpi)).ToList();
            if (pages.Count == 0) pages.Add(new Page().ToBitmap(Dpi));
            try
            {
                var ps = new EncoderParameters(1);
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                pages[0].Save(filePath, codec, ps);
                for (int i = 1; i < pages.Count; i++)
                {
                    ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                    pages[0].SaveAdd(pages[i], ps);
                }
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                pages[0].SaveAdd(ps);
            }
            catch (Exception)
            {
                pages[0].Save(filePath, ImageFormat.Tiff);
            }
            finally { foreach (var p in pages) p.Dispose(); }
        }
    }
}
