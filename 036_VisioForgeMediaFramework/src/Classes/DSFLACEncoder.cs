/*
 * Builds a FLAC audio encoding branch in a DirectShow graph. Init adds the dump filter (dsMux) and
 * the FLAC encoder (_filter) to the graph, and ConnectIn links an upstream pin to the encoder.
 * Build then sends the stored settings to the encoder, connects its output to the dump filter and
 * gives that filter the target file name. After encoding, UpdateHeader writes a duration into the
 * file's FLAC info, and Clear or Dispose releases both filters.
 */
namespace VisioForge.MediaFramework.Classes;

using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework.Interfaces;

public partial class DSFLACEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
{
    private string _filename;

    /// <summary>
    /// These encoder settings reach the encoder only when ApplyParameters runs, which Build does
    /// first.
    /// </summary>
    private bool _midSideCoding = false;

    private bool _adaptiveMidSideCoding = false;

    private bool _exhaustiveModelSearch = false;

    private int _lpcOrder = 8;

    private int _blockSize = 4096;

    private int _level = 5;

    private int _riceMin = 0;

    private int _riceMax = 6;

    private DSBaseFilter _filter = null;

    private DSBaseFilter _mux = null;

    #region Destructor

    ~DSFLACEncoder()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        this.Dispose(true);

        // This object will be cleaned up by the Dispose method.
        // Therefore, you should call GC.SupressFinalize to
        // take this object off the finalization queue
        // and prevent finalization code for this object
        // from executing a second time.
        GC.SuppressFinalize(this);
    }

    private bool isDisposed = false;

    /// <summary>
    /// Runs Clear once, guarded by isDisposed, on both the Dispose and finalizer paths. The
    /// disposing flag is not consulted, and any exception is swallowed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        try
        {
            if (!this.isDisposed)
            {
                Clear();

                this.isDisposed = true;
            }
        }
        catch
        {
        }
    }
    #endregion

    #region Properties

    public string Filename
    {
        get { return _filename; }
        set { _filename = value; }
    }

    public bool MidSideCoding
    {
        get { return _midSideCoding; }
        set { _midSideCoding = value; }
    }

    public bool AdaptiveMidSideCoding
    {
        get { return _adaptiveMidSideCoding; }
        set { _adaptiveMidSideCoding = value; }
    }

    public bool ExhaustiveModelSearch
    {
        get { return _exhaustiveModelSearch; }
        set { _exhaustiveModelSearch = value; }
    }

    public int LPCOrder
    {
        get { return _lpcOrder; }
        set { _lpcOrder = value; }
    }

    public int BlockSize
    {
        get { return _blockSize; }
        set { _blockSize = value; }
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int RiceMin
    {
        get { return _riceMin; }
        set { _riceMin = value; }
    }

    public int RiceMax
    {
        get { return _riceMax; }
        set { _riceMax = value; }
    }

    public DSBaseFilter dsMux
    {
        get { return _mux; }
        set { _mux = value; }
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Sends the stored settings through IFLACEncodeSettings in the order shown. If the encoder
    /// lacks that interface, nothing is sent, and an exception silently skips the remaining calls.
    /// The int values are cast to uint, so a negative value such as -1 arrives as 4294967295.
    /// </summary>
    protected void ApplyParameters()
    {
        try
        {
            var iface = _filter.Filter as IFLACEncodeSettings;
            if (iface != null)
            {
                iface.setEncodingLevel((uint)_level);
                iface.setLPCOrder((uint)_lpcOrder);
                iface.setBlockSize((uint)_blockSize);
                iface.useMidSideCoding(this.MidSideCoding);
                iface.useAdaptiveMidSideCoding(this.AdaptiveMidSideCoding);
                iface.useExhaustiveModelSearch(this.ExhaustiveModelSearch);
                iface.setRicePartitionOrder((uint)_riceMin, (uint)_riceMax);
            }
        }
        catch
        {
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Call after Init. Returns false if the encoder has no output pin or the connection to dsMux
    /// returns a nonzero code. The file name is set only when dsMux exposes IFileSinkFilter, and
    /// true is returned either way; the output pin is released on every return path.
    /// </summary>
    public bool Build(IFilterGraph2 filterGraph)
    {
        IPin pOutInit = null;

        try
        {
            this.ApplyParameters();

            _filter.GetOut(out pOutInit);

            if (pOutInit == null)
            {
                return false;
            }

            if (dsMux.ConnectIn(filterGraph, pOutInit) != 0)
            {
                return false;
            }

            var muxSink = dsMux.Filter as IFileSinkFilter;
            if (muxSink != null)
            {
                muxSink.SetFileName(this.Filename, null);
            }
            return true;
        }
        finally
        {
            if (pOutInit != null)
            {
                Marshal.ReleaseComObject(pOutInit);
            }
        }
    }

    /// <summary>
    /// Disposes the dump filter first, then the encoder, each in its own try so a failure in one
    /// still lets the other be released. Each field is set to null once its filter is disposed.
    /// </summary>
    public void Clear()
    {
        try
        {
            dsMux.Clear();
            dsMux.Dispose();
            dsMux = null;
        }
        catch
        {
        }

        try
        {
            _filter.Clear();
            _filter.Dispose();
            _filter = null;
        }
        catch
        {
        }
    }

    public int ConnectIn(IFilterGraph2 filterGraph, IPin outputPin)
    {
        int result = _filter.ConnectIn(filterGraph, outputPin);

        return result;
    }

    /// <summary>
    /// Adds the dump filter, then the FLAC encoder, to the graph by class ID. The first failure is
    /// logged when a Logger is available and returns false, and any exception also yields false.
    /// </summary>
    public bool Init(IFilterGraph2 filterGraph)
    {
        try
        {
            dsMux.Name = "VisioForge Dump";
            if (!dsMux.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFDump))
            {
                var log = Logger;
                if (log != null)
                {
                    log.Error("Unable to init dump filter.");
                }
                return false;
            }

            _filter.Name = "FLAC Encoder";
            if (!_filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphFLACEncoder))
            {
                var log = Logger;
                if (log != null)
                {
                    log.Error("Unable to init FLAC encoder");
                }
                return false;
            }
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens the finished output file for read and write and lets FLACInfoUpdater write the
    /// duration into it. A missing file or any other failure is ignored.
    /// </summary>
    public void UpdateHeader(long duration)
    {
        try
        {
            using (var fl = new System.IO.FileStream(this.Filename, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                var flacupd = new FLACInfoUpdater(fl);
                flacupd.Update(duration);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Returns -1 for any name and leaves Filename unchanged.
    /// </summary>
    public int ChangeFilename(string filename)
    {
        return -1;
    }
    #endregion
}
