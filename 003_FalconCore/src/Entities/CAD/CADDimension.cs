/*
 * A line entity extended with the data a dimension needs: the points of its plane, an offset
 * point, optional override text and a text size, all stored as given.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class CADDimension : CADLine
    {
        public List<CADPoint> PlanePoints { get; set; }

        public CADPoint OffsetPoint { get; set; }

        public string TextOverride { get; set; }

        public double TextSize { get; set; }

        public CADDimension(CADPoint point1, CADPoint point2, List<CADPoint> planePoints, CADPoint offsetPoint, string textOverride, double textSize) : base(point1, point2)
        {
            PlanePoints = planePoints;
            OffsetPoint = offsetPoint;
            TextOverride = textOverride;
            TextSize = textSize;
        }
    }
}
