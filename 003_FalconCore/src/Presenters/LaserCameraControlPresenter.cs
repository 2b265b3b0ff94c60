/*
 * Drives the laser camera window: it connects view controls to the photo-enabled device and puts
 * the device's live frames back into the view. ShowView runs under a static lock. If the instance
 * manager already has a camera open, it just brings that control forward; otherwise it registers
 * this view, wires the handlers and starts live images. Incoming frames are cloned into
 * _lastImage, flipped when needed and shown, and the save handler writes that same copy into the
 * job as a JPEG. Closing the view, a full-screen operation and application exit all lead back
 * through teardown, which stops live images and unhooks the frame handler.
 */
using System;
using System.Drawing;
using System.IO;
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;

namespace Falcon.Core.Presenters
{
    public class LaserCameraControlPresenter : IPresenter<ILaserControlCameraDevice>,
        Handles<FullScreenUserOperationChanged>
        , Handles<BeforeApplicationExit>
        , Handles<DisplayUserMessageEvent>
        , Handles<BringLaserControlToFront>
    {
        private readonly IProvideJobData _jobData;
        private readonly IPlaySound _playSound;
        private readonly ICameraInstanceManager _instanceManager;
        /// <summary>
        /// Comes from a cast with as, so it is null when the provided device is not an
        /// IPhotoEnabledDevice.
        /// </summary>
        private readonly IPhotoEnabledDevice _cameraDevice;
        private Image _lastImage;
        private bool _flipped;
        /// <summary>
        /// Nudge step size; it starts at 1 and is replaced by each JogChanged level.
        /// </summary>
        private int _jogLevel = 1;
        /// <summary>
        /// Static and public, so every instance, and any other code using it, shares this lock;
        /// ShowView holds it while checking and claiming the camera slot.
        /// </summary>
        public static object LockObject = new object();

        public LaserCameraControlPresenter(ILaserControlCameraDevice view, IProvideDevice deviceProvider, IProvideJobData jobData, IPlaySound playSound, ICameraInstanceManager instanceManager)
        {
            _jobData = jobData;
            _playSound = playSound;
            _instanceManager = instanceManager;
            View = view;
            _cameraDevice = deviceProvider.GetDevice() as IPhotoEnabledDevice;
        }

        public ILaserControlCameraDevice View { get; private set; }

        public object Parameters { private get; set; }

        public void ShowView()
        {
            lock (LockObject)
            {
                // When a camera control is already open, that control is brought forward and this
                // view gets no event wiring, no frame subscription and is never shown.
                if (_instanceManager.IsCameraOpen)
                {
                    _instanceManager.ShowControl();
                    return;
                }

                _instanceManager.SetControl(View);

                View.LaserControlClosed += ViewOnLaserControlClosed;
                View.Nudge += ViewOnNudge;
                View.FastMove += ViewOnFastMove;
                View.JogChanged += OnJogChanged;
                View.ZoomChanged += OnZoomChanged;
                View.BrightnessChanged += OnBrightnessChanged;
                View.ImageClicked += OnImageClicked;
                View.FlipClicked += OnFlipClicked;
                View.SaveImage += OnSaveImage;

                // The view starts with the job's stored flip setting, but _flipped keeps its
                // default until FlipClicked fires.
                View.Flipped = _jobData.GetJobData().FlipZDimension;

                _cameraDevice.ImageChanged += CameraDeviceOnImageChanged;

                _cameraDevice.EnableLiveImages();

                View.ShowControl();
            }
        }

        private void OnFlipClicked(object sender, LaserCameraFlipClicked e)
        {
            _jobData.GetJobData().FlipZDimension = e.Flipped;
            // The flip goes both into the job, so the next ShowView restores it, and into
            // _flipped, which decides how later frames are oriented.
            _flipped = e.Flipped;
        }

        private void OnSaveImage(object sender, EventArgs e)
        {
            // Does nothing until at least one frame has arrived.
            if (_lastImage != null)
            {
                // The file name uses the current page's measured-point count; for example, a page
                // named Wall with 3 points gives "Wall-Point 3".
                var scanCount = _jobData.GetJobData().CurrentPage.MeasuredPoints.Count;
                var ms = new MemoryStream();
                _lastImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                _jobData.GetJobData().Images.Add(new Entities.JobImage()
                {
                    ImageData = ms.ToArray(),
                    FileName = String.Format("{0}-Point {1}", _jobData.GetJobData().CurrentPage.Name, scanCount)
                });
                _playSound.PlaySound(SoundType.Camera);
            }
        }

        private void ViewOnFastMove(object sender, NudgeEventArgs e)
        {
            _cameraDevice.FastMove(e.Direction);
        }

        private void OnZoomChanged(object sender, ZoomJogLevelChanged e)
        {
            _cameraDevice.SetZoomLevel(e.Level);
        }

        private void OnBrightnessChanged(object sender, BrightnessLevelChanged e)
        {
            _cameraDevice.SetImageBrightness(e.Level);
        }

        private void OnImageClicked(object sender, ImageClicked e)
        {
            _cameraDevice.GoToImagePoint(e.ClickedPoint);
        }

        private void OnJogChanged(object sender, ZoomJogLevelChanged e)
        {
            _jogLevel = e.Level;
        }

        private void ViewOnNudge(object sender, NudgeEventArgs nudgeEventArgs)
        {
            _cameraDevice.Nudge(nudgeEventArgs.Direction, _jogLevel);
        }

        private void CameraDeviceOnImageChanged(object sender, ImageChangedArgs imageChangedArgs)
        {   
            // A clone is kept because RotateFlip changes the image in place, so the event's own
            // image stays untouched. The clone is also what OnSaveImage later writes.
            _lastImage = (Image)imageChangedArgs.Image.Clone();
            if (_flipped)
            {
                // Rotating 180 degrees and then flipping horizontally amounts to a top-to-bottom
                // mirror.
                _lastImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
            }
            // The crosshair coordinates are cut down to whole pixels by the casts; for example,
            // 120.7 becomes 120.
            View.SetCameraImage(_lastImage, new Point((int)imageChangedArgs.Crosshair.X, (int)imageChangedArgs.Crosshair.Y));
        }

        private void ViewOnLaserControlClosed(object sender, EventArgs eventArgs)
        {
            // Unregistering comes first, so this presenter stops getting domain events even if the
            // cleanup below throws.
            DomainEvents.UnregisterPresenter(this);
            try
            {
                // This logic works as the camera control button can be enabled/disabled
                // and allows for ending of the session by user.
                if (_instanceManager.IsCameraOpen && _instanceManager.IsCurrent(View))
                {
                    _instanceManager.ClearControl();
                    _cameraDevice.DisableLiveImages();
                    // Waits 200 ms after live images are turned off, before the frame handler is
                    // detached.
                    System.Threading.Thread.Sleep(200);
                    _cameraDevice.ImageChanged -= CameraDeviceOnImageChanged;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void Handle(FullScreenUserOperationChanged args)
        {
            // Any non-null operation closes the view; a null operation leaves it as it is.
            if (args.CurrentOperation != null)
            {
                View.CloseView();
            }
        }

        public void Handle(BeforeApplicationExit args)
        {
            try
            {
                _cameraDevice.DisableLiveImages();
                System.Threading.Thread.Sleep(200);
                _cameraDevice.ImageChanged -= CameraDeviceOnImageChanged;
                View.CloseView();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void Handle(DisplayUserMessageEvent args)
        {
            // The view is hidden when a message starts; nothing here shows it again when the
            // message ends.
            if (args.StartMessage)
                View.HideView();
        }

        public void Handle(BringLaserControlToFront args)
        {
            View.ShowControl();
        }

    }
}
