// Stands in for the DirectShow filter graph manager (FilterGraph coclass): an in-process graph that keeps
// the filters it is given, lists them, records connections and run state, and reports them back. DirectShow
// is a Windows host that this machine lacks: a media file's source is the stand-in file source (FileSource.cs,
// through ffprobe/ffmpeg), whose pins Render and RenderFile end in null renderers; nothing is shown or played.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    [Guid("e436ebb3-524f-11ce-9f53-0020af0ba770")]
    public partial class FilterGraph : IFilterGraph2, IMediaControl, IObjectWithSite
    {
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        private const int VFW_E_DUPLICATE_NAME = unchecked((int)0x8004028E);
        private const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);

        private readonly List<KeyValuePair<string, IBaseFilter>> filters = new List<KeyValuePair<string, IBaseFilter>>();
        private readonly List<KeyValuePair<IPin, IPin>> connections = new List<KeyValuePair<IPin, IPin>>();
        private FilterState state = FilterState.Stopped;
        private object site;

        static FilterGraph()
        {
            // Filters are added to a graph once made by class id, which needs their classes registered.
            StandInFilter.RegisterClasses();
        }

        /// <summary>Connections made through the graph, output pin first.</summary>
        public IList<KeyValuePair<IPin, IPin>> Connections
        {
            get { return connections; }
        }

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            if (pFilter == null)
            {
                return E_FAIL;
            }

            string name = pName ?? string.Empty;
            if (filters.Exists(f => f.Key == name && name.Length > 0))
            {
                return VFW_E_DUPLICATE_NAME;
            }

            filters.Add(new KeyValuePair<string, IBaseFilter>(name, pFilter));
            pFilter.JoinFilterGraph(this, name);
            if (pFilter is FileSource source)
            {
                source.Completed = SourceCompleted;
                source.SetRate(rate);
            }

            return 0;
        }

        public int RemoveFilter(IBaseFilter pFilter)
        {
            int index = filters.FindIndex(f => ReferenceEquals(f.Value, pFilter));
            if (index < 0)
            {
                return VFW_E_NOT_FOUND;
            }

            filters.RemoveAt(index);
            pFilter.JoinFilterGraph(null, null);
            return 0;
        }

        public int EnumFilters(out IEnumFilters ppEnum)
        {
            var list = new List<IBaseFilter>();
            foreach (var f in filters)
            {
                list.Add(f.Value);
            }

            ppEnum = new FilterEnumerator(list);
            return 0;
        }

        public int FindFilterByName(string pName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            foreach (var f in filters)
            {
                if (f.Key == pName)
                {
                    ppFilter = f.Value;
                    return 0;
                }
            }

            return VFW_E_NOT_FOUND;
        }

        public int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt)
        {
            if (ppinOut == null || ppinIn == null)
            {
                return E_FAIL;
            }

            int hr = ppinOut.Connect(ppinIn, pmt);
            if (hr >= 0)
            {
                connections.Add(new KeyValuePair<IPin, IPin>(ppinOut, ppinIn));
            }

            return hr;
        }

        public int Reconnect(IPin ppin)
        {
            return 0;
        }

        public int Disconnect(IPin ppin)
        {
            if (ppin == null)
            {
                return E_FAIL;
            }

            connections.RemoveAll(c => ReferenceEquals(c.Key, ppin) || ReferenceEquals(c.Value, ppin));
            return ppin.Disconnect();
        }

        public int SetDefaultSyncSource()
        {
            return 0;
        }

        public int Connect(IPin ppinOut, IPin ppinIn)
        {
            return ConnectDirect(ppinOut, ppinIn, null);
        }

        /// <summary>
        /// A file source's free output pin ends in a new null renderer (no renderer that shows or plays is built
        /// here); other pins can't be rendered.
        /// </summary>
        public int Render(IPin ppinOut)
        {
            if (ppinOut == null)
            {
                return E_FAIL;
            }

            if (!(ppinOut is StandInPin pin) || pin.dir != PinDirection.Output || pin.QueryPinInfo(out PinInfo info) != 0 || !(info.filter is FileSource))
            {
                return VFW_E_NOT_FOUND;
            }

            if (pin.ConnectedTo(out IPin peer) == 0 && peer != null)
            {
                return VFW_E_ALREADY_CONNECTED;
            }

            var renderer = new NullRenderer();
            int hr = AddFilter(renderer, UniqueName("Null Renderer"));
            return hr < 0 ? hr : Connect(pin, DsFindPin.ByDirection(renderer, PinDirection.Input, 0));
        }

        /// <summary>Adds the file's source and renders each of its pins.</summary>
        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            int hr = AddSourceFilter(lpcwstrFile, lpcwstrFile, out IBaseFilter source);
            if (hr < 0)
            {
                return hr;
            }

            for (int i = 0; DsFindPin.ByDirection(source, PinDirection.Output, i) is IPin pin; i++)
            {
                hr = Render(pin);
                if (hr < 0)
                {
                    return hr;
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds the stand-in file source for a file that ffprobe reads (named after the file unless a name is
        /// given); other files are refused.
        /// </summary>
        public int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            var source = new FileSource();
            if (string.IsNullOrEmpty(lpcwstrFileName) || !System.IO.File.Exists(lpcwstrFileName) || source.Load(lpcwstrFileName, null) < 0)
            {
                return VFW_E_NOT_FOUND;
            }

            int hr = AddFilter(source, UniqueName(lpcwstrFilterName ?? lpcwstrFileName));
            ppFilter = hr < 0 ? null : source;
            return hr;
        }

        /// <summary>The name, or the name with a number after it if the graph has a filter of that name.</summary>
        private string UniqueName(string name)
        {
            string unique = name;
            for (int i = 1; filters.Exists(f => f.Key == unique); i++)
            {
                unique = name + " " + i.ToString("0000");
            }

            return unique;
        }

        public int SetLogFile(IntPtr hFile)
        {
            return 0;
        }

        public int Abort()
        {
            return 0;
        }

        public int ShouldOperationContinue()
        {
            return 0;
        }

        public int AddSourceFilterForMoniker(IMoniker pMoniker, IBindCtx pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            return VFW_E_NOT_FOUND;
        }

        public int ReconnectEx(IPin ppin, AMMediaType pmt)
        {
            return 0;
        }

        public int RenderEx(IPin pPinOut, int dwFlags, IntPtr pvContext)
        {
            return Render(pPinOut);
        }

        public int Run()
        {
            return SetState(FilterState.Running);
        }

        public int Pause()
        {
            return SetState(FilterState.Paused);
        }

        public int Stop()
        {
            return SetState(FilterState.Stopped);
        }

        private int SetState(FilterState newState)
        {
            if (newState != state)
            {
                ClearCompletion();
            }

            foreach (var f in filters)
            {
                int hr = newState == FilterState.Running ? f.Value.Run(0) : newState == FilterState.Paused ? f.Value.Pause() : f.Value.Stop();
                if (hr < 0)
                {
                    return hr;
                }
            }

            state = newState;
            return 0;
        }

        public int GetState(int msTimeout, out FilterState pfs)
        {
            pfs = state;
            return 0;
        }

        public int RenderFile(string strFilename)
        {
            return RenderFile(strFilename, null);
        }

        public int AddSourceFilter(string strFilename, out object ppUnk)
        {
            int hr = AddSourceFilter(strFilename, null, out IBaseFilter source);
            ppUnk = source;
            return hr;
        }

        public int get_FilterCollection(out object ppUnk)
        {
            ppUnk = null;
            return E_FAIL;
        }

        public int get_RegFilterCollection(out object ppUnk)
        {
            ppUnk = null;
            return E_FAIL;
        }

        public int StopWhenReady()
        {
            return Stop();
        }

        public int SetSite(object pUnkSite)
        {
            site = pUnkSite;
            return 0;
        }

        public int GetSite(ref Guid riid, out object ppvSite)
        {
            ppvSite = site;
            return site == null ? E_FAIL : 0;
        }

        private sealed class FilterEnumerator : IEnumFilters
        {
            private readonly List<IBaseFilter> items;
            private int position;

            public FilterEnumerator(List<IBaseFilter> items)
            {
                this.items = items;
            }

            public int Next(int cFilters, IBaseFilter[] ppFilter, IntPtr pcFetched)
            {
                int fetched = 0;
                while (fetched < cFilters && position < items.Count)
                {
                    ppFilter[fetched++] = items[position++];
                }

                if (pcFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pcFetched, fetched);
                }

                return fetched == cFilters ? 0 : 1;
            }

            public int Skip(int cFilters)
            {
                position = Math.Min(items.Count, position + cFilters);
                return 0;
            }

            public int Reset()
            {
                position = 0;
                return 0;
            }

            public int Clone(out IEnumFilters ppEnum)
            {
                ppEnum = new FilterEnumerator(items) { position = position };
                return 0;
            }
        }
    }
}
