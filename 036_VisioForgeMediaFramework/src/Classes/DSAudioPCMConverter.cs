/*
 * Keeps a requested PCM sample rate, channel count and bits per sample for a filter taken from the
 * DirectShow audio compressor category, and applies them to its output pin. The three properties
 * only store values, so set them before calling ApplyParameters. That method enumerates the pin's
 * media types, applies the first one that matches through IAMStreamConfig, and otherwise falls
 * back to the first enumerated type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Audio PCM Converter
    /// </summary>
    public class DSAudioPCMConverter : DSCatFilter
    {
        /// <summary>
        /// Bits per sample, compared against the wBitsPerSample field of each enumerated format.
        /// </summary>
        private int bps;

        private int channels;

        private int samplrate;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSAudioPCMConverter"/> class.
        /// </summary>
        /// <param name="logger">The logger</param>
        public DSAudioPCMConverter(global::Serilog.ILogger logger) : base(logger)
        {
            Name = "PCM";
            // Tells the base filter to look this filter up in the audio compressor category.
            this.FilterCategory = global::DirectShowLib.FilterCategory.AudioCompressorCategory;
        }

        /// <summary>
        /// BPS
        /// </summary>
        public int BPS
        {
            get
            {
                return bps;
            }
            set
            {
                bps = value;
            }
        }

        /// <summary>
        /// Channels
        /// </summary>
        public int Channels
        {
            get
            {
                return channels;
            }
            set
            {
                channels = value;
            }
        }

        /// <summary>
        /// Sample rate
        /// </summary>
        public int SampleRate
        {
            get
            {
                return samplrate;
            }
            set
            {
                samplrate = value;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the filter and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes Clear run only once, even if Dispose is called again; base.Dispose
            // still runs on every call.
            if (!disposed)
            {
                Clear(null);
                disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            base.Clear(dllCache);
        }

        /// <summary>
        /// Applies parameters.
        /// </summary>
        public void ApplyParameters()
        {
            IPin pin;
            // With no output pin there is nothing to configure and nothing to release.
            if (!GetOut(out pin))
            {
                return;
            }

            if (pin == null)
            {
                return;
            }

            var mEnum = new VisioForge.MediaFramework.Helpers.VFEnumMediaType();

            mEnum.Assign(pin);

            IAMStreamConfig sc = pin as IAMStreamConfig;

            // If the pin does not expose IAMStreamConfig, no format is set, but the pin and the
            // enumerator are still released below.
            if (sc != null)
            {
                bool found = false;

                for (int i = 0; i < mEnum.Count; i++)
                {
                    // Each media type's format block is read as WaveFormatEx, which assumes every
                    // enumerated type is a wave format.
                    var wft = (WaveFormatEx)Marshal.PtrToStructure(mEnum.Items(i).formatPtr, typeof(WaveFormatEx));

                    int mSampleRate = wft.nSamplesPerSec;
                    int mChannels = wft.nChannels;
                    int mBPS = wft.wBitsPerSample;

                    if (mSampleRate != SampleRate)
                    {
                        continue;
                    }

                    if (mChannels != Channels)
                    {
                        continue;
                    }

                    // A format with zero bits per sample counts as a match. For a request of 44100
                    // Hz, 2 channels and 16 bits, a 44100/2/0 entry is accepted, and the first
                    // qualifying entry wins.
                    if (mBPS == BPS || mBPS == 0)
                    {
                        found = true;
                        sc.SetFormat(mEnum.Items(i));
                        break;
                    }
                }

                if (!found)
                {
                    // The error is logged even when this first-entry fallback has been applied.
                    if (mEnum.Count > 0)
                    {
                        sc.SetFormat(mEnum.Items(0));
                    }

                    Logger?.Error("Unable to apply audio encoder parameters.");
                }
            }

            // Releases the pin's COM reference and the enumerated media types once the format has
            // been chosen.
            Marshal.ReleaseComObject(pin);
            mEnum.Clear();
        }
    }
}
