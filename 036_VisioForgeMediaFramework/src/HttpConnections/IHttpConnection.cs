/*
 * Internal disposable HTTP connection to a remote endpoint that connects asynchronously, exposes
 * its stream, and sends or executes request messages under a cancellation token.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace HttpConnections
{
    internal interface IHttpConnection : IDisposable
    {
        EndPoint RemoteEndPoint { get; }

        Task ConnectAsync(CancellationToken token);

        Stream GetStream();

        /// <summary>
        /// Both execute methods return the response and take an optional read portion size that
        /// defaults to 0.
        /// </summary>
        Task<HttpResponseMessage> EnsureExecuteRequest(HttpRequestMessage requestMessage, CancellationToken token, int responseReadPortionSize = 0);

        Task<HttpResponseMessage> ExecuteRequest(HttpRequestMessage requestMessage, CancellationToken token, int responseReadPortionSize = 0);

        /// <summary>
        /// Unlike the two execute methods, this returns no response message.
        /// </summary>
        Task SendRequestAsync(HttpRequestMessage requestMessage, CancellationToken token);
    }
}
