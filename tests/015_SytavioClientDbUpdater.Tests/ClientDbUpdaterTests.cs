using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Sytavio.ClientDbUpdater;
using Sytavio.ClientDbUpdater.localhost;
using Xunit;

namespace Sytavio.ClientDbUpdater.Tests
{
    public class ClientDbUpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and Dispose
        /// removes only that one.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dbupdater-" + Guid.NewGuid());

        public ClientDbUpdaterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void UpdaterRefusesMissingCredentialsAndUrlsThatAreNotHttps()
        {
            // The empty user is refused in the constructor, before any call to the service.
            var noUser = Assert.Throws<ClientDbUpdaterException>(() => new LocalDBUpdater(
                new UpdateSettings { Ws_user = "", Ws_password = "secret" }, new FileTransferSettings(), new WebServiceProxySettings(), null));
            Assert.Equal(FileTransferFailure.wrong_ws_credential, noUser.Failure);
            Assert.Null(noUser.FailureDetails);

            var settings = new UpdateSettings { Ws_user = "tech", Ws_password = "secret", Ws_connection_timeout = 5, Ws_url = "http://127.0.0.1/SidekickService.asmx" };
            var updater = new LocalDBUpdater(settings, new FileTransferSettings(), new WebServiceProxySettings(), null);
            // A plain http URL is refused for its protocol. A URL whose host cannot be parsed
            // fails with a different code.
            Assert.Equal(FileTransferFailure.invalid_ws_url_protocol, Assert.Throws<ClientDbUpdaterException>(() => updater.GetWebServiceProxy()).Failure);
            settings.Ws_url = "https://not a host/";
            Assert.Equal(FileTransferFailure.invalid_ws_url, Assert.Throws<ClientDbUpdaterException>(() => updater.GetWebServiceProxy()).Failure);
        }

        [Fact]
        public void ZipUpdateFileIsDownloadedInChunksCheckedAndUnpacked()
        {
            byte[] zip = MakeZip("Table1_0.txt", "1|first~\n2|second~\n");
            using (var service = new UpdateService(zip, hashOk: true))
            {
                FileTransfer transfer = service.NewTransfer(folder);
                transfer.DownloadWithChunk(new BackgroundWorker(), new DoWorkEventArgs(null));

                // The chunk size is fixed at 64 with automatic sizing off, and the zip is larger,
                // so the download must take more than one request.
                Assert.True(service.Chunks > 1);
                // The download is saved under RemoteFileName in LocalSaveFolder.
                new FastZip().ExtractZip(Path.Combine(folder, "Table1.zip"), folder, null);
                Assert.Equal("1|first~\n2|second~\n", File.ReadAllText(Path.Combine(folder, "Table1_0.txt")));
            }
            using (var service = new UpdateService(zip, hashOk: false))
            {
                var error = Assert.Throws<ClientDbUpdaterException>(() => service.NewTransfer(folder).DownloadWithChunk(new BackgroundWorker(), new DoWorkEventArgs(null)));
                Assert.Equal(FileTransferFailure.hash_error_download, error.Failure);
                Assert.Equal(2, error.FailureDetails.Length);
            }
        }

        [Fact]
        public void OneTransferUploadsLogsOneAfterAnother()
        {
            // An empty file is enough, since this test only uploads.
            using (var service = new UpdateService(new byte[0], hashOk: true))
            {
                FileTransfer transfer = service.NewTransfer(folder);
                transfer.LocalFilePath = Path.Combine(folder, "log.zip");
                // The first log is 100 bytes, two chunks of 64. The shorter second log must fully
                // replace it.
                foreach (string log in new[] { new string('1', 100), "second log" })
                {
                    File.WriteAllText(transfer.LocalFilePath, log);
                    transfer.UploadWithChunk(new BackgroundWorker(), new DoWorkEventArgs(null));
                    // The same transfer is reused, so the second upload has to start again from
                    // offset 0.
                    Assert.Equal(log, Encoding.ASCII.GetString(service.Uploaded.ToArray()));
                }
            }
        }

