/*
 * A serializable CADLine that also implements ISelectedCurve, built from the same two points.
 */
using System;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class SelectedLine : CADLine, ISelectedCurve
    {
        public SelectedLine(CADPoint point1, CADPoint point2) : base(point1, point2) { }
    }
}
