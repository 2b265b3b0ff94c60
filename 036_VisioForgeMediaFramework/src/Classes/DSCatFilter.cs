using System;
using DirectShowLib;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Represents the DirectShow filter from predefined category. Base class for video, audio, and other filters.
    /// </summary>
    public partial class DSCatFilter : DSSimpleBaseFilter, IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Gets or sets the filter category.
        /// </summary>
        /// <value>
        /// The filter category.
        /// </value>
        public Guid FilterCategory { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSCatFilter"/> class.
        /// </summary>
        public DSCatFilter()
        {
            // Legacy filter category is the default, so name lookups search it unless a caller
            // sets another category before Init.
            this.FilterCategory = DirectShowLib.FilterCategory.LegacyAmFilterCategory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSCatFilter"/> class that logs to the logger.
        /// </summary>
        public DSCatFilter(Serilog.ILogger logger)
            : base(logger)
        {
            this.FilterCategory = DirectShowLib.FilterCategory.LegacyAmFilterCategory;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DSCatFilter"/> class.
        /// </summary>
        ~DSCatFilter()
        {
            // Exceptions are logged, not rethrown, because an unhandled exception on the finalizer
            // thread ends the process.
            try
            {
                // Passing false still runs Clear, so unmanaged filter references are released even
                // when Dispose was never called.
                this.Dispose(false);
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                // Dispose(bool) catches its own errors, so this line is always reached after it
                // returns.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing"><b>True</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    // The flag is set only after Clear returns, so if Clear throws, a later
                    // Dispose or the finalizer tries again.
                    this.Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        [System.ComponentModel.Localizable(false)]
        private bool InitInternalDSCat(IFilterGraph2 graphBuilder, bool baseclassesNet = false)
        {
            try
            {
                if (graphBuilder == null)
                {
                    Logger?.Error("Unable to create filter. FiltergGraph is null.");
                    return false;
                }

                // A null Name throws here and lands in the catch below, which returns false.
                if (string.IsNullOrEmpty(this.Name.Trim()))
                {
                    Logger?.Error("Unable to create filter. Name is empty.");
                    return false;
                }

                if (!baseclassesNet)
                {
                    // A name containing a brace is read as a class identifier. Braces and outer
                    // spaces are removed before parsing. A malformed identifier throws, is caught,
                    // and yields false.
                    if (this.Name.Trim().Contains("{"))
                    {
                        Guid filterGuid = new Guid(this.Name.Replace("{", string.Empty).Replace("}", string.Empty).Trim());

                        this.Filter = FilterGraphTools.AddFilterFromClsid(
                            graphBuilder,
                            new DSFilterInitInfo(filterGuid, filterGuid.ToString()),
                            null);
                    }
                    else
                    {
                        this.Filter = FilterGraphTools.AddFilterByName(graphBuilder, this.FilterCategory, this.Name);
                    }
                }
                else
                {
                    // Only class identifiers can be added on this path. A plain name is logged,
                    // and the null check below decides the result.
                    if (this.Name.Trim().Contains("{"))
                    {
                        Guid filterGuid = new Guid(this.Name.Replace("{", string.Empty).Replace("}", string.Empty).Trim());

                        this.Filter = FilterGraphTools.AddFilterFromClsidBaseclassesNet(
                            graphBuilder,
                            filterGuid,
                            filterGuid.ToString());
                    }
                    else
                    {
                        Logger?.Error("Unable to add baseclasses filter: " + this.Name);
                    }
                }

                if (this.Filter == null)
                {
                    Logger?.Error("Unable to add filter: " + this.Name);
                    return false;
                }

                // Listeners hear only of a successfully added filter, and always with an empty
                // Guid.
                this.InvokeOnFilterAdded(new FilterEventArgs(this.Name, this.Filter, Guid.Empty));
            }
            catch (Exception ex)
            {
                Logger?.Error("Unable to add filter: " + this.Name + ",  " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes filter.
        /// </summary>
        /// <param name="filterGraph">FilterGraph</param>
        public bool Init(IFilterGraph2 filterGraph)
        {
            return this.InitInternalDSCat(filterGraph);
        }

        /// <summary>
        /// Initializes baseclasses filter.
        /// </summary>
        /// <param name="filterGraph">Filtergraph</param>
        public bool InitBaseclassesNet(IFilterGraph2 filterGraph)
        {
            return this.InitInternalDSCat(filterGraph, true);
        }

        /// <summary>
        /// Initializes device by path.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="devicePath">The device path.</param>
        public bool InitDeviceByPath(IFilterGraph2 filterGraph, string devicePath)
        {
            // Every failure, including thrown exceptions, returns false without logging. Name is
            // still required.
            try
            {
                if (filterGraph == null)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(this.Name.Trim()))
                {
                    return false;
                }

                this.Filter = FilterGraphTools.AddFilterByDevicePath(filterGraph, devicePath, this.Name);
                if (this.Filter == null)
                {
                    return false;
                }

                this.InvokeOnFilterAdded(new FilterEventArgs(this.Name, this.Filter, Guid.Empty));
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Sets the category to look the filter up in (added later by <see cref="Add"/>).
        /// </summary>
        public void Init(Guid filterCategory)
        {
            this.FilterCategory = filterCategory;
        }

        /// <summary>
        /// Adds the filter found under its name in the category to the graph.
        /// </summary>
        public void Add(DirectShowLib.IFilterGraph2 filterGraph)
        {
            this.Init(filterGraph);
        }

    }
}
