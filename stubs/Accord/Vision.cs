// Stands in for Accord.NET's Accord.Vision: the Haar face detector and the Camshift tracker. The detector's
// cascade data (the trained face classifier) can't be had here, so the detector finds nothing; the tracker
// follows no colour and keeps the object where its search window puts it.
using System.Drawing;
using AForge.Imaging;

namespace Accord.Vision.Detection
{
    public enum ObjectDetectorSearchMode
    {
        Single,
    }

    public enum ObjectDetectorScalingMode
    {
        GreaterToSmaller,
    }

    /// <summary>A trained Haar cascade: the window size it was trained on.</summary>
    public abstract class HaarCascade
    {
        protected HaarCascade(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public class HaarObjectDetector
    {
        public HaarObjectDetector(HaarCascade cascade, int minSize, ObjectDetectorSearchMode searchMode, float scaleFactor, ObjectDetectorScalingMode scalingMode)
        {
            Cascade = cascade;
            MinSize = new Size(minSize, minSize);
            SearchMode = searchMode;
            ScalingFactor = scaleFactor;
            ScalingMode = scalingMode;
        }

        public HaarCascade Cascade { get; private set; }

        public Size MinSize { get; set; }

        public ObjectDetectorSearchMode SearchMode { get; set; }

        public float ScalingFactor { get; set; }

        public ObjectDetectorScalingMode ScalingMode { get; set; }

        /// <summary>The objects found in the frame: none, for want of the cascade's classifier data.</summary>
        public Rectangle[] ProcessFrame(UnmanagedImage image)
        {
            return new Rectangle[0];
        }
    }
}

namespace Accord.Vision.Detection.Cascades
{
    /// <summary>The frontal face cascade (a 20x20 window); its classifier stages are not here.</summary>
    public class FaceHaarCascade : HaarCascade
    {
        public FaceHaarCascade()
            : base(20, 20)
        {
        }
    }
}

namespace Accord.Vision.Tracking
{
    public enum CamshiftMode
    {
    }

    /// <summary>A tracked object: its rectangle in the frame.</summary>
    public class TrackingObject
    {
        public TrackingObject(Rectangle rectangle)
        {
            Rectangle = rectangle;
        }

        public Rectangle Rectangle { get; private set; }

        public bool IsEmpty => Rectangle.IsEmpty;
    }

    public class Camshift
    {
        public CamshiftMode Mode { get; set; }

        public bool Conservative { get; set; }

        public float AspectRatio { get; set; }

        public Rectangle SearchWindow { get; set; }

        public TrackingObject TrackingObject { get; private set; } = new TrackingObject(Rectangle.Empty);

        /// <summary>Tracks the object in the frame: it stays in the search window, clipped to the frame.</summary>
        public void ProcessFrame(UnmanagedImage frame)
        {
            TrackingObject = new TrackingObject(Rectangle.Intersect(SearchWindow, new Rectangle(0, 0, frame.Width, frame.Height)));
        }

        public void Reset()
        {
            TrackingObject = new TrackingObject(Rectangle.Empty);
        }
    }
}
