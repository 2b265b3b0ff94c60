/*
 * Eight xref operations numbered 0 to 7. XrefXBindOperation is an alias with value 1, so it equals
 * XrefBindOperation and cannot be told apart from it.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    public enum XrefOperation
    {
        XrefAttachOperation = 0,
        XrefBindOperation = 1,
        XrefDetachOperation = 2,
        XrefOverlayOperation = 3,
        XrefPathOperation = 4,
        XrefReloadOperation = 5,
        XrefResolveOperation = 6,
        XrefUnloadOperation = 7,

        XrefXBindOperation = XrefBindOperation
    }
}
