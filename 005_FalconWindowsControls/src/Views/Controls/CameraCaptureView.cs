/*
 * Hosts a VisioForge VideoCapture preview in the left panel of a split container and drives it
 * through three cascading drop-downs. Picking a camera fills the resolutions, picking a resolution
 * fills the frame rates fastest first, and picking a rate applies it. Each handler first calls
 * StopCamera, which uses _started to stop only a preview that was started. Take Image plays a
 * shutter sound, grabs the current frame as PNG bytes and raises ImageAdded. The capture object is
 * built lazily by VideoCamera and disposed with the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VisioForge.Controls.UI.WinForms;
using System.Globalization;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Diagnostics;
using Falcon.Core.Interfaces;
using VisioForge.Types;

namespace Falcon.Windows.Controls.Views.Controls
{
    public partial class CameraCaptureView : UserControl
    {
        /// <summary>
        /// Backing field for VideoCamera; it stays null until that getter first runs.
        /// </summary>
        private VideoCapture capture;

        /// <summary>
        /// True from a Start click until the next StopCamera.
        /// </summary>
        private bool _started;

        private IDiagnosticsLogger _logger; 
        private readonly IPlaySound _soundPlayer;
        private static readonly string LICENSE_KEY = "YOUR-VISIOFORGE-LICENSE-KEY";

        /// <summary>
        /// The constructor is the first caller, so from then on the capture field is set;
        /// StartPB_Click relies on this when it uses the field directly.
        /// </summary>
        public VideoCapture VideoCamera
        {
            get
            {
                if (capture == null)
                {
                    capture= new VideoCapture();
                    SetupCam(capture);
                    capture.SetLicenseKey(LICENSE_KEY);
                }

                return capture;
            }
        }

        /// <summary>
        /// Sets preview mode, video only with no device audio, and turns off automatic best-format
        /// choice, so the format comes from what the drop-downs set. Effects are enabled but
        /// emptied. It runs at creation and again before every start.
        /// </summary>
        private void SetupCam(VideoCapture videoCapture)
        {
            videoCapture.Video_CaptureDevice_IsAudioSource = false;
            videoCapture.Audio_CaptureDevice_Format_UseBest = false;
            videoCapture.Video_CaptureDevice_Format_UseBest = false ;

            videoCapture.Video_Effects_Enabled = true;
            videoCapture.Video_Effects_Clear();
            videoCapture.Audio_Effects_Clear();
            videoCapture.Audio_Effects_Enabled = false;

            videoCapture.Mode = VFVideoCaptureMode.VideoPreview;
            videoCapture.Debug_Mode = true;
            videoCapture.Debug_Dir = @"c:\cam_debug";
        }

        /// <summary>
        /// The camera list is filled here, but the first camera is selected only in OnCameraLoad,
        /// so the cascade of handlers runs once the control loads.
        /// </summary>
        public CameraCaptureView(IDiagnosticsLogger logger, IPlaySound soundPlayer)
        {
            this._logger = logger;
            this._soundPlayer = soundPlayer;

            InitializeComponent();

            CameraSplitControl.Panel1.Controls.Add(this.VideoCamera);
            this.VideoCamera.Dock = DockStyle.Fill;

            foreach (string str in VideoCamera.Video_CaptureDevicesInfo.Select(d => d.Name))
            {
                CameraCB.Items.Add(str);
            }

            this.Load += OnCameraLoad;
        }

        /// <summary>
        /// Selecting the first camera fires CameraCB_SelectedIndexChanged, which fills resolutions
        /// and in turn frame rates. With no cameras all three lists stay empty.
        /// </summary>
        private void OnCameraLoad(object sender, EventArgs e)
        {
            if (this.CameraCB.Items.Count > 0)
            {
                this.CameraCB.SelectedItem = this.CameraCB.Items[0];
            }
        }

        /// <summary>
        /// Setup is applied again before each start, so whatever the drop-downs last set is used.
        /// </summary>
        private void StartPB_Click(object sender, EventArgs e)
        {
            _started = true;

            SetupCam(this.VideoCamera);
            capture.SetLicenseKey(LICENSE_KEY);
            VideoCamera.Start();
        }

        /// <summary>
        /// Stopping and disposing the camera are wrapped so that a failure is only logged and the
        /// components and the base control are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    StopCamera();
                    VideoCamera.Dispose();

                }
                catch (Exception ex)
                {
                    _logger.WriteException(ex);
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The preview is stopped first because the device changes. The device must be set and its
        /// formats filled before they can be listed.
        /// </summary>
        private void CameraCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopCamera();

            VideoCamera.Video_CaptureDevice = (string)CameraCB.SelectedItem;
            VideoCamera.Video_CaptureDevice_Formats_Fill();  // load resolutions

            ResolutionCB.SuspendLayout();
            ResolutionCB.Items.Clear();

            var resolutions = VideoCamera.Video_CaptureDevice_Formats();


            List<VideoFormat> formats = new List<VideoFormat>();
            foreach (string format in resolutions)
            {
                string strFormat = format;
                string[] splittedFormat = strFormat.Split(' ');

                VideoFormat videoFormat = new VideoFormat
                {
                    Format = strFormat,
                    Resolution = splittedFormat[0],
                    Type = splittedFormat[1],
                    Bits = splittedFormat[2]
                };
            }

            // Each format string goes in exactly as the library reports it, because
            // ResolutionCB_SelectedIndexChanged passes the selected string straight back.
            foreach (string res in resolutions)
            {
                string strFormat = res;
                ResolutionCB.Items.Add(strFormat);
            }

            ResolutionCB.ResumeLayout();

            // Setting index 0 fires the resolution handler, which refills the frame rates; a camera
            // that reports no formats leaves the list empty.
            if (ResolutionCB.Items.Count > 0)
                ResolutionCB.SelectedIndex = 0;
        }

        /// <summary>
        /// Safe to call repeatedly; it returns at once when nothing was started.
        /// </summary>
        private void StopCamera()
        {
            if (!_started)
                return;

            VideoCamera.Stop();
            _started = false;
        }

        private void ResolutionCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopCamera();

            VideoCamera.Video_CaptureDevice = (string)CameraCB.SelectedItem;

            VideoCamera.Video_CaptureDevice_Format = (string)ResolutionCB.SelectedItem;
            VideoCamera.Video_CaptureDevice_FrameRates_Fill();  // load frame rates

            FramerateCB.SuspendLayout();
            FramerateCB.Items.Clear();

            var rates = VideoCamera.Video_CaptureDevice_FrameRates();

            // Sorting and then reversing gives descending order: for example, "15", "30" and "7.5"
            // become 30, 15 and 7.5.
            List<double> dr = rates.Select(double.Parse).ToList();
            dr.Sort();
            dr.Reverse();

            foreach (double val in dr)
            {
                double val2 = (double)val;
                // Written with the invariant culture so the invariant parse in
                // FramerateCB_SelectedIndexChanged reads it back.
                FramerateCB.Items.Add(val2.ToString(CultureInfo.InvariantCulture));
            }

            // Setting index 0 fires FramerateCB_SelectedIndexChanged, so the fastest rate is
            // applied at once. A format that reports no rates leaves the list empty.
            if (FramerateCB.Items.Count > 0)
                FramerateCB.SelectedIndex = 0;

            FramerateCB.ResumeLayout();
        }

        /// <summary>
        /// Device and format are set again with the rate so all three are applied together. It does
        /// not restart the preview; that waits for Start.
        /// </summary>
        private void FramerateCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopCamera();

            VideoCamera.Video_CaptureDevice = (string)CameraCB.SelectedItem;
            VideoCamera.Video_CaptureDevice_Format = (string)ResolutionCB.SelectedItem;
            VideoCamera.Video_CaptureDevice_FrameRate = Double.Parse((string)FramerateCB.SelectedItem, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The PNG is written to a memory stream, and ToArray copies the bytes out before the
        /// stream is disposed.
        /// </summary>
        private void TakePicturePB_Click(object sender, EventArgs e)
        {
            _soundPlayer.PlaySound(SoundType.CameraShutter);
            
            var img = VideoCamera.Frame_GetCurrent();
            var ms = new System.IO.MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

            this.OnImageAdded(new ImageAddedEventArgs
            {
                ImageData = ms.ToArray()
            });

            ms.Dispose();
        }

        public event EventHandler<ImageAddedEventArgs> ImageAdded;

        /// <summary>
        /// Raises nothing when there are no subscribers.
        /// </summary>
        protected virtual void OnImageAdded(ImageAddedEventArgs e)
        {
            this.ImageAdded?.Invoke(this, e);
        }
    }
}
