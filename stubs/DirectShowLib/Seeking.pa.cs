// Stands in for the seeking the DirectShow filter graph manager offers (IMediaSeeking on the FilterGraph): it keeps
// the current and stop positions, the time format and the rate the player sets and gives them back. No media runs
// through the stand-in graph, so the position moves only when it is set and the duration is zero.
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

        public int GetPositions(out long p0, out long end)
        {
            p0 = currentPosition;
            end = stopPosition;
            return 0;
        }

        public void GetDuration(out long streamDuration)
        {
            streamDuration = 0;
        }

        /// <summary>Absolute positions are taken as they are (a negative one is refused); no positioning keeps the old one.</summary>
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
            return 0;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            pCurrent = currentPosition;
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
            return 0;
        }
    }
}
