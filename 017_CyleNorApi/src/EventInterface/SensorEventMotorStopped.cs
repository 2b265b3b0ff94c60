/*
 * Event naming the positioning axis that stopped, with the parsed error code; a nonzero code makes
 * IsError true.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventMotorStopped : SensorEvent
  {
    private PositioningAxis _Axis;

    public PositioningAxis Axis
    {
      get { return _Axis; }
    }

    public SensorEventMotorStopped(int p_ErrorCode, PositioningAxis p_Axis) : base(EEvent.MotorStopped, p_ErrorCode, SensorState.Undefined)
    {
      _Axis = p_Axis;
    }
  }
}
