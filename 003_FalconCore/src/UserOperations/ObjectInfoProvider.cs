/*
 * Builds a short multi-line description of a CAD entity. Arcs report their angle, circles their
 * diameter, radius and circumference, and lines their length. Each entity is converted to its
 * Eyeshot counterpart to get these values. Lengths are formatted by the injected distance
 * converter, and the StringBuilderExtensions helper appends each line.
 */
using System.Text;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using devDept.Eyeshot.Entities;

namespace Falcon.Core.UserOperations
{
    public class ObjectInfoProvider : IObjectInfoProvider
    {
        private readonly IDistanceConverter _distanceConverter;

        public ObjectInfoProvider(IDistanceConverter distanceConverter)
        {
            _distanceConverter = distanceConverter;
        }

        public string GetInfo(CADEntity entity)
        {
            var sb = new StringBuilder();
            var arc = entity as CADArc;
            var circle = entity as CADCircle;
            var line = entity as CADLine;
            // The three type checks are independent; an entity matching none of them yields an
            // empty string.
            if (arc != null)
            {
                var eyeshotArc = arc.ToEyeshotEntity() as Arc;
                // The angle in degrees is shown to two decimals, for example 90 becomes "Angle :
                // 90.00"; unlike the lengths it skips the distance converter.
                sb.AppendLineFormat("Angle : {0:F2}",
                    eyeshotArc.AngleInDegrees);
            }
            if (circle != null)
            {
                var eyeshotCircle = circle.ToEyeshotEntity() as Circle;
                sb.AppendLineFormat("Diameter : {0}", _distanceConverter.GetLinearMesurement(eyeshotCircle.Diameter));
                sb.AppendLineFormat("Radius : {0}", _distanceConverter.GetLinearMesurement(eyeshotCircle.Radius));
                sb.AppendLineFormat("Circumference : {0}", _distanceConverter.GetLinearMesurement(eyeshotCircle.Length()));
            }
            if (line != null)
            {
                var eyeshotLine = line.ToEyeshotEntity() as Line;
                sb.AppendLineFormat("Length : {0}", _distanceConverter.GetLinearMesurement(eyeshotLine.Length()));
            }

            return sb.ToString();
        }
    }

    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Calls string.Format, then AppendLine, so each call adds exactly one line ending in the
        /// environment's newline.
        /// </summary>
        public static void AppendLineFormat(this StringBuilder builder, string format, params object[] args)
        {
            builder.AppendLine(string.Format(format, args));
        }
    }
}
