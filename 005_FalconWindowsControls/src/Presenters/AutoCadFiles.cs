using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Presenters
{
    /// <summary>
    /// Writes a page as an ASCII DXF drawing: a layer table from the job's layers, then LINE, ARC, CIRCLE,
    /// TEXT and POINT entities; a dimension is written as its line and its text.
    /// </summary>
    public class SaveToAutoCad : ISaveToAutoCad
    {
        public bool ScaleMeasuredPoints { get; set; }

        public void SaveToDxf(string fileName, IJobPageData jobPageData, DrawingOptions drawingOptions)
        {
            var layers = jobPageData.CurrentLayers() ?? new List<CADLayer>();
            var entities = jobPageData.GetEntities().Where(x => x != null && x.Visible).ToList();
            if (drawingOptions != null && drawingOptions.RemoveControlPoints)
                entities = entities.Where(x => x.GetType() != typeof(CADPoint)).ToList();
            using (var writer = new StreamWriter(fileName))
            {
                var dxf = new DxfWriter(writer);
                dxf.Pair(0, "SECTION"); dxf.Pair(2, "HEADER");
                dxf.Pair(9, "$ACADVER"); dxf.Pair(1, "AC1009");
                dxf.Pair(0, "ENDSEC");
                dxf.Pair(0, "SECTION"); dxf.Pair(2, "TABLES");
                dxf.Pair(0, "TABLE"); dxf.Pair(2, "LAYER"); dxf.Pair(70, layers.Count + 1);
                dxf.Layer("0", "7");
                foreach (var layer in layers)
                    dxf.Layer(LayerName(layer), string.IsNullOrEmpty(layer.DXFColorCode) ? "7" : layer.DXFColorCode);
                dxf.Pair(0, "ENDTAB");
                dxf.Pair(0, "ENDSEC");
                dxf.Pair(0, "SECTION"); dxf.Pair(2, "ENTITIES");
                foreach (var entity in entities)
                {
                    var layer = layers.FirstOrDefault(x => x.Id == entity.LayerId);
                    WriteEntity(dxf, entity, layer == null ? "0" : LayerName(layer));
                }
                dxf.Pair(0, "ENDSEC");
                dxf.Pair(0, "EOF");
            }
        }

        private static string LayerName(CADLayer layer) => string.IsNullOrEmpty(layer.Name) ? layer.Id : layer.Name.Replace(' ', '_');

        private static void WriteEntity(DxfWriter dxf, CADEntity entity, string layer)
        {
            switch (entity)
            {
                case CADDimension dim:
                    dxf.Line(layer, dim.Point1, dim.Point2);
                    var middle = new CADPoint((dim.Point1.X + dim.Point2.X) / 2, (dim.Point1.Y + dim.Point2.Y) / 2, (dim.Point1.Z + dim.Point2.Z) / 2);
                    dxf.Text(layer, dim.OffsetPoint ?? middle, dim.TextSize > 0 ? dim.TextSize : 1, string.IsNullOrEmpty(dim.TextOverride) ? Length(dim.Point1, dim.Point2).ToString("0.###", CultureInfo.InvariantCulture) : dim.TextOverride);
                    break;
                case CADLine line:
                    dxf.Line(layer, line.Point1, line.Point2);
                    break;
                case CADArc arc:
                    double cx, cy, r;
                    if (!Circle2D.Through(arc.StartPoint, arc.MidPoint, arc.EndPoint, out cx, out cy, out r)) { dxf.Line(layer, arc.StartPoint, arc.EndPoint); break; }
                    var start = Circle2D.Angle(cx, cy, arc.StartPoint);
                    var mid = Circle2D.Angle(cx, cy, arc.MidPoint);
                    var end = Circle2D.Angle(cx, cy, arc.EndPoint);
                    // DXF arcs run counter-clockwise from the start angle; a clockwise arc swaps its ends
                    if (!Circle2D.CounterClockwiseContains(start, end, mid)) { var t = start; start = end; end = t; }
                    dxf.Pair(0, "ARC"); dxf.Pair(8, layer);
                    dxf.Point(10, new CADPoint(cx, cy, arc.StartPoint.Z));
                    dxf.Pair(40, r); dxf.Pair(50, start); dxf.Pair(51, end);
                    break;
                case CADCircle circle:
                    if (!Circle2D.Through(circle.Point1, circle.Point2, circle.Point3, out cx, out cy, out r)) break;
                    dxf.Pair(0, "CIRCLE"); dxf.Pair(8, layer);
                    dxf.Point(10, new CADPoint(cx, cy, circle.Point1.Z));
                    dxf.Pair(40, r);
                    break;
                case CADText text:
                    dxf.Text(layer, text, text.Size > 0 ? text.Size : 1, text.Text ?? string.Empty);
                    break;
                case CADPoint point:
                    dxf.Pair(0, "POINT"); dxf.Pair(8, layer); dxf.Point(10, point);
                    break;
                case CADColoredPoint colored:
                    dxf.Pair(0, "POINT"); dxf.Pair(8, layer); dxf.Point(10, new CADPoint(colored.X, colored.Y, colored.Z));
                    break;
            }
        }

        private static double Length(CADPoint a, CADPoint b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));

        private class DxfWriter
        {
            private readonly TextWriter _writer;

            public DxfWriter(TextWriter writer)
            {
                _writer = writer;
            }

            public void Pair(int code, string value)
            {
                _writer.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
                _writer.WriteLine(value);
            }

            public void Pair(int code, double value) => Pair(code, value.ToString("0.0#########", CultureInfo.InvariantCulture));

            public void Pair(int code, int value) => Pair(code, value.ToString(CultureInfo.InvariantCulture));

            public void Point(int code, CADPoint p)
            {
                Pair(code, p.X); Pair(code + 10, p.Y); Pair(code + 20, p.Z);
            }

            public void Layer(string name, string color)
            {
                Pair(0, "LAYER"); Pair(2, name); Pair(70, 0); Pair(62, color); Pair(6, "CONTINUOUS");
            }

            public void Line(string layer, CADPoint a, CADPoint b)
            {
                Pair(0, "LINE"); Pair(8, layer); Point(10, a); Point(11, b);
            }

            public void Text(string layer, CADPoint at, double height, string text)
            {
                Pair(0, "TEXT"); Pair(8, layer); Point(10, at); Pair(40, height); Pair(1, text);
            }
        }
    }

    /// <summary>
    /// Reads an ASCII DXF drawing: layers from the layer table, and LINE, ARC, CIRCLE, TEXT, MTEXT, POINT
    /// and LWPOLYLINE entities of the entities section, each on the layer it names.
    /// </summary>
    public class OpenFromAutoCad : IOpenFromAutoCad
    {
        public ImportAutoCadResult OpenFromDxf(string fileName)
        {
            var result = new ImportAutoCadResult { Entities = new List<CADEntity>(), Layers = new List<CADLayer>() };
            var pairs = ReadPairs(fileName);
            string section = null;
            for (var i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Key != 0) continue;
                var type = pairs[i].Value;
                if (type == "SECTION" && i + 1 < pairs.Count) { section = pairs[i + 1].Value; continue; }
                if (type == "ENDSEC") { section = null; continue; }
                var j = i + 1;
                var codes = new List<KeyValuePair<int, string>>();
                while (j < pairs.Count && pairs[j].Key != 0) codes.Add(pairs[j++]);
                if (section == "TABLES" && type == "LAYER")
                {
                    var name = Text(codes, 2);
                    if (!string.IsNullOrEmpty(name) && result.Layers.All(x => x.Name != name))
                        result.Layers.Add(new CADLayer { Name = name, DXFColorCode = Math.Abs((int)Number(codes, 62, 7)).ToString(CultureInfo.InvariantCulture) });
                }
                else if (section == "ENTITIES" || section == "BLOCKS")
                {
                    if (section == "ENTITIES")
                        foreach (var entity in ReadEntity(type, codes))
                        {
                            var layer = result.Layers.FirstOrDefault(x => x.Name == Text(codes, 8));
                            if (layer != null) entity.LayerId = layer.Id;
                            result.Entities.Add(entity);
                        }
                }
            }
            result.Success = true;
            return result;
        }

        private static IEnumerable<CADEntity> ReadEntity(string type, List<KeyValuePair<int, string>> codes)
        {
            switch (type)
            {
                case "LINE":
                    yield return new CADLine(Point(codes, 10), Point(codes, 11));
                    break;
                case "ARC":
                {
                    var center = Point(codes, 10);
                    var r = Number(codes, 40, 0);
                    var start = Number(codes, 50, 0) * Math.PI / 180;
                    var end = Number(codes, 51, 0) * Math.PI / 180;
                    if (end <= start) end += 2 * Math.PI;
                    yield return new CADArc(OnCircle(center, r, start), OnCircle(center, r, (start + end) / 2), OnCircle(center, r, end));
                    break;
                }
                case "CIRCLE":
                {
                    var center = Point(codes, 10);
                    var r = Number(codes, 40, 0);
                    yield return new CADCircle(OnCircle(center, r, 0), OnCircle(center, r, 2 * Math.PI / 3), OnCircle(center, r, 4 * Math.PI / 3));
                    break;
                }
                case "TEXT":
                case "MTEXT":
                {
                    var at = Point(codes, 10);
                    yield return new CADText(at.X, at.Y, at.Z) { Text = Text(codes, 1), Size = Number(codes, 40, 1), Plane = new List<CADPoint>() };
                    break;
                }
                case "POINT":
                    yield return Point(codes, 10);
                    break;
                case "LWPOLYLINE":
                {
                    var xs = codes.Where(x => x.Key == 10).Select(x => Parse(x.Value)).ToList();
                    var ys = codes.Where(x => x.Key == 20).Select(x => Parse(x.Value)).ToList();
                    var z = Number(codes, 38, 0);
                    var count = Math.Min(xs.Count, ys.Count);
                    for (var k = 1; k < count; k++)
                        yield return new CADLine(new CADPoint(xs[k - 1], ys[k - 1], z), new CADPoint(xs[k], ys[k], z));
                    if (((int)Number(codes, 70, 0) & 1) == 1 && count > 2)
                        yield return new CADLine(new CADPoint(xs[count - 1], ys[count - 1], z), new CADPoint(xs[0], ys[0], z));
                    break;
                }
            }
        }

        private static CADPoint OnCircle(CADPoint center, double r, double angle) => new CADPoint(center.X + r * Math.Cos(angle), center.Y + r * Math.Sin(angle), center.Z);

        private static List<KeyValuePair<int, string>> ReadPairs(string fileName)
        {
            var lines = File.ReadAllLines(fileName);
            var pairs = new List<KeyValuePair<int, string>>();
            for (var i = 0; i + 1 < lines.Length; i += 2)
            {
                int code;
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                    throw new InvalidDataException(string.Format("Line {0} of {1} is no DXF group code", i + 1, fileName));
                pairs.Add(new KeyValuePair<int, string>(code, lines[i + 1].Trim()));
            }
            return pairs;
        }

        private static string Text(List<KeyValuePair<int, string>> codes, int code) => codes.Where(x => x.Key == code).Select(x => x.Value).FirstOrDefault();

        private static double Parse(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);

        private static double Number(List<KeyValuePair<int, string>> codes, int code, double missing)
        {
            var text = Text(codes, code);
            return text == null ? missing : Parse(text);
        }

        private static CADPoint Point(List<KeyValuePair<int, string>> codes, int code) => new CADPoint(Number(codes, code, 0), Number(codes, code + 10, 0), Number(codes, code + 20, 0));
    }

    /// <summary>
    /// Circle through three points in the XY plane, and angle tests on it.
    /// </summary>
    internal static class Circle2D
    {
        public static bool Through(CADPoint a, CADPoint b, CADPoint c, out double cx, out double cy, out double r)
        {
            var d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            cx = cy = r = 0;
            if (Math.Abs(d) < 1e-12) return false;
            var a2 = a.X * a.X + a.Y * a.Y;
            var b2 = b.X * b.X + b.Y * b.Y;
            var c2 = c.X * c.X + c.Y * c.Y;
            cx = (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d;
            cy = (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d;
            r = Math.Sqrt((a.X - cx) * (a.X - cx) + (a.Y - cy) * (a.Y - cy));
            return true;
        }

        /// <summary>Angle of the point about the centre in degrees, 0 to 360.</summary>
        public static double Angle(double cx, double cy, CADPoint p)
        {
            var angle = Math.Atan2(p.Y - cy, p.X - cx) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        public static bool CounterClockwiseContains(double start, double end, double angle)
        {
            var sweep = (end - start + 360) % 360;
            var at = (angle - start + 360) % 360;
            return at <= sweep;
        }
    }
}
