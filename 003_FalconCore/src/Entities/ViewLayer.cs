using System.Drawing;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Entities
{
    /// <summary>
    /// This class is used to relate individual entites to a layer id, dashed, visibility, formatting specifications, etc.
    /// </summary>
    public class ViewLayer
    {           
        /// <summary>
        /// Copies the layer's display fields; DrawColor is not copied and stays at its default.
        /// </summary>
        public ViewLayer(CADLayer layer)
        {
            Id = layer.Id;
            BackingLayer = layer;
            Name = layer.Name;
            Dashed = layer.Dashed;
            Visible = layer.Visible;
            LineType = layer.LineType;
            DXFColorCode = layer.DXFColorCode;
        }

        /// <summary>
        /// Layers built without a CAD layer start visible.
        /// </summary>
        public ViewLayer()
        {
            Visible = true;
        }

        public CADLayer BackingLayer { get; set; }

        public string Name { get; set; }

        public Color DrawColor { get; set; }

        public bool Dashed { get; set; }

        public bool Visible { get; set; }

        public CADLineType LineType { get; set; }

        public string DXFColorCode { get; set; }

        public string Id { get; set; }
    }
}
