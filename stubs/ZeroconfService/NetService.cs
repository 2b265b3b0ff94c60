// Stand-in for ZeroconfService's NetService (Bonjour publishing). No Bonjour/mDNS responder is
// available here, so Publish reports through DidNotPublishService that the service was not published.
using System;

namespace ZeroconfService
{
    public class DNSServiceException : Exception
    {
        public DNSServiceException(string message) : base(message) { }
    }

    public delegate void NetServiceEventHandler(NetService service);
    public delegate void NetServiceErrorEventHandler(NetService service, DNSServiceException exception);

    public class NetService : IDisposable
    {
        public NetService(string domain, string type, string name, int port)
        {
            Domain = string.IsNullOrEmpty(domain) ? "local." : domain;
            Type = type;
            Name = name;
            Port = port;
        }
        public string Domain { get; private set; }
        public string Type { get; private set; }
        public string Name { get; private set; }
        public int Port { get; private set; }
        public event NetServiceEventHandler DidPublishService;
        public event NetServiceErrorEventHandler DidNotPublishService;

        public void Publish()
        {
            DidNotPublishService?.Invoke(this, new DNSServiceException("No Bonjour (mDNS) responder is available to publish " + Name + "." + Type + Domain + " on port " + Port + "."));
        }

        public void Stop() { }
        public void Dispose() { Stop(); }
    }
}
