namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// What the editor's WMV/WMA outputs call beside the capture's steps.
    /// </summary>
    public partial class DSWMVEncoder
    {
        /// <summary>Whether a Windows Media 9 profile is written one version up, as the editor's WMA output sets it.</summary>
        public bool V9_PlusOne { get; set; }

        /// <summary>The network sink's address access list (null without a network sink).</summary>
        public WindowsMediaLib.IWMAddressAccess2 dsWMAddressAccess2 => this.dsWMWriterNetworkSink as WindowsMediaLib.IWMAddressAccess2;

        /// <summary>
        /// Whether the writer in the graph takes a profile (its configuration interface).
        /// </summary>
        public bool InitIntf()
        {
            this.IntfAvailable = this.Filter is IWMAsfWriterConfig;
            return this.IntfAvailable;
        }
    }
}
