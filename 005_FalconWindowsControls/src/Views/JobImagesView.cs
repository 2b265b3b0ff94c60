using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The job's images as thumbnails, beside the camera on the camera form.
    /// </summary>
    public class JobImagesView : FlowLayoutPanel
    {
        public JobImagesView(IDiagnosticsLogger logger, IProvideVersionInformation versionInformation)
        {
            AutoScroll = true;
        }

        public List<JobImage> Images { get; set; }

        public IGetFileName FileNameGetter { get; set; }

        /// <summary>
        /// Shows the images the list holds now.
        /// </summary>
        public void LoadImage()
        {
            Controls.Clear();
            foreach (var image in Images ?? new List<JobImage>())
            {
                Controls.Add(new PictureBox { Image = Image.FromStream(new MemoryStream(image.ImageData)), SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(160, 120) });
            }
        }
    }
}
