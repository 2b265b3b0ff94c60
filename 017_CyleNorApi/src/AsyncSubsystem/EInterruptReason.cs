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
    };

    #endregion
}
