/*
 * Sets the image brightness. The value assigned to ImageBrightness is forwarded to the command
 * interpreter when the action executes, and the interpreter's SyncObject is returned.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetImageBrightness : AsyncSubsystem.Action
    {
        public const uint ActionID = 5;

        private ImageBrightness _ImageBrightness;
        /// <summary>
        /// Read at execution time, so assigning it after the action has run has no effect on that
        /// run.
        /// </summary>
        public ImageBrightness ImageBrightness
        {
            get { return _ImageBrightness; }
            set { _ImageBrightness = value; }
        }

        public CActionSetImageBrightness(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetImageBrightness(_ImageBrightness);
            return synObj;
        }
    }
}
