namespace VisioForge.MediaFramework.NAudio.VisioForge
{
    using System;
    using System.Diagnostics;

    using global::VisioForge.Types;

    /// <summary>
    /// FFT Event Args
    /// </summary>
    public class FftEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FftEventArgs" /> class.
        /// </summary>
        /// <param name="result">The result.</param>
        [DebuggerStepThrough]
        public FftEventArgs(DSPComplex[] result)
        {
            // The array is stored as passed, not copied.
            this.Result = result;
        }

        /// <summary>
        /// FFT Result
        /// </summary>
        public DSPComplex[] Result { get; private set; }
    }
}
