namespace VisioForge.MediaFramework
{
    /// <summary>
    /// The LAV video decoder setting the player core (032) changes: the RGB output range (0 untouched, 1 limited,
    /// 2 full).
    /// </summary>
    public partial interface ILAVVideoSettings
    {
        int SetRGBOutputRange(int range);
    }
}
