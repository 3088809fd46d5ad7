// Stand-in for the maker's servers, which can't be reached here: the update web service (SOAP on
// *.asmx), the FUMS unit management service (JSON on .../Management/<Op>), the software-update files
// (GET) and the licence service (which always refuses). One loopback port answers plain HTTP/1.1 and
// CONNECT host:443, after which it runs TLS with the data folder's certificate (server.pfx), so the
// clients reach it under the host names of their settings through http_proxy. Everything it answers
// comes from the data folder's files (format in the README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace SidekickServer
{
    public class Request
    {
        public string Method;
        public string Path;
        public string Host;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Header(string name)
        {
            string value;
            return Headers.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/plain";
        public byte[] Body = new byte[0];

        public Response()
        {
        }

        public Response(int status, string contentType, string text)
        {
            Status = status;
            ContentType = contentType;
            Body = Encoding.UTF8.GetBytes(text);
        }
    }

    public class Server
    {
        private readonly string dataFolder;
        private readonly UpdateService updateService;
        private readonly FumsService fumsService;
        private TcpListener listener;
        private X509Certificate2 certificate;

        public Server(string dataFolder)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            updateService = new UpdateService(this.dataFolder);
            fumsService = new FumsService(this.dataFolder);
        }

        /// <summary>Listens on 127.0.0.1:port (0: a free port) and returns the port.</summary>
        public int Start(int port)
        {
            string pfx = Path.Combine(dataFolder, "server.pfx");
            if (File.Exists(pfx))
            {
                certificate = new X509Certificate2(pfx, "", X509KeyStorageFlags.Exportable);
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    string tunnelHost = null;
                    Request request;
                    while ((request = ReadRequest(stream)) != null)
                    {
                        if (request.Method == "CONNECT")
                        {
                            // A tunnel to host:443 ends here: this server is that host.
                            tunnelHost = request.Path.Split(':')[0];
                            Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                            SslStream tls = new SslStream(stream, false);
                            tls.AuthenticateAsServer(certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                            stream = tls;
                            continue;
                        }
                        request.Host = request.Header("Host") ?? tunnelHost ?? "127.0.0.1";
                        Response response;
                        try
                        {
                            response = Handle(request, tunnelHost != null ? "https" : "http");
                        }
                        catch (Exception e)
                        {
                            response = new Response(500, "text/plain", e.Message);
                        }
                        Write(stream, "HTTP/1.1 " + response.Status + " " + ((HttpStatusCode)response.Status) + "\r\nContent-Type: " + response.ContentType +
                            "\r\nContent-Length: " + response.Body.Length + "\r\n" + (response.Status == 401 ? "WWW-Authenticate: Basic realm=\"FUMS\"\r\n" : "") + "\r\n");
                        stream.Write(response.Body, 0, response.Body.Length);
                        stream.Flush();
                        // Only an explicit "Connection: close" ends the connection, whatever the
                        // request's HTTP version. An HTTP/1.0 server closes after each request
                        // unless asked to keep the connection alive; this one keeps reading
                        // requests.
                        if (string.Equals(request.Header("Connection"), "close", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (Exception e)
                {
                    Console.WriteLine("connection failed: " + e.Message);
                }
            }
        }

        private Response Handle(Request request, string scheme)
        {
            Console.WriteLine("{0} {1}://{2}{3}", request.Method, scheme, request.Host, request.Path);
            string path = request.Path.Split('?')[0];
            if (request.Method == "POST" && path.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase))
            {
                return updateService.Handle(request, scheme + "://" + request.Host);
            }
            int management = path.IndexOf("/Management/", StringComparison.OrdinalIgnoreCase);
            if (request.Method == "POST" && management >= 0)
            {
                return fumsService.Handle(request, path.Substring(management + "/Management/".Length).Trim('/'));
            }
            if (request.Method == "GET")
            {
                string file = updateService.SessionFile(path) ?? Path.GetFullPath(Path.Combine(dataFolder, "www", Uri.UnescapeDataString(path).TrimStart('/')));
                if (file.StartsWith(dataFolder) && File.Exists(file))
                {
                    return new Response { ContentType = file.EndsWith(".xml") ? "text/xml" : "application/octet-stream", Body = File.ReadAllBytes(file) };
                }
            }
            return new Response(404, "text/plain", "Not found: " + path);
        }

        private static Request ReadRequest(Stream stream)
        {
            string line = ReadLine(stream);
            while (line == "")
            {
                line = ReadLine(stream);
            }
            if (line == null)
            {
                return null;
            }
            string[] parts = line.Split(' ');
            Request request = new Request { Method = parts[0], Path = parts.Length > 1 ? parts[1] : "/" };
            if (request.Path.StartsWith("http://") || request.Path.StartsWith("https://"))
            {
                // A proxy request for a plain http address names the whole address.
                Uri uri = new Uri(request.Path);
                request.Path = uri.PathAndQuery;
            }
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            int length;
            // Only a body with a Content-Length is read. A body sent with chunked transfer coding,
            // which an HTTP/1.1 server must accept, is not decoded here, and its bytes are read as
            // the next request.
            if (int.TryParse(request.Header("Content-Length"), out length) && length > 0)
            {
                if (string.Equals(request.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                request.Body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(request.Body, read, length - read);
                    if (n <= 0)
                    {
                        return null;
                    }
                    read += n;
                }
            }
            return request;
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
