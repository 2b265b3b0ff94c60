namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>
    /// ONVIF device discovery by WS-Discovery: one Probe for network video transmitters is sent to the
    /// protocol's multicast group, and the service addresses of every device that answers within the timeout
    /// are collected.
    /// </summary>
    internal class WsDiscoveryClient
    {
        private const string MulticastGroup = "239.255.255.250";

        private const int DiscoveryPort = 3702;

        private static readonly XNamespace Discovery = "http://schemas.xmlsoap.org/ws/2005/04/discovery";

        /// <summary>
        /// The devices that answered, each with its service URLs (XAddrs).
        /// </summary>
        public async Task<IEnumerable<DiscoveredDevice>> Discover(TimeSpan timeout, CancellationTokenSource cts)
        {
            var devices = new Dictionary<string, DiscoveredDevice>();
            string messageId = "uuid:" + Guid.NewGuid();
            string probe =
                "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\">" +
                "<s:Header><a:Action s:mustUnderstand=\"1\">http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</a:Action>" +
                "<a:MessageID>" + messageId + "</a:MessageID>" +
                "<a:ReplyTo><a:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</a:Address></a:ReplyTo>" +
                "<a:To s:mustUnderstand=\"1\">urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To></s:Header>" +
                "<s:Body><Probe xmlns=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">" +
                "<d:Types xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" xmlns:dp0=\"http://www.onvif.org/ver10/network/wsdl\">dp0:NetworkVideoTransmitter</d:Types>" +
                "</Probe></s:Body></s:Envelope>";

            using (var client = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                byte[] data = Encoding.UTF8.GetBytes(probe);
                await client.SendAsync(data, data.Length, new IPEndPoint(IPAddress.Parse(MulticastGroup), DiscoveryPort)).ConfigureAwait(false);

                DateTime end = DateTime.UtcNow + timeout;
                while (DateTime.UtcNow < end && (cts == null || !cts.IsCancellationRequested))
                {
                    var receive = client.ReceiveAsync();
                    var wait = Task.Delay(end - DateTime.UtcNow, cts?.Token ?? CancellationToken.None);
                    if (await Task.WhenAny(receive, wait).ConfigureAwait(false) != receive)
                    {
                        break;
                    }

                    foreach (var match in ParseMatches(receive.Result.Buffer))
                    {
                        if (!devices.ContainsKey(match.Key))
                        {
                            devices[match.Key] = new DiscoveredDevice(match.Value);
                        }
                    }
                }
            }

            return devices.Values.ToList();
        }

        private static IEnumerable<KeyValuePair<string, List<Uri>>> ParseMatches(byte[] reply)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(Encoding.UTF8.GetString(reply));
            }
            catch (System.Xml.XmlException)
            {
                yield break;
            }

            foreach (var match in document.Descendants(Discovery + "ProbeMatch"))
            {
                var urls = new List<Uri>();
                foreach (string address in ((string)match.Element(Discovery + "XAddrs") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Uri.TryCreate(address, UriKind.Absolute, out Uri url))
                    {
                        urls.Add(url);
                    }
                }

                string endpoint = match.Descendants().FirstOrDefault(e => e.Name.LocalName == "Address")?.Value ?? string.Join(" ", urls);
                yield return new KeyValuePair<string, List<Uri>>(endpoint, urls);
            }
        }

        /// <summary>
        /// A device that answered the probe.
        /// </summary>
        internal class DiscoveredDevice
        {
            public DiscoveredDevice(IEnumerable<Uri> urls)
            {
                this.Urls = urls.ToList();
            }

            public IReadOnlyList<Uri> Urls { get; }
        }
    }
}
