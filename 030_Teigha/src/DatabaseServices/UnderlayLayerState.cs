/*
 * On is 1 and Off is 0, so an uninitialized value reads as Off.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdUnderlayLayer::State")]
    public enum UnderlayLayerState
    {
        On = 1,
        Off = 0
    }
}
