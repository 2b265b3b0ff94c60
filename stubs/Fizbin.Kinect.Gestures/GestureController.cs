// Stands in for the Fizbin Kinect gesture library's controller: it takes gestures by name, each a sequence of
// segments, and recognises none (the segments' checks of a skeleton are not here), so GestureRecognized is never
// raised.
using System;
using Microsoft.Kinect;

namespace Fizbin.Kinect.Gestures
{
    /// <summary>One step of a gesture, checked against a skeleton.</summary>
    public interface IRelativeGestureSegment
    {
    }

    public class GestureEventArgs : EventArgs
    {
        public string GestureName { get; set; }
    }

    public class GestureController
    {
        public event EventHandler<GestureEventArgs> GestureRecognized;

        public void AddGesture(string name, IRelativeGestureSegment[] gestureDefinition)
        {
        }

        /// <summary>Would advance each gesture on the skeleton's pose; recognises nothing here.</summary>
        public void UpdateAllGestures(Skeleton data)
        {
        }
    }
}
