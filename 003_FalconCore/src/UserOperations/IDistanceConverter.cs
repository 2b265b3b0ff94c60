/*
 * Declares mapping distances between user values and common values, and formatting a length as
 * text.
 */
namespace Falcon.Core.UserOperations {
    public interface IDistanceConverter
    {
        string GetLinearMesurement(double length);
        double GetCommanValue(double value);
        double GetUserValue(double commonValue);
    }
}
