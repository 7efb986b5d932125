using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using App.Resources;

namespace PS3.PROXi.Http
{
    public sealed partial class HttpClient : Client
    {
        private StringDictionary headers;
        private string reqVerb;
        private string reqBody;
        private string reqProtocolVer;
        private string data;
        private LocalFile _file;
        private string requestedPath;
        private string requestedUrl;
        private UpdataLogMsg updataLog;


        private string localFolder = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory+"\\XML\\Index.xml");

        /// <summary>
        /// Forwards requested client url or file path.
        /// </summary>
        public string RequestedPath
        {
            get { return requestedPath; }
            set { requestedPath = value; }
        }
        /// <summary>
        /// Returns requested client url.
        /// </summary>
        public string RequestedURL
        {
            get { return requestedUrl; }
            set { requestedUrl = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ClientSocket">Client socket calling</param>
        /// <param name="Destroyer">Client destroy delegate</param>
        public HttpClient(Socket ClientSocket, DestroyDelegate Destroyer, UpdataLogMsg updataLogMsg)
            : base(ClientSocket, Destroyer)
        {
            reqBody = null;
            headers = null;
            reqProtocolVer = string.Empty;
            reqVerb = string.Empty;
            data = string.Empty;
            requestedPath = null;
            requestedUrl = null;
            _file = null;
            updataLog = updataLogMsg;
        }

        /// <summary>
        /// Checks whether the request headers, and for POST requests the body
        /// announced by Content-Length, have been received completely.
        /// </summary>
        private bool HeadersComplete(string Data)
        {
            if (Data.IndexOf("\r\n\r\n") != -1)
            {
                this.Headers = GetHeaders(Data); // populate object's header data with text sent by client

                //if request method is not post then request is over
                if (!this.ReqVerb.ToUpper().Equals("POST"))
                    return true;
                //if request method is post then obtain "Content-Length" value
                try
                {
                    int Len = int.Parse(this.Headers["Content-Length"]);
                    return (Data.Length >= (Data.IndexOf("\r\n\r\n") + 4 + Len));
                }
                catch
                {
                    this.SendErrorReply();
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses client header data received when HeadersComplete() true.
        /// </summary>
        /// <param name="Headers">Client header text.</param>
        private StringDictionary GetHeaders(string Headers)
        {
            StringDictionary Ret = new StringDictionary();

            int SepLoc, i;
            string[] Lines = Headers.Replace("\r\n", "\n").Split('\n');
            if (Lines.Length > 0)
            {
                if ((SepLoc = Lines[0].IndexOf(' ')) > 0)
                {
                    this.ReqVerb = Lines[0].Substring(0, SepLoc);
                    Lines[0] = Lines[0].Substring(SepLoc).Trim();
                }
                if ((SepLoc = Lines[0].LastIndexOf(' ')) > 0)
                {
                    this.ReqProtocolVer = Lines[0].Substring(SepLoc).Trim();
                    this.RequestedURL = Lines[0].Substring(0, SepLoc);
                }
                else
                {
                    this.RequestedURL = Lines[0];                       
                }
                if (RequestedURL.Length >= 7 && RequestedURL.Substring(0, 7).ToLower().Equals("http://"))
                {
                    if ((SepLoc = RequestedURL.IndexOf('/', 7)) != -1)
                    {
                        this.RequestedPath = RequestedURL.Substring(SepLoc);
                    }
                    else
                    {
                        this.RequestedPath = "/";
                    }
                }
                else
                {
                    this.RequestedPath = RequestedURL;
                }


                // For each element in the lines array
                //	Break into Name / Value
                //  Add to hashtable
                //  eg... Content-type: text/html 
                //       Dictionary <- "Content-type", "text/html"
                for (i = 1; i < Lines.Length; i++)
                {
                    if ((SepLoc = Lines[i].IndexOf(':')) > 0 && SepLoc < Lines[i].Length - 1)
                    {
                        try
                        {
                            Ret.Add(Lines[i].Substring(0, SepLoc), Lines[i].Substring(SepLoc + 1).Trim());
                        }
                        catch { }
                    }
                }
            }

            return Ret;
        }

        /// <summary>
        /// Determines the host and port of the destination server. If the request
        /// matches the redirect list a local file is sent to the client instead,
        /// otherwise a connection to the destination server is opened.
        /// 
        /// Examples of Request Line:
        /// 
        /// GET http://www.example.com/index.htm HTTP/1.1
        /// GET http://www.example.com:1042/search?q=some+programming+tips&safe=on HTTP/1.1
        /// CONNECT some.site.example:443 HTTP/1.1
        /// 
        /// The CONNECT request is sent to create an SSL connection to the desired host.
        /// If the desired server supports SSL connections on port 443 then the host will
        /// acknowledge the CONNECT request. At this stage the proxy should forward data
        /// from the client to the server, and vice versa, without caching anything.
        /// </summary>
        private void ResolveDestinationServer(string Data)
        {
            int Colon;
            string Host;
            int Port;
            IPEndPoint ep;
            try
            {
                this.Headers = GetHeaders(Data);
                if (Headers == null || !Headers.ContainsKey("Host"))
                {
                    this.SendErrorReply();
                    return;
                }

                if (ReqVerb.ToUpper().Equals(StringTable.GetString(1850234820)))
                {
                    if ((Colon = RequestedPath.IndexOf(":")) >= 0)
                    {
                        Host = RequestedPath.Substring(0, Colon);
                        if (RequestedPath.Length > Colon + 1)
                        {
                            Port = int.Parse(RequestedPath.Substring(Colon + 1));
                        }
                        else
                        {
                            Port = 443;
                        }
                    }
                    else
                    {
                        Host = RequestedPath;
                        Port = 443;
                    }
                }
                else
                {
                    if ((Colon = Headers["Host"].IndexOf(":")) > 0)
                    {
                        Host = Headers["Host"].Substring(0, Colon);
                        Port = int.Parse(Headers["Host"].Substring(Colon + 1));
                    }
                    else
                    {
                        Host = Headers["Host"];
                        Port = 80;
                    }
                    if (ReqVerb.ToUpper().Equals("POST"))
                    {
                        this.reqBody = Data.Substring(Data.IndexOf("\r\n\r\n") + 4);
                    }
                }

                try
                {
                    string requestUrl = RequestedURL;
                    File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + @"\List\downloadlog.txt", RequestedURL + System.Environment.NewLine);
                    string matchedEntry = string.Empty;
                    string fileNamePrefix = requestUrl.Substring(requestUrl.LastIndexOf("/") + 1);
                    string fileName = fileNamePrefix.ToUpper();
                    string[] redirectLines = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"\List\redirect.txt");
                    for (int fi = 0; fi < redirectLines.Length; fi++)
                    {
                        String line = redirectLines[fi];
                        if (fileName.ToUpper().Contains(line.ToUpper().Replace("*.", "")))
                        {
                            matchedEntry = line.ToUpper().Replace("*.", "");
                        }
                    }

                    string matchedTail = fileName.Substring(fileName.LastIndexOf(matchedEntry));
                    fileNamePrefix = fileNamePrefix.ToUpper().Replace(matchedTail.ToUpper(), "");
                    for (int fu = 0; fu < redirectLines.Length; fu++)
                    {
                        String line = redirectLines[fu];
                        if (fileNamePrefix.ToUpper().Contains(line.ToUpper()))
                        {
                            matchedEntry = line.ToUpper();
                        }
                        fileNamePrefix = fileNamePrefix.ToUpper().Replace(line.ToUpper(), "");
                    }

                    fileNamePrefix = fileNamePrefix.ToLower();
                    string baseFolder = localFolder;
                    if (!localFolder.EndsWith(GetFilePathFromUrl(RequestedURL)))
                    {
                        localFolder += GetFilePathFromUrl(RequestedURL);
                    }

                    string fullFilePath = localFolder + fileNamePrefix + matchedEntry;

                    if (System.IO.File.Exists(fullFilePath))
                    {
                        if (IsInsideFolder(baseFolder, fullFilePath) && System.IO.File.Exists(localFolder + StringTable.GetString(1850234675) + fileNamePrefix.ToLower() + matchedEntry.ToLower() + StringTable.GetString(1850234674)))
                        {
                            try
                            {
                                SendRedirectedFile(fullFilePath);
                                updataLog(RequestedURL, fullFilePath);
                            }
                            catch
                            {
                                this.SendErrorReply();
                            }
                        }
                        else
                        {
                            this.SendErrorReply();
                        }
                    }
                    else
                    {
                        bool endFlag = false;
                        for (int j = 0; j < redirectLines.Length; j++)
                        {
                            String line = redirectLines[j];

                            if (fullFilePath.ToUpper().Contains(line.ToUpper()))
                            {
                                endFlag = true;
                                try
                                {
                                    updataLog(StringTable.GetString(1850234673), string.Empty);
                                    bool filtered = false;
                                    foreach (string filterLine in File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"\List\filter.txt"))
                                    {
                                        if (requestUrl.Contains(filterLine))
                                        {
                                            filtered = true;
                                            break;
                                        }
                                    }
                                    if (!filtered)
                                    {
                                        File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + @"\List\redirectlog.txt", requestUrl + System.Environment.NewLine);
                                    }
                                    try
                                    {
                                        SendRedirectedFile(StringTable.GetString(1850234678) + matchedEntry);
                                        updataLog(RequestedURL, fullFilePath);
                                    }
                                    catch
                                    {
                                        this.SendErrorReply();
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                        }
                        if (endFlag == false)
                        {
                            updataLog(RequestedURL, string.Empty);
                            try
                            {
                                ep = new System.Net.IPEndPoint(System.Net.Dns.Resolve(Host).AddressList[0], Port);
                                this.RemoteSocket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                                if (Headers.ContainsKey("Connection") && Headers["Connection"].ToLower().Equals("keep-alive"))
                                    RemoteSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
                                RemoteSocket.BeginConnect(ep, new AsyncCallback(OnAfterConnect), this.RemoteSocket);
                            }
                            catch
                            {
                                this.SendErrorReply();
                            }
                        }
                    }
                }
                catch
                {
                    updataLog(RequestedURL, string.Empty);
                    try
                    {
                        ep = new System.Net.IPEndPoint(System.Net.Dns.Resolve(Host).AddressList[0], Port);
                        this.RemoteSocket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                        if (Headers.ContainsKey("Connection") && Headers["Connection"].ToLower().Equals("keep-alive"))
                            RemoteSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
                        RemoteSocket.BeginConnect(ep, new AsyncCallback(OnAfterConnect), this.RemoteSocket);
                    }
                    catch
                    {
                        this.SendErrorReply();
                    }
                }
            }
            catch
            {
                this.SendErrorReply();
            }
        }


        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (string.IsNullOrEmpty(folder) || folder.EndsWith("\\") || folder.EndsWith("/"))
            {
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public string GetFilePathFromUrl(string url)
        {
            string uri = url.Replace("http://", "");
            string firstDiv = uri.Substring(uri.IndexOf("/") + 1);
            string lastDiv = firstDiv.Substring(firstDiv.LastIndexOf("/") + 1);
            string remnant = firstDiv.Substring(0, firstDiv.Length - lastDiv.Length).Replace("/", "\\");
            return remnant.ToUpper();
        }       


        /// <summary>
        /// Sets a header value, replacing the value of any header with the same name.
        /// </summary>
        private void SetHeader(string Name, string Value)
        {
            bool found = false;
            string[] Names = new string[Headers.Count];
            Headers.Keys.CopyTo(Names, 0);

            foreach (string n in Names)
            {
                if (n.ToLower().Equals(Name.ToLower()))
                {
                    Headers[n] = Value;
                    found = true;
                }
            }

            if (!found)
                Headers.Add(Name, Value);
        }

        /// <summary>
        /// Builds the request sent to the destination server: the request line, the received
        /// headers, the blank line and, for POST, the body.
        /// </summary>
        private string BuildRequestHeaders()
        {
            string Ret = ReqVerb + " " + RequestedPath + " " + ReqProtocolVer + "\r\n";
            foreach (string Name in Headers.Keys)
                Ret += Name + ": " + Headers[Name] + "\r\n";
            Ret += "\r\n";
            if (reqBody != null)
                Ret += reqBody;
            return Ret;
        }

        private void SendErrorReply()
        {
            string Hdr = StringTable.GetString(1850234660);
            try
            {
                ClientSocket.BeginSend(Encoding.ASCII.GetBytes(Hdr), 0, Hdr.Length, SocketFlags.None, new AsyncCallback(OnFileAfterClientSent), ClientSocket);
            }
            catch { Dispose(); }
        }

        /// <summary>
        /// Fired when the connection with requested web server is made.
        /// </summary>
        private void OnAfterConnect(IAsyncResult ar)
        {
            try
            {
                RemoteSocket.EndConnect(ar);
                string Hdr;
                if (this.ReqVerb.ToUpper().Equals(StringTable.GetString(1850234820)))
                {
                    Hdr = ReqProtocolVer + StringTable.GetString(1850234683);
                    ClientSocket.BeginSend(Encoding.ASCII.GetBytes(Hdr), 0, Hdr.Length, SocketFlags.None, new AsyncCallback(OnAfterClientSent), ClientSocket);
                }
                else
                {
                    Hdr = BuildRequestHeaders();
                    RemoteSocket.BeginSend(Encoding.ASCII.GetBytes(Hdr), 0, Hdr.Length, SocketFlags.None, new AsyncCallback(OnAfterServerSent), RemoteSocket);
                }
            }
            catch
            {
                this.Dispose();
            }
        }
        private void OnFileAfterClientSent(IAsyncResult ar)
        {
            try
            {
                ClientSocket.EndSend(ar);
            }
            catch { }
            Dispose();
        }
        private void OnFileAfterSent(IAsyncResult ar)
        {
            try
            {
                if (_file.FileStream.Position >= _file.FileStream.Length)
                {
                    this._file.FileStream.Close();
                    this.ClientSocket.EndSend(ar);
                    this.Dispose();
                    return;
                }
                byte[] buffer = new byte[4096];
                int read = _file.FileStream.Read(buffer, 0, buffer.Length);
                ClientSocket.BeginSend(buffer, 0, read, SocketFlags.None, new AsyncCallback(OnFileAfterSent), ClientSocket);
            }
            catch
            {
                this.Dispose();
                this._file.FileStream.Close();
            }
        }
        /// <summary>
        /// Fired when the client socket data is sent.
        /// </summary>
        private void OnAfterClientSent(IAsyncResult ar)
        {
            try
            {
                if (this.ClientSocket.EndSend(ar) == -1)
                {
                    this.Dispose();
                    return;
                }
                StartRelay();
            }
            catch
            {
                Dispose();
            }
        }
    
        private void OnAfterServerSent(IAsyncResult ar)
        {
            try
            {
                if (this.RemoteSocket.EndSend(ar) == -1)
                {
                    this.Dispose();
                    return;
                }
                StartRelay();
            }
            catch { Dispose(); }
        }

        /// <summary>
        /// Fired when data has been received from the client.
        /// </summary>
        private void OnAfterClientReceive(IAsyncResult ar)
        {
            int Recv;
            try
            {
                Recv = ClientSocket.EndReceive(ar);

            }
            catch
            {
                Recv = -1;
            }
            if (Recv <= 0)
            {
                Dispose();
                return;
            }
            Data += Encoding.ASCII.GetString(Buffer, 0, Recv);
            if (HeadersComplete(Data))
            {
                ResolveDestinationServer(Data);
                return;
            }
            try
            {
                ClientSocket.BeginReceive(Buffer, 0, Buffer.Length, SocketFlags.None, new AsyncCallback(OnAfterClientReceive), ClientSocket);
            }
            catch { Dispose(); }
        }
      


        public override string ToString()
        {
            return ToString(false);
        }
        public string ToString(bool WithUrl)
        {
            string S;
            try
            {
                if (this.RemoteSocket != null && this.RemoteSocket.RemoteEndPoint != null)
                {
                    S = "; C:" + ((IPEndPoint)ClientSocket.RemoteEndPoint).Address.ToString() + ";S:" + ((IPEndPoint)RemoteSocket.RemoteEndPoint).Address.ToString() + ":" + ((IPEndPoint)RemoteSocket.RemoteEndPoint).Port.ToString();
                }
                else
                {
                    S = "^C:" + ((IPEndPoint)ClientSocket.RemoteEndPoint).Address.ToString();
                }
                if (Headers != null && Headers.ContainsKey("Host") && this.RequestedPath != null)
                {
                    S = S + "; H:" + Headers["Host"] + this.RequestedPath;
                }
            }
            catch
            {
                S = "Debug info unavailable.";
            }
            return S;
        }

        private StringDictionary Headers
        {
            get { return headers; }
            set { headers = value; }
        }

        /// <summary>
        /// Request data received from client.
        /// </summary>
        private string Data
        {
            get { return data; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                data = value;
            }
        }

        /// <summary>
        /// Returns the request type verb sent from client - POST or GET.
        /// </summary>
        private string ReqVerb
        {
            get { return reqVerb; }
            set { reqVerb = value; }
        }

        private string ReqProtocolVer
        {
            get { return reqProtocolVer; }
            set { reqProtocolVer = value; }
        }

        private void SendRedirectedFile(string path)
        {
            _file = new LocalFile(path);

            string hdr = "HTTP/1.1 200 Not Modified\r\n";
            hdr += "Date: {0}\r\n";
            hdr += "Content-Type: application/txt\r\n";
            hdr += "Content-Length: {1}\r\n";
            hdr += "Last-Modified: {2}\r\n";
            hdr += "Connection: keep-alive \r\n";
            hdr += "Expires: {0} \r\n";
            hdr += "Keep-Alive: timeout=30, max=100\r\n\r\n";
            hdr = string.Format(hdr, DateTime.Now, _file.Filesize, _file.LastModified);
            try
            {
                ClientSocket.BeginSend(Encoding.ASCII.GetBytes(hdr), 0, hdr.Length, SocketFlags.None, new AsyncCallback(OnFileAfterSent), ClientSocket);
            }
            catch { Dispose(); }
        }
        /// <summary>
        /// Starts receiving the request from the client.
        /// </summary>
        public override void StartHandshake()
        {
            try
            {
                ClientSocket.BeginReceive(Buffer, 0, Buffer.Length, SocketFlags.None, new AsyncCallback(OnAfterClientReceive), ClientSocket);
            }
            catch { Dispose(); }
        }
     }
}
