// Stand-in for the HttpServer library: a small web server on System.Net.HttpListener that hands each
// request to RequestReceived and then sends what the handlers wrote to the response.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using HttpServer.Headers;

namespace HttpServer.Headers
{
    public interface IHeader { string Name { get; } string HeaderValue { get; } }

    public class ContentTypeHeader : IHeader
    {
        public ContentTypeHeader(string contentType) { Value = contentType; }
        public string Value { get; private set; }
        public string Name { get { return "Content-Type"; } }
        public string HeaderValue { get { return Value; } }
        public override string ToString() { return Value; }
    }
}

namespace HttpServer
{
    public static class Method
    {
        public const string Get = "GET";
        public const string Post = "POST";
        public const string Put = "PUT";
        public const string Delete = "DELETE";
        public const string Head = "HEAD";
    }

    public interface IParameter : IEnumerable<string>
    {
        string Name { get; }
        string Value { get; }
        IList<string> Values { get; }
    }

    public class Parameter : IParameter
    {
        private readonly List<string> values = new List<string>();
        public Parameter(string name, params string[] values) { Name = name; this.values.AddRange(values); }
        public string Name { get; private set; }
        public string Value { get { return values.Count == 0 ? null : values[values.Count - 1]; } }
        public IList<string> Values { get { return values; } }
        public IEnumerator<string> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }

    public interface IParameterCollection : IEnumerable<IParameter>
    {
        IParameter Get(string name);
        string this[string name] { get; }
        int Count { get; }
    }

    public class ParameterCollection : IParameterCollection
    {
        private readonly List<IParameter> items = new List<IParameter>();
        public void Add(string name, string value)
        {
            var p = Get(name) as Parameter;
            if (p == null) items.Add(new Parameter(name, value)); else p.Values.Add(value);
        }
        public IParameter Get(string name) { foreach (var p in items) if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) return p; return null; }
        public string this[string name] { get { return Get(name)?.Value; } }
        public int Count { get { return items.Count; } }
        public IEnumerator<IParameter> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public interface IRequest
    {
        Uri Uri { get; }
        string Method { get; }
        IParameterCollection Parameters { get; }
        IParameterCollection QueryString { get; }
        Stream Body { get; }
        Encoding Encoding { get; }
        string ContentType { get; }
    }

    public interface IResponse
    {
        ContentTypeHeader ContentType { get; set; }
        Stream Body { get; }
        HttpStatusCode Status { get; set; }
        Encoding Encoding { get; set; }
        void Add(IHeader header);
    }

    internal class Request : IRequest
    {
        internal Request(HttpListenerRequest r)
        {
            Uri = r.Url;
            Method = r.HttpMethod;
            ContentType = r.ContentType;
            Encoding = r.ContentEncoding ?? Encoding.UTF8;
            var body = new MemoryStream();
            if (r.HasEntityBody) r.InputStream.CopyTo(body);
            body.Position = 0;
            Body = body;
            var query = new ParameterCollection();
            foreach (string key in r.QueryString.AllKeys)
                if (key != null) foreach (var v in r.QueryString.GetValues(key)) query.Add(key, v);
            QueryString = query;
            var all = new ParameterCollection();
            foreach (var p in query) foreach (var v in p.Values) all.Add(p.Name, v);
            if (ContentType != null && ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                string form = new StreamReader(body, Encoding).ReadToEnd();
                body.Position = 0;
                foreach (var pair in form.Split('&'))
                {
                    if (pair.Length == 0) continue;
                    int eq = pair.IndexOf('=');
                    all.Add(WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq)), eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1)));
                }
            }
            Parameters = all;
        }
        public Uri Uri { get; private set; }
        public string Method { get; private set; }
        public IParameterCollection Parameters { get; private set; }
        public IParameterCollection QueryString { get; private set; }
        public Stream Body { get; private set; }
        public Encoding Encoding { get; private set; }
        public string ContentType { get; private set; }
    }

    internal class Response : IResponse
    {
        internal readonly List<IHeader> Headers = new List<IHeader>();
        public ContentTypeHeader ContentType { get; set; } = new ContentTypeHeader("text/html");
        public Stream Body { get; } = new MemoryStream();
        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public void Add(IHeader header) { Headers.Add(header); }
    }

    public class RequestEventArgs : EventArgs
    {
        public RequestEventArgs(IRequest request, IResponse response) { Request = request; Response = response; }
        public IRequest Request { get; private set; }
        public IResponse Response { get; private set; }
        public bool IsHandled { get; set; }
    }

    /// <summary>Serves http://address:port/ one request at a time on a background thread.</summary>
    public class HttpListener
    {
        private readonly System.Net.HttpListener listener = new System.Net.HttpListener();
        private Thread thread;
        private volatile bool running;

        private HttpListener(IPAddress address, int port)
        {
            string host = address == null || address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any) ? "*" : address.ToString();
            Address = address;
            Port = port;
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
        }

        public static HttpListener Create(IPAddress address, int port) { return new HttpListener(address, port); }

        public IPAddress Address { get; private set; }
        public int Port { get; private set; }
        public bool IsStarted { get { return running; } }
        public event EventHandler<RequestEventArgs> RequestReceived;

        public void Start(int backlog)
        {
            listener.Start();
            running = true;
            thread = new Thread(Serve) { IsBackground = true, Name = "HttpServer" };
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        private void Serve()
        {
            while (running)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { if (!running) return; continue; }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = new Response();
            try
            {
                var args = new RequestEventArgs(new Request(context.Request), response);
                RequestReceived?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                response.Status = HttpStatusCode.InternalServerError;
                response.Body.SetLength(0);
                var msg = Encoding.UTF8.GetBytes(ex.Message);
                response.Body.Write(msg, 0, msg.Length);
            }
            try
            {
                var r = context.Response;
                r.StatusCode = (int)response.Status;
                r.ContentType = response.ContentType?.Value;
                foreach (var h in response.Headers) r.Headers[h.Name] = h.HeaderValue;
                var data = ((MemoryStream)response.Body).ToArray();
                r.ContentLength64 = data.Length;
                r.OutputStream.Write(data, 0, data.Length);
                r.Close();
            }
            catch (Exception) { }
        }
    }
}
