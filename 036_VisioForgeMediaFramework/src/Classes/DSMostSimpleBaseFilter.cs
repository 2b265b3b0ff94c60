namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Class DSMostSimpleBaseFilter - a simple base class for all filters.
    /// </summary>
    public class DSMostSimpleBaseFilter
    {
        /// <summary>
        /// Logger.
        /// </summary>
        protected Serilog.ILogger Logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSMostSimpleBaseFilter"/> class.
        /// </summary>
        public DSMostSimpleBaseFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSMostSimpleBaseFilter"/> class.
        /// </summary>
        /// <param name="logger">The logger all filters write to.</param>
        public DSMostSimpleBaseFilter(Serilog.ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Gets or sets the name of filter.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [Localizable(false)]
        public string Name { get; set; }

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        /// <param name="dllCache">The DLL cache.</param>
        public virtual void Clear(List<IntPtr> dllCache)
        {
            // Reached only when no derived class overrides Clear, and it releases nothing. Logger
            // is named after this class, so derived classes log under that name too.
            Logger?.Debug("Filter " + this.Name + " method not called!");
        }
    }
}
