// Stand-in for the CAD library's viewport controls (ViewportLayout, SingleViewportLayout and their
// settings): a plain WinForms control that draws its entities with GDI+ in the chosen standard view,
// fitted to the window, and picks entities and vertices under the mouse. No OpenGL, no shading.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    public enum actionType { None, SelectByPick, SelectByBox, Rotate, Pan, Zoom }

    public enum shadowType { None, Planar, Realistic }

    public enum silhouettesDrawingType { None, Always, LastFrame }

    /// <summary>The standard views, in the order the callers number them.</summary>
    public enum viewType { Front, Right, Rear, Left, Top, Bottom, Isometric, Dimetric, Trimetric }

    public class LightSettings
    {
        public bool Active { get; set; } = true;
    }

    public class BackgroundSettings
    {
        public Color TopColor { get; set; } = Color.White;
    }

    public class DisplayModeSettings
    {
        public shadowType ShadowMode { get; set; }
        public silhouettesDrawingType SilhouettesDrawingMode { get; set; }
    }

    /// <summary>A square area in the top right corner of the viewport.</summary>
    public class ViewCubeIcon
    {
        internal Control Owner;
        public int Size { get; set; } = 80;
        public bool Visible { get; set; } = true;
        public Rectangle Bounds => Owner == null ? Rectangle.Empty : new Rectangle(Owner.Width - Size, 0, Size, Size);
        public bool Contains(System.Drawing.Point location) => Visible && Bounds.Contains(location);
    }

    /// <summary>A strip in the top left corner of the viewport.</summary>
    public class ToolBar
    {
        public bool Visible { get; set; }
        public bool Contains(System.Drawing.Point location) => Visible && new Rectangle(0, 0, 160, 24).Contains(location);
    }

    public class DrawSceneParams
    {
        public DrawSceneParams(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    public class EntityList : List<Entity>
    {
    }

    public class LayerList : List<Layer>
    {
        public Layer this[string name] => this.FirstOrDefault(x => x.Name == name);
    }

    /// <summary>Flattens entities into screen-independent polylines (arcs and circles in 64 pieces).</summary>
    public static class Tessellation
    {
        public static Point3D[] VerticesOf(Entity entity)
        {
            switch (entity)
            {
                case Line line: return new[] { line.StartPoint, line.EndPoint };
                case Arc arc: return Sample(arc, 64);
                case Circle circle: return Sample(circle, 64);
                case Entities.Point point: return new[] { point.Position };
                case Text text: return new[] { text.InsertionPoint };
                case LinearDim dim: return new[] { dim.ExtLine1, dim.ExtLine2, dim.DimLinePosition };
            }
            return new Point3D[0];
        }

        private static Point3D[] Sample(Curve curve, int pieces)
        {
            var result = new Point3D[pieces + 1];
            for (var i = 0; i <= pieces; i++)
                result[i] = curve.PointAt(curve.Domain.Low + (curve.Domain.High - curve.Domain.Low) * i / pieces);
            return result;
        }
    }

    public class ViewportLayout : UserControl
    {
        private viewType _view = viewType.Top;
        private double _scale = 1;
        private PointF _offset;
        private Bitmap _backBuffer;

        public ViewportLayout()
        {
            DoubleBuffered = true;
            ViewCubeIcon = new ViewCubeIcon { Owner = this };
        }

        public EntityList Entities { get; } = new EntityList();
        public LayerList Layers { get; } = new LayerList();
        public LightSettings Light1 { get; } = new LightSettings();
        public LightSettings Light2 { get; } = new LightSettings();
        public LightSettings Light3 { get; } = new LightSettings();
        public BackgroundSettings Background { get; } = new BackgroundSettings();
        public DisplayModeSettings Shaded { get; } = new DisplayModeSettings();
        public DisplayModeSettings Rendered { get; } = new DisplayModeSettings();
        public DisplayModeSettings Wireframe { get; } = new DisplayModeSettings();
        public ViewCubeIcon ViewCubeIcon { get; }
        public ToolBar ToolBar { get; } = new ToolBar();
        public actionType ActionMode { get; set; }

        public void SetView(viewType view, bool zoomFit, bool animate)
        {
            _view = view;
            Invalidate();
        }

        public void ZoomFit()
        {
            Invalidate();
        }

        /// <summary>Screen right and up directions of the current view.</summary>
        private void Axes(out Vector3D right, out Vector3D up)
        {
            switch (_view)
            {
                case viewType.Front: right = new Vector3D(1, 0, 0); up = new Vector3D(0, 0, 1); return;
                case viewType.Rear: right = new Vector3D(-1, 0, 0); up = new Vector3D(0, 0, 1); return;
                case viewType.Right: right = new Vector3D(0, 1, 0); up = new Vector3D(0, 0, 1); return;
                case viewType.Left: right = new Vector3D(0, -1, 0); up = new Vector3D(0, 0, 1); return;
                case viewType.Bottom: right = new Vector3D(1, 0, 0); up = new Vector3D(0, -1, 0); return;
                case viewType.Isometric:
                case viewType.Dimetric:
                case viewType.Trimetric:
                    right = new Vector3D(0.7071, -0.7071, 0); up = new Vector3D(0.4082, 0.4082, 0.8165); return;
                default: right = new Vector3D(1, 0, 0); up = new Vector3D(0, 1, 0); return;
            }
        }

        private PointF Project(Point3D p, Vector3D right, Vector3D up) =>
            new PointF((float)(p.X * right.X + p.Y * right.Y + p.Z * right.Z), (float)(p.X * up.X + p.Y * up.Y + p.Z * up.Z));

        /// <summary>Fits the visible entities into the window with a margin.</summary>
        private void Fit()
        {
            Axes(out var right, out var up);
            var points = Entities.Where(e => e.Visible).SelectMany(Tessellation.VerticesOf).Where(p => p != null).Select(p => Project(p, right, up)).ToList();
            if (points.Count == 0)
            {
                _scale = 1;
                _offset = new PointF(Width / 2f, Height / 2f);
                return;
            }
            float minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            var w = Math.Max(maxX - minX, 1e-3f);
            var h = Math.Max(maxY - minY, 1e-3f);
            _scale = Math.Min((Width - 40) / w, (Height - 40) / h);
            if (_scale <= 0 || double.IsInfinity(_scale)) _scale = 1;
            _offset = new PointF((float)(Width / 2.0 - (minX + maxX) / 2 * _scale), (float)(Height / 2.0 + (minY + maxY) / 2 * _scale));
        }

        public PointF WorldToScreen(Point3D p)
        {
            Axes(out var right, out var up);
            var q = Project(p, right, up);
            return new PointF((float)(_offset.X + q.X * _scale), (float)(_offset.Y - q.Y * _scale));
        }

        private PointF[] ScreenPolyline(Entity entity) => Tessellation.VerticesOf(entity).Where(p => p != null).Select(WorldToScreen).ToArray();

        private static double DistanceToSegment(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            var len = dx * dx + dy * dy;
            var t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            double cx = a.X + t * dx - p.X, cy = a.Y + t * dy - p.Y;
            return Math.Sqrt(cx * cx + cy * cy);
        }

        private double DistanceToEntity(System.Drawing.Point mouse, Entity entity)
        {
            var poly = ScreenPolyline(entity);
            if (poly.Length == 0) return double.MaxValue;
            if (poly.Length == 1) return DistanceToSegment(mouse, poly[0], poly[0]);
            var best = double.MaxValue;
            for (var i = 1; i < poly.Length; i++) best = Math.Min(best, DistanceToSegment(mouse, poly[i - 1], poly[i]));
            return best;
        }

        /// <summary>Index of the visible entity within 6 pixels of the mouse, nearest first; -1 for none.</summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point mouse)
        {
            var best = -1;
            var bestDistance = 6.0;
            for (var i = 0; i < Entities.Count; i++)
            {
                if (!Entities[i].Visible) continue;
                var d = DistanceToEntity(mouse, Entities[i]);
                if (d <= bestDistance)
                {
                    best = i;
                    bestDistance = d;
                }
            }
            return best;
        }

        /// <summary>Finds the entity vertex nearest to the mouse within maxDistance pixels; returns its entity index or -1.</summary>
        public int FindClosestVertex(System.Drawing.Point mouse, double maxDistance, ref Point3D vertex)
        {
            var found = -1;
            var bestDistance = maxDistance;
            for (var i = 0; i < Entities.Count; i++)
            {
                if (!Entities[i].Visible) continue;
                foreach (var p in Entities[i].Vertices)
                {
                    var s = WorldToScreen(p);
                    var d = Math.Sqrt((s.X - mouse.X) * (s.X - mouse.X) + (s.Y - mouse.Y) * (s.Y - mouse.Y));
                    if (d <= bestDistance)
                    {
                        bestDistance = d;
                        vertex = p;
                        found = i;
                    }
                }
            }
            return found;
        }

        public int[] GetAllCrossingEntities(Rectangle box)
        {
            var result = new List<int>();
            for (var i = 0; i < Entities.Count; i++)
                if (Entities[i].Visible && ScreenPolyline(Entities[i]).Any(p => box.Contains(System.Drawing.Point.Round(p))))
                    result.Add(i);
            return result.ToArray();
        }

        public int[] GetAllEnclosedEntities(Rectangle box)
        {
            var result = new List<int>();
            for (var i = 0; i < Entities.Count; i++)
            {
                var poly = ScreenPolyline(Entities[i]);
                if (Entities[i].Visible && poly.Length > 0 && poly.All(p => box.Contains(System.Drawing.Point.Round(p))))
                    result.Add(i);
            }
            return result.ToArray();
        }

        /// <summary>Draws the scene into the back buffer.</summary>
        public void PaintBackBuffer()
        {
            if (Width <= 0 || Height <= 0) return;
            if (_backBuffer == null || _backBuffer.Width != Width || _backBuffer.Height != Height)
            {
                _backBuffer?.Dispose();
                _backBuffer = new Bitmap(Width, Height);
            }
            using (var g = Graphics.FromImage(_backBuffer))
                DrawScene(g);
        }

        /// <summary>Shows the back buffer on screen.</summary>
        public void SwapBuffers()
        {
            if (_backBuffer == null || !IsHandleCreated) return;
            using (var g = CreateGraphics())
                g.DrawImageUnscaled(_backBuffer, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawScene(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        private void DrawScene(Graphics g)
        {
            Fit();
            g.Clear(Background.TopColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            DrawShadow(1f);
            foreach (var entity in Entities.Where(x => x.Visible))
            {
                var layer = entity.LayerName == null ? null : Layers[entity.LayerName];
                if (layer != null && !layer.Visible) continue;
                var color = entity.Selected ? Color.Orange : (entity.ColorMethod == colorMethodType.byLayer && layer != null ? layer.Color : entity.Color);
                if (color.ToArgb() == Background.TopColor.ToArgb()) color = Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
                using (var pen = new Pen(color, Math.Max(1f, entity.LineWeight)))
                using (var brush = new SolidBrush(color))
                {
                    var poly = ScreenPolyline(entity);
                    if (entity is Text text)
                        g.DrawString(text.TextString ?? "", Font, brush, poly[0], new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                    else if (entity is LinearDim dim)
                    {
                        g.DrawLines(pen, poly);
                        var label = dim.TextOverride ?? dim.Value.ToString("0.##");
                        g.DrawString(label, Font, brush, poly[2]);
                    }
                    else if (poly.Length == 1)
                        g.FillEllipse(brush, poly[0].X - 3, poly[0].Y - 3, 6, 6);
                    else if (poly.Length > 1)
                        g.DrawLines(pen, poly);
                }
            }
            if (ViewCubeIcon.Visible)
            {
                var b = ViewCubeIcon.Bounds;
                b.Inflate(-ViewCubeIcon.Size / 4, -ViewCubeIcon.Size / 4);
                g.DrawRectangle(Pens.Gray, b);
                g.DrawString(_view.ToString().ToUpperInvariant(), Font, Brushes.Gray, b.X + 2, b.Y + b.Height / 2 - 6);
            }
            OpenGL.gl.Target = g;
            OpenGL.gl.TargetHeight = Height;
            try
            {
                DrawOverlay(new DrawSceneParams(g));
            }
            finally
            {
                OpenGL.gl.Target = null;
            }
        }

        protected virtual void DrawOverlay(DrawSceneParams myParams)
        {
        }

        protected virtual void DrawShadow(float drawScale)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _backBuffer?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class SingleViewportLayout : ViewportLayout
    {
    }
}

namespace OpenGL
{
    /// <summary>
    /// Immediate-mode drawing calls of the viewport's overlay pass, drawn with GDI+ onto the scene being
    /// painted: vertices between Begin and End make a filled polygon or a line loop in window
    /// coordinates with Y up.
    /// </summary>
    public static class gl
    {
        public const uint BLEND = 0x0BE2, CULL_FACE = 0x0B44, FRONT = 0x0404, FILL = 0x1B02, POLYGON = 0x0009, LINE_LOOP = 0x0002, LINE_STIPPLE = 0x0B24;

        internal static Graphics Target;
        internal static int TargetHeight;
        private static Color _color = Color.Black;
        private static uint _mode;
        private static bool _stipple;
        private static readonly List<PointF> Vertices = new List<PointF>();

        public static void Enable(uint cap) { if (cap == LINE_STIPPLE) _stipple = true; }
        public static void Disable(uint cap) { if (cap == LINE_STIPPLE) _stipple = false; }
        public static void Color4ub(byte r, byte g, byte b, byte a) { _color = Color.FromArgb(a, r, g, b); }
        public static void Color3ub(byte r, byte g, byte b) { _color = Color.FromArgb(r, g, b); }
        public static void PolygonMode(uint face, uint mode) { }
        public static void LineStipple(int factor, ushort pattern) { }

        public static void Begin(uint mode)
        {
            _mode = mode;
            Vertices.Clear();
        }

        public static void Vertex3i(int x, int y, int z)
        {
            Vertices.Add(new PointF(x, TargetHeight - y));
        }

        public static void End()
        {
            if (Target == null || Vertices.Count < 2) return;
            if (_mode == POLYGON)
                using (var brush = new SolidBrush(_color)) Target.FillPolygon(brush, Vertices.ToArray());
            else
                using (var pen = new Pen(_color) { DashStyle = _stipple ? DashStyle.Dot : DashStyle.Solid }) Target.DrawPolygon(pen, Vertices.ToArray());
        }
    }
}
