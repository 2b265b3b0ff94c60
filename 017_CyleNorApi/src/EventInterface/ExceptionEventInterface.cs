/*
 * Carries the event text that failed to parse, together with a position in it chosen by the
 * throwing parser.
 */
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.EventInterface
{
  public class ExceptionEventInterface : ExceptionError
  {
    private readonly string _Input;
    private readonly int _Location;

    public string Input
    {
      get { return _Input; }
    }

    public int Location
    {
      get { return _Location; }
    }

    public ExceptionEventInterface(string input, int location)
    {
      _Input = input;
      _Location = location;
    }
  }
}
