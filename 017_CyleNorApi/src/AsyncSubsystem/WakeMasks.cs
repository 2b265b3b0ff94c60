namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// Wake-up masks of the single-action waits in the states: the wait ends when the action is
    /// done, on the timeout, or when a high priority command comes in.
    /// </summary>
    internal static class EventPolls
    {
        public const uint Abort = InterruptReasonMask.WakeMaskActionsAll | InterruptReasonMask.WakeMaskCommandHigh;
    }

    internal static class CInterrupts
    {
        public const uint COMMAND_CHANNEL_CLOSED = InterruptReasonMask.WakeMaskActionsAll | InterruptReasonMask.WakeMaskCommandHigh;
    }

    internal static class CCommon
    {
        public const uint COMMAND_INTERRUPT = InterruptReasonMask.WakeMaskActionsAll | InterruptReasonMask.WakeMaskCommandHigh;
    }

    /// <summary>
    /// Result of a wait whose action has completed.
    /// </summary>
    internal static class CMR
    {
        public const EInterruptReason ACTION_COMPLETED = EInterruptReason.ActionsDone;
    }
}
