// Stand-in for TcpLib, the TCP client library that RecordingServerBase.Connection uses; that
// library is served by no registry. A real TCP client: every packet goes out and comes in behind a
// header of Header.Length bytes that holds the payload length (little-endian).
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace TcpLib
{
    public enum ConnectionStates
    {
        Connecting,
        Connected,
        Disconnected
    }

    public class ConnectionStateChangeEventArgs : EventArgs
    {
        public ConnectionStates State { get; set; }

        public Exception Exception { get; set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public Exception TcpError { get; set; }

        public bool PrintErrorOnScreen { get; set; }

        public string UserFriendlyMessage { get; set; }
    }

    public class PacketReceivedEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
    }

    public class TcpConnection
    {
        private readonly object _sendLock = new object();
        private TcpClient _client;
        private NetworkStream _stream;
        private bool _autoReceive;

        /// <param name="id">Number of this connection, for the caller's own use.</param>
        /// <param name="headerSize">Length of the frame header when Header is not set.</param>
        public TcpConnection(int id, int headerSize)
        {
            Id = id;
            Header = new byte[headerSize];
        }

        public event EventHandler<ConnectionStateChangeEventArgs> OnConnectionStateChanged;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<PacketReceivedEventArgs> OnPacketReceived;

        public int Id { get; private set; }

        public byte[] Header { get; set; }

        public bool IsConnected
        {
            get { return _client != null && _client.Connected; }
        }

        public string RemoteIPAddress { get; private set; }

        /// <summary>
        /// Switching it on starts the thread that reads packets.
        /// </summary>
        public bool AutoReceive
        {
            get { return _autoReceive; }
            set
            {
                bool start = value && !_autoReceive && IsConnected;
                _autoReceive = value;
                if (start)
                {
                    new Thread(ReceiveLoop) { IsBackground = true }.Start(_stream);
                }
            }
        }

        /// <summary>
        /// Connects in the background; the outcome comes as a state change (and an error).
        /// </summary>
        public void Connect(string ip, int port)
        {
            RemoteIPAddress = ip;
            RaiseState(ConnectionStates.Connecting, null);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                var client = new TcpClient();
                try
                {
                    client.Connect(ip, port);
                    _client = client;
                    _stream = client.GetStream();
                    RaiseState(ConnectionStates.Connected, null);
                }
                catch (Exception ex)
                {
                    client.Close();
                    Fail(ex, "Unable to connect to " + ip + ":" + port);
                }
            });
        }

        public void Close()
        {
            TcpClient client = _client;
            _client = null;
            _autoReceive = false;
            if (client != null)
            {
                client.Close();
                RaiseState(ConnectionStates.Disconnected, null);
            }
        }

        public void SendPacket(byte[] data)
        {
            try
            {
                byte[] frame = new byte[Header.Length + data.Length];
                byte[] length = BitConverter.GetBytes(data.Length);
                Array.Copy(length, frame, Math.Min(length.Length, Header.Length));
                Array.Copy(data, 0, frame, Header.Length, data.Length);
                lock (_sendLock)
                {
                    _stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception ex)
            {
                Fail(ex, "Unable to send");
            }
        }

        private void ReceiveLoop(object state)
        {
            var stream = (NetworkStream)state;
            try
            {
                while (_autoReceive)
                {
                    byte[] header = ReadExactly(stream, Header.Length);
                    byte[] data = ReadExactly(stream, BitConverter.ToInt32(header, 0));
                    OnPacketReceived?.Invoke(this, new PacketReceivedEventArgs { Data = data });
                }
            }
            catch (Exception ex)
            {
                if (_client != null)
                {
                    Fail(ex, "Connection lost");
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new EndOfStreamException("closed by the remote side");
                }
                read += n;
            }
            return buffer;
        }

        private void Fail(Exception ex, string message)
        {
            OnError?.Invoke(this, new ErrorEventArgs { TcpError = ex, PrintErrorOnScreen = true, UserFriendlyMessage = message });
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
            RaiseState(ConnectionStates.Disconnected, ex);
        }

        private void RaiseState(ConnectionStates state, Exception ex)
        {
            OnConnectionStateChanged?.Invoke(this, new ConnectionStateChangeEventArgs { State = state, Exception = ex });
        }
    }
}
