/*
 * Three text angle choices numbered 0 to 2, with InsertAngle as 0 and the default.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdDbMLeaderStyle::TextAngleType")]
    public enum TextAngleType
    {
        InsertAngle,
        HorizontalAngle,
        AlwaysRightReadingAngle
    }
}
