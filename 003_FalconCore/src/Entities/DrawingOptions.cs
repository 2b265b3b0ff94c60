/*
 * Bundles the drawing switches and entity weight handed to drawing code; every flag is false
 * unless set.
 */
namespace Falcon.Core.Entities
{
    public class DrawingOptions
    {
        public bool AutoFit { get; set; }
        public bool DrawPlane { get; set; }
        public EntityWeight Weight { get; set; }
        public bool RemoveControlPoints { get; set; }
        public bool ForExport { get; set; }
        public bool ShowDimensions { get; set; }
    }
}
