using System;
using System.Collections.Generic;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// A dimension preview the user can click to keep.
    /// </summary>
    [Serializable]
    public class SelectedDimension : CADDimension, ISelectedCurve
    {
        public SelectedDimension(CADPoint point1, CADPoint point2, List<CADPoint> planePoints, CADPoint offsetPoint, string textOverride, double textSize)
            : base(point1, point2, planePoints, offsetPoint, textOverride, textSize)
        {
        }
    }
}
