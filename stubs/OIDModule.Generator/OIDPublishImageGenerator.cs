// Stand-in for the native dot-code (OID) publish-image generator wrapper that 018_ElleZo calls.
// It reads the source PDF, writes a blank page image per page (no PDF renderer here) and draws a
// simple dot code: 8x4 dots per block, each dot shifted one of four ways for 2 bits, the first 16
// dots carrying the low word (position: start + block column; element: index) and the last 16 the
// high word (position: start + block row). Results: 0 = ok, 1 = file missing, 2 = cannot open.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text.pdf;
using PdfDocument = iTextSharp.text.Document;
using PdfImage = iTextSharp.text.Image;
using PdfRectangle = iTextSharp.text.Rectangle;

namespace OIDModule.Generator
{
    public class OIDPublishImageGenerator
    {
        private class CodeObject
        {
            public ulong Index;
            public PointF[] Points;
            public int Type; // 0 element code, 1 position code
        }

        private class CodePage
        {
            public uint Low;
            public uint High;
            public List<CodeObject> Objects = new List<CodeObject>();
        }

        private const float Spacing = 0.6f / 25.4f * 72f; // dot grid spacing, points
        private string sourcePdf;
        private List<PdfRectangle> pageSizes;
        private float unitsPerInch;
        private Dictionary<int, CodePage> pages;

        public bool Initialize()
        {
            return true;
        }

        public void Uninitialize()
        {
            EndBuildPublishImage();
        }

        public int BeginBuildPublishImage(char[] pdfFile, bool downSample, int dpi)
        {
            string path = new string(pdfFile);
            if (!File.Exists(path)) return 1;
            var sizes = new List<PdfRectangle>();
            try
            {
                var reader = new PdfReader(path);
                for (int i = 1; i <= reader.NumberOfPages; i++)
                    sizes.Add(reader.GetPageSizeWithRotation(i));
                reader.Close();
            }
            catch (Exception)
            {
                return 2;
            }
            string stem = path.Substring(0, path.Length - 4);
            for (int i = 0; i < sizes.Count; i++)
            {
                int w = Math.Max(1, (int)(sizes[i].Width / 72f * dpi));
                int h = Math.Max(1, (int)(sizes[i].Height / 72f * dpi));
                using (var bmp = new Bitmap(w, h))
                {
                    using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                    bmp.Save(stem + "_page" + i + ".png", ImageFormat.Png);
                }
            }
            Start(path, sizes, dpi);
            return 0;
        }

        public int BeginBuildPublishImageByInfo(double widthCm, double heightCm)
        {
            if (widthCm <= 0 || heightCm <= 0) return 3;
            var size = new PdfRectangle((float)(widthCm / 2.54 * 72), (float)(heightCm / 2.54 * 72));
            Start(null, new List<PdfRectangle> { size }, 75);
            return 0;
        }

        private void Start(string path, List<PdfRectangle> sizes, float units)
        {
            sourcePdf = path;
            pageSizes = sizes;
            unitsPerInch = units;
            pages = new Dictionary<int, CodePage>();
        }

        public bool SetStartPosition(int page, int low32, int high32)
        {
            if (pages == null || page < 0 || page >= pageSizes.Count) return false;
            pages[page] = new CodePage { Low = (uint)low32, High = (uint)high32 };
            return true;
        }

        public void AddObjectInfo(int page, ulong index, uint[] px, uint[] py, int count, int objectNo, int objectType)
        {
            if (pages == null || page < 0 || page >= pageSizes.Count) return;
            if (!pages.ContainsKey(page)) pages[page] = new CodePage(); // element codes need no start position
            float top = pageSizes[page].Height;
            var pts = new PointF[count];
            for (int i = 0; i < count; i++)
                pts[i] = new PointF(px[i] * 72f / unitsPerInch, top - py[i] * 72f / unitsPerInch);
            pages[page].Objects.Add(new CodeObject { Index = index, Points = pts, Type = objectType });
        }

        public void BuildPublishImage(char[] outFile, bool printMode, bool outline, bool suggest, int imageType, int dpiType, int pointType)
        {
            BuildPublishImage(outFile, printMode, outline, suggest, imageType, dpiType, pointType, 0, 0);
        }

        public void BuildPublishImage(char[] outFile, bool printMode, bool outline, bool suggest, int imageType, int dpiType, int pointType, double widthCm, double heightCm)
        {
            if (pages == null) return;
            string path = new string(outFile);
            int dpi = dpiType == 1 ? 1200 : 600;
            float dotSize = (pointType + 2) * 72f / dpi;
            foreach (var entry in pages)
            {
                string name = entry.Key == 0 ? path
                    : Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + entry.Key + Path.GetExtension(path));
                var size = pageSizes[entry.Key];
                if (imageType == 0)
                    SaveBitmap(name, DrawBitmap(entry.Value, size, dpi, dotSize, outline));
                else
                    WritePdf(name, entry.Key, entry.Value, size, imageType, dpi, dotSize, outline);
            }
        }

