// Stands in for the Kinect for Windows SDK's sensor: the list of connected sensors is empty, as on a machine with
// no Kinect, so no KinectSensor is ever handed out; its members are there for the code that would use one.
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Microsoft.Kinect
{
    public enum KinectStatus
    {
        Undefined,
        Connected,
    }

    public sealed class KinectSensor
    {
        private KinectSensor()
        {
        }

        /// <summary>The connected sensors: none here.</summary>
        public static ReadOnlyCollection<KinectSensor> KinectSensors { get; } = new ReadOnlyCollection<KinectSensor>(new KinectSensor[0]);

        public event EventHandler<ColorImageFrameReadyEventArgs> ColorFrameReady;

        public event EventHandler<DepthImageFrameReadyEventArgs> DepthFrameReady;

        public event EventHandler<SkeletonFrameReadyEventArgs> SkeletonFrameReady;

        public KinectStatus Status { get; }

        public ColorImageStream ColorStream { get; } = new ColorImageStream();

        public DepthImageStream DepthStream { get; } = new DepthImageStream();

        public SkeletonStream SkeletonStream { get; } = new SkeletonStream();

        public KinectAudioSource AudioSource { get; } = new KinectAudioSource();

        public int ElevationAngle { get; set; }

        public int MaxElevationAngle { get; }

        public int MinElevationAngle { get; }

        public void Start()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class KinectAudioSource
    {
        public const double MaxBeamAngle = 50;
        public const double MinBeamAngle = -50;
        public const double MaxSoundSourceAngle = 50;
        public const double MinSoundSourceAngle = -50;

        internal KinectAudioSource()
        {
        }

        public event EventHandler<BeamAngleChangedEventArgs> BeamAngleChanged;

        public event EventHandler<SoundSourceAngleChangedEventArgs> SoundSourceAngleChanged;

        public bool AutomaticGainControlEnabled { get; set; }

        public bool NoiseSuppression { get; set; }

        public BeamAngleMode BeamAngleMode { get; set; }

        public EchoCancellationMode EchoCancellationMode { get; set; }

        public int EchoCancellationSpeakerIndex { get; set; }

        public double ManualBeamAngle { get; set; }

        public double BeamAngle { get; }

        public double SoundSourceAngle { get; }

        public double SoundSourceAngleConfidence { get; }

        /// <summary>The microphone array's audio: none without a sensor.</summary>
        public Stream Start() => Stream.Null;

        public void Stop()
        {
        }
    }

    public enum BeamAngleMode
    {
    }

    public enum EchoCancellationMode
    {
    }

    public sealed class BeamAngleChangedEventArgs : EventArgs
    {
        public double Angle { get; }
    }

    public sealed class SoundSourceAngleChangedEventArgs : EventArgs
    {
        public double Angle { get; }

        public double ConfidenceLevel { get; }
    }
}
