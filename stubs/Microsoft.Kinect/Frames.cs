// Stands in for the Kinect for Windows SDK's colour, depth and skeleton streams and frames. Without a sensor no
// frame arrives: the Open* calls answer null, as the SDK's do for a frame that is gone.
using System;
using System.Collections.Generic;

namespace Microsoft.Kinect
{
    public enum ColorImageFormat
    {
        Undefined,
        RgbResolution640x480Fps30,
        RgbResolution1280x960Fps12,
    }

    public enum DepthImageFormat
    {
        Undefined,
        Resolution640x480Fps30,
        Resolution320x240Fps30,
        Resolution80x60Fps30,
    }

    public sealed class ColorImageStream
    {
        internal ColorImageStream()
        {
        }

        public void Enable(ColorImageFormat format)
        {
        }
    }

    public sealed class DepthImageStream
    {
        internal DepthImageStream()
        {
        }

        /// <summary>The nearest depth the stream reports, in millimetres.</summary>
        public int MinDepth => 800;

        /// <summary>The farthest depth the stream reports, in millimetres.</summary>
        public int MaxDepth => 4000;

        public void Enable(DepthImageFormat format)
        {
        }
    }

    public sealed class SkeletonStream
    {
        internal SkeletonStream()
        {
        }

        public void Enable()
        {
        }
    }

    public sealed class ColorImageFrameReadyEventArgs : EventArgs
    {
        public ColorImageFrame OpenColorImageFrame() => null;
    }

    public sealed class DepthImageFrameReadyEventArgs : EventArgs
    {
        public DepthImageFrame OpenDepthImageFrame() => null;
    }

    public sealed class SkeletonFrameReadyEventArgs : EventArgs
    {
        public SkeletonFrame OpenSkeletonFrame() => null;
    }

    public sealed class ColorImageFrame : IDisposable
    {
        internal ColorImageFrame()
        {
        }

        public ColorImageFormat Format { get; }

        public int PixelDataLength { get; }

        public int Width { get; }

        public int Height { get; }

        public int FrameNumber { get; }

        public long Timestamp { get; }

        public void CopyPixelDataTo(byte[] pixelData)
        {
        }

        public void Dispose()
        {
        }
    }

    public sealed class DepthImageFrame : IDisposable
    {
        /// <summary>The low bits of each depth value that hold the player index.</summary>
        public const int PlayerIndexBitmaskWidth = 3;

        internal DepthImageFrame()
        {
        }

        public DepthImageFormat Format { get; }

        public int PixelDataLength { get; }

        public int Width { get; }

        public int Height { get; }

        public void CopyPixelDataTo(short[] pixelData)
        {
        }

        public void Dispose()
        {
        }
    }

    public sealed class SkeletonFrame : IDisposable
    {
        internal SkeletonFrame()
        {
        }

        public int SkeletonArrayLength { get; }

        public void CopySkeletonDataTo(Skeleton[] skeletonData)
        {
        }

        public void Dispose()
        {
        }
    }

    public enum SkeletonTrackingState
    {
        NotTracked,
        Tracked,
    }

    public enum JointType
    {
        Head,
    }

    public struct SkeletonPoint
    {
    }

    public struct DepthImagePoint
    {
        public int X { get; }

        public int Y { get; }
    }

    public struct Joint
    {
        public JointType JointType { get; }

        public SkeletonPoint Position { get; }
    }

    public sealed class Skeleton
    {
        public SkeletonTrackingState TrackingState { get; set; }

        public IEnumerable<Joint> Joints { get; } = new Joint[0];
    }

    public sealed class CoordinateMapper
    {
        public CoordinateMapper(KinectSensor sensor)
        {
        }

        public DepthImagePoint MapSkeletonPointToDepthPoint(SkeletonPoint skeletonPoint, DepthImageFormat depthImageFormat) => default;
    }
}
