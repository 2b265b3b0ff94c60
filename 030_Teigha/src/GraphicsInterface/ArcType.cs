/*
 * Three arc kinds: ArcSimple 0, ArcSector 1, ArcChord 2.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiArcType")]
    public enum ArcType
    {
        ArcSimple,
        ArcSector,
        ArcChord
    }
}
