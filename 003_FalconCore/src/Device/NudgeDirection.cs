/*
 * The four directions in which a device can be nudged or fast-moved.
 */
namespace Falcon.Core.Device
{
    public enum NudgeDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
