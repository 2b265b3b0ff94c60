namespace VisioForge.Types
{
    /// <summary>
    /// VF Media Player Status.
    /// </summary>
    public enum VFMediaPlayerStatus
    {
        Play = 0,
        Pause = 1,
        Free = 2
    };
}
