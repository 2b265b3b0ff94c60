/*
 * Holds the base URL, API key and request timeout in seconds for an HTTP connection.
 */
namespace UniversalDataRouter.Plugin.Interface.Entities.ConnectionSettings
{
    public class HttpConnectionSettingsModel
    {
        public string BaseUrl { get; set; }
        public string ApiKey { get; set; }
        public int HttpRequestTimeoutSec { get; set; }
    }
}
