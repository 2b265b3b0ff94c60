/*
 * Writes one typed sensor value. ExecuteAction sends DataID and Value to the command interpreter's
 * generic SetValue<T> and rethrows command-interface errors as ExceptionCleanupStop.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetValue<T> : Action
    {
        public const uint ActionIntegerID = 25;
		public const uint ActionDoubleID = 26;
		public const uint ActionStringID = 27;
		
		private EDataIdentifier _DataId;

        public EDataIdentifier DataID
        {
            get { return _DataId; }
            set { _DataId = value; }
        }
     
        private T _Value;

        public T Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        
        /// <summary>
        /// The caller supplies the action ID. The three ID constants are declared on the class, and
        /// nothing here checks that the chosen ID matches T.
        /// </summary>
        public CActionSetValue(uint p_ActionID, StateMachineContext context)
            : base(p_ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            try
            {
                return sensor.CommandInterpreter.SetValue<T>(DataID, Value);
            }
            catch (ExceptionCommandInterface ex)
            {
                // Other exception types propagate unchanged.
                throw new ExceptionCleanupStop(ex);
            }
        }
    }
}
