/*
 * Starts an angle measurement through the command interpreter and returns the pending
 * SyncObject<Message> to the action framework.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionMeasureAngle : AsyncSubsystem.Action
    {
        public const uint ActionID = 3;

        public CActionMeasureAngle(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            // The typed result is returned as the base SyncObject, so code that needs the Message
            // must cast back to SyncObject<Message>.
            SyncObject<Message> measure =
                 sensor.CommandInterpreter.MeasureAngle();
            return measure;
        }
    }
}
