using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Audio enhancer filter
    /// </summary>
    public class DSAudioEnhancer : DSBaseFilter
    {
        private bool disposed;

        private IVFAudioEnhancer filter;

        private bool normalize;

        private bool autoGain;

        private int timeshift;

        /// <summary>
        /// Gains are structs that the getters fill in place, so a caller receives a copy of the six
        /// channel values.
        /// </summary>
        private VFAudioEnhancerGains inputGains;

        private VFAudioEnhancerGains outputGains;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSAudioEnhancer"/> class.
        /// </summary>
        /// <param name="logger">The logger</param>
        public DSAudioEnhancer(global::Serilog.ILogger logger) : base(logger)
        {
            Name = "Audio Enhancer";
        }

        /// <summary>
        /// Releases the unmanaged resources used by the filter and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                Clear(null);
                disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes filter interface.
        /// </summary>
        /// <returns>Return true if success, false otherwise.</returns>
        public bool InitIntf()
        {
            // Init only creates the filter, and this must run after it before any property reaches
            // the native side.
            if (Filter != null)
            {
                filter = Filter as IVFAudioEnhancer;
            }
            else
            {
                return false;
            }

            if (filter == null)
            {
                Logger?.Warning("Unable to get audio enhancer interface.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            if (filter != null)
            {
                Marshal.ReleaseComObject(filter);
                filter = null;
            }

            base.Clear(dllCache);
        }

        /// <summary>
        /// Initializes filter.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        /// <returns>Returns true if the filter was initialized properly, false otherwise.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            return InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAudioEnhancer);
        }

        /// <summary>
        /// <b>true</b> to normalize gain levels, taking into account individual input and output gains;
        /// otherwise, <b>false</b> to enforce strict gain enforcement using only input and output settings.
        /// </summary>
        public bool Normalize
        {
            get
            {
                // With no interface the getter returns the last value that was set, or false if
                // none was.
                filter?.get_normalize(out normalize);
                return normalize;
            }

            set
            {
                // The value is stored first so it survives even when the interface is not yet
                // available.
                normalize = value;

                if (filter == null)
                {
                    return;
                }

                filter.set_normalize(normalize);

                // Turning normalization on also turns automatic gain on in the filter, but the
                // cached autoGain field is not updated, so AutoGain reports the new state only
                // once the interface is read back.
                if (normalize == true)
                {
                    filter.set_auto_gain(true);
                }
            }
        }

        /// <summary>
        /// Enable or disable automatic gain level control (AGC).
        /// </summary>
        public bool AutoGain
        {
            get
            {
                filter?.get_auto_gain(out autoGain);
                return autoGain;
            }

            set
            {
                autoGain = value;

                filter?.set_auto_gain(autoGain);
            }
        }

        /// <summary>
        /// Set or get time shift of the audio enhancer (in milliseconds).
        /// </summary>
        public int Timeshift
        {
            get
            {
                // Reading through the interface overwrites the cached value, so a value set before
                // the interface existed is replaced by the filter's own value.
                filter?.get_time_shift(out this.timeshift);
                return timeshift;
            }

            set
            {
                this.timeshift = value;

                filter?.set_time_shift(this.timeshift);
            }
        }

        /// <summary>
        /// Set or get input gains of the audio enhancer for a corresponding channel in case of source audio with 6 channels (5.1 surround).
        /// </summary>
        public VFAudioEnhancerGains InputGains
        {
            get
            {
                // The order of arguments, L, C, R, SL, SR, LFE, must match the native interface
                // exactly, otherwise the channel gains are swapped.
                filter?.get_input_gains(out this.inputGains.L, out this.inputGains.C, out this.inputGains.R, out this.inputGains.SL, out this.inputGains.SR, out this.inputGains.LFE);
                return this.inputGains;
            }

            set
            {
                this.inputGains = value;

                filter?.set_input_gains(this.inputGains.L, this.inputGains.C, this.inputGains.R, this.inputGains.SL, this.inputGains.SR, this.inputGains.LFE);
            }
        }

        /// <summary>
        /// Set or get output gains of the audio enhancer for a corresponding channel in case of source audio with 6 channels (5.1 surround).
        /// </summary>
        public VFAudioEnhancerGains OutputGains
        {
            get
            {
                filter?.get_output_gains(out this.outputGains.L, out this.outputGains.C, out this.outputGains.R, out this.outputGains.SL, out this.outputGains.SR, out this.outputGains.LFE);
                return this.outputGains;
            }

            set
            {
                this.outputGains = value;

                // Setting gains before InitIntf only caches them, and they are not pushed later,
                // so they have to be set again once the interface exists.
                filter?.set_output_gains(this.outputGains.L, this.outputGains.C, this.outputGains.R, this.outputGains.SL, this.outputGains.SR, this.outputGains.LFE);
            }
        }
    }
}
