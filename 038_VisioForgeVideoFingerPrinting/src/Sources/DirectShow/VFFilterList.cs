/*
 * Holds the filters of a DirectShow filter graph in a list, filled by asking the graph's
 * enumerator for one filter at a time, with a parallel list of flags marking entries as used.
 * Index-based methods read each filter's info or class ID. Clear, Dispose and the finalizer
 * release every filter whose flag is false through COM, while flagged entries are dropped from the
 * list without release.
 */
using DirectShowLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    public class VFFilterList : IDisposable
    {
        private readonly List<IBaseFilter> FItems = new List<IBaseFilter>();

        /// <summary>
        /// Kept the same length as FItems: Add and Insert put false at the same index, and Clear
        /// relies on matching positions.
        /// </summary>
        private readonly List<bool> FUsed;

        private bool disposedValue;

        public int Count => FItems.Count;

        public FilterInfo GetFilterInfo(int index)
        {
            // A null slot returns a default FilterInfo without making a COM call.
            if (FItems[index] is object)
            {
                this[index].QueryFilterInfo(out var val);
                return val;
            }

            return default;
        }

        public Guid CLSID(int index)
        {
            if (FItems[index] is object)
            {
                this[index].GetClassID(out var val);
                return val;
            }

            return Guid.Empty;
        }

        public IBaseFilter this[int index]
        {
            get => FItems[index];
            set => FItems[index] = value;
        }

        public List<bool> Used => FUsed;

        public VFFilterList(IFilterGraph2 filterGraph)
        {
            FUsed = new List<bool>();
            Update(filterGraph);
        }

        private void Clear()
        {
            int num = 0;
            foreach (IBaseFilter fItem in FItems)
            {
                // num keeps FUsed[num] aligned with fItem.
                if (!FUsed[num] && fItem is object)
                {
                    Marshal.ReleaseComObject(fItem);
                }

                num++;
            }

            FItems.Clear();
            FUsed.Clear();
        }

        ~VFFilterList()
        {

            Dispose(false);
        }

        public void Add(IBaseFilter item)
        {
            FItems.Add(item);
            FUsed.Add(false);
        }

        public void Assign(IFilterGraph2 filterGraph)
        {
            // Releases and empties the current contents first, so the list is replaced rather than
            // appended to as Update alone would do.
            Clear();
            Update(filterGraph);
        }

        public IBaseFilter First()
        {
            return FItems[0];
        }

        public int IndexOf(IBaseFilter item)
        {
            return FItems.IndexOf(item);
        }

        public void Insert(int index, IBaseFilter item)
        {
            FItems.Insert(index, item);
            FUsed.Insert(index, false);
        }

        public IBaseFilter Last()
        {
            return FItems[FItems.Count - 1];
        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void Update(IFilterGraph2 filterGraph)
        {
            IBaseFilter[] array = new IBaseFilter[1];
            if (filterGraph is object)
            {
                filterGraph.EnumFilters(out IEnumFilters enumerator);
                if (enumerator is object)
                {
                    // Next returns 0 (S_OK) only while it fetched the one requested filter, and
                    // any other result ends the loop.
                    while (enumerator.Next(1, array, IntPtr.Zero) == 0)
                    {
                        Add(array[0]);
                    }

                    // Only the enumerator is released, and the filters it returned stay held in
                    // the list.
                    Marshal.ReleaseComObject(enumerator);
                }
            }
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Reached from both Dispose and the finalizer, and disposedValue prevents a second
                // Clear.
                Clear();
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
