/*
 * Event reporting that a numbered error or warning bit was set or cleared. The bit number converts
 * to a flag value of the matching enum. Asking for the other kind throws
 * ExceptionInvalidParameter.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.EventInterface
{
  public class SensorEventSystemMessage : SensorEvent
  {
    private ESystemMessage _MessageType;
    private int _BitNumber;
    private bool _MessageSet;

    public ESystemMessage MessageType
    {
      get { return _MessageType; }
    }

    public int BitNumber
    {
      get { return _BitNumber; }
    }

    public bool MessageSet
    {
      get { return _MessageSet; }
    }

    public SensorEventSystemMessage(ESystemMessage p_MessageType, int p_BitNumber, bool p_MessageSet) : this(p_MessageType, p_BitNumber, p_MessageSet, SensorState.Undefined)
    {
    }
    public SensorEventSystemMessage(ESystemMessage p_MessageType, int p_BitNumber, bool p_MessageSet, SensorState p_CurrentState) : base(EEvent.SystemMessage, 0, p_CurrentState)
    {
      _MessageType = p_MessageType;
      _BitNumber = p_BitNumber;
      _MessageSet = p_MessageSet;
    }

    /// <summary>
    /// Shifts 1 left by the bit number, so bit 3 gives 8. C# uses only the low five bits of the
    /// shift count, so bit 35 also gives 8.
    /// </summary>
    public ESystemError GetSystemError()
    {
      if (_MessageType == ESystemMessage.Warning)
      {
        throw new ExceptionInvalidParameter();
      }
      return (ESystemError) (1 << _BitNumber);
    }

    public ESystemWarning GetSystemWarning()
    {
      if (_MessageType == ESystemMessage.Error)
      {
        throw new ExceptionInvalidParameter();
      }
      return (ESystemWarning) (1 << _BitNumber);
    }
  }
}
