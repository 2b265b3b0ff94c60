namespace VisioForge.MediaFramework
{
    using DirectShowLib;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the collection of filters.
    /// </summary>
    public class VFFilterList
    {
        /// <summary>
        /// The local filter list.
        /// </summary>
        private readonly List<IBaseFilter> Filters;

        /// <summary>
        /// One flag per filter at the same index; a true flag keeps Clear from releasing that filter.
        /// </summary>
        private readonly List<bool> m_Used;

        /// <summary>
        /// Gets the flags that mark filters handed out, which Clear will not release.
        /// </summary>
        public List<bool> Used
        {
            get
            {
                return this.m_Used;
            }
        }

        /// <summary>
        /// Gets number of the filter elements in the filter graph.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This counts the filters in the list, which may differ from the graph once Add,
                // Insert or Remove has been used.
                return this.Filters.Count;
            }
        }

        /// <summary>
        /// Gets filter information of specified filter
        /// </summary>
        /// <param name="index">index of the filter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterInfo FilterInfo(int index)
        {
            if (this.Filters[index] != null)
            {
                FilterInfo pInfo;
                // The graph reference in the returned info is not released here, so the caller
                // owns it.
                this[index].QueryFilterInfo(out pInfo);
                return pInfo;
            }

            return new FilterInfo();
        }

        /// <summary>
        /// Gets COM-identifier of specified filter
        /// </summary>
        /// <param name="index">filter index</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Guid CLSID(int index)
        {
            // A null slot gives Guid.Empty instead of an exception.
            if (this.Filters[index] != null)
            {
                Guid clsid;
                this[index].GetClassID(out clsid);
                return clsid;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Gets or sets the Filter with specifed index.
        /// </summary>
        /// <param name="index">The index of Filter.</param>
        /// <returns>Return the Filter with ths specifed index.</returns>
        public IBaseFilter this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Filters[index];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Filters[index] = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFFilterList"/> class.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VFFilterList(IFilterGraph2 filterGraph)
        {
            this.Filters = new List<IBaseFilter>();
            this.m_Used = new List<bool>();
            // A null graph leaves the list empty, because Update returns early.
            this.Update(filterGraph);
        }

        /// <summary>
        /// Clears all references to the IBaseFilter elements in the filter graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Clear()
        {
            int index = 0;
            foreach (IBaseFilter filter in this.Filters)
            {
                if (!this.m_Used[index] && filter != null)
                {
                    // Every filter not marked used is released, including any added through Add or
                    // Insert, so the list owns every reference it has not handed out.
                    Marshal.ReleaseComObject(filter);
                }

                index++;
            }

            this.Filters.Clear();
            this.m_Used.Clear();
        }

        /// <summary>
        /// Releases the filters not handed out, as Clear does.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~VFFilterList()
        {
            // Runs on the finalizer thread; the filters are released only when the garbage
            // collector gets to this object.
            this.Clear();
        }

        /// <summary>
        /// Adds the specified filter item to the collection.
        /// </summary>
        /// <param name="item">The filter item.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(IBaseFilter item)
        {
            this.Filters.Add(item);
            this.m_Used.Add(false);
        }

        /// <summary>
        /// Assigns the specified filter graph, -
        /// releases the old filters and update the collection.
        /// </summary>
        /// <param name="filterGraph">The filter graph to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Assign(IFilterGraph2 filterGraph)
        {
            // The old references are released first, so filters that appear in both graphs are not
            // counted twice.
            this.Clear();
            this.Update(filterGraph);
        }

        /// <summary>
        /// Gets the first filter in collection.
        /// </summary>
        /// <returns>Return the first filter in collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBaseFilter First()
        {
            // Throws when the list is empty.
            return this.Filters[0];
        }

        /// <summary>
        /// Returns the index of the filter in collection.
        /// </summary>
        /// <param name="item">The filter.</param>
        /// <returns>Return the index of the filter.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(IBaseFilter item)
        {
            return this.Filters.IndexOf(item);
        }

        /// <summary>
        /// Inserts the specified instance at the position defined by the specified index.
        /// </summary>
        /// <param name="index">The 0-based index at which item is to be inserted.</param>
        /// <param name="item">The Filter to insert.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, IBaseFilter item)
        {
            this.Filters.Insert(index, item);
            this.m_Used.Insert(index, false);
        }

        /// <summary>
        /// Gets the last filter in the collection.
        /// </summary>
        /// <returns>Return the last filter in collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBaseFilter Last()
        {
            // On an empty list the index is -1, which throws ArgumentOutOfRangeException.
            return this.Filters[this.Filters.Count - 1];
        }

        /// <summary>
        /// Removes the specified item from collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>Return True,
        /// if the item has been succesfully removed from the collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(IBaseFilter item)
        {
            // The removed filter is not released, so the caller takes over its reference.
            int index = this.Filters.IndexOf(item);
            if (index < 0)
            {
                return false;
            }

            this.Filters.RemoveAt(index);
            this.m_Used.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Updates the list by current values of the associated filter graph.
        /// </summary>
        /// <param name="filterGraph">The Filter Graph.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(IFilterGraph2 filterGraph)
        {
            // A one-slot buffer, so the enumerator hands over one filter per call to Next.
            IBaseFilter[] filter = new IBaseFilter[1];
            if (filterGraph == null)
            {
                return;
            }

            IEnumFilters filterEnum;
            // Update does not clear the list first, so calling it twice appends the graph's
            // filters again.
            filterGraph.EnumFilters(out filterEnum);
            if (filterEnum != null)
            {
                // Next returns zero (S_OK) only when it filled the slot; any other result ends the
                // loop.
                while (filterEnum.Next(1, filter, IntPtr.Zero) == 0)
                {
                    this.Add(filter[0]);
                }

                // Only the enumerator is released here; the filters stay held until Clear.
                Marshal.ReleaseComObject(filterEnum);
            }
        }
    }
}
