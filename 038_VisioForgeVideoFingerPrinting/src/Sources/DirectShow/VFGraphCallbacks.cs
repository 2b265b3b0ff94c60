namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;

    using DirectShowLib;

    /// <summary>
    /// VF graph callbacks.
    /// </summary>
    public class VFGraphCallbacks : IAMGraphBuilderCallback
    {
        /// <summary>
        ///  List: Filter black list.
        /// </summary>
        private readonly List<string> FBlackList = new List<string>();

        /// <summary>
        /// Live list read on every SelectedFilter call. Entries are exact, case-sensitive friendly
        /// names, and changes take effect for later graph building.
        /// </summary>
        public List<string> BlackList
        {
            get
            {
                return this.FBlackList;
            }
        }

        /// <summary>
        /// Implements the IAMGraphBuilderCallback::AssignToGraph method
        /// </summary>
        /// <param name="filterGraph">The filter graph to assign.</param>
        public void AssignToGraph(IFilterGraph2 filterGraph)
        {
            try
            {
                // Registering this object as the graph's site is what lets the graph call
                // SelectedFilter and CreatedFilter. Graphs without IObjectWithSite are left alone,
                // and errors are swallowed.
                var objectWithSite = filterGraph as IObjectWithSite;
                objectWithSite?.SetSite(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Implements the IAMGraphBuilderCallback::Clear method
        /// </summary>
        /// <param name="filterGraph">The filter graph to clear.</param>
        public void Clear(IFilterGraph2 filterGraph)
        {
            try
            {
                var objectWithSite = filterGraph as IObjectWithSite;
                // Nulling the site detaches the callbacks, so the graph stops holding this object.
                objectWithSite?.SetSite(null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Implements the IAMGraphBuilderCallback::CreatedFilter method
        /// </summary>
        /// <param name="filter">The created filter.</param>
        /// <returns>
        /// Result.
        /// </returns>
        public int CreatedFilter(IBaseFilter filter)
        {
            return 0;
        }

        /// <summary>
        /// Implements the IAMGraphBuilderCallback::SelectedFilter method
        /// </summary>
        /// <param name="moniker">The Instance of IMoniker.</param>
        /// <returns>
        /// Result.
        /// </returns>
        public int SelectedFilter(IMoniker moniker)
        {
            object name = null;

            try
            {
                // A missing moniker, a missing property bag or any exception lets the filter
                // through.
                if (moniker == null)
                {
                    return 0;
                }

                var iid = typeof(IPropertyBag).GUID;
                moniker.BindToStorage(null, null, ref iid, out var bag);
                var friendlyName = bag as IPropertyBag;

                friendlyName?.Read("FriendlyName", out name, null);

                if (name != null)
                {
                    if (this.FBlackList.IndexOf(name.ToString()) != -1)
                    {
                        // E_FAIL tells the graph builder to reject this filter and move on to the
                        // next candidate.
                        return unchecked((int)0x80004005L);
                    }
                }

                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
