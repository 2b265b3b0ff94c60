/*
 * Producer that supplies its stream arguments and asynchronously writes its data into a given
 * stream.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace VisioForge.MediaFramework.FFMPEGCore.Pipes
{
    public interface IPipeSource
    {
        string GetStreamArguments();

        Task WriteAsync(Stream outputStream, CancellationToken cancellationToken);
    }
}
