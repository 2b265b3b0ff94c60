/*
 * Public face of a subsystem. It holds an identifier, instance text and a SubsystemImplementation,
 * and turns calls such as Startup and Shutdown into commands queued on that implementation. Each
 * queued call returns the command's client sync object at once, and the caller waits on it for
 * completion or failure. _Implementation is not set here and must be assigned before InitInstance,
 * Startup, Shutdown, NextStep or Execute run; ExitInstance, GetCurrentState and SetStepWiseMode
 * tolerate null.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// Class which defines the interface to a generic FTM Subsystem instance.
    /// </summary>
    public abstract class Subsystem
    {
        internal SubsystemImplementation _Implementation;
        private readonly string _SubsystemID;
        private string _InstanceInfo;

        protected Subsystem(string subsystemID, string instanceInfo)
        {
            this._SubsystemID = subsystemID;
            _InstanceInfo = instanceInfo;
        }

        public virtual void InitInstance()
        {
            // should be initialized only once
            _Implementation.InitInstance();
        }

        public virtual void ExitInstance()
        {
            if (_Implementation != null)
            {
                _Implementation.ExitInstance();
            }
            // After this, GetCurrentState returns an empty string and SetStepWiseMode does
            // nothing.
            _Implementation = null;
        }

        public virtual string GetCurrentState()
        {
            if (_Implementation != null)
            {
                return _Implementation.GetCurrentState();
            }
            return string.Empty;
        }

        public virtual string GetSubsystemID()
        {
            return _SubsystemID;
        }

        public virtual SyncObject Startup()
        {
            // The implementation serves as the command's context because it is a
            // StateMachineContext.
            return Execute(new CommandStartup(_Implementation), EAsyncCallQueue.QueueNormal);
        }
        public virtual SyncObject Shutdown()
        {
            return Execute(new CommandShutdown(_Implementation), EAsyncCallQueue.QueueNormal);
        }

        // Needed to advance the Statemachine in WaitOnSyncObj
        internal virtual void NextStep()
        {
            _Implementation.NextStep();
        }

        internal virtual void SetStepWiseMode(bool enabled)
        {
            if (_Implementation != null)
            {
                _Implementation.SetStepWiseMode(enabled);
            }
        }

        internal SyncObject Execute(Command command)
        {
            // default async priority is QUEUE_NORMAL
            return Execute(command, EAsyncCallQueue.QueueNormal);
        }

        private SyncObject Execute(Command command, EAsyncCallQueue priority)
        {
            // The sync object is fetched before queuing, so it is in hand even if the command runs
            // and completes right away.
            SyncObject completedObject = command.GetClientSyncObj();
            _Implementation.AddCommand(command, priority);
            return completedObject;
        }
    }
}
