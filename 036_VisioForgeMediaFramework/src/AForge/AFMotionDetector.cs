using AForge.Imaging;
using AForge.Vision.Motion;
using System;
using System.Drawing;
using VisioForge.Types;



namespace VisioForge.MediaFramework.AForge
{
    /// <summary>
    /// The object is used for detection motion in video frame
    /// </summary>
    public partial class AFMotionDetector
    {
        private MotionDetector FMotionDetector;
        public event EventHandler<AFMotionDetectionEventArgs> OnMotionDetection;


        /// <summary>
        /// The processor type of the motion detector
        /// </summary>
        public AFMotionProcessorType ProcessorType { get; set; }

        /// <summary>
        /// The detector type of the motion detector
        /// </summary>
        public AFMotionDetectorType DetectorType { get; set; }

        /// <summary>
        /// The minimal threshold (in the range of [0, 255]) of difference between video frames, which is considered as a valid motion
        /// </summary>
        public int DifferenceThreshold { get; set; }

        /// <summary>
        /// The flag donating if noise suppression should be done (erosion morphology operator) or not
        /// </summary>
        public bool SuppressNoise { get; set; }

        /// <summary>
        /// The flag donating if edges of detected objects should be kept (do not apply dilatation morphology operator)
        /// </summary>
        public bool KeepObjectsEdges { get; set; }

        /// <summary>
        /// Highlighting color
        /// </summary>
        public Color HighlightColor { get; set; }

        /// <summary>
        /// The flag donating if motion areas should be highlighted or not
        /// </summary>
        /// <remarks>
        /// <note>That is used with blocks counting algorithm.</note>
        /// </remarks>
        public bool HighlightMotionRegions { get; set; }

        /// <summary>
        /// The minimal height of a valid motion area
        /// </summary>
        /// <remarks><para>The property sets minimal height of a rectangle, which should represent a valid motion area.</para></remarks>
        public int MinObjectsHeight { get; set; }

        /// <summary>
        /// The minimal width of a valid motion area
        /// </summary>
        /// <remarks><para>The property sets minimal width of a rectangle, which should represent a valid motion area.</para></remarks>
        public int MinObjectsWidth { get; set; }

        /// <summary>
        /// Grid hight
        /// </summary>
        public int GridHeight { get; set; }

        /// <summary>
        /// Grid width
        /// </summary>
        public int GridWidth { get; set; }

        /// <summary>
        /// The flag donating if motion should be highlighted or not
        /// </summary>
        public bool HighlightMotionGrid { get; set; }

        /// <summary>
        /// The ratio of the cell to be highlighted
        /// </summary>
        public float MotionAmountToHighlight { get; set; }

        /// <summary>
        /// Init the motion detector
        /// </summary>
        public void Init()
        {
            // Init builds from the property values at the time it is called; changing them
            // afterwards has no effect until Init is called again.
            IMotionDetector detector = null;

            // No case handles any other detector type, and then detector stays null and is passed
            // on to the MotionDetector as is.
            switch (DetectorType)
            {
                case AFMotionDetectorType.CustomFrameDifferenceDetector:
                    detector = new CustomFrameDifferenceDetector(SuppressNoise, KeepObjectsEdges);
                    break;
                case AFMotionDetectorType.TwoFramesDifferenceDetector:
                    detector = new TwoFramesDifferenceDetector(SuppressNoise);
                    break;
                case AFMotionDetectorType.SimpleBackgroundModelingDetector:
                    detector = new SimpleBackgroundModelingDetector(SuppressNoise, KeepObjectsEdges);
                    break;
            }

            IMotionProcessing processor = null;

            switch (ProcessorType)
            {
                case AFMotionProcessorType.None:
                    break;
                case AFMotionProcessorType.MotionAreaCountingProcessor:
                    // HighlightColor is set after construction because the constructor takes only
                    // the size limits and the highlight flag.
                    processor = new BlobCountingObjectsProcessing(MinObjectsWidth, MinObjectsHeight, HighlightMotionRegions);
                    ((BlobCountingObjectsProcessing)processor).HighlightColor = HighlightColor;
                    break;
                case AFMotionProcessorType.MotionBorderHighlightProcessor:
                    processor = new MotionBorderHighlighting(HighlightColor);
                    break;
                case AFMotionProcessorType.MotionAreaHightlightProcessor:
                    processor = new MotionAreaHighlighting(HighlightColor);
                    break;
                case AFMotionProcessorType.MotionGridProcessor:
                    // MotionAmountToHighlight is the share of a cell's area that must move before
                    // that cell is highlighted.
                    processor = new GridMotionAreaProcessing(GridWidth, GridHeight, HighlightMotionGrid, MotionAmountToHighlight);
                    ((GridMotionAreaProcessing)processor).HighlightColor = HighlightColor;
                    break;
                default:
                    break;
            }

            // With no processor the detector is built without one, so only the motion level is
            // reported.
            lock (this)
            {
                if (processor != null)
                {
                    FMotionDetector = new MotionDetector(detector, processor);
                }
                else
                {
                    FMotionDetector = new MotionDetector(detector);
                }
            }
        }

        /// <summary>
        /// Reset and clean the resources
        /// </summary>
        public void Clean()
        {
            // Reset clears the detector's frame history, so a later Init starts fresh with the
            // current property values.
            lock (this)
            {
                if (FMotionDetector != null)
                {
                    FMotionDetector.Reset();
                    FMotionDetector = null;
                }
            }
        }

        /// <summary>
        /// Process the frame for motion detection
        /// </summary>
        /// <param name="data">Video frame</param>
        public void ProcessFrame(ref VideoFrameBufferEventArgs2 data)
        {
            // The lock on this instance serializes frames, and Init and Clean take it too, so
            // replacing or clearing the detector waits for a frame in progress.
            lock (this)
            {
                // Frames arriving before Init or after Clean are ignored without raising the
                // event.
                if (FMotionDetector != null && data != null)
                {
                    float val = 0;

                    // The stride is Width * 3, so the buffer is read as tightly packed 3-byte
                    // pixels with no row padding; a frame in another layout would be misread.
                    using (var image = new UnmanagedImage(data.Buffer, data.Width, data.Height, data.Width * 3, data.PixelFormat))
                    {
                        val = FMotionDetector.ProcessFrame(image);
                    }

                    if (OnMotionDetection != null)
                    {
                        int objcount = 0;
                        Rectangle[] rectangleArray = null;
                        float[,] grid = null;

                        // Object count and rectangles come only from the blob-counting processor,
                        // the grid only from the grid processor; with any other processor the
                        // event carries zeros and nulls.
                        if (FMotionDetector.MotionProcessingAlgorithm is BlobCountingObjectsProcessing)
                        {
                            var blobcntprocessor = (BlobCountingObjectsProcessing)FMotionDetector.MotionProcessingAlgorithm;
                            objcount = blobcntprocessor.ObjectsCount;
                            rectangleArray = blobcntprocessor.ObjectRectangles;
                        }
                        else
                        if (FMotionDetector.MotionProcessingAlgorithm is GridMotionAreaProcessing)
                        {
                            var gridprocessor = (GridMotionAreaProcessing)FMotionDetector.MotionProcessingAlgorithm;
                            grid = gridprocessor.MotionGrid;
                        }

                        // The rectangles and grid are passed by reference, so listeners see the
                        // processor's own arrays rather than copies; they stay null when the
                        // chosen processor does not produce them.
                        OnMotionDetection(this, new AFMotionDetectionEventArgs(val, objcount, ref rectangleArray, ref grid));
                    }

                    
                }
            }
        }
    }
}
