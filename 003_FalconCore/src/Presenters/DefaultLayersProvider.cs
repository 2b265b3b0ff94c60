/*
 * Holds the layer document passed to Initialize and hands out its layers. Before Initialize runs,
 * or after it is given null, GetDefaultLayers returns a new empty list.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class DefaultLayersProvider : IProvideDefaultLayers
    {
        public void Initialize(DefaultLayerDocument layerDocument)
        {
            DefaultLayerDocument = layerDocument;
        }

        public List<DefaultLayer> GetDefaultLayers()
        {
            if (DefaultLayerDocument == null)
            {
                return new List<DefaultLayer>();
            }

            return DefaultLayerDocument.Layers;
        }

        public DefaultLayerDocument DefaultLayerDocument { get; private set; }
    }
}
