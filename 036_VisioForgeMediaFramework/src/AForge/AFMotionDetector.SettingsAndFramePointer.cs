using System;
using System.Drawing.Imaging;
using VisioForge.Types;

namespace VisioForge.MediaFramework.AForge
{
    /// <summary>
    /// What the engines call besides: the settings taken from a settings object, and a frame given
    /// by pointer.
    /// </summary>
    public partial class AFMotionDetector
    {
        /// <summary>
        /// Takes the settings' values; a detector already built is built again with them.
        /// </summary>
        public void SetSettings(MotionDetectionExSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            DetectorType = settings.DetectorType;
            ProcessorType = settings.ProcessorType;
            DifferenceThreshold = settings.DifferenceThreshold;
            SuppressNoise = settings.SuppressNoise;
            KeepObjectsEdges = settings.KeepObjectsEdges;
            HighlightColor = settings.HighlightColor;
            HighlightMotionRegions = settings.HighlightMotionRegions;
            HighlightMotionGrid = settings.HighlightMotionGrid;
            MinObjectsWidth = settings.MinObjectsWidth;
            MinObjectsHeight = settings.MinObjectsHeight;
            GridWidth = settings.GridWidth;
            GridHeight = settings.GridHeight;
            MotionAmountToHighlight = settings.MotionAmountToHighlight;

            if (FMotionDetector != null)
            {
                Init();
            }
        }

        /// <summary>
        /// Processes a packed frame (width * 3 bytes a row) given by pointer.
        /// </summary>
        public void ProcessFrame(IntPtr buffer, int width, int height, PixelFormat pixelFormat)
        {
            bool updateData = false;
            var data = new VideoFrameBufferEventArgs2(buffer, width * height * 3, width, height, pixelFormat, 0, 0, ref updateData, string.Empty);
            ProcessFrame(ref data);
        }
    }
}
