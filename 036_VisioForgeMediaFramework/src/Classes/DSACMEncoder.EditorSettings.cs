namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the editor's Slave sets and reads on the ACM writer under its own names: the bits per sample, the output
    /// file (written through a file writer), and the clock switch it keeps.
    /// </summary>
    public partial class DSACMEncoder
    {
        public int BitPerSample { get => this.BPS; set => this.BPS = value; }

        /// <summary>The file written: sets <see cref="FileName"/> and ends the stream in a file writer.</summary>
        public string Output
        {
            get => this.FileName;
            set
            {
                this.FileName = value;
                this.AddFileWriter = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>Whether the writer may serve as the graph's clock; kept for the caller.</summary>
        public bool ClockSupport { get; set; }
    }
}
