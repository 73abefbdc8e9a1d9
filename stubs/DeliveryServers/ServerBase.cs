// Stand-in for the servers dictation delivery sends to: the common part of the SMTP and FTP
// stand-ins, a listener on this machine (localhost) that serves each connection on its own thread
// with line commands, and keeps what it receives in its folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeliveryServers
{
    public abstract class ServerBase : IDisposable
    {
        private readonly TcpListener _listener;

        protected ServerBase(string folder, int port)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();
            new Thread(acceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>The folder the received mails or files are kept in.</summary>
        public string Folder { get; }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void acceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    using (client)
                    using (NetworkStream stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.UTF8);
                        var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
                        try { serve(reader, writer); }
                        catch (IOException) { }
                    }
                });
            }
        }

        /// <summary>Answers the commands of one connection until it ends.</summary>
        protected abstract void serve(StreamReader reader, StreamWriter writer);

        /// <summary>The verb of a command line, in capitals, and its argument.</summary>
        protected static string split(string line, out string argument)
        {
            int space = line.IndexOf(' ');
            argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            return (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
        }
    }
}
