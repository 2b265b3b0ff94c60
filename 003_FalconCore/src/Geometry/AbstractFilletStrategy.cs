/*
 * Joins two CAD entities with a curve built by a subclass's FilletImp. Fillet extends both
 * entities, converts the extended ones to Eyeshot curves, runs FilletImp on them, then writes the
 * curves back into the caller's entities and returns any new curve as AdditionalEntity.
 */
using System;
using Falcon.Core.Assertions;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using devDept.Eyeshot.Entities;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// Abstract strategy for performing the fillet operation.
  /// </summary>
  internal abstract class AbstractFilletStrategy
  {
    protected abstract ICurve FilletImp(ICurve eyeshot1, ICurve eyeshot2, double distance);

    public FilletResult Fillet(CADEntity entity1, CADEntity entity2, double distance)
    {
      var extendOperation = new ExtendOperation();
      var extendResult = extendOperation.Extend(entity1, entity2);
      // A failed extension stops here with its failure reason, and neither entity is changed.
      if (!extendResult.Sucess)
        return new FilletResult {Sucess = false, Entity1 = entity1, Entity2 = entity2, FailureReason = extendResult.FailureReason};
      var eyeshot1 = extendResult.Entity1.ToEyeshotEntity() as ICurve;
      var eyeshot2 = extendResult.Entity2.ToEyeshotEntity() as ICurve;

      eyeshot1.AssertNotNull("Entity1 must be convertable to ICurve", "entity1");
      eyeshot2.AssertNotNull("Entity2 must be convertable to ICurve", "entity2");

      try
      {
        var returnCurve = FilletImp(eyeshot1, eyeshot2, distance);

        var result = new FilletResult {Sucess = true, Entity1 = entity1, Entity2 = entity2};
        if (returnCurve != null)
        {
          result.AdditionalEntity = returnCurve.CurveToCADEntity();
        }

        // The curves are read back after FilletImp, so any change it made to them reaches the
        // caller's entities.
        entity1.Apply(eyeshot1.CurveToCADEntity());
        entity2.Apply(eyeshot2.CurveToCADEntity());

        return result;
      }
      catch (Exception ex)
      {
        // An exception from FilletImp or the write-back becomes a failed result carrying the full
        // exception text.
        return new FilletResult {Sucess = false, Entity1 = entity1, Entity2 = entity2, FailureReason = ex.ToString()};
      }
    }
  }
}
