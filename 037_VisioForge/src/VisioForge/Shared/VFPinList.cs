using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace VisioForge.Shared
{
	/// <summary>
	/// This component is designed for saving the link to the pins created by the filter connecting within the same graph.
	/// The interface pin will be realesed when the appropriate method Dispose of the ContactsList list will be called or job destructor of the list will be carried out.
	/// </summary>
	public class VFPinList : IDisposable
	{
		/// <summary>
		/// Gets or sets the used.
		/// </summary>
		/// <value>The used.</value>
		public List<bool> Used
		{
			// Used[i] is the flag for this[i], and the two lists keep the same length. A true flag
			// keeps Clear from releasing that pin.
			get { return FUsed; }
		}

		/// <summary>
		/// Checks the connected.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns><c>true</c> if [connected] [the specified index]; otherwise, <c>false</c>.</returns>
		public bool Connected(int index)
		{
			IPin ptr;
			// An unconnected pin leaves ptr null, so any returned pin counts as connected.
			this[index].ConnectedTo(out ptr);
			return ptr != null;
		}

		/// <summary>
		/// Gets or sets the <see cref="DirectShowLib.IPin"/> with the specified index.
		/// </summary>
		/// <value></value>
		public IPin this[int index]
		{
			get { return FItems[index]; }
			set { FItems[index] = value; }
		}

		/// <summary>
		/// Gets the pin info.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>Pin info</returns>
		public PinInfo GetPinInfo(int index)
		{
			if (FItems[index] != null)
			{
                PinInfo PinInfo;
				// QueryPinInfo places a filter reference in the result that the caller must
				// release.
				this[index].QueryPinInfo(out PinInfo);
				return PinInfo;
			}
			else
				return new PinInfo();
		}

		#region IDisposable

		/// <summary>
		/// Clears this instance.
		/// </summary>
		private void Clear()
		{
			int i = 0;
			foreach (IPin Pin in FItems)
			{
				// Flags and pins are matched by position i, so a pin flagged true stays alive
				// after the list is emptied.
				if (!FUsed[i] && Pin != null)
				{
					Marshal.ReleaseComObject(Pin);
				}
				i += 1;
			}
			FItems.Clear();
			FUsed.Clear();
		}

		/// <summary>
		/// Counts this instance.
		/// </summary>
		/// <returns>List pin count</returns>
		public int Count()
		{
			return FItems.Count;
		}

		/// <summary>
		/// Removes at.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
		{
			// The pin is removed without being released.
			FItems.RemoveAt(index);
			FUsed.RemoveAt(index);
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="VFPinList"/> class.
		/// </summary>
		/// <param name="baseFilter">The base filter.</param>
		public VFPinList(IBaseFilter baseFilter)
		{
			FFilter = baseFilter;
			FUsed = new List<bool>();
			FItems = new List<IPin>();
			// Fills the list from the filter's current pins, each flagged as not used.
			Update();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VFPinList"/> class.
		/// </summary>
		public VFPinList()
		{
			FUsed = new List<bool>();
			FItems = new List<IPin>();
		}

		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Add(IPin item)
		{
            FItems.Add(item);
            FUsed.Add(false);
        }

		/// <summary>
		/// Assigns the specified base filter.
		/// </summary>
		/// <param name="baseFilter">The base filter.</param>
		public void Assign(IBaseFilter baseFilter)
		{
			FItems.Clear();
			Used.Clear();
			FFilter = baseFilter;
			if (FFilter != null)
			{
				Update();
			}
		}

		/// <summary>
		/// Firsts this instance.
		/// </summary>
		/// <returns>First item</returns>
		public IPin First()
		{
			// Throws on an empty list, as Last does.
			return FItems[0];
		}

		/// <summary>
		/// Indexes the of.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Index of element</returns>
		public int IndexOf(IPin item)
		{
			return FItems.IndexOf(item);
		}

		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, IPin item)
		{
			FItems.Insert(index, item);
			FUsed.Insert(index, false);
		}

		/// <summary>
		/// Gets the last.
		/// </summary>
		/// <returns>Last item</returns>
		public IPin Last()
		{
			return FItems[FItems.Count - 1];
		}

		/// <summary>
		/// Updates this instance.
		/// </summary>
		public void Update()
		{
			IEnumPins PinList;
			IPin[] Pin = new IPin[1];
			// Any earlier entries are dropped before the pins are enumerated again.
			FItems.Clear();
			FUsed.Clear();
			if (FFilter != null)
			{
				FFilter.EnumPins(out PinList);
			}
			else
			{
				return;
			}
			if (PinList != null)
			{
				// Next returns 0 while it yields a pin. Any other code ends the loop.
				while(PinList.Next(1, Pin, IntPtr.Zero) == 0)
				{
					Add(Pin[0]);
				}
				// Only the enumerator is released here. The pins stay held by the list.
				Marshal.ReleaseComObject(PinList);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Finalizes an instance of the <see cref="VFPinList"/> class.
		/// </summary>
		~VFPinList()
		{
			Dispose(false);
		} 		

		private List<IPin> FItems;
		private IBaseFilter FFilter;
		private readonly List<bool> FUsed;
		private bool disposedValue; // To detect redundant calls

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// The flag makes a second Dispose, or the finalizer after Dispose, do nothing.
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
