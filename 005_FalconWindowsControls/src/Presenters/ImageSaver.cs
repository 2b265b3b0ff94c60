using System.IO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using devDept.Eyeshot;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Presenters
{
    /// <summary>
    /// Draws a page seen from the top onto a white 1600x1200 picture, fitted with a margin, each entity in
    /// its layer's colour, and saves it as PNG.
    /// </summary>
    public class ImageSaver : ISaveToImage
    {
        private const int ImageWidth = 1600;
        private const int ImageHeight = 1200;

        public bool ScaleMeasuredPoints { get; set; }

        public void SaveToImage(string fileName, IJobPageData jobPageData, DrawingOptions drawingOptions)
        {
            var layers = jobPageData.CurrentLayers() ?? new List<CADLayer>();
            var shapes = new List<Tuple<CADEntity, devDept.Eyeshot.Entities.Entity>>();
            foreach (var entity in jobPageData.GetEntities().Where(x => x != null && x.Visible))
            {
                try
                {
                    shapes.Add(Tuple.Create(entity, entity.ToEyeshotEntity()));
                }
                catch (Exception)
                {
                    // entities with no drawing form are left out of the picture
                }
            }

            var points = shapes.SelectMany(x => Tessellation.VerticesOf(x.Item2)).ToList();
            double minX = points.Count == 0 ? 0 : points.Min(p => p.X), maxX = points.Count == 0 ? 1 : points.Max(p => p.X);
            double minY = points.Count == 0 ? 0 : points.Min(p => p.Y), maxY = points.Count == 0 ? 1 : points.Max(p => p.Y);
            var scale = Math.Min((ImageWidth - 80) / Math.Max(maxX - minX, 1e-6), (ImageHeight - 80) / Math.Max(maxY - minY, 1e-6));
            Func<devDept.Geometry.Point3D, PointF> toImage = p => new PointF(
                (float)(ImageWidth / 2.0 + (p.X - (minX + maxX) / 2) * scale),
                (float)(ImageHeight / 2.0 - (p.Y - (minY + maxY) / 2) * scale));

            using (var bitmap = new Bitmap(ImageWidth, ImageHeight))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 12))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var width = drawingOptions == null || drawingOptions.Weight == EntityWeight.None ? 2f : (float)drawingOptions.Weight;
                foreach (var shape in shapes)
                {
                    var layer = layers.FirstOrDefault(x => x.Id == shape.Item1.LayerId);
                    if (layer != null && !layer.Visible) continue;
                    var cadColor = layer == null ? null : CADColors.Instance.FindByCode(layer.DXFColorCode);
                    var color = cadColor == null || cadColor.DisplayColor.ToArgb() == Color.White.ToArgb() ? Color.Black : cadColor.DisplayColor;
                    var poly = Tessellation.VerticesOf(shape.Item2).Select(toImage).ToArray();
                    using (var pen = new Pen(color, width))
                    using (var brush = new SolidBrush(color))
                    {
                        var text = shape.Item2 as devDept.Eyeshot.Entities.Text;
                        var dim = shape.Item2 as devDept.Eyeshot.Entities.LinearDim;
                        if (text != null)
                            g.DrawString(text.TextString ?? string.Empty, font, brush, poly[0]);
                        else if (dim != null)
                        {
                            g.DrawLines(pen, poly);
                            g.DrawString(dim.TextOverride ?? dim.Value.ToString("0.##"), font, brush, poly[2]);
                        }
                        else if (poly.Length == 1)
                            g.FillEllipse(brush, poly[0].X - 4, poly[0].Y - 4, 8, 8);
                        else if (poly.Length > 1)
                            g.DrawLines(pen, poly);
                    }
                }
                using (var stream = File.Create(fileName)) bitmap.Save(stream, ImageFormat.Png); // through the managed file system, which maps the callers' backslashes under Mono
            }
        }
    }
}
