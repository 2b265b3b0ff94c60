using devDept.Eyeshot.Entities;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// Class for creating a sharp fillet.
  /// </summary>
  internal class SharpFilletStrategy : RadiusFilletStrategy
  {
    /// <summary>
    /// Fillets the specified eyeshot1.
    /// </summary>
    /// <param name="eyeshot1">The eyeshot1.</param>
    /// <param name="eyeshot2">The eyeshot2.</param>
    /// <param name="distance">The distance.</param>
    protected override ICurve FilletImp(ICurve eyeshot1, ICurve eyeshot2, double distance)
    {
      // A sharp corner adds no curve, so the result depends only on the extension done earlier and
      // the distance is ignored.
      return null;
    }
  }
}
