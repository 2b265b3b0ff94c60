/*
 * Sets the image zoom by handing the stored ImageZoom value to the command interpreter's
 * SetImageZoom and returning its SyncObject.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetImageZoom : AsyncSubsystem.Action
    {
        public const uint ActionID = 6;

        private ImageZoom _ImageZoom;
        /// <summary>
        /// Only stores the value; nothing reaches the sensor until ExecuteAction runs, and an unset
        /// field sends the enum's zero value.
        /// </summary>
        public ImageZoom ImageZoom
        {
            get { return _ImageZoom; }
            set { _ImageZoom = value; }
        }

        public CActionSetImageZoom(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetImageZoom(_ImageZoom);
            return synObj;
        }
    }
}
