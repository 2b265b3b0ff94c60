/*
 * Holds one media input: a file path, whether it carries audio or video, and a stream index, all
 * stored without checks.
 */
namespace VisioForge.Controls.VideoEditFFMPEG
{
    public class VFFFMPEGSource
    {
        private string sourceFile;

        public string SourceFile
        {
            get
            {
                return sourceFile;
            }
            set
            {
                sourceFile = value;
            }
        }

        public bool HasAudio { get; set; }

        public bool HasVideo { get; set; }

        public int StreamIndex { get; set; }

        /// <summary>
        /// The video flag comes before the audio flag here, so callers passing positional booleans
        /// must keep that order.
        /// </summary>
        public VFFFMPEGSource(string sourceFile, bool hasVideo, bool hasAudio, int streamIndex)
        {
            this.SourceFile = sourceFile;
            this.HasAudio = hasAudio;
            this.HasVideo = hasVideo;
            this.StreamIndex = streamIndex;
        }
    }
}
