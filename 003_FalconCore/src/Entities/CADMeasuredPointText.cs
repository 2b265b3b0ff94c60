/*
 * Text label placed at a measured point's coordinates; a null point leaves it at the origin with
 * only Text set.
 */
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Entities
{
    [System.Serializable]
    public class CADMeasuredPointText : CADText
    {
        public CADMeasuredPointText(CADPoint point, string text)
            : base(0, 0, 0)
        {
            if (point != null)
            {
                X = point.X;
                Y = point.Y;
                Z = point.Z;
            }

            Text = text;
        }
    }
}
