/*
 * Bit flags for the wake-up mask passed to WaitOnActionDone. WakeMaskDefault adds the two command
 * flags and ActionsAll: 0x1 + 0x2 + 0x40 = 0x43.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    public class InterruptReasonMask
    {
        public const uint WakeMaskCommandAboveNormal = 0x00000001;
        public const uint WakeMaskCommandHigh = 0x00000002;
        public const uint WakeMaskActionsOne = 0x00000020;
        public const uint WakeMaskActionsAll = 0x00000040;
        public const uint WakeMaskDefault = WakeMaskCommandAboveNormal+WakeMaskActionsAll+WakeMaskCommandHigh;
    }
}
