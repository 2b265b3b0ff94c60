/*
 * Four modes numbered 0 to 3, where FinalGatherCastAndReceive 3 equals Cast 1 plus Receive 2.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum FinalGatherMode
    {
        FinalGatherNone,
        FinalGatherCast,
        FinalGatherReceive,
        FinalGatherCastAndReceive
    }
}
