namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// The stop notice the player core's teardown (032, MediaPlayerCore.Teardown) detaches from before it clears the
    /// output; nothing in this tree raises it.
    /// </summary>
    public partial class DSAudioOutput
    {
        public event EventHandler<EventArgs> OnStop;
    }
}
