/*
 * Default layer source that is initialized from a DefaultLayerDocument, exposes that document, and
 * provides GetDefaultLayers.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IProvideDefaultLayers
    {
        void Initialize(DefaultLayerDocument layerDocument);
        List<DefaultLayer> GetDefaultLayers();
        DefaultLayerDocument DefaultLayerDocument { get; }
    }
}
