/*
 * Switches the laser mode. ExecuteAction forwards the stored LaserMode to the command interpreter
 * and returns its SyncObject.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetLaserMode : Action
    {
        public const uint ActionID = 1;

        private LaserMode _LaserMode;
    
        /// <summary>
        /// Set before execution; if never assigned, the enum's zero value is sent when
        /// ExecuteAction runs.
        /// </summary>
        public LaserMode LaserMode
        {
            get { return _LaserMode; }
            set { _LaserMode = value; }
        }
        
        public CActionSetLaserMode(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetLaserMode(_LaserMode);
            return synObj;
        }
    }
}
