/*
 * Wraps a DirectShow Speex encoder filter and an Ogg multiplexer filter into a single audio
 * encoding stage that writes to a file. Init adds both filters to the graph by class ID, muxer
 * first, and ConnectIn attaches an upstream output pin to the encoder. Build then pushes the
 * stored settings into the encoder, links the encoder's output to the muxer's input and gives the
 * muxer the output file name. Clear and Dispose tear down both filters. The settings properties
 * are read only inside Build, so they must be set before it runs.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public partial class DSSpeexEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        public string FileName { get; set; }

        /// <summary>
        /// Read only by the VBR_BITRATE, CBR_BITRATE and ABR_BITRATE bitrate control modes.
        /// </summary>
        public int BitRate { get; set; }
        /// <summary>
        /// Only for VBR
        /// </summary>
        public int MaxBitRate { get; set; }
        public int Complexity { get; set; }

        public SpeexEncodeMode Mode { get; set; }

        public SpeexBitrateControl BitrateControl { get; set; }

        public bool UseDTX { get; set; }
        public bool UseVAD { get; set; }
        public bool UseAGC { get; set; }
        public bool UseDenoise { get; set; }

        /// <summary>
        /// Read only by the VBR_QUALITY and CBR_QUALITY bitrate control modes.
        /// </summary>
        public int Quality { get; set; }

        private readonly DSBaseFilter dsEncoder;
        /// <summary>
        /// Build connects the encoder's output to this filter and, if it exposes IFileSinkFilter,
        /// passes FileName to it.
        /// </summary>
        public DSBaseFilter dsOggMux { get; set; }

        /// <summary>
        /// Set after the first Dispose so that repeated calls do not clear the filters again.
        /// </summary>
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    Clear();

                    disposed = true;
                }
            }
            catch (Exception)
            {
            }
        }

        protected void ApplyParameters()
        {
            try
            {
                // If the filter does not expose the Speex settings interface, nothing is applied
                // and Build carries on without these settings.
                var ourSpeex = (dsEncoder.Filter as ISpeexEncodeSettings);
                if (ourSpeex == null)
                {
                    return;
                }

                bool ret = false;

                ret = ourSpeex.setMode(Mode);
                if (!ret)
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Speex encoder: unable to set mode.");
                    }
                }

                // A BitrateControl value outside these five cases leaves ret holding the setMode
                // result, so the error below is then logged only if setMode failed.
                switch (BitrateControl)
                {
                    case SpeexBitrateControl.VBR_QUALITY:
                        ret = ourSpeex.setupVBRQualityMode(Quality, MaxBitRate);
                        break;
                    case SpeexBitrateControl.VBR_BITRATE:
                        ret = ourSpeex.setupVBRBitrateMode(BitRate, MaxBitRate);
                        break;
                    case SpeexBitrateControl.CBR_QUALITY:
                        ret = ourSpeex.setupCBRQualityMode(Quality);
                        break;
                    case SpeexBitrateControl.CBR_BITRATE:
                        ret = ourSpeex.setupCBRBitrateMode(BitRate);
                        break;
                    case SpeexBitrateControl.ABR_BITRATE:
                        ret = ourSpeex.setupABR(BitRate);
                        break;
                    default:
                        break;
                }

                // Each setter failure is only logged; the remaining settings are still attempted
                // and Build still proceeds.
                if (!ret)
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Speex encoder: unable to set bitrate / quality.");
                    }
                }

                ret = ourSpeex.setComplexity(Complexity);
                if (!ret)
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Speex encoder: unable to set complexity.");
                    }
                }

                ret = ourSpeex.setEncodingFlags(UseDTX, UseVAD, UseAGC, UseDenoise);
                if (!ret)
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Speex encoder: unable to set flags.");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public bool Build(IFilterGraph2 filterGraph)
        {
            IFileSinkFilter fileSink = null;
            IPin pin = null;

            try
            {
                // Settings are applied before the encoder's output pin is fetched and connected to
                // the muxer.
                ApplyParameters();

                dsEncoder.GetOut(out pin);

                if (pin == null)
                {
                    return false;
                }

                // Any nonzero result from the connection, such as an error HRESULT, counts as
                // failure.
                if (dsOggMux.ConnectIn(filterGraph, pin) != 0)
                {
                    return false;
                }

                fileSink = dsOggMux.Filter as IFileSinkFilter;

                // If the muxer is not a file sink, no file name is set and Build still returns
                // true.
                if (fileSink != null)
                    fileSink.SetFileName(FileName, null);
            }
            finally
            {
                // The pin from GetOut is a COM reference, and releasing it in finally covers both
                // early returns as well as the normal path.
                if (pin != null)
                    Marshal.ReleaseComObject(pin);
            }

            return true;
        }

        /// <summary>
        /// The muxer is cleared first, then the encoder, each in its own try block so a failure on
        /// one still lets the other be cleared.
        /// </summary>
        public void Clear()
        {
            try
            {
                dsOggMux.Clear();
                dsOggMux.Dispose();
            }
            catch (Exception)
            {
            }

            try
            {
                dsEncoder.Clear();
                dsEncoder.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Upstream audio enters through the encoder, not the muxer.
        /// </summary>
        public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return dsEncoder.ConnectIn(filterGraph, outputPin);
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            try
            {
                // The muxer is created before the encoder, so if it fails the encoder is never
                // created and Init returns false.
                dsOggMux.Name = "Ogg Multiplexer";

                if (!dsOggMux.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphOGGMux))
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Unable to init Ogg Muxer.");
                    }
                    return false;
                }

                dsEncoder.Name = "Speex Encoder";

                if (!dsEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphSpeexEncoder))
                {
                    var logger = this.Logger;
                    if (logger != null)
                    {
                        logger.Error("Unable to init Speex encoder");
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception during filter creation also yields false.
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            return -1;
        }
    }
}
