/*
 * Handles ExportPNGFile by writing a PNG to Path joined with FileName. Without an Image on the
 * event, the job page is rendered auto-fitted with its plane and no line weights. With an Image,
 * the stored bytes are decoded and re-encoded as PNG.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Providers;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class ExportPNGFileAction : Handles<ExportPNGFile> 
    {
        private readonly ISaveToImage _saveToImage;

        public ExportPNGFileAction(ISaveToImage saveToImage)
        {
            _saveToImage = saveToImage;
        }

        public void Handle(ExportPNGFile args)
        {
            var path = Path.Combine(args.Path, args.FileName);
            if (args.Image == null)
                _saveToImage.SaveToImage(path, new JobPageData(args.Page, args.Job), new DrawingOptions{AutoFit = true, DrawPlane = true, Weight=EntityWeight.None});
            else
            {
                using (var ms = new MemoryStream(args.Image.ImageData))
                {
                    var img = Image.FromStream(ms);
                    img.Save(path, ImageFormat.Png);
                    img.Dispose();
                }
            }
        }
    }
}
