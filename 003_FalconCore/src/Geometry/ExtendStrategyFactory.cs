/*
 * Chooses an extend strategy by converting both CAD entities to Eyeshot curves and checking
 * whether each one is a line or an arc.
 */
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.Geometry
{
    public static class ExtendStrategyFactory
    {
        public static AbstractExtendStrategy CreateStrategy(CADEntity entity1, CADEntity entity2)
        {
            var eyeShotEntity1 = entity1.ToEyeshotEntity() as devDept.Eyeshot.Entities.ICurve;
            var eyeShotEntity2 = entity2.ToEyeshotEntity() as devDept.Eyeshot.Entities.ICurve;

            var line1 = eyeShotEntity1 as devDept.Eyeshot.Entities.Line;
            var line2 = eyeShotEntity2 as devDept.Eyeshot.Entities.Line;

            var arc1 = eyeShotEntity1 as devDept.Eyeshot.Entities.Arc;
            var arc2 = eyeShotEntity2 as devDept.Eyeshot.Entities.Arc;

            if (line1 != null && line2 != null)
            {
                return new TwoLineExtendStrategy(line1, line2);
            }
            if (arc1 != null && arc2 != null)
            {
                return new TwoArcExtendStrategy(arc1, arc2);
            }
            // In a mixed pair the line is always passed first and the arc second, whatever the
            // input order. The original curves are passed as well, so the result can be put back
            // in the caller's order.
            if (line1 != null)
            {
                return new ArcLineExtendStrategy(line1, arc2, eyeShotEntity1, eyeShotEntity2);
            }
            return new ArcLineExtendStrategy(line2, arc1, eyeShotEntity1, eyeShotEntity2);
        }

    }
}
