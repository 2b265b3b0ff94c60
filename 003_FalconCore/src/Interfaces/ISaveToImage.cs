/*
 * Writes page data to an image file using drawing options; ScaleMeasuredPoints is a settable flag.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface ISaveToImage
    {
        void SaveToImage(string fileName, IJobPageData jobPageData, DrawingOptions drawingOptions);
        bool ScaleMeasuredPoints { get; set; }
    }
}
