/*
 * Starts an inclination measurement through the command interpreter, using no parameters of its
 * own. The SyncObject<Message> it returns is handed back unchanged, typed as the base SyncObject.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionMeasureIncline : AsyncSubsystem.Action
    {
        public const uint ActionID = 2;

        public CActionMeasureIncline(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject<Message> measure =
                sensor.CommandInterpreter.MeasureIncline();
            return measure;
        }
    }
}
