/*
 * Remote keeps one TCP connection for the dome-control protocol, in a mode the constructor picks:
 * given an address, it acts as a client and a timer retries the connection every five seconds;
 * without one, it acts as a server that accepts one client at a time once StartListening is
 * called. After a connection opens, a receive loop runs on a pool thread, cuts incoming bytes into
 * fixed-size records and raises CommandReceived for each one. When that loop ends, StoppedReceive
 * calls Disconnect, which either re-arms the timer or starts a new accept. _lockNetWorkStream
 * guards the shared stream and client between these threads.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DomeControl
{
    public class Remote : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// The current connection; each connect or accept replaces it, and Disconnect sets it to
        /// null.
        /// </summary>
        private TcpClient _client;
        /// <summary>
        /// Set only in client mode; Disconnect and StartListening test it to choose between
        /// reconnecting and listening.
        /// </summary>
        private IPEndPoint _endPoint;
        private TcpListener _listener;
        private NetworkStream _networkStream;
        /// <summary>
        /// _listening is true while an accept is pending, so Listen never starts a second one;
        /// _listen is the caller's request, set by StartListening and cleared by StopListening.
        /// </summary>
        private bool _listening;
        private bool _listen;
        private bool _isConnected;
        private Timer _connectTimer;
        private object _lockNetWorkStream = new object();
        private object _lockConnect = new object();
        /// <summary>
        /// Holds received bytes that have not been parsed yet; parsed records are removed from its
        /// front.
        /// </summary>
        private byte[] _readBuffer = new byte[8192];

        #endregion

        #region Public Properties

        public bool IsConnected
        {
            get { return _isConnected; }
        }

        #endregion

        #region Public Events

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event CommandEventHandler CommandReceived;

        public delegate void CommandEventHandler(object sender, CommandEventArgs e);

        #endregion

        #region Constructor

        /// <summary>
        /// The timer's due time of 0 queues the first connect attempt on a pool thread at once, so
        /// Connected can fire from that thread soon after construction.
        /// </summary>
        public Remote(IPAddress ip, int port)
        {
            if (ip != null)
            {
                _endPoint = new IPEndPoint(ip, port);
                _connectTimer = new Timer(ConnectTimerTick, null, 0, 5000);
                return;
            }

            // Server mode listens on all interfaces but accepts nothing until StartListening is
            // called.
            _listener = new TcpListener(IPAddress.Any, port);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// These raisers run on whichever thread triggers them: the timer thread, a receive pool
        /// thread or the accept callback.
        /// </summary>
        protected void OnConnected()
        {
            if (Connected != null)
            {
                Connected(this, new EventArgs());
            }
        }

        protected void OnDisconnected()
        {
            if (Disconnected != null)
            {
                Disconnected(this, new EventArgs());
            }
        }

        protected void OnCommandReceived(Command cmd)
        {
            if (CommandReceived != null)
            {
                CommandReceived(this, new CommandEventArgs(cmd));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters: disposing the timer stops reconnects, and StopListening makes the
        /// Listen call inside Disconnect return early. The Disconnect response is sent while the
        /// stream still exists, and only then is the stream torn down.
        /// </summary>
        public void Close()
        {
            if (_connectTimer != null)
            {
                _connectTimer.Dispose();
            }
            StopListening();
            SendResponse(ResponseId.Disconnect);
            Disconnect();
        }

        public void Disconnect()
        {
            // Disconnected is raised only when the flag was set, so a later call, such as
            // StoppedReceive after Close, does not raise it again.
            if (_isConnected)
            {
                OnDisconnected();
            }
            _isConnected = false;

            lock (_lockNetWorkStream)
            {
                if (_networkStream != null)
                {
                    _networkStream.Close();
                }
                if (_client != null)
                {
                    _client.Close();
                }
                _networkStream = null;
                _client = null;
            }

            // In server mode, a new accept starts here; Listen returns at once if StopListening
            // has cleared _listen.
            if (_endPoint == null)
            {
                Listen();
                return;
            }

            try
            {
                // Due time 0 makes the reconnect attempt start at once. After Close has disposed
                // the timer, Change throws, and the empty catch absorbs that.
                _connectTimer.Change(0, 5000);
            }
            catch
            {
            }
        }

        public void StartListening()
        {
            // Has no effect in client mode.
            if (_endPoint == null)
            {
                _listen = true;
                Listen();
            }
        }

        public void StopListening()
        {
            // Stopping the listener cancels a pending accept. Its callback then finds _listening
            // false and returns without calling EndAcceptTcpClient.
            _listen = false;
            if (_listener != null)
            {
                _listening = false;
                _listener.Stop();
            }
        }

        /// <summary>
        /// Writes without taking _lockNetWorkStream, and drops a text whose built response carries
        /// no data. Write errors are swallowed.
        /// </summary>
        public void SendTextMessage(string s)
        {
            if (_networkStream != null)
            {
                try
                {
                    Response response = DomeControlProtocol.CreateTextResponse(s);
                    if (response.dataLength > 0)
                    {
                        byte[] data = DomeControlProtocol.ResponseToByteArray(response);
                        _networkStream.Write(data, 0, data.Length);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void SendResponse(ResponseId id)
        {
            SendResponse(id, 0, null);
        }

        public void SendResponse(ResponseId id, int parameter)
        {
            SendResponse(id, parameter, null);
        }

        /// <summary>
        /// The payload may be null; the shorter overloads pass 0 and null.
        /// </summary>
        public void SendResponse(ResponseId id, int parameter, byte[] payload)
        {
            if (_networkStream != null)
            {
                try
                {
                    Response response = DomeControlProtocol.CreateResponse(id, parameter, payload);
                    byte[] data = DomeControlProtocol.ResponseToByteArray(response);
                    _networkStream.Write(data, 0, data.Length);
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            Close();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on a timer thread every five seconds while the connection is down.
        /// </summary>
        private void ConnectTimerTick(object sender)
        {
            // A tick that comes while an earlier one is still connecting leaves it alone.
            if (!Monitor.TryEnter(_lockConnect))
            {
                return;
            }

            try
            {
                if (!_isConnected)
                {
                    _client = new TcpClient();
                    // Connect blocks until it succeeds or throws. On failure the catch closes the
                    // half-made client, and the next tick tries again.
                    _client.Connect(_endPoint);

                    lock (_lockNetWorkStream)
                    {
                        _networkStream = _client.GetStream();
                        if (_networkStream == null)
                        {
                            throw new Exception("Unable to open network stream");
                        }

                        _isConnected = true;
                        ThreadStart receive = StartReceive;
                        // BeginInvoke runs the receive loop on a pool thread and calls
                        // StoppedReceive when the loop returns or throws.
                        receive.BeginInvoke(StoppedReceive, receive);

                        // The timer is paused while connected; Disconnect restarts it.
                        _connectTimer.Change(-1, -1);
                        OnConnected();
                    }
                }
            }
            catch
            {
                if (_client != null)
                {
                    _client.Close();
                }
                _client = null;
            }
            finally
            {
                Monitor.Exit(_lockConnect);
            }
        }

        /// <summary>
        /// Only a SocketException is swallowed here; any other exception reaches EndInvoke in
        /// StoppedReceive and is written to the trace.
        /// </summary>
        private void StartReceive()
        {
            int bytesInBuffer = 0;

            try
            {
                while (_isConnected)
                {
                    byte[] peekBuffer = new byte[1];
                    // The peek blocks until data arrives or the peer closes. A result of 0 means
                    // an orderly close, which ends the loop and so leads to Disconnect.
                    int peeked = _client.Client.Receive(peekBuffer, SocketFlags.Peek);
                    if (peeked == 0)
                    {
                        break;
                    }

                    lock (_lockNetWorkStream)
                    {
                        if (_networkStream.DataAvailable)
                        {
                            if (bytesInBuffer == 0)
                            {
                                // An empty buffer is filled from index 0. Later reads append at
                                // most 1024 bytes, and never past the 8192-byte end.
                                bytesInBuffer = _networkStream.Read(_readBuffer, 0, _readBuffer.Length);
                            }
                            else
                            {
                                byte[] chunk = new byte[1024];
                                int count = Math.Min(chunk.Length, _readBuffer.Length - bytesInBuffer);
                                int read = _networkStream.Read(chunk, 0, count);
                                Array.Copy(chunk, 0, _readBuffer, bytesInBuffer, read);
                                bytesInBuffer += read;
                            }

                            // Each pass decodes the record at the front, then shifts the rest into
                            // a fresh buffer. With two and a half records buffered, two commands
                            // are raised and half a record stays at the front for the next read to
                            // complete.
                            while (bytesInBuffer >= Response.StructSize)
                            {
                                Command cmd = DomeControlProtocol.CommandFromByteArray(_readBuffer);
                                OnCommandReceived(cmd);

                                bytesInBuffer -= Response.StructSize;
                                if (bytesInBuffer > 0)
                                {
                                    byte[] remaining = new byte[8192];
                                    Array.Copy(_readBuffer, Response.StructSize, remaining, 0, bytesInBuffer);
                                    _readBuffer = remaining;
                                }
                            }
                        }
                    }
                }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// EndInvoke rethrows any exception the loop ended with. Disconnect runs either way, so
        /// every ended receive brings a reconnect or a new accept.
        /// </summary>
        private void StoppedReceive(IAsyncResult iar)
        {
            ThreadStart receive = (ThreadStart)iar.AsyncState;
            try
            {
                receive.EndInvoke(iar);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            Disconnect();
        }

        private void ListenerCallback(IAsyncResult iar)
        {
            // A cancelled accept, after StopListening, arrives here with _listening already false.
            if (!_listening)
            {
                return;
            }

            // The accept has ended, so Listen may start the next one, also for a connection whose
            // receive ends before this callback does.
            _listening = false;
            try
            {
                if (_listen)
                {
                    TcpListener listener = (TcpListener)iar.AsyncState;
                    // The AsyncState is the listener that Listen passed to BeginAcceptTcpClient.
                    _client = listener.EndAcceptTcpClient(iar);
                    if (_client != null)
                    {
                        lock (_lockNetWorkStream)
                        {
                            _networkStream = _client.GetStream();
                            if (_networkStream == null)
                            {
                                throw new Exception("Unable to open network stream");
                            }

                            _isConnected = true;
                            ThreadStart receive = StartReceive;
                            receive.BeginInvoke(StoppedReceive, receive);
                        }

                        // Raised outside the lock, so handlers can send responses, which do not
                        // take the lock.
                        OnConnected();
                    }
                }
            }
            catch (Exception ex)
            {
                // This runs on a pool thread, where an exception would end the program.
                Disconnect();
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Starts one accept only when none is pending and no client is connected. The listener is
        /// started again each time.
        /// </summary>
        private void Listen()
        {
            if (!_listen)
            {
                return;
            }

            try
            {
                if (!_listening && !_isConnected)
                {
                    _listening = true;
                    _listener.Start();
                    _listener.BeginAcceptTcpClient(ListenerCallback, _listener);
                }
            }
            catch (Exception ex)
            {
                // A failure here stops listening and is passed on to the caller, which may be
                // StartListening, Disconnect or ListenerCallback.
                StopListening();
                throw ex;
            }
        }

        #endregion
    }
}
