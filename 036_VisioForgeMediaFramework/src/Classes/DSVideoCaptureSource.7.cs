namespace VisioForge.MediaFramework.Classes
{
    using System;

    public partial class DSVideoCaptureSource : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
