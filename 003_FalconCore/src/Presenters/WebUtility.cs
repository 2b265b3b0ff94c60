/*
 * Web helpers that log failures and return a fallback instead of throwing. GetText gives the
 * downloaded string, or an empty one on failure. DownloadFile replaces a local file and reports
 * whether it exists afterward. SendPing reports whether a ping succeeded.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Interfaces;
using System;
using System.IO;
using System.Net;

namespace Falcon.Core.Presenters
{
    public class WebUtility : IWebUtility
    {
        private IDiagnosticsLogger _logger;

        public WebUtility(IDiagnosticsLogger logger)
        {
            _logger = logger;
        }

        public string GetText(string url)
        {
            try
            {
                using (WebClient wb = new WebClient())
                {
                    return wb.DownloadString(url);
                }
            }
            catch (Exception e)
            {
                _logger.WriteException(e);

                // An empty string is returned on failure, so callers cannot tell a failure from an
                // empty response.
                return string.Empty;
            }
        }

        public bool DownloadFile(string url, string folder, string fileName)
        {
            var fullPath = Path.Combine(folder, fileName);

            try
            {
                using (WebClient wb = new WebClient())
                {
                    // if something is at that location
                    if (File.Exists(fullPath) == true)
                    {
                        // delete it
                        File.Delete(fullPath);
                    }

                    // Deleting any existing file first means the Exists check below cannot be
                    // satisfied by an older copy.
                    wb.DownloadFile(url, fullPath);

                    // Returns true when a file is at the path after the download; a failed
                    // download throws and returns false through the catch.
                    return File.Exists(fullPath);
                }
            }
            catch(Exception e)
            {
                _logger.WriteException(e);

                return false;
            }
        }

        /// <summary>
        /// Exceptions are caught and returned as false
        /// </summary>
        public bool SendPing(string pingDomain)
        {
            using (System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping())
            {
                try
                {
                    // Failures such as an unknown host throw a PingException; a timeout returns a
                    // reply whose status is not Success.
                    System.Net.NetworkInformation.PingReply reply = pingSender.Send(pingDomain);

                    return reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success;
                }
                catch
                {
                    //Sometimes internet is available but ping domain is blocked
                    return false;
                }
            }
        }
    }
}
