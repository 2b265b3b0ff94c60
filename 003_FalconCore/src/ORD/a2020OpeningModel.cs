/*
 * XmlSerializer writes these members as MPD and CD1 rather than their names.
 */
using System.Xml.Serialization;

namespace Falcon.Core.ORD
{
    public enum a2020OpeningModel
    {
        [XmlEnum("MPD")]
        Door,
        [XmlEnum("CD1")]
        Window
    }
}
