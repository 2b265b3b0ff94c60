/*
 * Switches the image mode. ExecuteAction passes the ImageMode property, read at execution time, to
 * the command interpreter and returns the resulting SyncObject.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetImageMode : AsyncSubsystem.Action
    {
        public const uint ActionID = 7;

        private ImageMode _ImageMode;
        /// <summary>
        /// Defaults to the enum's zero value if never set; no validation happens before it reaches
        /// the interpreter.
        /// </summary>
        public ImageMode ImageMode
        {
            get { return _ImageMode; }
            set { _ImageMode = value; }
        }

        public CActionSetImageMode(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetImageMode(ImageMode);
            return synObj;
        }
    }
}
