namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// What the editor's Slave takes from the custom output: each codec, multiplexer or writer filter it adds
    /// (OnFilterAdded), and the filter that writes the file (for the written position).
    /// </summary>
    public partial class DSCustomEncoder
    {
        public event EventHandler<FilterEventArgs> OnFilterAdded;

        public DSSimpleBaseFilter dsDump => (DSSimpleBaseFilter)this.fileWriter ?? (DSSimpleBaseFilter)this.specialFileWriter ?? this.mux;
    }
}
