/*
 * Consumer that reads asynchronously from a given stream and reports the format string it expects.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace VisioForge.MediaFramework.FFMPEGCore.Pipes
{
    public interface IPipeSink
    {
        Task ReadAsync(Stream inputStream, CancellationToken cancellationToken);

        string GetFormat();
    }
}
