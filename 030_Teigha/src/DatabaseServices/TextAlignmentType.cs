/*
 * Three text alignments numbered 0 to 2; its Wrapper attribute names
 * OdDbMLeaderStyle::TextAlignmentType.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdDbMLeaderStyle::TextAlignmentType")]
    public enum TextAlignmentType
    {
        LeftAlignment,
        CenterAlignment,
        RightAlignment
    }
}
