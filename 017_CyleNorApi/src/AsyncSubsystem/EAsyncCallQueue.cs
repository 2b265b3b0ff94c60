#region Using directives


#endregion

namespace CyleNor.Api.AsyncSubsystem
{
    #region EAsyncCallQueue enumeration

    /// <summary>
    /// Specifies the queue on which an method is delegated for asynchronous execution.
    /// </summary>
    public enum EAsyncCallQueue
    {
        /// <summary>
        /// The highest priority queue.
        /// </summary>
        QueueHigh,
        /// <summary>
        /// The above normal priority queue.
        /// </summary>
        QueueAboveNormal,
        /// <summary>
        /// The normal priority queue.
        /// </summary>
        QueueNormal,
        /// <summary>
        /// Last item of the enumeration (Do not use).
        /// </summary>
        QueueLastItem
    }

    #endregion
}