        public void EndBuildPublishImage()
        {
            pages = null;
            pageSizes = null;
            sourcePdf = null;
        }

        // Dot centres (points, PDF coordinates) of one object's code, clipped to its bounding box.
        private static IEnumerable<PointF> Dots(CodePage page, CodeObject obj)
        {
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (var p in obj.Points)
            {
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y);
                x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
            }
            float shift = Spacing / 6f;
            int cols = (int)((x1 - x0) / Spacing), rows = (int)((y1 - y0) / Spacing);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                {
                    int bx = c / 8, by = r / 4, bit = (r % 4) * 8 + c % 8;
                    uint word;
                    if (obj.Type == 0)
                        word = bit < 16 ? (uint)obj.Index : (uint)(obj.Index >> 32);
                    else
                        word = bit < 16 ? page.Low + (uint)bx : page.High + (uint)by;
                    int v = (int)((word >> ((bit % 16) * 2)) & 3);
                    float x = x0 + (c + 0.5f) * Spacing, y = y1 - (r + 0.5f) * Spacing;
                    if (v == 0) y += shift; else if (v == 1) x += shift; else if (v == 2) y -= shift; else x -= shift;
                    yield return new PointF(x, y);
                }
        }

        private static Bitmap DrawBitmap(CodePage page, PdfRectangle size, int dpi, float dotSize, bool outline)
        {
            float scale = dpi / 72f;
            var bmp = new Bitmap(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
            bmp.SetResolution(dpi, dpi);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                float d = Math.Max(1f, dotSize * scale);
                foreach (var obj in page.Objects)
                {
                    foreach (var p in Dots(page, obj))
                        g.FillRectangle(Brushes.Black, p.X * scale - d / 2, (size.Height - p.Y) * scale - d / 2, d, d);
                    if (outline)
                    {
                        var pts = Array.ConvertAll(obj.Points, p => new PointF(p.X * scale, (size.Height - p.Y) * scale));
                        g.DrawPolygon(Pens.Gray, pts);
                    }
                }
            }
            return bmp;
        }

        private static void SaveBitmap(string name, Bitmap bmp)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            var format = ext == ".tif" || ext == ".tiff" ? ImageFormat.Tiff : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Png;
            using (bmp)
            using (var fs = new FileStream(name, FileMode.Create, FileAccess.Write))
                bmp.Save(fs, format);
        }

        private void WritePdf(string name, int pageIndex, CodePage page, PdfRectangle size, int imageType, int dpi, float dotSize, bool outline)
        {
            var doc = new PdfDocument(new PdfRectangle(size.Width, size.Height), 0, 0, 0, 0);
            using (var fs = new FileStream(name, FileMode.Create, FileAccess.Write))
            {
                var writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                var cb = writer.DirectContent;
                if (imageType != 1 && sourcePdf != null)
                {
                    var reader = new PdfReader(sourcePdf);
                    cb.AddTemplate(writer.GetImportedPage(reader, pageIndex + 1), 0, 0);
                }
                if (imageType == 3)
                {
                    using (var bmp = DrawBitmap(page, size, dpi, dotSize, outline))
                    using (var ms = new MemoryStream())
                    {
                        bmp.MakeTransparent(Color.White);
                        bmp.Save(ms, ImageFormat.Png);
                        var img = PdfImage.GetInstance(ms.ToArray());
                        img.ScaleAbsolute(size.Width, size.Height);
                        img.SetAbsolutePosition(0, 0);
                        cb.AddImage(img);
                    }
                }
                else
                {
                    cb.SetRgbColorFill(0, 0, 0);
                    foreach (var obj in page.Objects)
                    {
                        foreach (var p in Dots(page, obj))
                            cb.Rectangle(p.X - dotSize / 2, p.Y - dotSize / 2, dotSize, dotSize);
                        cb.Fill();
                        if (outline)
                        {
                            cb.SetRgbColorStroke(128, 128, 128);
                            cb.MoveTo(obj.Points[0].X, obj.Points[0].Y);
                            for (int i = 1; i < obj.Points.Length; i++) cb.LineTo(obj.Points[i].X, obj.Points[i].Y);
                            cb.ClosePathStroke();
                        }
                    }
                }
                doc.Close();
            }
        }
    }
}
