using System;
using Microsoft.Kinect;
using VisioForge.Types;

namespace VisioForge.Kinect
{
    /// <summary>
    /// A colour frame: the source's BGR32 pixel buffer (refilled by the next frame), its size, number, time
    /// stamp and format.
    /// </summary>
    public class KinectVideoFrameBufferEventArgs : EventArgs
    {
        public KinectVideoFrameBufferEventArgs(ref byte[] frame, int width, int height, int frameNumber, long timestamp, ColorImageFormat format)
        {
            Frame = frame;
            Width = width;
            Height = height;
            FrameNumber = frameNumber;
            Timestamp = timestamp;
            Format = format;
        }

        public byte[] Frame { get; }

        public int Width { get; }

        public int Height { get; }

        public int FrameNumber { get; }

        public long Timestamp { get; }

        public ColorImageFormat Format { get; }
    }

    /// <summary>
    /// A depth frame: the source's depth values (refilled by the next frame), the video size and the SDK's frame.
    /// </summary>
    public class KinectDepthFrameBufferEventArgs : EventArgs
    {
        public KinectDepthFrameBufferEventArgs(ref short[] frame, int width, int height, DepthImageFrame depthFrame)
        {
            Frame = frame;
            Width = width;
            Height = height;
            DepthFrame = depthFrame;
        }

        public short[] Frame { get; }

        public int Width { get; }

        public int Height { get; }

        public DepthImageFrame DepthFrame { get; }
    }

    /// <summary>
    /// A skeleton frame, valid only while the handler runs.
    /// </summary>
    public class KinectSkeletonFrameBufferEventArgs : EventArgs
    {
        public KinectSkeletonFrameBufferEventArgs(SkeletonFrame frame)
        {
            Frame = frame;
        }

        public SkeletonFrame Frame { get; }
    }

    /// <summary>
    /// The microphone array's new beam angle.
    /// </summary>
    public class KinectAudioBeamAngleEventArgs : EventArgs
    {
        public KinectAudioBeamAngleEventArgs(double angle)
        {
            Angle = angle;
        }

        public double Angle { get; }
    }

    /// <summary>
    /// The new angle of the sound source and its confidence.
    /// </summary>
    public class KinectAudioSoundSourceAngleEventArgs : EventArgs
    {
        public KinectAudioSoundSourceAngleEventArgs(double angle, double confidenceLevel)
        {
            Angle = angle;
            ConfidenceLevel = confidenceLevel;
        }

        public double Angle { get; }

        public double ConfidenceLevel { get; }
    }

    /// <summary>
    /// A recognised gesture.
    /// </summary>
    public class KinectGestureEventArgs : EventArgs
    {
        public KinectGestureEventArgs(KinectGestureType gesture)
        {
            Gesture = gesture;
        }

        public KinectGestureType Gesture { get; }
    }

    /// <summary>
    /// A tracked joint (the head).
    /// </summary>
    public class KinectJointEventArgs : EventArgs
    {
        public KinectJointEventArgs(Joint joint)
        {
            Joint = joint;
        }

        public Joint Joint { get; }
    }
}
