using devDept.Eyeshot.Entities;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// Class for creating a chamfer fillet.
  /// </summary>
  internal class ChamferFilletStrategy : AbstractFilletStrategy
  {
    /// <summary>
    /// Fillets the specified eyeshot1.
    /// </summary>
    /// <param name="eyeshot1">The eyeshot1.</param>
    /// <param name="eyeshot2">The eyeshot2.</param>
    /// <param name="distance">The distance.</param>
    protected override ICurve FilletImp(ICurve eyeshot1, ICurve eyeshot2, double distance)
    {
      Line filletResult = null;
      // The four calls try every combination of the two boolean flags in turn and stop at the
      // first one that yields a chamfer line; if all four fail, null is returned.
      Curve.Chamfer(eyeshot1, eyeshot2, distance, false, false, true, true, out filletResult);

      if (filletResult == null)
      {
        Curve.Chamfer(eyeshot1, eyeshot2, distance, true, false, true, true, out filletResult);

        if (filletResult == null)
        {
          Curve.Chamfer(eyeshot1, eyeshot2, distance, false, true, true, true, out filletResult);
          if (filletResult == null)
          {
            Curve.Chamfer(eyeshot1, eyeshot2, distance, true, true, true, true, out filletResult);
          }
        }
      }

      return filletResult;
    }
  }
}
