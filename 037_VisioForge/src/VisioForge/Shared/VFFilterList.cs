using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using DirectShowLib;

namespace VisioForge.Shared
{
	/// <summary>
	/// This component is designed to store the links to filters which are connected inside the same graph.
	/// Filters will be released from the moment a described below procedure will be followed.
	/// The procedure Dispose of the ContactsList list or the list destructor will be called.
	/// </summary>
	public class VFFilterList : IDisposable
	{
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get { return FItems.Count; }
		}

		/// <summary>
		/// Gets the filter info.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>Filter info</returns>
		public FilterInfo GetFilterInfo(int index)
		{
			if (FItems[index] != null)
			{
				FilterInfo FilterInfo;
				// QueryFilterInfo places a graph reference in the result that the caller must
				// release.
				this[index].QueryFilterInfo(out FilterInfo);
				return FilterInfo;
			}
			else
				return new FilterInfo();
		}

		/// <summary>
		/// CLS ID specified.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>CLSID</returns>
		public Guid CLSID(int index)
		{
			// A null slot yields Guid.Empty rather than throwing.
			if (FItems[index] != null)
			{
                Guid Cls;
                this[index].GetClassID(out Cls);
				return Cls;
			}
			else
				return Guid.Empty;
		}

		/// <summary>
		/// Filled by Update. FUsed holds one flag per entry at the same index, and a true flag
		/// keeps Clear from releasing that filter.
		/// </summary>
		private readonly List<IBaseFilter> FItems = new List<IBaseFilter>();

        /// <summary>
		/// Reads and write the <see cref="DirectShowLib.IBaseFilter"/> with the specified index.
		/// </summary>
		/// <value></value>
		public IBaseFilter this[int index]
		{
			get { return FItems[index]; }
			set { FItems[index] = value; }
		}
		readonly List<bool> FUsed;
		/// <summary>
		/// Gets or sets the used.
		/// </summary>
		/// <value>The used.</value>
		public List<bool> Used
		{
			get { return FUsed; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VFFilterList"/> class.
		/// </summary>
		/// <param name="filterGraph">The filter graph.</param>
		public VFFilterList(IFilterGraph2 filterGraph)
		{
			FUsed = new List<bool>();
			// FItems is built by its field initializer before this runs. A null graph leaves the
			// list empty.
			Update(filterGraph);
		}

		/// <summary>
		/// Clears list.
		/// </summary>
		private void Clear()
		{
			int i = 0;
			foreach (IBaseFilter filter in FItems)
			{
				// Flags are matched with FItems by position i.
				if (!FUsed[i] && (filter != null))
				{
					Marshal.ReleaseComObject(filter);
				}
				i += 1;
			}
			FItems.Clear();
			FUsed.Clear();
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="VFFilterList"/> class.
		/// </summary>
		~VFFilterList()
		{
			Dispose(false);
		} 

		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Add(IBaseFilter item)
		{
			FItems.Add(item);
			FUsed.Add(false);
		}

		/// <summary>
		/// Assigns the specified filter graph.
		/// </summary>
		/// <param name="filterGraph">The filter graph.</param>
		public void Assign(IFilterGraph2 filterGraph)
		{
			// Unflagged filters are released before the graph is enumerated again. Update alone
			// does not do this.
			Clear();
			Update(filterGraph);
		}

		/// <summary>
		/// Firsts this instance.
		/// </summary>
		/// <returns>The first item</returns>
		public IBaseFilter First()
		{
			return FItems[0];
		}

		/// <summary>
		/// Indexes the of.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>The index of element</returns>
		public int IndexOf(IBaseFilter item)
		{
			return FItems.IndexOf(item);
		}

		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, IBaseFilter item)
		{
			FItems.Insert(index, item);
			FUsed.Insert(index, false);
		}

		/// <summary>
		/// Gets the last.
		/// </summary>
		/// <returns>The last item</returns>
		public IBaseFilter Last()
		{
			return FItems[FItems.Count - 1];
		}

		/// <summary>
		/// Updates the specified filter graph.
		/// </summary>
		/// <param name="filterGraph">The filter graph.</param>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
		public void Update(IFilterGraph2 filterGraph)
		{
			// Update appends to what the list already holds, so calling it twice lists each filter
			// twice.
			IBaseFilter[] Filter = new IBaseFilter[1];
			if (filterGraph != null)
			{
				IEnumFilters FilterList;
				filterGraph.EnumFilters(out FilterList);
				if (FilterList != null)
				{
					// Next returns 0 while it yields a filter. Any other code ends the loop.
					while(FilterList.Next(1, Filter, IntPtr.Zero) == 0)
					{
						Add(Filter[0]);
					}
					// Only the enumerator is released. The filters stay held until Clear.
					Marshal.ReleaseComObject(FilterList);
				}
			}
		}

		#region IDisposable Members

		private bool disposedValue; // To detect redundant calls

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Guards against releasing twice when both Dispose and the finalizer run.
			if (!disposedValue)
			{
				Clear();
				disposedValue = true;
			}
		}

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(ByVal disposing As Boolean) above.
			Dispose(true);
		}

		#endregion
	}
}
