/*
 * Switches the level mode. The LevelMode set on the action is passed to the command interpreter's
 * SetLevelMode when ExecuteAction runs, and its SyncObject is returned.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetLevelMode : Action
    {
        /// <summary>
        /// ActionID
        /// </summary>
        public const uint ActionID = 0;
        
        private LevelMode _LevelMode;
    
        /// <summary>
        /// Stored only; if unset, it holds the enum's zero value, which is what reaches the
        /// interpreter.
        /// </summary>
        public LevelMode LevelMode
        {
            get { return _LevelMode; }
            set { _LevelMode = value; }
        }

        /// <summary>
        /// Constructor; sets the ProcessID to ActionID
        /// </summary>
        public CActionSetLevelMode(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetLevelMode(_LevelMode);
            return synObj;
        }
    }
}
