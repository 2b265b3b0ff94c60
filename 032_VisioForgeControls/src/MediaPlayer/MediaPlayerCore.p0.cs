// Helper types and members of MediaPlayerCore that its pieces use and no piece declared, written from their uses.
using System;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// One window of the multiscreen output as Clear releases it: the renderer drawing into it and the screen that
        /// shows it.
        /// </summary>
        private sealed class MultiScreenItem
        {
            public object Renderer;

            public IDisposable Screen;
        }
    }
}
