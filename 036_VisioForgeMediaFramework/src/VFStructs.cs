namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// Class VFGraphCallbacks
    /// </summary>
    public class VFGraphCallbacks : IAMGraphBuilderCallback
    {
        /// <summary>
        /// The _black list
        /// </summary>
        private readonly List<string> _blackList;

        /// <summary>
        /// Initializes a new instance of the <see cref="VFGraphCallbacks"/> class.
        /// </summary>
        public VFGraphCallbacks()
        {
            this._blackList = new List<string>();
        }

        /// <summary>
        /// Gets the black list.
        /// </summary>
        /// <value>The black list.</value>
        public List<string> BlackList
        {
            get
            {
                // This returns the live list, not a copy, so adding or removing names changes what
                // later SelectedFilter calls reject.
                return this._blackList;
            }
        }

        /// <inheritdoc/>
        public void AssignToGraph(IFilterGraph2 filterGraph)
        {
            // Failures are swallowed, so a graph that cannot take the site still builds, just
            // without filtering.
            try
            {
                // Setting this object as the graph's site is what makes the graph call
                // SelectedFilter and CreatedFilter during automatic building. A graph without
                // IObjectWithSite is left unchanged.
                var x = filterGraph as IObjectWithSite;
                if (x != null)
                {
                    x.SetSite(this);
                }
            }
            catch
            {
            }
        }

        /// <inheritdoc/>
        public void Clear(IFilterGraph2 filterGraph)
        {
            try
            {
                var x = filterGraph as IObjectWithSite;
                if (x != null)
                {
                    // Removing the site stops the callbacks and releases the graph's reference to
                    // this object. Errors are ignored, as in AssignToGraph.
                    x.SetSite(null);
                }
            }
            catch
            {
            }
        }

        /// <inheritdoc/>
        public int CreatedFilter(IBaseFilter filter)
        {
            // Returning S_OK accepts every created filter. Only SelectedFilter can block a device.
            return 0;
        }

        /// <inheritdoc/>
        public int SelectedFilter(System.Runtime.InteropServices.ComTypes.IMoniker moniker)
        {
            int result;

            object o = null;
            try
            {
                if (moniker == null)
                {
                    // A null moniker is accepted, not rejected, so blocking never fails because
                    // the enumeration went wrong.
                    return 0; // # IMoniker object cannot be NULL. Make sure you are correctly enumerating devices #
                }

                var g = typeof(IPropertyBag).GUID;

                object bagObj;
                moniker.BindToStorage(null, null, ref g, out bagObj);
                var bag = bagObj as IPropertyBag;

                if (bag != null)
                {
                    // The block list is checked against the FriendlyName property. If there is no
                    // property bag or no name, the device is accepted.
                    bag.Read("FriendlyName", out o, null);
                }

                if (o != null)
                {
                    // Matching is exact and case-sensitive, so the display name must be added to
                    // BlackList exactly as the device reports it.
                    if (this._blackList.IndexOf(o.ToString()) != -1)
                    {
                        // This is E_FAIL. A failing HRESULT from SelectedFilter tells the graph
                        // builder to reject this device and try another one.
                        return -2147467259;
                    }
                }
            }
            catch
            {
                // Any error while reading the device name accepts the device rather than stopping
                // graph building.
                return 0;
            }

            result = 0;
            return result;
        }
    }

    /// <summary>
    /// Class VFVideoCaptureFormat
    /// </summary>
    public class VFVideoCaptureFormat
    {
        /// <summary>
        /// Gets or sets the DV.
        /// </summary>
        /// <value>The DV.</value>
        public DVInfo DV { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [fixed size samples].
        /// </summary>
        /// <value><c>true</c> if [fixed size samples]; otherwise, <c>false</c>.</value>
        public bool FixedSizeSamples { get; set; }

        /// <summary>
        /// Gets or sets the type of the format.
        /// </summary>
        /// <value>The type of the format.</value>
        public Guid FormatType { get; set; }

        /// <summary>
        /// Gets or sets the type of the major.
        /// </summary>
        /// <value>The type of the major.</value>
        public Guid MajorType { get; set; }

        /// <summary>
        /// Gets or sets the MPEG1.
        /// </summary>
        /// <value>The MPEG1.</value>
        public MPEG1VideoInfo MPEG1 { get; set; }

        /// <summary>
        /// Gets or sets the MPEG2.
        /// </summary>
        /// <value>The MPEG2.</value>
        public DirectShowLib.MPEG2VideoInfo MPEG2 { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the size of the sample.
        /// </summary>
        /// <value>The size of the sample.</value>
        public int SampleSize { get; set; }

        /// <summary>
        /// Gets or sets the type of the sub.
        /// </summary>
        /// <value>The type of the sub.</value>
        public Guid SubType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [temporal compression].
        /// </summary>
        /// <value><c>true</c> if [temporal compression]; otherwise, <c>false</c>.</value>
        public bool TemporalCompression { get; set; }

        /// <summary>
        /// Gets or sets the VIH.
        /// </summary>
        /// <value>The VIH.</value>
        public VideoInfoHeader VIH { get; set; }

        /// <summary>
        /// Gets or sets the VIH2.
        /// </summary>
        /// <value>The VIH2.</value>
        public VideoInfoHeader2 VIH2 { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height { get; set; }
    }
}
