/*
 * Wraps a DirectShow subtitle filter in a graph. Init adds it through the base InitCLSID with a
 * fixed class id. InitIntf then casts the base Filter to IDirectVobSub. Apply pushes Filename into
 * that interface and raises OnSubtitlesSettings with it, so subscribers can set further options.
 * The calls must come in the order Init, InitIntf, Apply. Clear releases the COM interface before
 * base cleanup, and Dispose runs Clear at most once, guarded by _disposed.
 */
using System;
using System.Collections.Generic;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public class DSVSFilter : DSBaseFilter
    {
        private bool _disposed;

        public IDirectVobSub Intf { get; private set; }

        public bool IntfAvailable { get; private set; }

        public string Filename { get; set; }

        public DSVSFilter(ILogger logger)
            : base(logger)
        {
            Name = "VSFilter";
        }

        public event EventHandler<SubtitlesSettingsEventArgs> OnSubtitlesSettings;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    // Any error while releasing is swallowed, so base.Dispose below still runs.
                    Clear(null);

                    _disposed = true;
                }
            }
            catch
            {
            }

            base.Dispose(disposing);
        }

        public void Clear(List<IntPtr> dllCache)
        {
            if (Intf != null)
            {
                // The COM reference is released before base.Clear. Nulling Intf makes Apply a
                // no-op and stops a second Clear from releasing it again.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(Intf);
                Intf = null;
            }

            IntfAvailable = false;

            base.Clear(dllCache);
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            Guid CLASSID_DirectVobSub = new Guid("{93A22E7A-5091-45EF-BA61-6DA26156A5D0}");

            return InitCLSID(filterGraph, CLASSID_DirectVobSub);
        }

        public bool InitIntf()
        {
            // The as-cast yields null when Filter does not expose IDirectVobSub, which leaves
            // IntfAvailable false.
            Intf = Filter as IDirectVobSub;

            if (Intf == null)
            {
                IntfAvailable = false;

                return false;
            }

            IntfAvailable = true;

            return true;
        }

        public void Apply()
        {
            if (Intf == null)
                return;

            Intf.put_FileName(Filename);

            // Copying the handler to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            EventHandler<SubtitlesSettingsEventArgs> handler = OnSubtitlesSettings;

            if (handler != null)
            {
                handler(this, new SubtitlesSettingsEventArgs(Intf));
            }
        }
    }
}
