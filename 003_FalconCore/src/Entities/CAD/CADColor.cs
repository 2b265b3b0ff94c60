using System;
using System.Drawing;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// One AutoCAD colour index with the colour it is drawn in.
    /// </summary>
    [Serializable]
    public class CADColor
    {
        public CADColor(string dxfNumber, Color displayColor)
        {
            DxfNumber = dxfNumber;
            DisplayColor = displayColor;
        }

        public string DxfNumber { get; set; }

        public Color DisplayColor { get; set; }

        public override string ToString()
        {
            return DxfNumber;
        }
    }
}
