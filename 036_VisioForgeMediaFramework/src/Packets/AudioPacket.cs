namespace Packets
{
    using System;

    /// <summary>
    /// Defines the <see cref="AudioPacket" />
    /// </summary>
    internal struct AudioPacket
    {
        /// <summary>
        /// Defines the channel
        /// </summary>
        private readonly int channel;

        /// <summary>
        /// Defines the payloadSegment
        /// </summary>
        private readonly ArraySegment<byte> payloadSegment;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioPacket"/> struct.
        /// </summary>
        /// <param name="channel">The channel<see cref="int"/></param>
        /// <param name="payloadSegment">The payloadSegment<see cref="ArraySegment{T}"/></param>
        public AudioPacket(int channel, ArraySegment<byte> payloadSegment)
        {
            // A default AudioPacket has channel zero and a default segment whose Array is null, so
            // callers cannot tell it from a packet built for channel zero without checking the
            // segment.
            this.channel = channel;
            // The segment refers to the caller's array rather than copying it, so later writes to
            // that array show up in this packet's payload.
            this.payloadSegment = payloadSegment;
        }

        /// <summary>
        /// Gets the channel
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetChannel()
        {
            return this.channel;
        }

        /// <summary>
        /// Gets the payload segment
        /// </summary>
        /// <returns>The <see cref="ArraySegment{T}"/></returns>
        public ArraySegment<byte> GetPayloadSegment()
        {
            return this.payloadSegment;
        }
    }
}
