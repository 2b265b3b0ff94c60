/*
 * Base for work items run against the current state. Each command owns a SyncObjArray, which the
 * constructor fills through the virtual CreateCommandSyncObjects; by default that adds one
 * SyncObject. GetClientSyncObj returns the last entry of the array, the object a caller waits on.
 * Execute(State) casts to SubsystemState and calls the subclass's Execute, whose bool result tells
 * the engine whether to signal the array once the state changes are done.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class Command
    {
        protected SyncObjArray _SyncObjArray;
        protected StateMachineContext _Context;

        public abstract bool Execute(SubsystemState p_CurrentState);

        private Command(StateMachineContext p_Context, SyncObjArray p_SyncObjArray)
        {
            _Context = p_Context;  
            _SyncObjArray = p_SyncObjArray;
        }

        /// <summary>
        /// CreateCommandSyncObjects is virtual and called from this constructor, so an override
        /// runs before the derived constructor body has set its own fields.
        /// </summary>
        protected Command(StateMachineContext p_Context) : this(p_Context, new SyncObjArray())
        {
           CreateCommandSyncObjects();
        }

        protected virtual void CreateCommandSyncObjects()
        {
            _SyncObjArray.Add(new SyncObject());
        }

        public virtual SyncObject GetClientSyncObj()
        {
            // An override of CreateCommandSyncObjects that adds nothing leaves Count at 0, and
            // this index of -1 then throws.
            return _SyncObjArray[_SyncObjArray.Count-1];
        }    

        public bool Execute(State currentState)
        {
            // Throws InvalidCastException if the engine's current state is not a SubsystemState.
            SubsystemState subsystemState = (SubsystemState)currentState;
            return Execute(subsystemState);
        }

        public virtual void SignalCompletion()
        {
            _SyncObjArray.SignalCompletion();
        }

        public virtual void SignalExecution()
        {
        }

        public virtual void AttachException(ExceptionCore ex)
        {
            _SyncObjArray.AttachException(ex);
        }

        public virtual SyncObjArray GetSyncObjArray()
        {
            return _SyncObjArray;
        }
    }
}
