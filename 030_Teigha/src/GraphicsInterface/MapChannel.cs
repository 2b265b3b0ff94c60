/*
 * AllChannels is 0 and the default; MapChannels is 1.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiVertexData::MapChannel")]
    public enum MapChannel
    {
        AllChannels,
        MapChannels
    }
}
