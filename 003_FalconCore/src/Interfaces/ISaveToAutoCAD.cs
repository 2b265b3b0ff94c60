/*
 * Writes page data to a DXF file using drawing options; ScaleMeasuredPoints is a settable flag.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface ISaveToAutoCad
    {
        void SaveToDxf(string fileName, IJobPageData jobPageData, DrawingOptions drawingOptions);
        bool ScaleMeasuredPoints { get; set; }
    }
}
