namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;

    using Serilog;

    /// <summary>
    /// A small ONVIF client for IP cameras: connects to the camera's device service (SOAP over HTTP,
    /// WS-Security user name token), reads the device information, and gives the RTSP stream URL of
    /// a media profile, chosen by index or by name.
    /// </summary>
    public partial class ONVIFControl : IDisposable
    {
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";

        private static readonly XNamespace Device = "http://www.onvif.org/ver10/device/wsdl";

        private static readonly XNamespace Media = "http://www.onvif.org/ver10/media/wsdl";

        private static readonly XNamespace Schema = "http://www.onvif.org/ver10/schema";

        private static readonly XNamespace Security = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        private static readonly XNamespace Utility = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        private readonly ILogger logger;

        private string deviceService;

        private string mediaService;

        private string login;

        private string password;

        private int rtspPort;

        public ONVIFControl(ILogger logger)
        {
            this.logger = logger;
        }

        public bool Connected => this.mediaService != null;

        /// <summary>
        /// Connects to the camera at <paramref name="url"/> (its address, or any URL on it): the
        /// device service is /onvif/device_service there, and the media service is the one the
        /// camera reports, unless <paramref name="mediaServiceUrl"/> names it. Stream URLs without a
        /// port get <paramref name="rtspPort"/>.
        /// </summary>
        public bool Connect(string url, string login, string password, string mediaServiceUrl, int rtspPort)
        {
            this.Disconnect();

            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri address) && !Uri.TryCreate("http://" + url, UriKind.Absolute, out address))
            {
                this.logger?.Error("ONVIF: incorrect camera address " + url);
                return false;
            }

            int port = address.Scheme == Uri.UriSchemeHttp || address.Scheme == Uri.UriSchemeHttps ? address.Port : 80;
            this.deviceService = "http://" + address.Host + ":" + port + "/onvif/device_service";
            this.login = login;
            this.password = password;
            this.rtspPort = rtspPort;

            try
            {
                if (!string.IsNullOrEmpty(mediaServiceUrl))
                {
                    this.mediaService = mediaServiceUrl;
                    return true;
                }

                var capabilities = this.Call(this.deviceService, new XElement(Device + "GetCapabilities", new XElement(Device + "Category", "Media")));
                this.mediaService = capabilities.Descendants(Schema + "Media").Elements(Schema + "XAddr").Select(e => e.Value).FirstOrDefault();
                if (this.mediaService == null)
                {
                    this.logger?.Error("ONVIF: the camera has no media service.");
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error("ONVIF: " + ex.Message, ex);
                this.mediaService = null;
            }

            return this.mediaService != null;
        }

        /// <summary>
        /// The camera's manufacturer, model, firmware version, serial number and hardware ID, by
        /// these names; empty when not connected or the camera does not answer.
        /// </summary>
        public Dictionary<string, string> GetDeviceInformation()
        {
            var info = new Dictionary<string, string>();
            if (!this.Connected)
            {
                return info;
            }

            try
            {
                var response = this.Call(this.deviceService, new XElement(Device + "GetDeviceInformation"));
                foreach (var element in response.Descendants(Device + "GetDeviceInformationResponse").Elements())
                {
                    info[element.Name.LocalName] = element.Value;
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error("ONVIF: " + ex.Message, ex);
            }

            return info;
        }

        /// <summary>
        /// The RTSP URL of the media profile at <paramref name="profileIndex"/>; null when there is
        /// none.
        /// </summary>
        public string GetVideoURL(int profileIndex)
        {
            var profiles = this.GetProfiles();
            return profileIndex >= 0 && profileIndex < profiles.Count ? this.GetStreamUri(profiles[profileIndex].Attribute("token")?.Value) : null;
        }

        /// <summary>
        /// The RTSP URL of the media profile named <paramref name="profileName"/>; null when there is
        /// none.
        /// </summary>
        public string GetVideoURL(string profileName)
        {
            var profile = this.GetProfiles().FirstOrDefault(p => p.Element(Schema + "Name")?.Value == profileName);
            return profile == null ? null : this.GetStreamUri(profile.Attribute("token")?.Value);
        }

        public void Disconnect()
        {
            this.deviceService = null;
            this.mediaService = null;
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        private List<XElement> GetProfiles()
        {
            if (!this.Connected)
            {
                return new List<XElement>();
            }

            try
            {
                return this.Call(this.mediaService, new XElement(Media + "GetProfiles")).Descendants(Media + "Profiles").ToList();
            }
            catch (Exception ex)
            {
                this.logger?.Error("ONVIF: " + ex.Message, ex);
                return new List<XElement>();
            }
        }

        private string GetStreamUri(string profileToken)
        {
            if (profileToken == null)
            {
                return null;
            }

            try
            {
                var request = new XElement(
                    Media + "GetStreamUri",
                    new XElement(Media + "StreamSetup", new XElement(Schema + "Stream", "RTP-Unicast"), new XElement(Schema + "Transport", new XElement(Schema + "Protocol", "RTSP"))),
                    new XElement(Media + "ProfileToken", profileToken));
                string uri = this.Call(this.mediaService, request).Descendants(Schema + "Uri").Select(e => e.Value).FirstOrDefault();
                // A URL that names its port keeps it.
                if (uri == null || !Uri.TryCreate(uri, UriKind.Absolute, out Uri streamUri) || uri.IndexOf(streamUri.Host + ":", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return uri;
                }

                return new UriBuilder(streamUri) { Port = this.rtspPort }.Uri.ToString();
            }
            catch (Exception ex)
            {
                this.logger?.Error("ONVIF: " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Posts one SOAP 1.2 request with the user name token (password digest) and gives back the
        /// answer's document.
        /// </summary>
        private XDocument Call(string service, XElement body)
        {
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Header", this.SecurityHeader()), new XElement(Soap + "Body", body)));

            var request = (HttpWebRequest)WebRequest.Create(service);
            request.Method = "POST";
            request.ContentType = "application/soap+xml; charset=utf-8";
            request.Timeout = 10000;

            byte[] data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            using (var stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return XDocument.Parse(reader.ReadToEnd());
            }
        }

        private XElement SecurityHeader()
        {
            if (string.IsNullOrEmpty(this.login))
            {
                return null;
            }

            byte[] nonce = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(nonce);
            }

            string created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
            byte[] digestInput = nonce.Concat(Encoding.UTF8.GetBytes(created + this.password)).ToArray();
            string digest;
            using (var sha1 = SHA1.Create())
            {
                digest = Convert.ToBase64String(sha1.ComputeHash(digestInput));
            }

            return new XElement(
                Security + "Security",
                new XElement(
                    Security + "UsernameToken",
                    new XElement(Security + "Username", this.login),
                    new XElement(Security + "Password", new XAttribute("Type", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest"), digest),
                    new XElement(Security + "Nonce", Convert.ToBase64String(nonce)),
                    new XElement(Utility + "Created", created)));
        }
    }
}
