using Falcon.Core.Assertions;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// Class for offsetting a CAD entity.
  /// </summary>
  public class OffsetOperation
  {
    /// <summary>
    /// Offsets the specified entity.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="point">The point.</param>
    /// <param name="amount">The amount.</param>
    public CADEntity Offset(CADEntity entity, CADPoint point, double amount)
    {
      // Throws through the assertion when the entity cannot be converted to a curve.
      var eyeshotEntity1 = entity.ToEyeshotEntity();
      var eyeshot1 = eyeshotEntity1 as ICurve;
      eyeshot1.AssertNotNull("Entity must be of type ICurve", "entity");

      // The point is passed as the direction vector that picks the offset side, and 0.05 is the
      // tolerance handed to the library.
      var result = eyeshot1.Offset(amount, new devDept.Geometry.Vector3D(point.X, point.Y, point.Z), 0.05, true);

      // The result is cast to Entity with "as", so any return value that is not an Entity becomes
      // null before conversion.
      return (result as Entity).ToCADEntity();
    }
  }
}
