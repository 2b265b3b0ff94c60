using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface.DeviceData;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Event;
using CyleNor.Api.HardwareInterface.Event;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Queued action that reads the tilt sensor. Its SyncObject completes with CTiltData.
    /// </summary>
    internal class CActionMeasureIncline : Action
    {
        public const uint ActionID = 2;

        public CActionMeasureIncline(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            // The context must be a CSensorImplementation, or the cast throws.
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject<CTiltData> measure =
                sensor.CommandInterpreter.MeasureIncline();
            return measure;
        }
    }
}
