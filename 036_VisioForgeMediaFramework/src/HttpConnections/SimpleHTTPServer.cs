namespace VisioForge.MediaFramework
{
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;

    /// <summary>
    /// Serves the files of one folder over HTTP (the HLS playlist and segments of the capture's HLS
    /// output when its custom HTTP server is on).
    /// </summary>
    public partial class SimpleHTTPServer : IDisposable
    {
        private readonly string folder;

        private readonly HttpListener listener = new HttpListener();

        private Thread thread;

        public SimpleHTTPServer(string folder, int port)
        {
            this.folder = folder;
            this.Port = port;
            this.listener.Prefixes.Add("http://+:" + port + "/");
        }

        public int Port { get; }

        public void Start()
        {
            this.listener.Start();
            this.thread = new Thread(this.Listen) { IsBackground = true };
            this.thread.Start();
        }

        public void Stop()
        {
            if (this.listener.IsListening)
            {
                this.listener.Stop();
            }
        }

        public void Dispose()
        {
            this.Stop();
            this.listener.Close();
        }

        private void Listen()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                this.Serve(context);
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string path = Path.GetFullPath(Path.Combine(this.folder, name));
                if (!path.StartsWith(Path.GetFullPath(this.folder), StringComparison.Ordinal) || !File.Exists(path))
                {
                    response.StatusCode = 404;
                    return;
                }

                response.ContentType = path.EndsWith(".m3u8", StringComparison.OrdinalIgnoreCase) ? "application/vnd.apple.mpegurl" : path.EndsWith(".ts", StringComparison.OrdinalIgnoreCase) ? "video/mp2t" : "application/octet-stream";
                response.AddHeader("Access-Control-Allow-Origin", "*");
                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    response.ContentLength64 = file.Length;
                    file.CopyTo(response.OutputStream);
                }
            }
            catch (Exception)
            {
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }
    }
}
