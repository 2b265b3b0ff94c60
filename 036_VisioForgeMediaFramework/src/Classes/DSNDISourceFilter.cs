using System;
using System.Collections.Generic;
using System.ComponentModel;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using Serilog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Implements DirectShow NDI Source filter.
    /// </summary>
    public partial class DSNDISourceFilter : DSBaseFilter
    {
        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        [Localizable(false)]
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [Localizable(false)]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [Localizable(false)]
        public string Password { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSNDISourceFilter"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public DSNDISourceFilter(ILogger logger) : base(logger)
        {
            this.Name = "NDI Source";

            // Properties start empty rather than null so the filter can be initialized before any
            // address is set.
            URL = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
        }

        private bool disposed; // to detect redundant calls

        /// <summary>
        /// Releases unmanaged and dispose managed resources used by the filter.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> to free unmanaged and managed resources; otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The flag makes repeated Dispose calls skip Clear, but base.Dispose still runs on
                // every call.
                if (!this.disposed)
                {
                    // A null cache is passed, so no library handles are collected by this call.
                    Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from clearing are logged and swallowed so that base.Dispose always runs.
                Logger?.Error(ex.Message, ex);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears resources (and unload libraries to array).
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            try
            {
                // Failures while unloading libraries are logged rather than rethrown, so callers
                // of Clear never see an exception from it.
                base.Clear(dllCache);
            }
            catch (Exception ex) // unable to unload dll
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        private void SetURL()
        {
            // Callers may set any property to null after construction; coercing to empty here
            // keeps Trim and string concatenation below from throwing.
            if (URL == null)
            {
                URL = string.Empty;
            }

            if (Username == null)
            {
                Username = string.Empty;
            }

            if (Password == null)
            {
                Password = string.Empty;
            }

            URL = URL.Trim();

            // set URL
            if (Filter is IFileSourceFilter filesource)
            {
                try
                {
                    // Load returns an HRESULT; any nonzero value, including success codes other
                    // than zero, is logged as a failure. The call never throws out of this method,
                    // and Init still returns true.
                    if (filesource.Load(URL, null) != 0)
                    {
                        Logger?.Error("Unable to set URL to NDI Source filter. (" + URL + ")");
                    }
                }
                catch
                {
                    Logger?.Error("Unable to set URL to NDI Source filter. (" + URL + ")");
                }

                filesource = null;
            }
            else
            {
                // The created filter does not expose IFileSourceFilter, so there is no way to pass
                // the address; this is only logged.
                Logger?.Error("Unable to set URL to NDI Source filter. (" + URL + ")");
            }
        }

        /// <summary>
        /// Initializes the specified filter graph.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns>
        /// <c>true</c> if initialization was successful; otherwise, <c>false</c>.
        /// </returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            Name = "NDI Source";
            // SetURL runs only after the filter exists, because it needs Filter to query for
            // IFileSourceFilter.
            if (this.InitCLSID(filterGraph, DSFilterInitInfoConsts.NDISource))
            {
                SetURL();
                return true;
            }
            else
            {
                Logger?.Error("Unable to create NDI Source filter. Please be sure that NDI redist installed (" + RedistLinks.NDI + ").");
                return false;
            }
        }

        /// <summary>
        /// Applies settings
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        public void Apply(IFilterGraph2 filterGraph)
        {
        }
    }
}
