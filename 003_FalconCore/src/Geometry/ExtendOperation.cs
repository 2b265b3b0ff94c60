using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Geometry
{
    public class ExtendOperation
    {
        /// <summary>
        /// Extends two entities until they meet
        /// </summary>
        /// <param name="entity1">The first entity to extend</param>
        /// <param name="entity2">The second entity to extend</param>
        public ExtendResult Extend(CADEntity entity1, CADEntity entity2)
        {
            // The strategy is picked from the entity types: two lines, two arcs, or a mixed pair.
            AbstractExtendStrategy strategy = ExtendStrategyFactory.CreateStrategy(entity1, entity2);
            return strategy.Extend();
        }
    }
}
