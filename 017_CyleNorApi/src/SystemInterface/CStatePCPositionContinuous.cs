/*
 * Abstract base with only a protected constructor, grouping the continuous positioning states
 * under the positioning state so they inherit its behaviour.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StatePCPositionContinuous.
    /// </summary>
    abstract class CStatePCPositionContinuous : CStatePositioning
    {
        protected CStatePCPositionContinuous()
        {
        }

      
    }
}
