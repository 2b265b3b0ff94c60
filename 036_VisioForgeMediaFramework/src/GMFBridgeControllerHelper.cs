/*
 * Loads the bridge controller module for the process bitness, trying each redistributable folder
 * in order and then the bare file name, and creates the controller from it; failure logs and
 * returns null.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Helpers;
using Serilog;

namespace VisioForge.MediaFramework
{
    public static class GMFBridgeControllerHelper
    {
        public static IGMFBridgeController LoadFromFile(ILogger logger, out IntPtr dllHandle)
        {
            // Keeps the handle zero if no folder is listed.
            dllHandle = IntPtr.Zero;

            string filename;

            if (DSHelper.IsX64App())
            {
                filename = "GMFBridge_x64.ax";
            }
            else
            {
                filename = "GMFBridge.ax";
            }

            string loaded_path = string.Empty;

            foreach (string path in Shared.CustomRedist.GetPaths())
            {
                // The first folder whose load returns a nonzero handle wins; later folders are not
                // tried.
                dllHandle = Shared.ComHelper.LoadModule(Path.Combine(path, filename), logger);

                if (dllHandle != IntPtr.Zero)
                {
                    loaded_path = path;
                    break;
                }
            }

            if (dllHandle == IntPtr.Zero)
            {
                // The bare name is left to the system's own library search.
                dllHandle = Shared.ComHelper.LoadModule(filename, logger);

                if (dllHandle != IntPtr.Zero)
                {
                    loaded_path = string.Empty;
                }
            }

            if (dllHandle == IntPtr.Zero)
            {
                if (logger != null)
                {
                    logger.Error(@"Unable to create filter (from file): GMFBridgeController");
                }

                return null;
            }

            var CLSID_GMFBridgeController = new Guid("08E3287F-3A5C-47e9-8179-A9E9221A5CDE");
            // An empty folder leaves just the file name here, matching a load by bare name.
            IGMFBridgeController result = (IGMFBridgeController)Shared.ComHelper.CreateInstance(dllHandle, Path.Combine(loaded_path, filename), CLSID_GMFBridgeController);
            return result;
        }
    }
}
