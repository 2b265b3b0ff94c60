using Falcon.Core.Entities.CAD;
using System;

namespace Falcon.Core.Entities
{
    public static class BusinessLogicExtensions
    {
        public static double Length(this CADEntity entity)
        {
            if (entity == null)
            {
                return 0;
            }

            CADPoint point = entity as CADPoint;
            CADLine line = entity as CADLine;
            CADArc arc = entity as CADArc;
            CADCircle circle = entity as CADCircle;

            if (line != null)
            {
                // Euclidean distance, e.g. from (0,0,0) to (3,4,0) gives sqrt(9+16+0) = 5.
                return Math.Sqrt(Math.Pow(line.Point2.X - line.Point1.X, 2) + 
                    Math.Pow(line.Point2.Y - line.Point1.Y, 2) + 
                    Math.Pow(line.Point2.Z - line.Point1.Z, 2));
            }

            return 0;
        }
    }
}
