using Falcon.Core.Entities.CAD;
using System.ComponentModel.DataAnnotations;
using Falcon.Core.Assertions;

namespace Falcon.Core.Geometry
{
  /// <summary>
  /// A result of performing a fillet operation.
  /// </summary>
  public class FilletResult : ExtendResult
  {
    /// <summary>
    /// Stays null when the fillet adds no curve, as with a sharp corner.
    /// </summary>
    private CADEntity _AdditionalEntity = default(CADEntity);

    /// <summary>
    /// Additional entity that was created after performing the fillet operation.
    /// </summary>
    public CADEntity AdditionalEntity
    {
      get { return _AdditionalEntity; }
      set { _AdditionalEntity = value; }
    }

  }
}
