namespace VisioForge.MediaFramework.BDA
{
    using System;

    using VisioForge.Types;

    /// <summary>
    /// The channel found by a scan of the tuner, as the capture slave (and core) subscribe to it.
    /// </summary>
    public partial class DSBDASource
    {
        public event EventHandler<BDAChannelEventArgs> OnChannelFound;
    }
}
