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
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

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
