/*
 * Describes one sensor event by its type, plus an error check and code.
 */
namespace CyleNor.Api.HardwareInterface
{
    public interface ISensorEvent
    {
        EEvent EventType { get; }

        bool IsError();
        int ErrorCode { get; }
    }
}
