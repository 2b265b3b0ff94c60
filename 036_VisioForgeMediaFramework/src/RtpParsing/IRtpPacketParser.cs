/*
 * Internal RTP parser whose Parse takes a time offset, a byte segment and the marker bit, emitting
 * frames through the FrameGenerated callback; ResetState resets its state.
 */
using System;
using VisioForge.MediaFramework.RTSPSource;

namespace RtpParsing
{
    internal interface IRtpPacketParser
    {
        Action<RawFrame> FrameGenerated { get; set; }

        void Parse(TimeSpan timeOffset, ArraySegment<byte> byteSegment, bool markerBit);

        void ResetState();
    }
}
