using devDept.Eyeshot.Entities;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// Class for creating a radius fillet.
  /// </summary>
  internal class RadiusFilletStrategy : AbstractFilletStrategy
  {
    /// <summary>
    /// Fillets the specified eyeshot1.
    /// </summary>
    /// <param name="eyeshot1">The eyeshot1.</param>
    /// <param name="eyeshot2">The eyeshot2.</param>
    /// <param name="distance">The distance.</param>
    protected override ICurve FilletImp(ICurve eyeshot1, ICurve eyeshot2, double distance)
    {
      Arc filletResult = null;
      // The four calls try every combination of the two boolean flags in turn and stop at the
      // first one that yields an arc; if all four fail, null is returned.
      Curve.Fillet(eyeshot1, eyeshot2, distance, false, false, true, true, out filletResult);

      if (filletResult == null)
      {
        Curve.Fillet(eyeshot1, eyeshot2, distance, true, false, true, true, out filletResult);

        if (filletResult == null)
        {
          Curve.Fillet(eyeshot1, eyeshot2, distance, false, true, true, true, out filletResult);
          if (filletResult == null)
          {
            Curve.Fillet(eyeshot1, eyeshot2, distance, true, true, true, true, out filletResult);
          }
        }
      }

      return filletResult;
    }
  }
}
