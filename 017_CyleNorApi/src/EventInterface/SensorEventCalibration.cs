/*
 * Calibration event whose only data is the parsed error code, where 0 means success.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventCalibration : SensorEvent
  {
    public SensorEventCalibration(int p_ErrorCode) : base(EEvent.Calibration, p_ErrorCode, SensorState.Undefined)
    {
    }
  }
}
