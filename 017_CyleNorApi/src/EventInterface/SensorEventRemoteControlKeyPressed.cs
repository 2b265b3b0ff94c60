/*
 * Event pairing a remote control key with its parsed action, up or down. The error code is always
 * 0 and the sensor state starts undefined.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventRemoteControlKeyPressed : SensorEvent
  {
    private RemoteControlKey _Key;
    private ERemoteControlKeyAction _Action;

    public RemoteControlKey Key
    {
      get { return _Key; }
    }

    public ERemoteControlKeyAction Action
    {
      get { return _Action; }
    }


    public SensorEventRemoteControlKeyPressed(RemoteControlKey p_Key, ERemoteControlKeyAction p_Action) : base(EEvent.RemoteControlKeyPressed, 0, SensorState.Undefined)
    {
      _Key = p_Key;
      _Action = p_Action;
    }
  }
}