        private static byte[] MakeZip(string name, string text)
        {
            var memory = new MemoryStream();
            using (var zip = new ZipOutputStream(memory))
            {
                zip.PutNextEntry(new ZipEntry(name));
                byte[] data = Encoding.UTF8.GetBytes(text);
                zip.Write(data, 0, data.Length);
            }
            // ToArray comes after the zip stream is disposed, because disposing writes the zip's
            // central directory. MemoryStream.ToArray still works on a closed stream.
            return memory.ToArray();
        }

        /// <summary>The update web service's file methods, on a loopback port, serving one zip file.</summary>
        private sealed class UpdateService : IDisposable
        {
            private const string Ns = "https://sidekick.example";
            private readonly HttpListener listener = new HttpListener();
            private readonly byte[] file;
            private readonly bool hashOk;
            public readonly string Url;
            public int Chunks;
            public MemoryStream Uploaded = new MemoryStream();

            public UpdateService(byte[] file, bool hashOk)
            {
                this.file = file;
                this.hashOk = hashOk;
                // Binding port 0 lets the system choose a free port, which is then released for
                // HttpListener.
                var socket = new TcpListener(IPAddress.Loopback, 0);
                socket.Start();
                int port = ((IPEndPoint)socket.LocalEndpoint).Port;
                socket.Stop();
                Url = "http://127.0.0.1:" + port + "/SidekickService.asmx";
                // HttpListener prefixes must end in "/".
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // A background thread does not keep the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public FileTransfer NewTransfer(string folder)
            {
                var proxy = new SidekickService21Wse { Url = Url };
                return new FileTransfer(proxy, new FileTransferSettings { AutoSetChunkSize = false, ChunkSize = 64, MaxRetries = 2 })
                {
                    RemoteFileName = "Table1.zip",
                    UserGUID = "session",
                    LocalSaveFolder = folder,
                    Update_Type = FileTransfer.Type.FULL_DOWNLOAD
                };
            }

            private void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once Dispose closes the listener, and that ends the loop.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    var request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    // The first element inside the SOAP Body names the called method.
                    XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].SelectSingleNode("*");
                    string result = Answer(call.LocalName, name => call[name, Ns].InnerText);
                    byte[] reply = Encoding.UTF8.GetBytes(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                        "<" + call.LocalName + "Response xmlns=\"" + Ns + "\"><" + call.LocalName + "Result>" + result + "</" + call.LocalName + "Result></" + call.LocalName + "Response>" +
                        "</soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            }

            private string Answer(string method, Func<string, string> argument)
            {
                switch (method)
                {
                    case "GetMaxRequestLength":
                        return "4";
                    case "GetFullUpdateFileSize":
                        return file.Length.ToString();
                    case "GetFullUpdateFileChunk":
                        Chunks++;
                        int offset = int.Parse(argument("offset"));
                        // The last chunk is cut to what is left. For example, with a 150-byte file
                        // at offset 128 and bufferSize 64, the length is 22.
                        int length = Math.Min(int.Parse(argument("bufferSize")), file.Length - offset);
                        return Convert.ToBase64String(file, offset, length);
                    case "GetFullUpdateFileHash":
                        // BitConverter.ToString gives uppercase hex pairs joined by dashes. "00"
                        // can never equal an MD5 written that way.
                        return hashOk ? BitConverter.ToString(MD5.Create().ComputeHash(file)) : "00";
                    case "UploadDiagnosticLogFileChunk":
                        // Truncating to each chunk's offset lets a shorter later upload replace an
                        // earlier one instead of leaving its tail behind.
                        Uploaded.SetLength(long.Parse(argument("offset")));
                        byte[] chunk = Convert.FromBase64String(argument("buffer"));
                        Uploaded.Write(chunk, 0, chunk.Length);
                        return "";
                    case "GetDiagnosticLogFileHash":
                        return BitConverter.ToString(MD5.Create().ComputeHash(Uploaded.ToArray()));
                    default:
                        // Any other call fails the request, so an unexpected call shows up as an
                        // error.
                        throw new NotSupportedException(method);
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
