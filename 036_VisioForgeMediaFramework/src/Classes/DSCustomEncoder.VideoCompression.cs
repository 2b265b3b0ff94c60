namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The capture slave's switch for the video compressor of the custom output (VideoCaptureSlave.DVAndIPCameraSources, .SourceAndFilterProxies): Init adds
    /// the compressor whenever <see cref="VideoCodec"/> names one, which is what the slave asks for (always on).
    /// </summary>
    public partial class DSCustomEncoder
    {
        public bool VideoUseCompression { get; set; } = true;
    }
}
