/*
 * Two state machine actions, each asking the sensor context's command interpreter for a reading
 * and returning the SyncObject it yields; IDs 31 and 32 are passed to the base Action.
 */
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
#region action CActionGetTemperature

 internal class CActionGetTemperature : Action
  {
  public const uint ActionID = 31u;
  public CActionGetTemperature(StateMachineContext context) : base(ActionID, context) {}
  
  protected override SyncObject ExecuteAction()
   {
   // The cast requires the context to be a CSensorImplementation, otherwise InvalidCastException
   // is thrown before any request is made.
   CSensorImplementation context = (CSensorImplementation)_Context;
   return context.CommandInterpreter.GetTemperatures();
   }
  } //class

#endregion

#region action CActionGetBatteryState

 internal class CActionGetBatteryState : Action
  {
  public const uint ActionID = 32u;
  public CActionGetBatteryState(StateMachineContext context) : base(ActionID, context) {}
  
  protected override SyncObject ExecuteAction()
   {
   CSensorImplementation context = (CSensorImplementation)_Context;
   return context.CommandInterpreter.GetBatteryState();
   }
  } //CLASS

#endregion
}
