namespace VisioForge.Types
{
    /// <summary>
    /// VF Media Player Status.
    /// </summary>
    public enum VFMediaPlayerStatus
    {
        Play = 0,
        Pause = 1,
        Free = 2,

        // The names the media player part (020) uses for the same three states.
        Playing = Play,
        Running = Play,
        Paused = Pause,
        Stopped = Free,
        Stop = Free,
        Closed = Free,
        // Names the player pieces of 032 use.
        mpsPlaying = Play,
        None = 3,
        Stopping = 4
    };
}
