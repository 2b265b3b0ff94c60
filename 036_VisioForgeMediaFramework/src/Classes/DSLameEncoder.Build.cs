namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSLameEncoder
    {
        private DSFileWriter dump;

        /// <summary>The MP3 file the encoder's output is written to when AddDump is set.</summary>
        public string FileName { get; set; }

        /// <summary>
        /// Hands the settings to the encoder and, with AddDump set, ends its output in a file writer for FileName.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            this.Apply();
            if (!this.AddDump)
            {
                return true;
            }

            this.dump = new DSFileWriter();
            return this.dump.Init(filterGraph, this.FileName) && this.GetOut(out IPin output) && this.dump.ConnectIn(filterGraph, output) == 0;
        }
    }
}
