namespace VisioForge.MediaFramework.Classes
{
    public partial class DSAVIEncoder
    {
        /// <summary>
        /// The first audio stream's switch, under the name the editor gives it: the first stream is written
        /// whenever audio is (see AudioStreamEnabled(int)).
        /// </summary>
        public bool AudioStreamEnabled1
        {
            get => this.AudioEnabled;
            set => this.AudioEnabled = value;
        }
    }
}
