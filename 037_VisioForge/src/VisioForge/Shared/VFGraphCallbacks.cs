using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace VisioForge.Shared
{
	/// <summary>
	/// The VFGraphCallbacks class
	/// </summary>
	public class VFGraphCallbacks : IAMGraphBuilderCallback
	{
		/// <summary>
		/// Gets the black list.
		/// </summary>
		/// <value>The black list.</value>
		public List<String> BlackList
		{
			// Names are compared exactly, case included, with the FriendlyName read from each
			// candidate filter's moniker.
			get { return FBlackList; }
		}
		/// <summary>
		/// Assigns to graph.
		/// </summary>
		/// <param name="filterGraph">The value.</param>
		public void AssignToGraph(IFilterGraph2 filterGraph)
		{
			try
			{
				IObjectWithSite filter = filterGraph as IObjectWithSite;
				if (filter != null)
				{
					// As the graph's site, this object receives SelectedFilter and CreatedFilter
					// while the graph builds connections. A graph without IObjectWithSite is
					// ignored.
					filter.SetSite(this);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clears the specified value.
		/// </summary>
		/// <param name="filterGraph">The value.</param>
		public void Clear(IFilterGraph2 filterGraph)
		{
			try
			{
				IObjectWithSite filter = filterGraph as IObjectWithSite;
				if (filter != null)
				{
					// A null site stops further callbacks.
					filter.SetSite(null);
				}
            }
			catch
			{
			}
		}

		/// <summary>
		/// Createds the filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>int</returns>
		public int CreatedFilter(IBaseFilter filter)
		{
			return 0;
		}
		private readonly List<String> FBlackList = new List<String>();

        /// <summary>
		/// Selecteds the filter.
		/// </summary>
		/// <param name="moniker">The moniker.</param>
		/// <returns>int</returns>
		public int SelectedFilter(ComTypes.IMoniker moniker)
		{
            object value = null;
			try
			{
				if (moniker == null)
				{
					return 0;
				}
				Guid IID_IPropertyBag = typeof(IPropertyBag).GUID;
				object o;
				
				moniker.BindToStorage(null, null, ref IID_IPropertyBag, out o);
				IPropertyBag obj = o as IPropertyBag;
				if (obj != null)
				{
					obj.Read("FriendlyName", out value, null);
				}
				if (value != null)
				{
					if (FBlackList.IndexOf(value.ToString()) != -1)
					{
						// A failure HRESULT makes the graph builder skip this filter.
						return unchecked((int)0x80004005);
					}
				}
				return 0;
			}
			catch
			{
				// Errors accept the filter, as a null moniker or a missing name does.
				return 0;
			}
		}


    }
}
