namespace VisioForge.MediaFramework
{
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Control interface of the AsyncEx source filter, which reads its data from a stream the
    /// application hands it.
    /// </summary>
    public interface IAsyncExControl
    {
        int SetLoadFromStream(IStream stream, long length);
    }
}
