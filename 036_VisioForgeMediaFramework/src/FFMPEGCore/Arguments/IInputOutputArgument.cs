/*
 * Extends an argument with Pre, During and Post hooks; During is asynchronous and takes an
 * optional cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace VisioForge.MediaFramework.FFMPEGCore.Arguments
{
    public interface IInputOutputArgument : IArgument
    {
        void Pre();

        Task During(CancellationToken cancellationToken = default(CancellationToken));

        void Post();
    }
}
