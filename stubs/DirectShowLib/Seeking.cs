// Stands in for the seeking the DirectShow filter graph manager offers (IMediaSeeking on the FilterGraph). With a file
// source in the graph (FileSource.cs) it is the source's: the file's duration, the position of what was sent, and
// positions set (clamped to the file) move the decoding there; the rate sets the pace of the pushing. Without one it
// keeps the current and stop positions, the time format and the rate the caller sets and gives them back, and the
// duration is zero.
using System;

namespace DirectShowLib
{
    public partial class FilterGraph : IMediaSeeking
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int VFW_E_NO_TIME_FORMAT = unchecked((int)0x80040282);

        private long currentPosition;
        private long stopPosition;
        private double rate = 1.0;

        /// <summary>The graph's first file source, or null.</summary>
        private FileSource Source
        {
            get
            {
                var found = filters.Find(f => f.Value is FileSource);
                return found.Value as FileSource;
            }
        }

        public int GetPositions(out long p0, out long end)
        {
            var source = Source;
            p0 = source == null ? currentPosition : source.Position;
            end = source == null ? stopPosition : source.StopPosition;
            return 0;
        }

        public void GetDuration(out long streamDuration)
        {
            streamDuration = Source?.Duration ?? 0;
        }

        /// <summary>Absolute positions are taken (a negative one is refused; a file source clamps them to its file); no positioning keeps the old one.</summary>
        public int SetPositions(long current, AMSeekingSeekingFlags currentFlags, long stop, AMSeekingSeekingFlags stopFlags)
        {
            bool setCurrent = (currentFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0;
            bool setStop = (stopFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0;
            if ((setCurrent && current < 0) || (setStop && stop < 0))
            {
                return E_INVALIDARG;
            }

            currentPosition = setCurrent ? current : currentPosition;
            stopPosition = setStop ? stop : stopPosition;
            if (Source != null)
            {
                if (setCurrent)
                {
                    ClearCompletion();
                }

                foreach (var f in filters.ToArray())
                {
                    (f.Value as FileSource)?.SetPositions(setCurrent ? current : (long?)null, setStop ? stop : (long?)null);
                }
            }

            return 0;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            pCurrent = Source?.Position ?? currentPosition;
            return 0;
        }

        /// <summary>Only media time (100 ns units) is known here: counting frames needs a renderer.</summary>
        public int SetTimeFormat(Guid pFormat)
        {
            return pFormat == TimeFormat.MediaTime ? 0 : VFW_E_NO_TIME_FORMAT;
        }

        /// <summary>A rate of zero or below is refused (no renderer here plays backwards).</summary>
        public int SetRate(double dRate)
        {
            if (dRate <= 0)
            {
                return E_INVALIDARG;
            }

            rate = dRate;
            foreach (var f in filters.ToArray())
            {
                (f.Value as FileSource)?.SetRate(dRate);
            }

            return 0;
        }
    }
}
