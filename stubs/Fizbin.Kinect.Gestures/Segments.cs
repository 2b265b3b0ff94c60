// Stands in for the Fizbin Kinect gesture library's segments: the steps of its built-in gestures (swipes, waves,
// menu, joined hands, zoom), by name only.
namespace Fizbin.Kinect.Gestures.Segments
{
    public class SwipeLeftSegment1 : IRelativeGestureSegment { }
    public class SwipeLeftSegment2 : IRelativeGestureSegment { }
    public class SwipeLeftSegment3 : IRelativeGestureSegment { }
    public class SwipeRightSegment1 : IRelativeGestureSegment { }
    public class SwipeRightSegment2 : IRelativeGestureSegment { }
    public class SwipeRightSegment3 : IRelativeGestureSegment { }
    public class SwipeUpSegment1 : IRelativeGestureSegment { }
    public class SwipeUpSegment2 : IRelativeGestureSegment { }
    public class SwipeUpSegment3 : IRelativeGestureSegment { }
    public class SwipeDownSegment1 : IRelativeGestureSegment { }
    public class SwipeDownSegment2 : IRelativeGestureSegment { }
    public class SwipeDownSegment3 : IRelativeGestureSegment { }
    public class MenuSegment1 : IRelativeGestureSegment { }
    public class WaveRightSegment1 : IRelativeGestureSegment { }
    public class WaveRightSegment2 : IRelativeGestureSegment { }
    public class WaveLeftSegment1 : IRelativeGestureSegment { }
    public class WaveLeftSegment2 : IRelativeGestureSegment { }
    public class JoinedHandsSegment1 : IRelativeGestureSegment { }
    public class ZoomSegment1 : IRelativeGestureSegment { }
    public class ZoomSegment2 : IRelativeGestureSegment { }
    public class ZoomSegment3 : IRelativeGestureSegment { }
}
