using Falcon.Core.Entities.CAD;
namespace Falcon.Core.UserOperations
{

    /// <summary>
    /// Provides a common method to retrieve information about an entity.
    /// </summary>
    public interface IObjectInfoProvider
    {
        /// <summary>
        /// Returns a text description of the given CAD entity.
        /// </summary>
        string GetInfo(CADEntity entity);
    }
}
