namespace VisioForge.MediaFramework.Helpers
{
    using DirectShowLib;

    using System;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    using NLog;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Shared.WIN32;
    using VisioForge.Types;

    using MediaSubType = DirectShowLib.MediaSubType;

    /// <summary>
    /// The DirectShow helper class.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Read media file info (including Width, Height) using DirectShow.
        /// Heavy method. It renders file inside and determine all video parameters.
        /// </summary>
        /// <param name="filename">Filename to open.</param>
        /// <param name="width">Width of video.</param>
        /// <param name="height">Height of video.</param>
        /// <returns>True if success.</returns>
        public static bool ReadMediaInfoDeep(string filename, out int width, out int height)
        {
            IFilterGraph2 graph = null;

            // Out values must be set before any return, so width and height stay 0 on every
            // failure path.
            width = 0;
            height = 0;

            try
            {
                try
                {
                    graph = new FilterGraph() as IFilterGraph2;

                    graph.RenderFile(filename, null);

                    // Without IBasicVideo the rendered graph cannot report a video size, so the
                    // call fails.
                    if (graph as IBasicVideo is not IBasicVideo basicVideo)
                    {
                        return false;
                    }

                    basicVideo.get_VideoWidth(out width);
                    basicVideo.get_VideoHeight(out height);

                    // basicVideo is the graph's own wrapper, released with the graph below.
                    return true;
                }
                finally
                {
                    if (graph != null)
                    {
                        // Filters are removed while the graph reference is still held, before the
                        // graph itself is released.
                        MFP.DSRemoveAllFilters(graph);

                        Marshal.ReleaseComObject(graph);
                    }

                    graph = null;
                }
            }
            catch (Exception e)
            {
                // Failures from graph creation or rendering are only logged, and the method then
                // returns false.
                logger?.ErrorException(e.Message, e);
            }

            return false;
        }

        /// <summary>
        /// Check resolution divide.
        /// </summary>
        /// <param name="pin">The pin.</param>
        /// <param name="divideWidth">Divide width.</param>
        /// <param name="divideHeight">Divide height.</param>
        /// <returns>True if success.</returns>
        public static bool CheckResolutionDivide(IPin pin, int divideWidth, int divideHeight)
        {
            if (pin == null)
            {
                return false;
            }

            PinHelper.GetPinVideoInfo(pin, out var width, out var height, out _);

            // A zero size means no usable format was read, and it is treated as a failed check.
            if (width == 0 || height == 0)
            {
                return false;
            }

            // With block sizes 16 and 16, 1920x1080 fails because 1080 % 16 is 8. Both divisors
            // must be non-zero, because % by zero throws DivideByZeroException.
            if ((width % divideWidth != 0) || (height % divideHeight != 0))
            {
                logger.Warn("Video resolution for output format is not officially supported or can cause problems. Width must divide into " + divideWidth + ", height must divide into " + divideHeight + ".");
                return false;
            }

            return true;
        }
    }
}
