/*
 * Base for sensor events. The event kind and error code are fixed at construction, while the
 * sensor state can be set later. IsError is true for any nonzero error code, so only 0 counts as
 * success.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public abstract class SensorEvent : ISensorEvent
  {
    private EEvent _EventType;
    private int _ErrorCode;
    private SensorState _CurrentState;

    public EEvent EventType
    {
      get { return _EventType; }
    }

    public int ErrorCode
    {
      get { return _ErrorCode; }
    }

    public SensorState CurrentState
    {
      get { return _CurrentState; }
      set { _CurrentState = value; }
    }

    protected SensorEvent(EEvent p_EventType, int p_ErrorCode, SensorState p_CurrentState)
    {
      _EventType = p_EventType;
      _ErrorCode = p_ErrorCode;
      _CurrentState = p_CurrentState;
    }

    public bool IsError()
    {
      return _ErrorCode != 0;
    }
  }
}
