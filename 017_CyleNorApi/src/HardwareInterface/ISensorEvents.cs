/*
 * Four sensor notifications share one handler type, so only the event subscribed to tells them
 * apart.
 */
namespace CyleNor.Api.HardwareInterface
{
    public interface ISensorEvents
    {
        event EventReceivedHandler BatteryStateChanged;

        event EventReceivedHandler RemoteControlKeyPressed;

        event EventReceivedHandler InclinationPlaneChanged;

        event EventReceivedHandler SystemMessageReceived;
    }
}
