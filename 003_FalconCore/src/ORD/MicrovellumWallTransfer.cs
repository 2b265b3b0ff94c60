/*
 * Defines the object graph that XmlSerializer writes for a wall export. The root holds a
 * unit-system attribute, an empty project element and a list of walls, and each wall carries start
 * and end points, a height, a thickness and its openings. The constructors create every
 * collection, so callers can add items without null checks. CreateMicrovellumPoint converts a
 * CADPoint by casting each coordinate to decimal.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Castle.Components.DictionaryAdapter;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.ORD
{
    [XmlRoot]
    public class MicrovellumWallTransfer
    {
        public MicrovellumWallTransfer()
        {
            // Imperial is the default unit system and is written as an attribute on the root
            // element.
            UnitSystem = MicrovellumUnitSystem.Imperial;
            Project = new MicrovellumProject();
            Walls = new EditableList<MicrovellumWall>();
        }

        [XmlAttribute]
        public MicrovellumUnitSystem UnitSystem { get; set; }

        public MicrovellumProject Project { get; set; }

        /// <summary>
        /// Each child of the Walls element is named "Wall" instead of the default type name
        /// MicrovellumWall. Openings are named "Opening" in the same way.
        /// </summary>
        [XmlArrayItem(ElementName = "Wall")]
        public List<MicrovellumWall> Walls { get; set; }
    }

    public class MicrovellumWall
    {
        public MicrovellumWall()
        {
            Openings = new List<MicrovellumOpening>();
        }

        public MicrovellumPoint StartPoint { get; set; }

        public MicrovellumPoint EndPoint { get; set; }

        public decimal Height { get; set; }

        public decimal Thickness { get; set; }

        [XmlArrayItem(ElementName = "Opening")]
        public List<MicrovellumOpening> Openings { get; set; }
    }

    public class MicrovellumOpening
    {
        public MicrovellumPoint Location { get; set; }

        /// <summary>
        /// The file writer never sets Mirrored or Flipped, so its exports write false for both.
        /// </summary>
        public bool Mirrored { get; set; }

        public bool Flipped { get; set; }

        public MicrovellumOpeningModel Model3D { get; set; }

        public decimal Height { get; set; }

        public decimal Width { get; set; }

        public decimal Depth { get; set; }
    }

    public class MicrovellumPoint
    {
        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal Z { get; set; }
    }

    /// <summary>
    /// Has no members, so it serializes as an empty Project element.
    /// </summary>
    public class MicrovellumProject
    {
    }

    public static class MicrovellumExtensions
    {
        public static MicrovellumPoint CreateMicrovellumPoint(this CADPoint point)
        {
            return new MicrovellumPoint
                   {
                       X = (decimal) point.X,
                       Y = (decimal) point.Y,
                       Z = (decimal) point.Z
                   };
        }
    }
}
