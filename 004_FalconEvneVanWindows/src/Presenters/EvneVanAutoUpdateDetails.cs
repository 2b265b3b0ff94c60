using Falcon.Core.Interfaces;

namespace Falcon.EvneVan.Windows.Presenters
{
    public class EvneVanAutoUpdateDetails : IAutoUpdateDetails
    {
        public EvneVanAutoUpdateDetails()
        {
            var server = System.Configuration.ConfigurationManager.AppSettings["UpdateServer"] ?? "127.0.0.1";
            PingDomain = server.Split(':')[0];
            BaseUrL = string.Format("http://{0}/updates",server);
            InternalVersionAddress = "lp_internal.aspx";
            ClientVersionAddress = "lp_update.txt";
        }

        public string PingDomain { get; private set; }
        public string BaseUrL { get; private set; }
        public string InternalVersionAddress { get; private set; }
        public string ClientVersionAddress { get; private set; }

        public string GetVersionNumberFromFileName(string text)
        {
            return text.Replace("_update.zip", "").Replace("lp_", "");
        }
    }
}
