/*
 * Lists the four directions a nudge can take: up, down, left and right.
 */
namespace Falcon.Core.Device
{
    public enum NudgeDrirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
