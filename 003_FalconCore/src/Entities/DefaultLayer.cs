/*
 * Describes default drawing layers and the persisted document that lists them. New layers start
 * visible, and a new document starts with an empty Layers list.
 */
using System;
using Falcon.Core.Entities.CAD;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    public class DefaultLayer : Entity 
    {
        public DefaultLayer()
        {
            Visible = true;
        }

        public string Name { get; set; }

        public string DXFColorCode { get; set; }

        public Boolean Dashed { get; set; }

        public CADLineType LineType { get; set; }

        public Boolean Visible { get; set; }

        /// <summary>
        /// Constant identifier exposed as a read-only static property; every call returns the same
        /// string.
        /// </summary>
        public static string MeasuredPointsId { get { return "671ECD77-B96B-4403-93E6-8F1600BA7FF1"; } }
    }

    public class DefaultLayerDocument : PersistableEntity
    {
        public DefaultLayerDocument()
        {
            Layers = new List<DefaultLayer>();
        }

        public Boolean AddedMeasuredPointLayer { get; set; }

        public List<DefaultLayer> Layers { get; set; }
    }
}
