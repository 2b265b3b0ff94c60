/*
 * Regen codes where 1 has no name, and ForExtents 7 is declared before ForExplode 5 and
 * SaveWorldDrawForProxy 6.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiRegenType")]
    public enum RegenType
    {
        Invalid = 0x00,
        StandardDisplay = 0x02,
        HideOrShadeCommand = 0x03,
        RenderCommand = 0x04,
        ForExtents = 0x07,
        ForExplode = 0x05,
        SaveWorldDrawForProxy = 0x06
    }
}
