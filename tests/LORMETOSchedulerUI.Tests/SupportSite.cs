/*
 * The listener takes a free loopback port. A background thread accepts connections and starts a
 * further thread for each one. Every connection serves exactly one request: after a CONNECT it is
 * answered with 200 and switched to TLS with the test certificate, and the inner request is read
 * from the decrypted stream. The request is mapped to a file name, recorded in Requests, and
 * answered with that file or with 404, and then the connection closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace LORMETOSchedulerUI.Tests
{
    /// <summary>
    /// A proxy on 127.0.0.1 that plays the support site (and its download site): every request
    /// that comes through it, HTTPS (CONNECT) or HTTP, is answered from the SupportSite folder.
    /// A request's file is its path, followed by the model, file or Service Tag it asks for
    /// (support/downloads/v2/downloadlist/pe-r740); 404 when there is none.
    /// </summary>
    sealed class SupportSite : IDisposable
    {
        private static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupportSite");
        /// <summary>
        /// Port 0 lets the operating system choose a free port; ProxyAddress reads the port back
        /// after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly X509Certificate2 _cert = new X509Certificate2(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "localhost.pfx"), "test");
        /// <summary>
        /// Handler threads add to this list under lock(Requests), because several connections can
        /// be served at once.
        /// </summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>
        /// A static constructor runs once, and the callback is process-wide, so every later HTTPS
        /// request in the test run accepts any certificate.
        /// </summary>
        static SupportSite()
        {
            // The test certificate is for localhost, not for the site's names.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true;
        }

        public SupportSite()
        {
            _listener.Start();
            // A background thread does not keep the process alive while it is blocked in
            // AcceptTcpClient.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string ProxyAddress
        {
            get { return "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending AcceptTcpClient throw, which ends Serve
            // through its catch blocks.
            _listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                // client is declared inside the loop, so each lambda captures its own connection.
                new Thread(() => Handle(client)) { IsBackground = true }.Start();
            }
        }

        private void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    // The request line splits into the method, the target and the version. The
                    // target is host:port for CONNECT, an absolute URI for a plain proxied
                    // request, and a path inside the tunnel.
                    string[] request = ReadHead(stream).Split(' ');
                    if (request[0] == "CONNECT")
                    {
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(_cert);
                        stream = ssl;
                        request = ReadHead(stream).Split(' ');
                    }
                    Answer(stream, new Uri(new Uri("http://site/"), request[1]));
                    stream.Flush();
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        private void Answer(Stream stream, Uri url)
        {
            var query = new Dictionary<string, string>();
            foreach (string pair in url.Query.TrimStart('?').Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                query[parts[0]] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
            string id;
            // The first key present wins, in the order pc, fid, svctags. Example:
            // downloadlist?pc=pe-r740 is recorded as support/downloads/v2/downloadlist/pe-r740.
            if (!query.TryGetValue("pc", out id) && !query.TryGetValue("fid", out id))
                query.TryGetValue("svctags", out id);
            // The leading '/' is trimmed so that Path.Combine does not treat the name as rooted
            // and discard Root.
            string name = Uri.UnescapeDataString(url.AbsolutePath).TrimStart('/') + (id == null ? string.Empty : "/" + id);
            lock (Requests)
            {
                Requests.Add(name);
            }
            string path = Path.Combine(Root, name);
            if (!File.Exists(path))
            {
                Write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                return;
            }
            byte[] body = File.ReadAllBytes(path);
            // The whole file is loaded so that Content-Length carries its exact byte count;
            // Connection: close ends the exchange after the body.
            Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The request line; the headers after it are read and dropped.
        /// </summary>
        private static string ReadHead(Stream stream)
        {
            // Reading one byte at a time stops exactly at the blank line, so bytes that follow,
            // such as the client's TLS handshake after CONNECT, stay in the stream for the next
            // reader.
            var head = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
                    break;
            }
            string text = head.ToString();
            int end = text.IndexOf("\r\n", StringComparison.Ordinal);
            return end < 0 ? text : text.Substring(0, end);
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
