namespace VisioForge.MediaFramework.DSP;

public partial class Amplify
{
    /// <summary>
    /// Whether the channels are set one by one, as the capture core passes it with each change; the gain is
    /// kept per channel either way (<see cref="SetVolume(byte, uint)"/>).
    /// </summary>
    public bool Separate { get; set; }
}
