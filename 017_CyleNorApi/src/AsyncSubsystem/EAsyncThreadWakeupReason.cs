#region Using directives


#endregion

namespace CyleNor.Api.AsyncSubsystem
{
    #region EAsyncThreadWakeUpReason enumeration

    /// <summary>
    /// Wake-up reason of <see cref="AsyncThread"/> within the scope of state machine implementation.
    /// </summary>
    public enum EAsyncThreadWakeUpReason
    {
        /// <summary>
        /// Signals the <see cref="AsyncThread"/> to terminate.
        /// </summary>
        WakeUpTerminateThread,

        /// <summary>
        /// Wake-up because of a normal priority command. 
        /// </summary>
        WakeUpCommandNormal,

        /// <summary>
        /// Wake-up because of a above normal priority command. 
        /// </summary>
        WakeUpCommandAboveNormal,

        /// <summary>
        /// Wake-up because of a high priority command. 
        /// </summary>
        WakeUpCommandHigh,

        /// <summary>
        /// Wake-up because of an implementation (external) event.
        /// </summary>
        WakeUpImplEvent,

        /// <summary>
        /// Wake-up because of a timeout in a wait statement.
        /// </summary>
        WakeUpTimeout,

        /// <summary>
        /// Last item of the enumeration (Do not use).
        /// </summary>
        WakeUpLastItem
    }

	#endregion
}
