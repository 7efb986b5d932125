using System;
using System.Net.Sockets;
using System.Threading;

namespace PS3.PROXi.Http
{
    /// <summary>
    /// A connection accepted by the listener, and the connection it opens to the destination server.
    /// </summary>
    public abstract class Client : IDisposable
    {
        private Socket clientSocket;
        private Socket remoteSocket;
        private DestroyDelegate destroyer;
        private byte[] buffer = new byte[4096];
        private byte[] remoteBuffer = new byte[4096];
        private int disposed;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ClientSocket">Client socket calling</param>
        /// <param name="Destroyer">Called once when the client is disposed</param>
        public Client(Socket ClientSocket, DestroyDelegate Destroyer)
        {
            clientSocket = ClientSocket;
            destroyer = Destroyer;
        }

        public Socket ClientSocket
        {
            get { return clientSocket; }
        }

        public Socket RemoteSocket
        {
            get { return remoteSocket; }
            set { remoteSocket = value; }
        }

        /// <summary>
        /// Receive buffer of the client socket.
        /// </summary>
        protected byte[] Buffer
        {
            get { return buffer; }
        }

        public abstract void StartHandshake();

        /// <summary>
        /// Relays data both ways between the client and the remote server until either side closes.
        /// </summary>
        public void StartRelay()
        {
            Relay(ClientSocket, RemoteSocket, buffer);
            Relay(RemoteSocket, ClientSocket, remoteBuffer);
        }

        private void Relay(Socket From, Socket To, byte[] Buf)
        {
            try
            {
                From.BeginReceive(Buf, 0, Buf.Length, SocketFlags.None, delegate(IAsyncResult ar)
                {
                    try
                    {
                        int Recv = From.EndReceive(ar);
                        if (Recv > 0)
                        {
                            To.Send(Buf, 0, Recv, SocketFlags.None);
                            Relay(From, To, Buf);
                            return;
                        }
                    }
                    catch { }
                    Dispose();
                }, From);
            }
            catch { Dispose(); }
        }

        /// <summary>
        /// Closes both sockets and tells the destroyer, once.
        /// </summary>
        public void Dispose()
        {
            if (Interlocked.Exchange(ref disposed, 1) == 1)
                return;
            try { ClientSocket.Shutdown(SocketShutdown.Both); } catch { }
            try { ClientSocket.Close(); } catch { }
            if (RemoteSocket != null)
            {
                try { RemoteSocket.Shutdown(SocketShutdown.Both); } catch { }
                try { RemoteSocket.Close(); } catch { }
            }
            if (destroyer != null)
                destroyer(this);
        }
    }
}
