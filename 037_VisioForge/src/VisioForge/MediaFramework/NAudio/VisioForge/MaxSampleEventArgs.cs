namespace VisioForge.MediaFramework.NAudio.VisioForge
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Max sample event args.
    /// </summary>
    public class MaxSampleEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaxSampleEventArgs" /> class.
        /// </summary>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        [DebuggerStepThrough]
        public MaxSampleEventArgs(float minValue, float maxValue)
        {
            // The constructor takes the minimum first and the maximum second. Callers passing them
            // positionally must keep that order.
            this.MaxSample = maxValue;
            this.MinSample = minValue;
        }

        /// <summary>
        /// Gets the max sample.
        /// </summary>
        public float MaxSample { get; private set; }

        /// <summary>
        /// Gets the min sample.
        /// </summary>
        public float MinSample { get; private set; }
    }
}
