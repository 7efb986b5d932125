using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace PS3.PROXi.Http
{
    /// <summary>
    /// Listens on an address and port, and hands each accepted connection to a new HttpClient.
    /// </summary>
    public sealed class HttpListener : IDisposable
    {
        private IPAddress address;
        private int port;
        private UpdataLogMsg updataLog;
        private Socket listenSocket;
        private List<Client> clients = new List<Client>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="simulate">Passed by the form; not used.</param>
        /// <param name="log">Passed by the form; not used.</param>
        /// <param name="debug">Passed by the form; not used.</param>
        /// <param name="updataLog">Called by each client for each request.</param>
        public HttpListener(IPAddress address, int port, bool simulate, bool log, bool debug, UpdataLogMsg updataLog)
        {
            this.address = address;
            this.port = port;
            this.updataLog = updataLog;
        }

        /// <summary>
        /// Binds to address:port and starts accepting connections.
        /// </summary>
        public void Start()
        {
            listenSocket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            listenSocket.Bind(new IPEndPoint(address, port));
            listenSocket.Listen(50);
            listenSocket.BeginAccept(new AsyncCallback(OnAccept), listenSocket);
        }

        private void OnAccept(IAsyncResult ar)
        {
            Socket listener = (Socket)ar.AsyncState;
            Socket accepted;
            try
            {
                accepted = listener.EndAccept(ar);
            }
            catch
            {
                return; // closed by Dispose
            }
            HttpClient client = new HttpClient(accepted, new DestroyDelegate(RemoveClient), updataLog);
            lock (clients)
                clients.Add(client);
            client.StartHandshake();
            try
            {
                listener.BeginAccept(new AsyncCallback(OnAccept), listener);
            }
            catch { }
        }

        private void RemoveClient(Client client)
        {
            lock (clients)
                clients.Remove(client);
        }

        /// <summary>
        /// Stops listening and disposes the clients still open.
        /// </summary>
        public void Dispose()
        {
            if (listenSocket != null)
                listenSocket.Close();
            Client[] open;
            lock (clients)
                open = clients.ToArray();
            foreach (Client client in open)
                client.Dispose();
        }
    }
}
