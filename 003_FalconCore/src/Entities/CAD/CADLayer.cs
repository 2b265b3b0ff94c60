using System;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// A drawing layer of a job. DXFColorCode is the AutoCAD colour index as text (see CADColors).
    /// </summary>
    [Serializable]
    public class CADLayer : Entity
    {
        public CADLayer()
        {
            Visible = true;
        }

        public string Name { get; set; }

        public string DXFColorCode { get; set; }

        public Boolean Dashed { get; set; }

        public CADLineType LineType { get; set; }

        public Boolean Visible { get; set; }
    }
}
