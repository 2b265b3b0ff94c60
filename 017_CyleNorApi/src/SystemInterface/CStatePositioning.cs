/*
 * Abstract base for positioning states, deriving from CStateProcessing and adding no behavior.
 */
using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal abstract class CStatePositioning : CStateProcessing
  {
    protected CStatePositioning()
      : base()
    {
    }
  }
}
