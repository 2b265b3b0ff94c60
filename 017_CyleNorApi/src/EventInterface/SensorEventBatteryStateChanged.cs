/*
 * Event carrying a single integer level, always with error code 0 and an undefined sensor state.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventBatteryStateChanged : SensorEvent
  {
    private int _Level;

    public int Level
    {
      get { return _Level; }
    }

    public SensorEventBatteryStateChanged(int p_Level) : base(EEvent.BatteryStateChanged, 0, SensorState.Undefined)
    {
      _Level = p_Level;
    }
  }
}
