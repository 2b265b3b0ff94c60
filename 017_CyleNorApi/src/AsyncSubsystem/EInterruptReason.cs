#region Using directives

using System;

#endregion

namespace CyleNor.Api.AsyncSubsystem
{
#region EInterruptReason enumeration

    /// <summary>
    /// Reason why the <see cref="AsyncThread"/> enters a <see cref="State"/>.
    /// </summary>
    public enum EInterruptReason
    {
        /// <summary>
        /// All <see cref="Action"/> objects are done.
        /// </summary>
        ActionsDone,

        /// <summary>
        /// An above normal priority command has been requested.
        /// </summary>
        CommandAboveNormal,

        /// <summary>
        /// A high priority command has been requested.
        /// </summary>
        CommandHigh,
        
        /// <summary>
        /// A timeout occurred.
        /// </summary>
        Timeout,

        /// <summary>
        /// Names under which the states test for a finished wait: all the same as ActionsDone.
        /// </summary>
        Ok = ActionsDone,
        Done = ActionsDone,
        Action = ActionsDone,
        Signaled = ActionsDone,
        SyncObjectReady = ActionsDone,
        LifeSignal = ActionsDone,
        /// <summary>
        /// A signalled object that leaves the wait going is removed from it (see WaitOnActionDone).
        /// </summary>
        None = ActionsDone,
    };

    #endregion
}
