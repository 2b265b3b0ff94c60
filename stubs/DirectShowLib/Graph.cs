// Stands in for the DirectShow filter graph manager (FilterGraph coclass): an in-process graph that keeps
// the filters it is given, lists them, records connections and run state, and reports them back. It plays
// no media: DirectShow is a Windows host that this machine lacks.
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

        public int Render(IPin ppinOut)
        {
            // No renderer can be built on this machine.
            return ppinOut == null ? E_FAIL : VFW_E_NOT_FOUND;
        }

        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            return VFW_E_NOT_FOUND;
        }

        public int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            ppFilter = null;
            return VFW_E_NOT_FOUND;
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
            ppUnk = null;
            return VFW_E_NOT_FOUND;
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
