using Microsoft.Kinect;

namespace VisioForge.Kinect
{
    /// <summary>
    /// Turns Kinect frames into images.
    /// </summary>
    internal static class KinectHelper
    {
        /// <summary>
        /// Draws a depth frame as a grey BGR32 image: within the stream's depth range nearer is brighter (white at
        /// the nearest depth); unknown, too near and too far are black. Each value's depth is above its
        /// player-index bits.
        /// </summary>
        public static void ConvertDepthFrame(ref short[] depthFrame, ref byte[] pixels, DepthImageStream depthStream)
        {
            int minDepth = depthStream.MinDepth;
            int maxDepth = depthStream.MaxDepth;

            for (int i = 0; i < depthFrame.Length; i++)
            {
                int depth = depthFrame[i] >> DepthImageFrame.PlayerIndexBitmaskWidth;
                byte intensity = depth < minDepth || depth > maxDepth ? (byte)0 : (byte)(255 - 255 * (depth - minDepth) / (maxDepth - minDepth));

                pixels[i * 4] = intensity;
                pixels[i * 4 + 1] = intensity;
                pixels[i * 4 + 2] = intensity;
            }
        }
    }
}
