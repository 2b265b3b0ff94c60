/*
 * Adds ISelectedCurve to CADCircle without new fields or logic.
 */
using System;
using Color = System.Drawing.Color;
using VecQuad = devDept.Geometry.Quaternion;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class SelectedCircle : CADCircle, ISelectedCurve
    {
        /// <summary>
        /// Forwards the three points unchanged to CADCircle.
        /// </summary>
        public SelectedCircle(CADPoint point1, CADPoint point2, CADPoint point3) : base(point1, point2, point3)
        {
        }
    }
}
