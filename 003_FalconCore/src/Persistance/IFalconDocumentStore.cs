/*
 * Hands out Raven document sessions and reports whether a session is available.
 */
using Raven.Client;

namespace Falcon.Core.Persistance
{
    public interface IFalconDocumentStore
    {
        IDocumentSession GetSession();
        bool SessionAvailable();
    }
}
