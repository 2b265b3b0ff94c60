// Stands in for the update web server that the client updater (DrabeNex.ClientUpdate) downloads from:
// serves the files of one folder (the manifest ClientUpdateInfo.xml and the update zips) over HTTP GET/HEAD.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public class FolderServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        /// <param name="folder">folder whose files are served</param>
        /// <param name="prefix">listener prefix, e.g. http://127.0.0.1:8090/</param>
        public FolderServer(string folder, string prefix)
        {
            this.folder = Path.GetFullPath(folder);
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
                finally { context.Response.Close(); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(folder, name));
            Console.WriteLine(context.Request.HttpMethod + " /" + name);
            if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            context.Response.ContentType = name.EndsWith(".xml") ? "text/xml" : "application/octet-stream";
            context.Response.ContentLength64 = data.Length;
            if (context.Request.HttpMethod != "HEAD")
                context.Response.OutputStream.Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
