/*
 * Runs the proxy's HttpListener on loopback against a TcpListener that plays the origin server.
 * Serve accepts one origin connection on a task, records the request and sends scripted reply
 * parts; Send writes a raw request to the proxy, reads one message back and requires the proxy to
 * close afterwards. The constructor rewrites the redirect and filter lists and deletes both logs,
 * so every test starts alike. The assembly attribute turns off parallel runs, since lists, logs,
 * the current directory and settings are shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App.Resources;
using PS3.PROXi.Http;
using HttpListener = PS3.PROXi.Http.HttpListener;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    public class ProxyTests : IDisposable
    {
        private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory + "/";
        private readonly string local = Path.Combine(Path.GetTempPath(), "proxy-" + Guid.NewGuid().ToString("N"));
        private readonly List<string[]> logged = new List<string[]>();
        private readonly TcpListener origin = new TcpListener(IPAddress.Loopback, 0);
        private readonly HttpListener proxy;
        private readonly int proxyPort = FreePort();

        public ProxyTests()
        {
            Directory.CreateDirectory(local);
            Environment.CurrentDirectory = local;
            // Requests matching *.ext or named game.bin are looked up locally; the /skip/ request
            // below is answered but left out of redirectlog.txt.
            File.WriteAllText(Base + "List/redirect.txt", "*.ext\ngame.bin\n");
            File.WriteAllText(Base + "List/filter.txt", "skip\n");
            foreach (string log in new[] { "List/downloadlog.txt", "List/redirectlog.txt" })
                File.Delete(Base + log);
            origin.Start();
            proxy = new HttpListener(IPAddress.Loopback, proxyPort, false, true, false,
                (url, extra) => { lock (logged) logged.Add(new[] { url, extra }); });
            proxy.Start();
        }

        public void Dispose()
        {
            proxy.Dispose();
            origin.Stop();
        }

        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private string Url(string path)
        {
            return "http://127.0.0.1:" + ((IPEndPoint)origin.LocalEndpoint).Port + path;
        }

        /// <summary>Reads headers and the Content-Length body, or up to the close.</summary>
        private static string ReadMessage(Socket s)
        {
            // A reply that never completes fails with a SocketException after 5 s instead of
            // hanging.
            s.ReceiveTimeout = 5000;
            StringBuilder text = new StringBuilder();
            byte[] buf = new byte[4096];
            int n;
            while ((n = s.Receive(buf)) > 0)
            {
                text.Append(Encoding.ASCII.GetString(buf, 0, n));
                string t = text.ToString();
                int end = t.IndexOf("\r\n\r\n");
                if (end < 0) continue;
                // A missing Content-Length leaves len at 0, so reading stops at the end of the
                // headers; Substring(15) skips 'Content-Length:'.
                int len = 0;
                foreach (string line in t.Substring(0, end).Split('\n'))
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        len = int.Parse(line.Substring(15).Trim());
                // For the 200 reply ending in 'hello', end is 34, so reading stops once 34 + 4 + 5
                // = 43 characters are in.
                if (t.Length >= end + 4 + len) break;
            }
            return text.ToString();
        }

        /// <summary>The origin answers one connection with the given parts, 200 ms apart.</summary>
        private Task<string> Serve(params string[] parts)
        {
            return Task.Run(() =>
            {
                using (Socket s = origin.AcceptSocket())
                {
                    string request = ReadMessage(s);
                    foreach (string part in parts)
                    {
                        s.Send(Encoding.ASCII.GetBytes(part));
                        // The pause lets each part reach the proxy apart from the next.
                        Thread.Sleep(200);
                    }
                    return request;
                }
            });
        }

        /// <summary>Sends the request through the proxy and reads the answer; the proxy must then close.</summary>
        private string Send(string request)
        {
            using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                s.Connect(IPAddress.Loopback, proxyPort);
                s.Send(Encoding.ASCII.GetBytes(request));
                string answer = ReadMessage(s);
                // A zero-byte receive means the proxy closed the connection; a connection still
                // open would time out and throw.
                Assert.Equal(0, s.Receive(new byte[1]));
                return answer;
            }
        }

        private string Get(string path)
        {
            // The request line carries the absolute url, as a proxy receives it, plus the Host
            // header the proxy needs.
            return Send("GET " + Url(path) + " HTTP/1.1\r\nHost: 127.0.0.1:" + ((IPEndPoint)origin.LocalEndpoint).Port + "\r\n\r\n");
        }

        [Fact]
        public void GetIsForwardedAndLogged()
        {
            Task<string> seen = Serve("HTTP/1.1 200 OK\r\nContent-Length: 5\r\n\r\nhello");
            string answer = Get("/page.html?q=1");
            // The origin receives the path form of the url, the download log the full url, and the
            // callback an empty second string.
            Assert.StartsWith("GET /page.html?q=1 HTTP/1.1\r\n", seen.Result);
            Assert.EndsWith("\r\n\r\nhello", answer);
            Assert.Equal(Url("/page.html?q=1"), File.ReadAllLines(Base + "List/downloadlog.txt")[0]);
            Assert.Equal(new[] { Url("/page.html?q=1"), "" }, logged[0]);
        }

        [Fact]
        public void PostBodyReachesOrigin()
        {
            Task<string> seen = Serve("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n");
            Send("POST " + Url("/form") + " HTTP/1.1\r\nHost: 127.0.0.1:" + ((IPEndPoint)origin.LocalEndpoint).Port + "\r\nContent-Length: 7\r\n\r\na=1&b=2");
            Assert.StartsWith("POST /form HTTP/1.1\r\n", seen.Result);
            Assert.EndsWith("\r\n\r\na=1&b=2", seen.Result);
        }

        [Fact]
        public void AnswerInPartsIsRelayedWhole()
        {
            // Content-Length 10 covers 'first' plus '-last', sent 200 ms apart.
            Serve("HTTP/1.1 200 OK\r\nContent-Length: 10\r\n\r\nfirst", "-last");
            Assert.EndsWith("\r\n\r\nfirst-last", Get("/page.html"));
        }

        [Fact]
        public void RequestWithoutHostIsClosed()
        {
            // Without a Host header the proxy closes without a reply, so ReadMessage returns an
            // empty string.
            Assert.Equal("", Send("GET " + Url("/page.html") + " HTTP/1.1\r\n\r\n"));
        }

        [Fact]
        public void ListedFileIsAnsweredFromItsLocalCopy()
        {
            // The shipped Index.xml names ./files/ of the current folder. The code upper-cases the
            // folder and the extension of the copy, and lower-cases the extension in the second
            // path that it checks.
            Directory.CreateDirectory(local + "/files/DIR");
            File.WriteAllText(local + "/files/DIR/game.EXT", "local bytes");
            // The second, empty file is named from string table entries around the lower-case
            // name; the copy is served only when it exists too, as the other.EXT request shows.
            File.WriteAllText(local + "/files/DIR/" + StringTable.GetString(1850234675) + "game.ext" + StringTable.GetString(1850234674), "");
            string answer = Get("/dir/game.ext");
            Assert.StartsWith("HTTP/1.1 200", answer);
            Assert.EndsWith("\r\n\r\nlocal bytes", answer);
            // The proxy logs the request after it starts sending, so the log may come after the close.
            SpinWait.SpinUntil(() => { lock (logged) return logged.Count > 0; }, 5000);
            Assert.Equal(Url("/dir/game.ext"), logged[0][0]);
            // The callback's second string is the path of the served copy, and a served copy is
            // not written to redirectlog.txt.
            Assert.Equal("local bytes", File.ReadAllText(logged[0][1]));
            Assert.False(File.Exists(Base + "List/redirectlog.txt"));
            File.WriteAllText(local + "/files/DIR/other.EXT", "no second file");
            Assert.Equal("", Get("/dir/other.ext"));
        }

        [Fact]
        public void ListedFileWithoutLocalCopyIsLoggedUnlessFiltered()
        {
            // With no copy under Index.xml's folder, the fallback path below answers the request.
            File.WriteAllText(StringTable.GetString(1850234678) + "GAME.BIN", "fallback");
            Assert.EndsWith("fallback", Get("/skip/game.bin"));
            Assert.EndsWith("fallback", Get("/dir/game.bin"));
            // Both requests get the fallback, but only the one without skip in its url is logged.
            Assert.Equal(new[] { Url("/dir/game.bin") }, File.ReadAllLines(Base + "List/redirectlog.txt"));
        }
    }
}
