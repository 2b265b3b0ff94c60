// Helpers and call proxies of MediaPlayerSlave that its pieces use and no piece declared, written from their uses.
using NLog;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave
    {
        /// <summary>The class logger (MediaPlayer.Obfuscated.cs), under the name the obfuscated pieces use.</summary>
        private static Logger wqnV83rjyv => logger;
    }
}
