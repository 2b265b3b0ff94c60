#region Using directives

using System.Threading;

#endregion

namespace CyleNor.Api.AsyncSubsystem
{
    #region IWorkItemQueue interface

    /// <summary> 
    /// Defines the interface of a method call queue.
    /// </summary> 
    interface IWorkItemQueue
    {
        #region Properties
        /// <summary>
        /// Lets callers see whether a queued call is executing and which one. It is useful around
        /// Flush, which drops items without invoking them.
        /// </summary>
        bool IsWorkItemRunning { get; }
        string RunningItemName { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Queues a single method call.
        /// </summary>
        /// <param name="p_Name">The name of the async method call.</param>
        /// <param name="p_Callback">The method to call asynchronously.</param>
        /// <param name="p_Parameter">The method call parameter.</param>
        void QueueWorkItem(string p_Name, WaitCallback p_Callback, object p_Parameter);

        /// <summary>
        /// Removes all items from the work-item queue, without invoking them.
        /// </summary>
        void Flush();

        /// <summary>
        /// Ensures that no further items are left within the queue after all items return from execution.
        /// </summary>
        void Shutdown();
        #endregion
    }
    #endregion
}
