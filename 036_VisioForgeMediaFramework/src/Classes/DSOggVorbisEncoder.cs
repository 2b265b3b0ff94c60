/*
 * Wraps a DirectShow Vorbis encoder filter and an Ogg multiplexer filter as one audio encoder.
 * Init creates both filters in the graph, mux first. ConnectIn then feeds an upstream output pin
 * into the encoder. Build pushes the bitrate or quality settings to the encoder, links the
 * encoder's output to the mux and hands the mux the target file name. Clear and Dispose tear both
 * filters down. The mux object comes from the dsOggMux property, so it must be assigned before
 * Init.
 */
using System;
using System.Text;
using VisioForge.Types;
using VisioForge.MediaFramework.Interfaces;
using DirectShowLib;

namespace VisioForge.MediaFramework.Classes
{
    public partial class DSOggVorbisEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private string FFileName;
        public string FileName
        {
            get { return FFileName; }
            set { FFileName = value; }
        }

        private int FAvgBitRate;
        public int AvgBitRate
        {
            get { return FAvgBitRate; }
            set { FAvgBitRate = value; }
        }

        private int FMaxBitRate;
        public int MaxBitRate
        {
            get { return FMaxBitRate; }
            set { FMaxBitRate = value; }
        }
        private int FMinBitRate;
        public int MinBitRate
        {
            get { return FMinBitRate; }
            set { FMinBitRate = value; }
        }

        private VFVorbisMode FMode;
        public VFVorbisMode Mode
        {
            get { return FMode; }
            set { FMode = value; }
        }


        private int FQuality;
        /// <summary>
        /// Quality rating
        /// </summary>
        public int Quality
        {
            get { return FQuality; }
            set { FQuality = value; }
        }


        /// <summary>
        /// The encoder filter; Build connects its output pin into the mux.
        /// </summary>
        private readonly DSBaseFilter FVorbisEncoder;
        /// <summary>
        /// The mux is supplied from outside, and Init, Build and Clear all dereference it.
        /// </summary>
        private DSBaseFilter FDSOggMux;
        public DSBaseFilter dsOggMux 
        {
            get
            {
                return this.FDSOggMux;
            }
            set
            {
                this.FDSOggMux = value;
            }
        }

        /// <summary>
        /// Set once Clear has run, so repeated Dispose calls do nothing more.
        /// </summary>
        private bool FDisposed = false;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~DSOggVorbisEncoder()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not read, so the finalizer path also calls Clear. Any exception is
        /// swallowed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.FDisposed)
                {
                    this.Clear();
                    this.FDisposed = true;
                };
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nothing is applied if the encoder filter does not expose IXiphVorbisEncodeSettings, and
        /// errors are swallowed.
        /// </summary>
        protected void ApplyParameters()
        {
            try
            {
                var tt = this.FVorbisEncoder.Filter as IXiphVorbisEncodeSettings;
                if (tt != null)
                {
                    // Managed mode sends the three bitrates and quality -1. Any other mode sends
                    // bitrates of -1 and the Quality value, so only one mode's settings carry real
                    // values.
                    if (this.Mode == VFVorbisMode.Managed)
                    {
                        tt.SetManaged(this.AvgBitRate, this.MinBitRate, this.MaxBitRate);
                        tt.SetQuality(-1);
                    }
                    else
                    {
                        tt.SetManaged(-1, -1, -1);
                        tt.SetQuality(this.Quality);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Settings are applied before the pins are joined. Build returns false on a missing
        /// encoder pin or a nonzero mux ConnectIn result. Exceptions are not caught here, but the
        /// finally block still runs.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            IPin pinVorbis = null;

            try
            {
                this.ApplyParameters();
                this.FVorbisEncoder.GetOut(out pinVorbis);
                if (pinVorbis == null)
                    return false;

                if (this.dsOggMux.ConnectIn(filterGraph, pinVorbis) != 0)
                    return false;

                var sinkFileIn = this.dsOggMux.Filter as IFileSinkFilter;

                // A mux without IFileSinkFilter gets no file name, yet Build still returns true.
                if (sinkFileIn != null)
                    sinkFileIn.SetFileName(this.FileName, null);
            }
            finally
            {
                // Releases the COM reference that GetOut returned, on every exit path.
                if (pinVorbis != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pinVorbis);
            }
            return true;
        }

        /// <summary>
        /// Each filter is torn down in its own try block, so a failure on the mux does not stop the
        /// encoder from being cleared.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.dsOggMux.Clear();
                this.dsOggMux.Dispose();

            }
            catch
            {
            }

            try
            {
                FVorbisEncoder.Clear();
                FVorbisEncoder.Dispose();
            }
            catch
            {
            }
        }

        public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            // Returns the encoder's result unchanged; Build treats 0 from the mux's ConnectIn as
            // success.
            return this.FVorbisEncoder.ConnectIn(filterGraph, outputPin);
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            try
            {
                ///// OggMux
                this.dsOggMux.Name = "Ogg Multiplexer";
                // If the mux fails to initialise, the encoder is never created.
                if (!this.dsOggMux.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphOGGMux))
                {
                    var logger = this.Logger;
                    if (logger != null)
                        logger.Error("Unable to init Ogg Muxer.");
                    return false;
                }

                this.FVorbisEncoder.Name = "Vorbis Encoder";
                if (!this.FVorbisEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphVorbisEncoder))
                {
                    var logger = this.Logger;
                    if (logger != null)
                        logger.Error("Unable to init Vorbis Encoder.");
                    return false;
                }
            }
            catch
            {
                // Any exception, including a null dsOggMux, is reported as false.
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            // Returns -1 and leaves FileName and both filters untouched.
            return -1;
        }
    }
}
