namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// A mono source is matrixsed into 2 channels, with the phase shifted to give the impression of 'space'. When ebabled it will override pan or the speaker angles in 3d software mode.
    /// </summary>
    public interface IDCSound3D
    {
        //
        // Summary:
        //     Gets whether the effect is enabled.
        long get_Enabled(out bool aEnabled);

        //
        // Summary:
        //     Sets whether the effect is enabled.
        long set_Enabled(bool aEnabled);

        //
        // Summary:
        //     Gets the volume, used for mixing in the expanded stereo signal to the master mix.
        /// <param name="aVolume">      volume</param>
        long get_Volume(out ushort aVolume);

        //
        // Summary:
        //     Sets the volume, used for mixing in the expanded stereo signal to the master mix.
        long set_Volume(ushort aVolume);
    }
}
