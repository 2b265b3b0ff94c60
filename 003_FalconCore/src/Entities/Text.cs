/*
 * CADText extends a CAD point with text, size, two angles and an optional plane. SelectedText adds
 * a billboard flag that Newtonsoft.Json leaves out when serializing.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Entities
{
    [Serializable]
    public class CADText : CADPoint
    {
        public CADText(double x, double y, double z) : base(x,y,z)
        {
        }

        /// <summary>
        /// Parameterless form places the text at the origin.
        /// </summary>
        public CADText() : base(0, 0, 0)
        {

        }
        
        public String Text { get; set; }

        public Double Size { get; set; }

        /// <summary>
        /// Plain flag beside the two angle values; nothing here checks or links them.
        /// </summary>
        public Boolean AnglesSet { get; set; }

        public Double HorizontalAngle { get; set; }

        public Double VerticalAngle { get; set; }

        public bool IsColoredPointText { get; set; }

        public List<CADPoint> Plane { get; set; }
        public bool SetTextToPlane { get; set; }
    }

    public interface ISelectedText
    {
        bool IsBillboard { get; set; }
    }

    public class SelectedText : CADText, ISelectedText
    {
        public SelectedText(double x, double y, double z) : base(x,y,z)
        {
        }

        /// <summary>
        /// Ignored by JSON serialization, so the flag is lost in a serialize and deserialize round
        /// trip.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public bool IsBillboard { get; set; }
    }
}
