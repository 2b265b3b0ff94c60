/*
 * Shows a camera capture view and a job images view in the two panels of one split container, and
 * two radio buttons show one panel at a time. Images added in the camera view are re-raised
 * through this control's ImageAdded event, and lists assigned to JobImages are passed to the
 * images view.
 */
namespace Falcon.Windows.Controls.Views
{
    using System;
    using System.Windows.Forms;
    using Falcon.Core.Diagnostics;
    using Falcon.Core.Entities;
    using Falcon.Core.Interfaces;
    using Falcon.Core.Interfaces.View;
    using Falcon.Windows.Controls.Views.Controls;
    using System.Collections.Generic;

    public partial class CameraCaptureForm : UserControl, ICameraCaptureView
    {
        /// <summary>
        /// Last list given to JobImages; null until the setter runs.
        /// </summary>
        private List<JobImage> _jobImages;
        private JobImagesView _jobImageView;

        public CameraCaptureForm(IGetFileName fileNameGetter, IDiagnosticsLogger logger, IPlaySound soundPlayer, IProvideVersionInformation versionInformation)
        {
            this.InitializeComponent();
          
            // Fills Panel1, which shows first because the designer collapses Panel2 and checks the
            // Camera button.
            var cameraCaptureView = new CameraCaptureView(logger, soundPlayer);

            this.CameraSplitPanel.Panel1.Controls.Add(cameraCaptureView);
            cameraCaptureView.Dock = DockStyle.Fill;
            cameraCaptureView.ImageAdded += this.CameraImageAdded;

            this._jobImageView = new JobImagesView(logger, versionInformation);
            this.CameraSplitPanel.Panel2.Controls.Add(this._jobImageView);
            this._jobImageView.Dock = DockStyle.Fill;
            this._jobImageView.FileNameGetter = fileNameGetter;
        }

        /// <summary>
        /// Re-raised with this control as the sender.
        /// </summary>
        private void CameraImageAdded(object sender, ImageAddedEventArgs e)
        {
            this.OnImageAdded(e);
        }

        public event EventHandler<ImageAddedEventArgs> ImageAdded;

        public List<JobImage> JobImages
        {
            get
            {
                return this._jobImages;
            }

            set
            {
                // The images view gets the list before it is stored here.
                this._jobImageView.Images = value;
                this._jobImages = value;
            }
        }

        protected virtual void OnImageAdded(ImageAddedEventArgs e)
        {
            var handler = this.ImageAdded;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Handles both radio buttons but reads only radioButton1, so either button's event gives
        /// the same layout; choosing images also calls LoadImage on the images view.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton1.Checked)
            {
                CameraSplitPanel.Panel1Collapsed = false;
                CameraSplitPanel.Panel2Collapsed = true;
            }
            else
            {
                CameraSplitPanel.Panel1Collapsed = true;
                CameraSplitPanel.Panel2Collapsed = false;
                this._jobImageView.LoadImage();
            }
        }
    }
}
