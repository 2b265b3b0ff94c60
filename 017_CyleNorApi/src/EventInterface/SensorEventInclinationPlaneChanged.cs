/*
 * Event carrying the new inclination plane state. Its error code is always 0 and its sensor state
 * starts undefined.
 */
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventInclinationPlaneChanged : SensorEvent
  {
    private InclinationPlaneState _State;

    public InclinationPlaneState State
    {
      get { return _State; }
    }

    public SensorEventInclinationPlaneChanged(InclinationPlaneState p_State) : base(EEvent.InclinationPlaneChanged, 0, SensorState.Undefined)
    {
      _State = p_State;
    }
  }
}
