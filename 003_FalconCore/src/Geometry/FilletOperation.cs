using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Geometry
{
    public class FilletOperation
    {
        /// <summary>
        /// Fillets two line entities
        /// </summary>
        /// <param name="entity1">The first line for the fillet</param>
        /// <param name="entity2">The second line for the fillet</param>
        /// <param name="filletType">The fillet type</param>
        /// <param name="distance">The distance for the fillet</param>
        public FilletResult Fillet(CADEntity entity1, CADEntity entity2, FilletType filletType, double distance)
        {
            // The strategy depends only on filletType. The entities and distance are handed to
            // that strategy unchanged.
            AbstractFilletStrategy strategy = FilletStrategyFactory.CreateStrategy(filletType);
            return strategy.Fillet(entity1, entity2, distance);
        }
    }
}
