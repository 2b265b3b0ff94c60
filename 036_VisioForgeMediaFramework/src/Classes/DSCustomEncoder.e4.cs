namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// Raised for each codec, multiplexer or writer filter the custom output adds (the editor's Slave reports them).
    /// </summary>
    public partial class DSCustomEncoder
    {
        public event EventHandler<FilterEventArgs> OnFilterAdded;
    }
}
