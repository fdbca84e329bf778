// Stand-in for the game's web service and the internet: a small HTTP/1.1 server on loopback that
// serves requests from folder/<host>/<path>, for clients whose HTTP proxy setting points at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs
{
    public sealed class WebService : IDisposable
    {
        private readonly string root;
        private readonly TcpListener listener;
        private readonly Thread acceptThread;

        public WebService(string folder)
        {
            root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ProxyUri = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "WebService" };
            acceptThread.Start();
        }

        public Uri ProxyUri { get; }

        public void Dispose()
        {
            listener.Stop();
            acceptThread.Join();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 5000;
                    client.SendTimeout = 5000;
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII, false);
                    string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                    string host = null;
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        {
                            host = line.Substring(5).Trim();
                        }
                    }

                    string path = requestLine.Length == 3 ? Resolve(requestLine[1], host) : null;
                    if (path == null || !File.Exists(path))
                    {
                        Respond(stream, "404 Not Found", null, null);
                    }
                    else
                    {
                        Respond(stream, "200 OK", ContentType(path), File.ReadAllBytes(path));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        // Absolute-form targets carry the host; origin-form ones take it from the Host header.
        private string Resolve(string target, string host)
        {
            Uri uri;
            if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || uri.Scheme != Uri.UriSchemeHttp)
            {
                if (host == null || !target.StartsWith("/") || !Uri.TryCreate("http://" + host + target, UriKind.Absolute, out uri))
                {
                    return null;
                }
            }
            string path = Path.Combine(root, uri.Host + Uri.UnescapeDataString(uri.AbsolutePath));
            if (Directory.Exists(path))
            {
                path = Path.Combine(path, "index.html");
            }
            return path;
        }

        private static string ContentType(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png":
                    return "image/png";
                case ".html":
                    return "text/html";
                default:
                    return "application/json";
            }
        }

        private static void Respond(Stream stream, string status, string contentType, byte[] body)
        {
            body = body ?? new byte[0];
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(status).Append("\r\n");
            if (contentType != null)
            {
                head.Append("Content-Type: ").Append(contentType).Append("\r\n");
            }
            head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            head.Append("Connection: close\r\n\r\n");
            byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
