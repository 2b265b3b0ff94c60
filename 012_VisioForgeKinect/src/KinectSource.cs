/*
 * Wraps a Kinect sensor as the picture source of a VisioForge VideoCaptureCore. Init(core) picks
 * the sensor by SensorID, works out frame size and rate from the chosen color or depth format,
 * switches the core from its IP mode to the matching screen mode with a rectangle of that size,
 * and allocates two unmanaged frame buffers. After Start, the color or depth frame handler writes
 * the selected stream into buffer32 and converts it into buffer24; the core's frame-buffer
 * callback then copies buffer24 into each frame the core delivers. Skeleton frames drive the
 * gesture controller and set headPoint1, which the color handler reads to draw a 100x150 block on
 * RGB frames. Calls go Init, Start, Stop; Stop frees the buffers and sets CurrentSensor to null,
 * so a later Start needs a new Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Kinect;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Speech.Recognition;
using System.Speech.AudioFormat;
using System.Diagnostics;
using VisioForge.Shared.MFP;
using VisioForge.Controls.VideoCapture;
using VisioForge.Types;
using Fizbin.Kinect.Gestures;
using Fizbin.Kinect.Gestures.Segments;
using Serilog;

namespace VisioForge.Kinect
{
    public sealed class KinectSource : IDisposable
    {
        /// <summary>
        /// Created only by InitGestures, which runs when Gestures_Recognizer_Enabled is true during
        /// Init; every use checks for null so that gesture support stays optional.
        /// </summary>
        private GestureController gestureController;

        /// <summary>
        /// Holds one color frame copied from the sensor. It is reallocated only when the frame
        /// format differs from lastImageFormat, so the same array is refilled on each following
        /// frame.
        /// </summary>
        private byte[] pixelData;
        /// <summary>
        /// Raw depth values of the last depth frame, sized from PixelDataLength and reallocated
        /// together with pixelDataDepthBgr whenever the depth format changes.
        /// </summary>
        private short[] pixelDataDepth;
        /// <summary>
        /// Four bytes per depth pixel (Bgr32BytesPerPixel), so a 320x240 depth frame needs
        /// 320*240*4 = 307200 bytes, the same size as buffer32 in depth mode.
        /// </summary>
        private byte[] pixelDataDepthBgr;
        private const int Bgr32BytesPerPixel = 4;
        /// <summary>
        /// These start as Undefined, so the first frame of each stream always differs and triggers
        /// allocation of the pixel arrays.
        /// </summary>
        private ColorImageFormat lastImageFormat = ColorImageFormat.Undefined;
        private DepthImageFormat lastImageFormatDepth = DepthImageFormat.Undefined;

        /// <summary>
        /// Requested tilt. It is kept even when no sensor exists, so a value set before Init is
        /// applied by Start.
        /// </summary>
        private int elevationAngle = 0;

        private bool disposedValue = false; // Чтобы определить избыточные вызовы

        /// <summary>
        /// Set only through the public Init overload. Init, Stop and CreateSpeechRecognizer
        /// dereference it, so that overload must run first.
        /// </summary>
        private VideoCaptureCore FVideoCapture = null;
        /// <summary>
        /// Unmanaged frame buffers: buffer32 takes four bytes per pixel and buffer24 takes three.
        /// IntPtr.Zero means "not allocated", and every frame handler returns early while either
        /// one is zero.
        /// </summary>
        private IntPtr buffer32 = IntPtr.Zero;
        private IntPtr buffer24 = IntPtr.Zero;
        /// <summary>
        /// Makes OnKinectReadyToStart fire at most once per Start. The first color or depth frame
        /// that reaches the handlers sets it to true.
        /// </summary>
        private bool readyToStartFlag = false;

        /// <summary>
        /// Output frame size and rate. Init takes them from the color format in VideoRGB mode and
        /// from the depth format otherwise, and they size both buffers and the screen capture
        /// rectangle.
        /// </summary>
        private int width = 0;
        private int height = 0;
        private int fps = 0;
        private ColorImageFormat colorImageFormat = ColorImageFormat.Undefined;
        private DepthImageFormat depthImageFormat = DepthImageFormat.Undefined;
        /// <summary>
        /// Reused skeleton array. It is replaced only when the frame reports a different
        /// SkeletonArrayLength.
        /// </summary>
        private Skeleton[] skeletonData;

        /// <summary>
        /// Wraps the sensor's audio stream for the recognizer. It is created in Start and disposed
        /// in Dispose.
        /// </summary>
        private EnergyCalculatingPassThroughStream speechStream;
        private SpeechRecognitionEngine speechRecognizer;

        /// <summary>
        /// Built in Init from CurrentSensor. getDisplayPosition uses it to turn skeleton positions
        /// into depth-image pixels.
        /// </summary>
        private CoordinateMapper coordinateMapper;

        /// <summary>
        /// Null before Init and after Stop. The properties below use this to choose between live
        /// sensor values and their cached fields.
        /// </summary>
        public KinectSensor CurrentSensor;

        public event EventHandler<EventArgs> OnKinectReadyToStart;
        public event EventHandler<KinectVideoFrameBufferEventArgs> OnVideoFrame;
        public event EventHandler<KinectDepthFrameBufferEventArgs> OnDepthFrame;
        public event EventHandler<KinectSkeletonFrameBufferEventArgs> OnSkeletonFrame;
        public event EventHandler<KinectAudioBeamAngleEventArgs> OnAudioBeamAngleChanged;
        public event EventHandler<KinectAudioSoundSourceAngleEventArgs> OnAudioSoundSourceAngleChanged;
        public event EventHandler<KinectGestureEventArgs> OnGestureDetected;
        public event EventHandler<KinectJointEventArgs> OnHeadDetected;
        public event EventHandler<SpeechRecognitionRejectedEventArgs> OnSpeechRecognitionRejected;
        public event EventHandler<SpeechHypothesizedEventArgs> OnSpeechRecognitionHypothesized;
        public event EventHandler<SpeechRecognizedEventArgs> OnSpeechRecognitionRecognized;

        /// <summary>
        /// Starts with an empty choice list and speech off. CreateSpeechRecognizer rejects an empty
        /// list, so callers must fill Speech_Recognizer_Choices before Init if they enable speech.
        /// </summary>
        public KinectSource()
        {
            Speech_Recognizer_Choices = new List<string>();
            Speech_Recognizer_Enabled = false;
        }
  
        /// <summary>
        /// Инициализация распознавателя жестов
        /// </summary>
        private void InitGestures()
        {
            // The handler is attached before the gestures are added, so any recognition the
            // controller reports goes through the name-to-enum mapping below.
            gestureController = new GestureController();
            gestureController.GestureRecognized += GestureControllerOnGestureRecognized;
            FillGestures();            
        }

        /// <summary>
        /// Заполанение распознавателя жестов
        /// </summary>
        private void FillGestures()
        {
            // Each gesture is an ordered array of segments registered under a string name. That
            // name is the key that GestureControllerOnGestureRecognized maps back to
            // KinectGestureType.
            var swipeLeftGesture = new IRelativeGestureSegment[]
                {
					new SwipeLeftSegment1(),
					new SwipeLeftSegment2(),
					new SwipeLeftSegment3()
                };
            gestureController.AddGesture("SwipeLeft", swipeLeftGesture);

            var swipeRightGesture = new IRelativeGestureSegment[]
				{
					new SwipeRightSegment1(),
					new SwipeRightSegment2(),
					new SwipeRightSegment3(),
				};
            gestureController.AddGesture("SwipeRight", swipeRightGesture);

            var swipeUpGesture = new IRelativeGestureSegment[]
				{
					new SwipeUpSegment1(),
					new SwipeUpSegment2(),
					new SwipeUpSegment3(),
                };
            gestureController.AddGesture("SwipeUp", swipeUpGesture);

            var swipeDownGesture = new IRelativeGestureSegment[]
				{
					new SwipeDownSegment1(),
					new SwipeDownSegment2(),
					new SwipeDownSegment3(),
                };
            gestureController.AddGesture("SwipeDown", swipeDownGesture);

			// Menu and JoinedHands each consist of a single segment, unlike the multi-segment
			// swipes, waves and zooms.
			var menuGesture = new IRelativeGestureSegment[]
				{
					new MenuSegment1()
				};
			gestureController.AddGesture("Menu", menuGesture);


			var waveRightGesture = new IRelativeGestureSegment[]
				{
					new WaveRightSegment1(),
					new WaveRightSegment2(),
				};
			gestureController.AddGesture("WaveRight", waveRightGesture);

			var waveLeftGesture = new IRelativeGestureSegment[]
				{
					new WaveLeftSegment1(),
					new WaveLeftSegment2(),
				};
			gestureController.AddGesture("WaveLeft", waveLeftGesture);

			var joinedHandsGestures = new IRelativeGestureSegment[]
				{
					new JoinedHandsSegment1(),
					
				};
			gestureController.AddGesture("JoinedHands", joinedHandsGestures);

			var zoomInGestures = new IRelativeGestureSegment[]
				{
					new ZoomSegment1(),
					new ZoomSegment2(),
					new ZoomSegment3(),
				};
			gestureController.AddGesture("ZoomIn", zoomInGestures);

			// ZoomOut uses the same three segment types as ZoomIn in reverse order, so the two
			// gestures differ only in sequence.
			var zoomOutGestures = new IRelativeGestureSegment[]
				{
					new ZoomSegment3(),
					new ZoomSegment2(),
					new ZoomSegment1(),
				};
			gestureController.AddGesture("ZoomOut", zoomOutGestures);
        }

        /// <summary>
        /// Has an effect only after Init has run with gestures enabled. Before that, or with
        /// gestures off, the call silently does nothing.
        /// </summary>
        public void AddCustomGesture(string name, IRelativeGestureSegment[] segments)
        {
            if (gestureController != null)
            {
                gestureController.AddGesture(name, segments);
            }
        }

		private void GestureControllerOnGestureRecognized(object sender, GestureEventArgs e)
		{
            if (OnGestureDetected != null)
            {
                // Only the ten built-in names are translated. A gesture added through
                // AddCustomGesture reaches the default branch and raises no event, because no
                // KinectGestureType is chosen for it.
                switch (e.GestureName)
                {
                    case "SwipeLeft":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.SwipeLeft));
                        break;
                    case "SwipeRight":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.SwipeRight));
                        break;
                    case "SwipeUp":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.SwipeUp));
                        break;
                    case "SwipeDown":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.SwipeDown));
                        break;
                    case "Menu":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.Menu));
                        break;
                    case "WaveRight":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.WaveRight));
                        break;
                    case "WaveLeft":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.WaveLeft));
                        break;
                    case "JoinedHands":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.JoinedHands));
                        break;
                    case "ZoomIn":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.ZoomIn));
                        break;
                    case "ZoomOut":
                        OnGestureDetected(this, new KinectGestureEventArgs(KinectGestureType.ZoomOut));
                        break;
                    default:
                        break;
                }
            }
		}

        /// <summary>
        /// Инициализация библиотеки с использованием внешнего VideoCaptureCore ядра
        /// </summary>
        /// <param name="videoCaptureSlave"></param>
        /// <returns></returns>
        public bool Init(VisioForge.Controls.VideoCapture.IVideoCaptureCore videoCaptureSlave)
        {
            // Stores the core taken from the caller's control before the private Init runs,
            // because that method reconfigures the core and hooks its frame callback.
            this.FVideoCapture = videoCaptureSlave.GetCore();
            return Init();
        }

        /// <summary>
        /// Инициализация библиотеки
        /// </summary>
        /// <returns></returns>
        private bool Init()
        {
            // Returns false when SensorID does not index an attached sensor. For example, with one
            // sensor connected, SensorID 1 fails here because Count 1 <= 1.
            if (Microsoft.Kinect.KinectSensor.KinectSensors.Count <= this.SensorID)
            {
                return false;
            }

            this.CurrentSensor = Microsoft.Kinect.KinectSensor.KinectSensors[this.SensorID];        

            if (this.CurrentSensor == null)
            {
                return false;
            }

            // Both the color and the depth format are resolved whichever source is selected,
            // because Start enables both streams. An enum value not listed here throws
            // ArgumentOutOfRangeException.
            switch (Video_Format)
            {
                case VFKinectVideoFormat.RGB640x480_FPS30:
                    this.colorImageFormat = Microsoft.Kinect.ColorImageFormat.RgbResolution640x480Fps30;
                    break;
                case VFKinectVideoFormat.RGB1280x960_FPS12:
                    this.colorImageFormat = Microsoft.Kinect.ColorImageFormat.RgbResolution1280x960Fps12;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (Video_DepthFormat)
            {
                case VFKinectDepthFormat.Depth640x480_FPS30:
                    this.depthImageFormat = Microsoft.Kinect.DepthImageFormat.Resolution640x480Fps30;
                    break;
                case VFKinectDepthFormat.Depth320x240_FPS30:
                    this.depthImageFormat = Microsoft.Kinect.DepthImageFormat.Resolution320x240Fps30;
                    break;
                case VFKinectDepthFormat.Depth80x60_FPS30:
                    this.depthImageFormat = Microsoft.Kinect.DepthImageFormat.Resolution80x60Fps30;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The output size follows the selected source. For example, DepthGrayscale with
            // Depth320x240_FPS30 gives 320x240 at 30 fps, even if the color stream runs at
            // 1280x960.
            if (Video_Source == VFKinectVideoSource.VideoRGB)
            {
                switch (Video_Format)
                {
                    case VFKinectVideoFormat.RGB640x480_FPS30:
                        this.width = 640;
                        this.height = 480;
                        this.fps = 30;
                        break;
                    case VFKinectVideoFormat.RGB1280x960_FPS12:
                        this.width = 1280;
                        this.height = 960;
                        this.fps = 12;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                switch (Video_DepthFormat)
                {
                    case VFKinectDepthFormat.Depth640x480_FPS30:
                        width = 640;
                        height = 480;
                        this.fps = 30;
                        break;
                    case VFKinectDepthFormat.Depth320x240_FPS30:
                        this.width = 320;
                        this.height = 240;
                        this.fps = 30;
                        break;
                    case VFKinectDepthFormat.Depth80x60_FPS30:
                        this.width = 80;
                        this.height = 60;
                        this.fps = 30;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // The core must be in IPPreview or IPCapture mode before Init. These become
            // ScreenPreview or ScreenCapture, and any other mode throws before the sensor events
            // are hooked.
            switch (FVideoCapture.Mode)
            {
                case VFVideoCaptureMode.IPPreview:
                    FVideoCapture.Mode = VFVideoCaptureMode.ScreenPreview;
                    break;
                case VFVideoCaptureMode.IPCapture:
                    FVideoCapture.Mode = VFVideoCaptureMode.ScreenCapture;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // A fresh screen source whose Right and Bottom equal the Kinect frame size, so the
            // frames the core delivers have the dimensions that buffer24 is filled for.
            FVideoCapture.Screen_Capture_Source = new Types.Sources.ScreenCaptureSourceSettings();
            FVideoCapture.Screen_Capture_Source.Mode = VFScreenCaptureMode.Screen;

            FVideoCapture.Screen_Capture_Source.Right = this.width;
            FVideoCapture.Screen_Capture_Source.Bottom = this.height;
            FVideoCapture.Screen_Capture_Source.FrameRate = this.fps;

            // The handlers are attached before the buffers exist. Any frame arriving in between is
            // dropped by their IntPtr.Zero checks.
            this.CurrentSensor.ColorFrameReady += CurrentSensorOnColorFrameReady;
            this.CurrentSensor.DepthFrameReady += CurrentSensorOnDepthFrameReady;
            this.CurrentSensor.SkeletonFrameReady += CurrentSensor_SkeletonFrameReady;

            // Read only by PollSoundSourceLocalization's loop; Stop clears it.
            this.running = true;

            // Allocation happens only while the pointer is zero. Stop frees both buffers and
            // zeroes them, so the next Init sizes them again. For 640x480 this gives 921600 bytes
            // for buffer24 and 1228800 bytes for buffer32.
            if (buffer24 == IntPtr.Zero)
            {
                buffer24 = Marshal.AllocCoTaskMem(width * height * 3);
            }

            if (buffer32 == IntPtr.Zero)
            {
                buffer32 = Marshal.AllocCoTaskMem(width * height * 4);
            }

            // From here on, every frame the core delivers is overwritten with buffer24 by
            // videoCapture1_OnVideoFrameBuffer.
            FVideoCapture.OnVideoFrameBuffer += videoCapture1_OnVideoFrameBuffer;

            this.CurrentSensor.AudioSource.BeamAngleChanged += AudioSource_BeamAngleChanged;
            this.CurrentSensor.AudioSource.SoundSourceAngleChanged += AudioSource_SoundSourceAngleChanged;
            // Init writes the speaker index to the sensor directly, not through
            // Audio_EchoCancellationSpeakerIndex, so the cached field keeps whatever value was set
            // earlier.
            this.CurrentSensor.AudioSource.EchoCancellationSpeakerIndex = 0;

            coordinateMapper = new CoordinateMapper(CurrentSensor);

            // CreateSpeechRecognizer returns null on failure, and Start then skips speech
            // entirely.
            if (Speech_Recognizer_Enabled)
            {
                speechRecognizer = CreateSpeechRecognizer();
            }

            if (Gestures_Recognizer_Enabled)
            {
                InitGestures();
            }

            return true;
        }

        /// <summary>
        /// Запуск Kinect
        /// </summary>
        public void Start()
        {
            // Clearing the flag lets OnKinectReadyToStart fire again after each Start.
            readyToStartFlag = false;

            // The skeleton stream is enabled only if something consumes it: a skeleton subscriber
            // present at this moment or gesture recognition. A handler subscribed later gets no
            // skeleton frames until the next Start.
            if ((OnSkeletonFrame != null) || Gestures_Recognizer_Enabled)
            {
                CurrentSensor.SkeletonStream.Enable();
            }

            this.CurrentSensor.Start();

            // Both streams are always enabled. The frame handlers decide per frame whether to use
            // them, based on Video_Source and subscribers.
            this.CurrentSensor.ColorStream.Enable(colorImageFormat);
            this.CurrentSensor.DepthStream.Enable(depthImageFormat);

            // angle
            if (elevationAngle > this.CurrentSensor.MaxElevationAngle)
            {
                // An out-of-range request is not clamped to the limit but replaced by the sensor's
                // current angle. For example, with limits -20..20, a request of 25 leaves the tilt
                // where it is.
                elevationAngle = CurrentSensor.ElevationAngle;
            }

            if (elevationAngle < this.CurrentSensor.MinElevationAngle)
            {
                elevationAngle = CurrentSensor.ElevationAngle;
            }

            // Failures of the tilt motor call are swallowed, so a rejected angle never stops
            // Start.
            try
            {
                this.CurrentSensor.ElevationAngle = elevationAngle;
            }
            catch
            {
            }

            // The audio source is read even with speech off; it is only started below when a
            // recognizer exists.
            KinectAudioSource source = this.CurrentSensor.AudioSource;

            // speech
            if (Speech_Recognizer_Enabled && speechRecognizer != null)
            {
                // source.Start() begins audio capture and returns its stream, which is wrapped
                // before it is handed to the recognizer.
                Stream st = source.Start();
                speechStream = new EnergyCalculatingPassThroughStream(st);
                // The recognizer reads 16 kHz, 16-bit, mono PCM: 16000 samples * 2 bytes = 32000
                // average bytes per second, with a block align of 2 bytes.
                speechRecognizer.SetInputToAudioStream(speechStream, new SpeechAudioFormatInfo(EncodingFormat.Pcm, 16000, 16, 1, 32000, 2, null));
                // Multiple mode keeps recognizing after each result, so the speech events can fire
                // repeatedly until the engine is disposed.
                speechRecognizer.RecognizeAsync(RecognizeMode.Multiple);
            }
        }

        /// <summary>
        /// Остановка Kinect
        /// </summary>
        public void Stop()
        {
            // Handlers are detached before the sensor stops, so no frame handler runs against
            // buffers that are freed below.
            if (this.CurrentSensor != null)
            {
                this.CurrentSensor.ColorFrameReady -= CurrentSensorOnColorFrameReady;
                this.CurrentSensor.DepthFrameReady -= CurrentSensorOnDepthFrameReady;
                this.CurrentSensor.SkeletonFrameReady -= CurrentSensor_SkeletonFrameReady;
                // FVideoCapture is dereferenced here whenever a sensor exists, which relies on
                // Init having stored it.
                FVideoCapture.OnVideoFrameBuffer -= videoCapture1_OnVideoFrameBuffer;

                this.CurrentSensor.AudioSource.Stop();
                this.CurrentSensor.Stop();
                // Dropping the sensor makes Start unusable until Init runs again, and switches the
                // properties below to their cached or zero values.
                this.CurrentSensor = null;
            }

            // Zeroing each pointer after freeing it lets Init allocate again and makes the frame
            // handlers return early.
            if (buffer24 != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(buffer24);
                buffer24 = IntPtr.Zero;
            }

            if (buffer32 != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(buffer32);
                buffer32 = IntPtr.Zero;
            }

            // Ends the PollSoundSourceLocalization loop if it is running.
            this.running = false;
        }

        /// <summary>
        /// The core's per-frame hook. It copies the latest Kinect image from buffer24 over the
        /// captured frame data and sets UpdateData so that the core takes the modified data.
        /// </summary>
        void videoCapture1_OnVideoFrameBuffer(object sender, VideoFrameBufferEventArgs e)
        {
            if (buffer24 == IntPtr.Zero)
            {
                return;
            }

            // Copies e.Frame.DataSize bytes, so the core's frame must not be larger than buffer24.
            // Both sizes come from width and height: 640x480 RGB24 gives 921600 bytes.
            ImageHelper.CopyMemory(e.Frame.Data, buffer24, e.Frame.DataSize);
            e.UpdateData = true;
        }

        /// <summary>
        /// Maps the joint into a fixed 640x480 depth space, whatever depth format is configured,
        /// and then scales it to the requested image size.
        /// </summary>
        private System.Drawing.Point getDisplayPosition(Microsoft.Kinect.Joint joint, int imageWidth, int imageHeight)
        {
            DepthImagePoint depthPoint = coordinateMapper.MapSkeletonPointToDepthPoint(joint.Position, DepthImageFormat.Resolution640x480Fps30);

            // For example, depth point (320, 240) with a 1280x960 image gives (1280*320/640,
            // 960*240/480) = (640, 480). Integer division truncates any remainder.
            return new System.Drawing.Point(imageWidth * depthPoint.X / 640, imageHeight * depthPoint.Y / 480);
        }

        /// <summary>
        /// Centre of the head overlay in output pixels. It is written by the skeleton handler and
        /// read by the color handler, and a zero in either coordinate means "no head".
        /// </summary>
        private System.Drawing.Point headPoint1 = new System.Drawing.Point();

        /// <summary>
        /// Copies the skeletons, raises OnSkeletonFrame, then feeds each tracked skeleton to the
        /// gesture controller and looks up its head joint.
        /// </summary>
        void CurrentSensor_SkeletonFrameReady(object sender, SkeletonFrameReadyEventArgs e)
        {
            // Returns before opening the frame when no consumer exists, so the frame is not copied
            // for nothing.
            if (OnSkeletonFrame == null && !Gestures_Recognizer_Enabled && OnHeadDetected == null)
            {
                return;
            }

            using (SkeletonFrame skeletonFrame = e.OpenSkeletonFrame())
            {
                if (skeletonFrame != null)
                {
                    // The array is reallocated only when the length changes, so the same array is
                    // refilled on later frames.
                    if (this.skeletonData == null || this.skeletonData.Length != skeletonFrame.SkeletonArrayLength)
                    {
                        this.skeletonData = new Skeleton[skeletonFrame.SkeletonArrayLength];
                    }             
           
                    // OnSkeletonFrame receives the frame object itself. It is only valid inside
                    // this using block, because the frame is disposed when the block ends.
                    skeletonFrame.CopySkeletonDataTo(this.skeletonData);

                    if (OnSkeletonFrame != null)
                    {
                        OnSkeletonFrame(this, new KinectSkeletonFrameBufferEventArgs(skeletonFrame));
                    }

                    if (Gestures_Recognizer_Enabled || OnHeadDetected != null)
                    {
                        foreach (Skeleton skeleton in skeletonData)
                        {
                            // Each untracked skeleton resets the head point. A later tracked
                            // skeleton in the same array can set it again.
                            if (skeleton.TrackingState != SkeletonTrackingState.Tracked)
                            {
                                headPoint1 = new System.Drawing.Point(0, 0);
                                continue;
                            }

                            // Gestures are updated for every tracked skeleton reached in the loop,
                            // one skeleton at a time.
                            if (gestureController != null)
                            {
                                gestureController.UpdateAllGestures(skeleton);
                            }

                            // Head
                            try
                            {
                                // Any exception from the head subscriber or from the coordinate
                                // mapping is swallowed, so the loop continues with the next
                                // skeleton.
                                if (OnHeadDetected != null)
                                {
                                    foreach (Joint joint in skeleton.Joints)
                                    {
                                        if (joint.JointType == JointType.Head)
                                        {
                                            OnHeadDetected(this, new KinectJointEventArgs(joint));

                                            headPoint1 = getDisplayPosition(joint, this.width, this.height);

                                            // Returning ends the whole handler, so skeletons after
                                            // the first tracked one with a head joint are not
                                            // passed to the gesture controller in this frame.
                                            return;
                                        }
                                    }

                                    // Reached when a tracked skeleton has no Head joint, which
                                    // clears the overlay position.
                                    headPoint1 = new System.Drawing.Point(0, 0);
                                }
                            }
                            catch {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts depth frames to the output buffers when DepthGrayscale is selected, and raises
        /// OnDepthFrame whenever it has subscribers.
        /// </summary>
        private void CurrentSensorOnDepthFrameReady(object sender, DepthImageFrameReadyEventArgs e)
        {
            // In RGB mode the depth frame is needed only by OnDepthFrame subscribers, so it is
            // skipped without them.
            if ((Video_Source == VFKinectVideoSource.VideoRGB) && OnDepthFrame == null)
            {
                return;
            }

            using (DepthImageFrame depthFrame = e.OpenDepthImageFrame())
            {
                // Frames arriving before Init allocated the buffers, or after Stop freed them, are
                // dropped.
                if ((depthFrame == null) || (buffer24 == IntPtr.Zero) || (buffer32 == IntPtr.Zero))
                {
                    return;
                }

                // Whichever stream delivers first, color or depth, raises the ready event. The
                // flag stops the other handler from raising it again.
                if ((OnKinectReadyToStart != null) && (!readyToStartFlag))
                {
                    readyToStartFlag = true;
                    OnKinectReadyToStart(this, new EventArgs());
                }

                // Only a format change reallocates the arrays; lastImageFormatDepth is updated at
                // the end of the handler.
                if (this.lastImageFormatDepth != depthFrame.Format)
                {
                    this.pixelDataDepth = new short[depthFrame.PixelDataLength];

                    pixelDataDepthBgr = new byte[depthFrame.Width * depthFrame.Height * Bgr32BytesPerPixel];
                }

                depthFrame.CopyPixelDataTo(this.pixelDataDepth);

                // The grayscale conversion uses the sensor's DepthStream settings taken from
                // sender, then fills buffer32 and converts it into buffer24 at the output size.
                if (Video_Source == VFKinectVideoSource.DepthGrayscale)
                {
                    KinectHelper.ConvertDepthFrame(ref this.pixelDataDepth, ref this.pixelDataDepthBgr, ((KinectSensor)sender).DepthStream);

                    // Copies all of pixelDataDepthBgr. Its length width*height*4 matches buffer32
                    // because both come from the same depth format, e.g. 80*60*4 = 19200 bytes.
                    Marshal.Copy(pixelDataDepthBgr, 0, buffer32, pixelDataDepthBgr.Length);

                    MFP.RGB32ToRGB24(buffer32, buffer24, width, height);
                }

                if (OnDepthFrame != null)
                {
                    // The raw depth array field is passed by ref together with the frame, which is
                    // still open at this point.
                    OnDepthFrame(this, new KinectDepthFrameBufferEventArgs(ref pixelDataDepth, depthFrame.Width, depthFrame.Height, depthFrame));
                }

                // Recording the format after the copy makes the next frame of the same format
                // reuse the arrays.
                this.lastImageFormatDepth = depthFrame.Format;
            }
        }

        /// <summary>
        /// Writes color frames into the output buffers in VideoRGB mode and raises OnVideoFrame
        /// whenever it has subscribers.
        /// </summary>
        private void CurrentSensorOnColorFrameReady(object sender, ColorImageFrameReadyEventArgs e)
        {
            // In depth mode the color frame matters only to OnVideoFrame subscribers.
            if ((Video_Source == VFKinectVideoSource.DepthGrayscale) && OnVideoFrame == null)
            {
                return;
            }
 
            using (ColorImageFrame colorFrame = e.OpenColorImageFrame())
            {
                if ((colorFrame == null) || (buffer24 == IntPtr.Zero) || (buffer32 == IntPtr.Zero))
                {
                    return;
                }

                if ((OnKinectReadyToStart != null) && (!readyToStartFlag))
                {
                    readyToStartFlag = true;
                    OnKinectReadyToStart(this, new EventArgs());
                }

                // The first frame always allocates, because lastImageFormat starts as Undefined.
                // After that, only a format change reallocates.
                if (this.lastImageFormat != colorFrame.Format)
                {
                    pixelData = new byte[colorFrame.PixelDataLength];
                }

                colorFrame.CopyPixelDataTo(this.pixelData);

                if (Video_Source == VFKinectVideoSource.VideoRGB)
                {
                    // Copies PixelDataLength bytes into buffer32. For 1280x960 at four bytes per
                    // pixel that is 4915200 bytes, exactly the buffer32 size allocated for that
                    // format.
                    Marshal.Copy(pixelData, 0, buffer32, colorFrame.PixelDataLength);

                    MFP.RGB32ToRGB24(buffer32, buffer24, width, height);

                    // The overlay is drawn only after the skeleton handler has set a head position
                    // with both coordinates non-zero.
                    if (headPoint1.X != 0 && headPoint1.Y != 0)
                    {
                        int headImageWidth = 100;
                        int headImageHeight = 150;

                        // A 100x150 RGB24 block (45000 bytes) is allocated and freed for each
                        // frame that draws the overlay.
                        IntPtr head = Marshal.AllocCoTaskMem(headImageWidth * headImageHeight * 3);

                        // The block's top-left corner is the head point minus half its size. For a
                        // head at (320, 240) it is drawn at (270, 165) into buffer24, with RGB24
                        // strides for both images.
                        MFP.Draw_RGB24OnRGB24S(head, headImageWidth, headImageHeight, ImageHelper.GetStrideRGB24(headImageWidth), buffer24, width, height, ImageHelper.GetStrideRGB24(width), headPoint1.X - headImageWidth / 2, headPoint1.Y - headImageHeight / 2);

                        Marshal.FreeCoTaskMem(head);
                    }
                }
              
                if (OnVideoFrame != null)
                {
                    // pixelData is passed by ref with the frame's size, number, timestamp and
                    // format.
                    OnVideoFrame(this, new KinectVideoFrameBufferEventArgs(ref this.pixelData, colorFrame.Width, colorFrame.Height, colorFrame.FrameNumber, colorFrame.Timestamp, colorFrame.Format));
                }


                this.lastImageFormat = colorFrame.Format;
            }
        }

        /// <summary>
        /// Releases only the speech engine and its audio stream, once, guarded by disposedValue.
        /// Stop is the method that frees the frame buffers and stops the sensor.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (this.speechRecognizer != null)
                {
                    this.speechRecognizer.Dispose();
                    this.speechRecognizer = null;
                }

                if (this.speechStream != null)
                {
                    this.speechStream.Dispose();
                    this.speechStream = null;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// The finalizer uses the same release path as Dispose.
        /// </summary>
        ~KinectSource()
        {
            // Не изменяйте этот код. Разместите код очистки выше, в методе Dispose(bool disposing).
            Dispose(false);
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки выше, в методе Dispose(bool disposing).
            Dispose(true);

            // Because Dispose already released the speech objects, the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Индекс устройства
        /// </summary>
        public int SensorID { get; set; }      

        /// <summary>
        /// Видео формат
        /// </summary>
        public VFKinectVideoFormat Video_Format { get; set; }

        /// <summary>
        /// Видеорежим
        /// </summary>
        public VFKinectVideoSource Video_Source { get; set; }

        /// <summary>
        /// Формат глубины
        /// </summary>
        public VFKinectDepthFormat Video_DepthFormat { get; set; }

        /// <summary>
        /// Диапазон срабатывания Kinect
        /// </summary>
        public VFKinectDepthRange Video_DepthRange { get; set; }

        /// <summary>
        /// Угол Kinect
        /// </summary>
        public int Video_ElevationAngle
        {
            // Without a sensor this returns the stored request; with one, it returns the live
            // hardware angle.
            get
            {
                if (this.CurrentSensor == null)
                {
                    return elevationAngle;
                }

                return this.CurrentSensor.ElevationAngle;
            }

            // The value is stored first, so that Start can apply it later if no sensor exists yet.
            set
            {
                this.elevationAngle = value;

                if (this.CurrentSensor == null)
                {
                    return;
                }

                // Out-of-range values fall back to the sensor's current angle, the same rule Start
                // applies.
                if (elevationAngle > this.CurrentSensor.MaxElevationAngle)
                {
                    elevationAngle = CurrentSensor.ElevationAngle;
                }

                if (elevationAngle < this.CurrentSensor.MinElevationAngle)
                {
                    elevationAngle = CurrentSensor.ElevationAngle;
                }

                // The tilt is written only to a connected sensor, and motor errors are swallowed.
                if (this.CurrentSensor.Status == KinectStatus.Connected)
                {
                    try
                    {
                        this.CurrentSensor.ElevationAngle = elevationAngle;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Максимальный угол Kinect
        /// </summary>
        public int Video_ElevationAngleMax
        {
            // Without a sensor the limits read 0, so callers cannot tell the range before Init.
            get
            {
                if (this.CurrentSensor == null)
                {
                    return 0;
                }

                return this.CurrentSensor.MaxElevationAngle;
            }
        }

        /// <summary>
        /// Минимальный угол Kinect
        /// </summary>
        public int Video_ElevationAngleMin
        {
            get
            {
                if (this.CurrentSensor == null)
                {
                    return 0;
                }

                return this.CurrentSensor.MinElevationAngle;
            }
        }

        /// <summary>
        /// Количество устройств Kinect
        /// </summary>
        public int DevicesCount
        {
            // Counts attached sensors. SensorID must be lower than this count for Init to succeed.
            get { return KinectSensor.KinectSensors.Count; }
        }

        /// <summary>
        /// Микрофоне: включить автоматическую регулировку усиления (AGC)
        /// </summary>
        public bool Audio_AutomaticGainControlEnabled
        {
            // Every audio setting follows one pattern: a backing field caches the value, the
            // getter refreshes it from the sensor when one exists, and the setter writes to both.
            // Without a sensor the value lives only in the field.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioAutomaticGainControlEnabled = this.CurrentSensor.AudioSource.AutomaticGainControlEnabled;
                }

                return this.audioAutomaticGainControlEnabled; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.AutomaticGainControlEnabled = value;
                }

                this.audioAutomaticGainControlEnabled = value; 
            }
        }

        /// <summary>
        /// Микрофон: включить подавление шума
        /// </summary>
        public bool Audio_NoiseSuppression
        {
            // Same cache-and-forward rule as automatic gain control.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioNoiseSuppression = this.CurrentSensor.AudioSource.NoiseSuppression;
                }

                return this.audioNoiseSuppression; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.NoiseSuppression = value;
                }

                this.audioNoiseSuppression = value; 
            }
        }

        /// <summary>
        /// Микрофон: угол луча
        /// </summary>
        public double Audio_BeamAngle
        {
            // Read-only and live, with no cache: it returns 0.0 without a sensor.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return this.CurrentSensor.AudioSource.BeamAngle;
                }

                return 0.0;
            }
        }

        /// <summary>
        /// Микрофон: режим выбора угла луча
        /// </summary>
        public BeamAngleMode Audio_BeamAngleMode
        {
            // Same cache-and-forward rule. A mode set before Init stays only in the field.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioBeamAngleMode = this.CurrentSensor.AudioSource.BeamAngleMode;
                }

                return this.audioBeamAngleMode; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.BeamAngleMode = value;
                }

                this.audioBeamAngleMode = value; 
            }
        }

        /// <summary>
        /// Микрофон: режим снижения шума
        /// </summary>
        public EchoCancellationMode Audio_EchoCancellationMode
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioEchoCancellationMode = this.CurrentSensor.AudioSource.EchoCancellationMode;
                }

                return this.audioEchoCancellationMode; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.EchoCancellationMode = value;
                }

                this.audioEchoCancellationMode = value; 
            }
        }

        /// <summary>
        /// Микрофон: индекс устройства вывода
        /// </summary>
        public int Audio_EchoCancellationSpeakerIndex
        {
            // Init sets the sensor index to 0 directly, so after Init the getter reports 0 even if
            // another value was cached earlier.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioEchoCancellationSpeakerIndex = this.CurrentSensor.AudioSource.EchoCancellationSpeakerIndex;
                }

                return this.audioEchoCancellationSpeakerIndex; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.EchoCancellationSpeakerIndex = value;
                }

                this.audioEchoCancellationSpeakerIndex = value; 
            }
        }

        /// <summary>
        /// Микрофон: установка фиксированного угла луча
        /// </summary>
        public double Audio_ManualBeamAngle
        {
            // Same cache-and-forward rule as the other audio settings.
            get 
            {
                if (this.CurrentSensor != null)
                {
                    this.audioManualBeamAngle = this.CurrentSensor.AudioSource.ManualBeamAngle;
                }

                return this.audioManualBeamAngle; 
            }
            set 
            {
                if (this.CurrentSensor != null)
                {
                    this.CurrentSensor.AudioSource.ManualBeamAngle = value;
                }

                this.audioManualBeamAngle = value; 
            }
        }

        /// <summary>
        /// Микрофон: угол источника звука
        /// </summary>
        public double Audio_SoundSourceAngle
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return this.CurrentSensor.AudioSource.SoundSourceAngle;
                }

                return 0.0;
            }
        }

        /// <summary>
        /// Микрофон: достоверность угла источника звука
        /// </summary>
        public double Audio_SoundSourceAngleConfidence
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return this.CurrentSensor.AudioSource.SoundSourceAngleConfidence;
                }

                return 0.0;
            }
        }

        /// <summary>
        /// Микрофон: максимальный угол луча
        /// </summary>
        public double Audio_MaxBeamAngle
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    // The beam and sound-source limits are static KinectAudioSource values. They
                    // are still reported as 0 until a sensor exists.
                    return Microsoft.Kinect.KinectAudioSource.MaxBeamAngle;
                }

                return 0;
            }
        }

        /// <summary>
        /// Микрофон: минимальный угол луча
        /// </summary>
        public double Audio_MinBeamAngle
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return Microsoft.Kinect.KinectAudioSource.MinBeamAngle;
                }

                return 0;
            }
        }

        /// <summary>
        /// Микрофон: максимальный угол источника звука
        /// </summary>
        public double Audio_MaxSoundSourceAngle
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return Microsoft.Kinect.KinectAudioSource.MaxSoundSourceAngle;
                }

                return 0;
            }
        }

        /// <summary>
        /// Микрофон: минимальный угол источника звука
        /// </summary>
        public double Audio_MinSoundSourceAngle
        {
            get 
            {
                if (this.CurrentSensor != null)
                {
                    return Microsoft.Kinect.KinectAudioSource.MinSoundSourceAngle;
                }

                return 0;
            }
        }

        /// <summary>
        /// Включить распознавание речи
        /// </summary>
        public bool Speech_Recognizer_Enabled { get; set; }

        /// <summary>
        /// Включить распознавание жестов
        /// </summary>
        public bool Gestures_Recognizer_Enabled { get; set; }

        /// <summary>
        /// Список для распознавания речи
        /// </summary>
        public IEnumerable<string> Speech_Recognizer_Choices { get; set; }

        /// <summary>
        /// Поиск распознавателя речи Kinect
        /// </summary>
        /// <returns></returns>
        private static RecognizerInfo GetKinectRecognizer()
        {
            // Accepts a recognizer only if its AdditionalInfo has "Kinect" equal to "True",
            // ignoring case, and its culture is en-US. A missing key leaves value null, which
            // fails the comparison.
            Func<RecognizerInfo, bool> matchingFunc = r =>
                {
                    string value;
                    r.AdditionalInfo.TryGetValue("Kinect", out value);
                    return "True".Equals(value, StringComparison.InvariantCultureIgnoreCase) && "en-US".Equals(r.Culture.Name, StringComparison.InvariantCultureIgnoreCase);
                };
            // Returns the first match in installed order, or null when none qualifies.
            return SpeechRecognitionEngine.InstalledRecognizers().Where(matchingFunc).FirstOrDefault();
        }

        /// <summary>
        /// Создание распознавателя речи
        /// </summary>
        /// <returns></returns>
        private SpeechRecognitionEngine CreateSpeechRecognizer()
        {
            // Returns null in three cases: no matching recognizer, an engine that fails to
            // construct, or an empty or null choice list. Each case is logged through the core's
            // logger.
            RecognizerInfo ri = GetKinectRecognizer();

            if (ri == null)
            {
                // The logger comes from FVideoCapture, so this needs the core set by the public
                // Init.
                var logger = FVideoCapture.GetLogger();
                logger?.Error("Error", DateTime.Now.ToShortTimeString(), "There was a problem initializing Speech Recognition. Ensure you have the Microsoft Speech SDK installed.", "KinectSource", "", "");

                return null;
            }

            SpeechRecognitionEngine sre;
            try
            {
                // Any exception from engine construction is caught and turned into a null result.
                sre = new SpeechRecognitionEngine(ri.Id);
            }
            catch
            {
                var logger = FVideoCapture.GetLogger();
                logger?.Error("Error", DateTime.Now.ToShortTimeString(), "There was a problem initializing Speech Recognition. Ensure you have the Microsoft Speech SDK installed and configured.", "KinectSource", "", "");

                return null;
            }

            // An empty or null choice list cannot form a grammar, so speech stays off.
            if (Speech_Recognizer_Choices == null || (Speech_Recognizer_Choices != null && Speech_Recognizer_Choices.Any() == false))
            {
                var logger = FVideoCapture.GetLogger();
                logger?.Error("Error", DateTime.Now.ToShortTimeString(), "Choise list is empty.", "KinectSource", "", "");

                return null;
            }

            // Each configured string becomes one alternative. The grammar matches exactly one of
            // them per utterance.
            Choices choices = new Choices();
            foreach (string choice in Speech_Recognizer_Choices)
            {
                choices.Add(choice);
            }

            // The grammar uses the recognizer's own culture, which is en-US because of the filter
            // in GetKinectRecognizer.
            var gb = new GrammarBuilder { Culture = ri.Culture };
            gb.Append(choices);

            var g = new Grammar(gb);
            sre.LoadGrammar(g);

            // The engine's three events are forwarded through the handlers below, with this
            // instance as the sender.
            sre.SpeechRecognized += SreSpeechRecognized;
            sre.SpeechHypothesized += SreSpeechHypothesized;
            sre.SpeechRecognitionRejected += SreSpeechRecognitionRejected;

            return sre;
        }

        /// <summary>
        /// Passes the engine's event args through unchanged, and only when someone subscribes; the
        /// same holds for the two handlers that follow.
        /// </summary>
        private void SreSpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
        {
            if (OnSpeechRecognitionRejected != null)
            {
                OnSpeechRecognitionRejected(this, e);
            }
        }

        private void SreSpeechHypothesized(object sender, SpeechHypothesizedEventArgs e)
        {
            if (OnSpeechRecognitionHypothesized != null)
            {
                OnSpeechRecognitionHypothesized(this, e);
            }
        }

        private void SreSpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            if (OnSpeechRecognitionRecognized != null)
            {
                OnSpeechRecognitionRecognized(this, e);
            }
        }

        #region Microphone

        /// <summary>
        /// Caches behind the audio properties. They hold what the caller set while no sensor
        /// existed, or the last value read from one.
        /// </summary>
        private bool audioAutomaticGainControlEnabled = false;
        private bool audioNoiseSuppression = false;
        private BeamAngleMode audioBeamAngleMode;
        private EchoCancellationMode audioEchoCancellationMode;
        private int audioEchoCancellationSpeakerIndex = 0;
        private double audioManualBeamAngle = 0;

        #endregion

        #region Microphone events

        /// <summary>
        /// Repackages the sensor's angle and confidence into this library's event args.
        /// </summary>
        private void AudioSource_SoundSourceAngleChanged(object sender, SoundSourceAngleChangedEventArgs e)
        {
            if (OnAudioSoundSourceAngleChanged != null)
            {
                OnAudioSoundSourceAngleChanged(this, new KinectAudioSoundSourceAngleEventArgs(e.Angle, e.ConfidenceLevel));
            }
        }

        /// <summary>
        /// Forwards only the new beam angle.
        /// </summary>
        private void AudioSource_BeamAngleChanged(object sender, BeamAngleChangedEventArgs e)
        {
            if (OnAudioBeamAngleChanged != null)
            {
                OnAudioBeamAngleChanged(this, new KinectAudioBeamAngleEventArgs(e.Angle));
            }
        }

        /// <summary>
        /// Необходимо для сглаживания плавного изменения угла (deprecated)
        /// </summary>
        private void PollSoundSourceLocalization()
        {
            // Polls every 50 ms until Stop clears running, and dereferences CurrentSensor on each
            // pass.
            while (running)
            {
                KinectAudioSource source = this.CurrentSensor.AudioSource;

                // Readings at or below 0.5 confidence leave the smoothed angle unchanged.
                if (source.SoundSourceAngleConfidence > 0.5)
                {
                    // The weight grows with confidence. At confidence 0.8, val = 0.35*0.8 = 0.28,
                    // so an angle of 0 moving toward a source at 10 becomes 0.72*0 + 0.28*10 =
                    // 2.8.
                    double val = AngleChangeSmoothingFactor * source.SoundSourceAngleConfidence;

                    angle =
                        (1.0 - val) * angle
                        + val * (double)source.SoundSourceAngle;

                    Trace.WriteLine(angle);
                }

                // The 50 ms sleep sets the polling rate at about 20 readings per second.
                Thread.Sleep(50);
            }
        }

        #endregion

        /// <summary>
        /// True from Init until Stop, and used only as the loop condition of
        /// PollSoundSourceLocalization.
        /// </summary>
        private bool running;
        /// <summary>
        /// Smoothed sound-source angle. It starts at 0 and moves toward each confident reading.
        /// </summary>
        private double angle;
        /// <summary>
        /// Scales confidence into the blend weight, so even a reading at full confidence moves the
        /// smoothed angle at most 35% of the way per poll.
        /// </summary>
        private const double AngleChangeSmoothingFactor = 0.35;
    }
}
