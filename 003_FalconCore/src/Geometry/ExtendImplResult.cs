using devDept.Eyeshot.Entities;

namespace Falcon.Core.Geometry
{
    /// <summary>
    /// Holds the two extended Eyeshot curves produced by a strategy's ExtendImpl.
    /// </summary>
    public class ExtendImplResult
    {
        public ICurve Entity1 { get; set; }
        public ICurve Entity2 { get; set; }
    }
}
