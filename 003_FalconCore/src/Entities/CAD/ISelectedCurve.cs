namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// Marks a temporary copy of a curve shown while the user picks it.
    /// </summary>
    public interface ISelectedCurve
    {
    }
}
