/*
 * Runs a small HTTPS server on a loopback port that the OS picks. The constructor starts the
 * listener and a background thread. Serve accepts one client at a time, performs the TLS handshake
 * with the certificate and passes the stream to Handle. Handle reads one request, records it in
 * Requests, and writes the reply that the test's function returns, with Connection: close. Dispose
 * stops the listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace InvCollectors.Tests
{
    /// <summary>
    /// HTTPS server on 127.0.0.1 that plays the console: answers each SOAP request with the
    /// reply the test gives for its path and records what came in.
    /// </summary>
    sealed class SoapServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; Host reads the actual port back from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// A field initializer, so a missing or unreadable certificate file makes the constructor
        /// throw.
        /// </summary>
        readonly X509Certificate2 cert = new X509Certificate2(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "localhost.pfx"), "test");
        readonly Func<string, string, Tuple<int, string>> reply;
        readonly Thread thread;
        public readonly List<string> Requests = new List<string>();

        /// <summary>
        /// The program checks certificates in SpectreInventoryCollection.ValidateRemoteCertificate,
        /// which Mono cannot compile (it names the WPF certificate dialog). Under Mono the test
        /// server's certificate is accepted by Mono's own TLS settings instead, which Mono asks
        /// before the ServicePointManager callback.
        /// </summary>
        static SoapServer()
        {
            // Type.GetType returns null when Mono.Security cannot be loaded, so on other runtimes
            // the static constructor changes nothing.
            Type settings = Type.GetType("Mono.Security.Interface.MonoTlsSettings, Mono.Security");
            if (settings == null)
                return;
            object defaults = settings.GetProperty("DefaultSettings").GetValue(null);
            PropertyInfo callback = settings.GetProperty("RemoteCertificateValidationCallback");
            ParameterInfo[] args = callback.PropertyType.GetMethod("Invoke").GetParameters();
            // Builds a delegate of the callback property's own type through expression trees, so
            // the code needs no compile-time reference to it. For an Invoke with four parameters,
            // it makes four unused parameters and a body that is the constant true.
            callback.SetValue(defaults, Expression.Lambda(callback.PropertyType, Expression.Constant(true),
                args.Select(a => Expression.Parameter(a.ParameterType))).Compile());
        }

        /// <param name="reply">(path, request body) to (HTTP status, SOAP body).</param>
        public SoapServer(Func<string, string, Tuple<int, string>> reply)
        {
            this.reply = reply;
            // The listener must be started before Serve calls accept, and before Host reads
            // LocalEndpoint, which holds the chosen port only once the socket is bound.
            listener.Start();
            // The thread is a background thread, so a server that is never disposed does not keep
            // the test process running.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public string Host => "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

        public static string Envelope(string body) =>
            "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + body + "</s:Body></s:Envelope>";

        public static string Fault(string reason, string detail) => Envelope(
            "<s:Fault><faultcode>s:Server</faultcode><faultstring>" + reason + "</faultstring>" +
            (detail == null ? "" : "<detail><SpectreFault xmlns=\"http://pg.torritix.com/spectre/fault\"><details>" + detail + "</details></SpectreFault></detail>") +
            "</s:Fault>");

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; } // stopped
                try
                {
                    // Connections are served one after another on this thread, so a second client
                    // waits until the first reply has been written.
                    using (SslStream ssl = new SslStream(client.GetStream()))
                    {
                        ssl.AuthenticateAsServer(cert);
                        Handle(ssl);
                    }
                }
                catch (IOException) { } // client gave up on this connection
                finally { client.Close(); }
            }
        }

        void Handle(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            // The header is read one byte at a time up to the blank line, so no body bytes are
            // taken into it.
            while (!head.ToString().EndsWith("\r\n\r\n"))
                head.Append((char)stream.ReadByte());
            string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The request line has the form "POST /path HTTP/1.1", so its second token is the
            // path, for example "/OMEWebServices/WS.svc".
            string path = lines[0].Split(' ')[1];
            int length = 0;
            foreach (string line in lines)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(15).Trim());
            byte[] body = new byte[length];
            // Read can return fewer bytes than asked for, so the loop repeats until all length
            // bytes have arrived.
            for (int read = 0; read < length; )
                read += stream.Read(body, read, length - read);
            string request = Encoding.UTF8.GetString(body);
            // Tests read Requests from their own thread while this thread adds to it, hence the
            // lock.
            lock (Requests) Requests.Add(path + "\n" + request);

            Tuple<int, string> answer = reply(path, request);
            byte[] content = Encoding.UTF8.GetBytes(answer.Item2);
            // The status line carries the test's code with a placeholder reason phrase.
            // Content-Length plus Connection: close matches Serve closing the client after this
            // one reply.
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.Item1 + " X\r\nContent-Type: text/xml; charset=utf-8\r\n" +
                "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(header, 0, header.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            // Stopping the listener frees the port and makes the blocked AcceptTcpClient throw
            // SocketException, which ends Serve.
            listener.Stop();
        }
    }
}
