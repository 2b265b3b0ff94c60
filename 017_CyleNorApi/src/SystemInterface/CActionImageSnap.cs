/*
 * Takes an image at the resolution stored in ImageResolution. ExecuteAction forwards that value to
 * the command interpreter's ImageSnap and returns its SyncObject without waiting on it.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionImageSnap : AsyncSubsystem.Action
    {
        public const uint ActionID = 8;

        private ImageResolution _ImageResolution;
        /// <summary>
        /// Set this before execution; the value is read only when ExecuteAction runs, not when the
        /// property is assigned.
        /// </summary>
        public ImageResolution ImageResolution
        {
            get { return _ImageResolution; }
            set { _ImageResolution = value; }
        }

        public CActionImageSnap(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.ImageSnap(_ImageResolution);
            return synObj;
        }
    }
}
