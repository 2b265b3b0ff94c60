/*
 * Base for a unit of asynchronous work that a state machine starts during a state change. A
 * subclass's ExecuteAction begins the work and returns a server SyncObject, which Execute stores.
 * A client SyncObject, set separately, is the one a waiting caller holds. Done drops the server
 * object and signals the client object, with or without a result. Cancel attaches a cleanup
 * exception to whichever of the two objects are still held and then drops them, so a second Done
 * or Cancel finds both null and does nothing.
 */
using System;

namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class Action
    {
        protected StateMachineEngine _StateMachineEngine;
        protected SyncObject _ServerSyncObj;
        protected SyncObject _ClientSyncObj;
        protected uint _ActionID;
        protected StateMachineContext _Context;

        protected Action(uint actionID, StateMachineContext context)
        {
            _ActionID = actionID;
            _Context = context;
        }

        protected abstract SyncObject ExecuteAction();

        public virtual void Execute()
        {
            SyncObject syncObj = ExecuteAction();
            _ServerSyncObj = syncObj;
        }

        public virtual void Cancel()
        {
            Cancel(new ExceptionCleanupStop());
        }

        /// <summary>
        /// Both objects get the same exception instance. Each is cleared afterwards so that a later
        /// Done cannot signal an object that already carries an exception.
        /// </summary>
        public virtual void Cancel(ExceptionCleanup cleanupException)
        {
            if (_ClientSyncObj != null)
            {
                _ClientSyncObj.AttachException(cleanupException);
                _ClientSyncObj = null;
            }
            if (_ServerSyncObj != null)
            {
                _ServerSyncObj.AttachException(cleanupException);
                _ServerSyncObj = null;
            }   
        }

        public void Done()
        {
           Done(null);
        }
        /// <summary>
        /// A null result selects the parameterless SignalCompletion overload, so Done() and
        /// Done(null) behave the same.
        /// </summary>
        public virtual void Done(object p_Result)
        {
            _ServerSyncObj = null;
            if (_ClientSyncObj != null)
            {
                if (p_Result != null)
                {
                    _ClientSyncObj.SignalCompletion(p_Result);
                }
                else
                {
                    _ClientSyncObj.SignalCompletion();
                }
                _ClientSyncObj = null;
            }
        }

        /// <summary>
        /// Any earlier client object is replaced without being signalled or failed.
        /// </summary>
        public virtual void SetClientSyncObj(SyncObject syncObj)
        {
            if (_ClientSyncObj != null)
            {
                _ClientSyncObj = null;
            }
            _ClientSyncObj = syncObj;
        }

        public virtual uint GetID()
        {
            return _ActionID;
        }

        public virtual SyncObject GetClientSyncObj()
        {
           return _ClientSyncObj;
        }

        public virtual SyncObject GetServerSyncObj()
        {
            return _ServerSyncObj;
        }
    }
}
