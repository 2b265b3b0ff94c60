/*
 * Adds ISelectedCurve to CADArc without new fields or logic.
 */
using System;
using Color = System.Drawing.Color;
using VecQuad = devDept.Geometry.Quaternion;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class SelectedArc : CADArc, ISelectedCurve
    {
        /// <summary>
        /// Forwards the three points unchanged to CADArc.
        /// </summary>
        public SelectedArc(CADPoint point1, CADPoint point2, CADPoint point3) : base(point1, point2, point3)
        {
        }
    }
}
