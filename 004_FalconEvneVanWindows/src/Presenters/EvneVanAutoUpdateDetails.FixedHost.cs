/*
 * Holds fixed update-server settings: BaseUrL is an http address built from the ping host.
 * GetVersionNumberFromFileName turns an update file name into a version.
 */
using System;
using Falcon.Core.Interfaces;

namespace Falcon.EvneVan.Windows.Presenters
{
    public class EvneVanAutoUpdateDetails : IAutoUpdateDetails
    {
        public EvneVanAutoUpdateDetails()
        {
            PingDomain = "updatehost.example";
            BaseUrL = String.Format("http://{0}/updates", PingDomain);
            InternalVersionAddress = "lp_internal.aspx";
            ClientVersionAddress = "lp_update.txt";
        }

        public string PingDomain { get; private set; }

        public string BaseUrL { get; private set; }

        public string InternalVersionAddress { get; private set; }

        public string ClientVersionAddress { get; private set; }

        public string GetVersionNumberFromFileName(string text)
        {
            // Every occurrence of the suffix is removed, e.g. "1.2_update.zip" gives "1.2"; a name
            // without it comes back unchanged.
            return text.Replace("_update.zip", "");
        }
    }
}
