using System;
using System.Collections.Generic;
using System.Drawing;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// A heat map point: drawn in a colour that shows its distance from a plane, with a label
    /// holding that distance, shown when ShowText is set.
    /// </summary>
    [Serializable]
    public class CADColoredPoint : CADEntity
    {
        public CADColoredPoint(double x, double y, double z, Color color, CADText text, bool showText, List<CADPoint> plane)
        {
            X = x;
            Y = y;
            Z = z;
            Color = color;
            Text = text;
            ShowText = showText;
            Plane = plane;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Color Color { get; set; }

        public CADText Text { get; set; }

        public bool ShowText { get; set; }

        /// <summary>
        /// The plane the distance was measured from.
        /// </summary>
        public List<CADPoint> Plane { get; set; }

        public CADPoint GetPoint()
        {
            return new CADPoint(X, Y, Z);
        }

        public override IEnumerable<CADPoint> GetPoints()
        {
            yield return GetPoint();
        }
    }
}
