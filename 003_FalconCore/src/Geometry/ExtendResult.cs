using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Geometry
{
    /// <summary>
    /// The two entities after an extend; Sucess is false with FailureReason set when it failed.
    /// </summary>
    public class ExtendResult
    {
        public CADEntity Entity1 { get; set; }

        public CADEntity Entity2 { get; set; }

        public bool Sucess { get; set; }

        public string FailureReason { get; set; }
    }
}
