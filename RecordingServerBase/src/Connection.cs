using GalaSoft.MvvmLight.Messaging;
using RecordingServerBase.EventArguments;
using RecordingServerBase.Messages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using TcpLib;

namespace RecordingServerBase
{
    /// <summary>
    /// Represents a connection to the RecordingServer
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Delegate for receiving error messages.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds the message.</param>
        public delegate void ErrorEventHander(object sender, ErrorEventArgs e);

        /// <summary>
        /// Delegate for receiving connection state change informations.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds the connection state.</param>
        public delegate void ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e);

        /// <summary>
        /// Delegate for receiving a response after a start recording command.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void StartRecordingResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for receiving a response after a stop recording command.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void StopRecordingResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for receiving a response after a stop all recordings command.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void StopAllRecordingsResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for receiving a get log response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetLogResponse(object sender, LogEventArgs e);

        /// <summary>
        /// Delegate for receiving a get log detail response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetLogDetailResponse(object sender, LogDetailEventArgs e);

        /// <summary>
        /// Delegate for receiving a clear log response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void ClearLogResponse(object sender, ResponseEventArgs e);

        /// <summary>
        /// Delegate for receiving get version response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetVersionResponse(object sender, VersionEventArgs e);

        /// <summary>
        /// Delegate for receiving set log level response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void SetLogLevelResponse(object sender, ResponseEventArgs e);

        /// <summary>
        /// Delegate for receiving mount drives response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void MountDrivesResponse(object sender, ResponseEventArgs e);

        /// <summary>
        /// Delegate for getting a recorder by IP response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetRecorderByIPResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for getting a recorder by GUID response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetRecorderByGUIDResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for getting the recording status of devices.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetRecordingStatusResponse(object sender, RecorderEventArgs e);

        /// <summary>
        /// Delegate for getting the recorder count.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void GetRecorderCountResponse(object sender, RecorderCountEventArgs e);

        /// <summary>
        /// Delegate for send report response.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void SendReportResponse(object sender, ResponseEventArgs e);

        /// <summary>
        /// Delegate for video edit response
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">This parameter holds additional information.</param>
        public delegate void VideoEditResponse(object sender, VideoEditEventArgs e);

        public delegate void LogMessage(object sender, LogMessageArgs e);

        /// <summary>
        /// Gets or sets the sender GUID.
        /// </summary>
        /// <value>The sender GUID.</value>
        public Guid SenderGuid
        {
            get
            {
                // The sender GUID is held on the Command class, not on this instance. Setting it
                // on one Connection therefore changes the GUID in every command built afterwards,
                // by any instance.
                return Command.SenderGuid;
            }
            set
            {
                Command.SenderGuid = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the instance is connected to the server.
        /// </summary>
        /// <value>
        ///  <see langword="true" /> if the instance is connected; otherwise, <see langword="false" />.
        /// </value>
        public bool IsConnected
        {
            get
            {
                // This is false before Connect and after Disconnect, when the connection is null.
                return _connection != null ? _connection.IsConnected : false;
            }
        }

        /// <summary>
        /// Gets the server ip address to which the instance is connected.
        /// </summary>
        /// <value>The server ip address.</value>
        public IPAddress ServerIPAddress
        {
            get
            {
                IPAddress ipAddr;

                if (_connection == null)
                {
                    if (OnLogMessage != null)
                        OnLogMessage(this, new LogMessageArgs(new NullReferenceException("Get_ServerIPAddress connection object is null "), LogLevelType.Error));

                    return IPAddress.None;
                }

                // The null check repeats the one above and always passes at this point. The
                // address comes from TcpLib as a string and may fail to parse.
                if (_connection != null && IPAddress.TryParse(_connection.RemoteIPAddress, out ipAddr))
                    return ipAddr;

                // An unparsable address is logged and IPAddress.None is returned. Callers
                // therefore never receive null.
                if (OnLogMessage != null)
                    OnLogMessage(this ,
                        new LogMessageArgs(new Exception(String.Format("Get_ServerIPAddress error. Connection object {0}, IP: {1}.",
                            _connection, _connection.RemoteIPAddress)), LogLevelType.Error));

                return IPAddress.None;
            }
        }

        /// <summary>
        /// Occurs when error messages arrives.
        /// </summary>
        public event ErrorEventHander OnError;

        /// <summary>
        /// Occurs when the connection state changed.
        /// </summary>
        public event ConnectionStateChanged OnConnectionStateChanged;

        /// <summary>
        /// Occurs when a response after a start recording command arrives.
        /// </summary>
        public event StartRecordingResponse OnStartResponse;

        /// <summary>
        /// Occurs when a response after a stop recording command arrives.
        /// </summary>
        public event StopRecordingResponse OnStopResponse;

        /// <summary>
        /// Occurs when a response after a stop all recordings command arrives.
        /// </summary>
        public event StopAllRecordingsResponse OnStopAllResponse;

        /// <summary>
        /// Occurs when a response after a get log command arrives.
        /// </summary>
        public event GetLogResponse OnGetLogResponse;

        /// <summary>
        /// Occurs when a response after a get log detail command arrives.
        /// </summary>
        public event GetLogDetailResponse OnGetLogDetailResponse;

        /// <summary>
        /// Occurs when a response after a clear log command arrives.
        /// </summary>
        public event ClearLogResponse OnClearLogResponse;

        /// <summary>
        /// Occurs when a response after a get version command arrives.
        /// </summary>
        public event GetVersionResponse OnGetVersionResponse;

        /// <summary>
        /// Occurs when a response after a set log level command arrives.
        /// </summary>
        public event SetLogLevelResponse OnSetLogLevelResponse;

        /// <summary>
        /// Occurs when a response after a mount drives command arrives.
        /// </summary>
        public event MountDrivesResponse OnMountDrivesResponse;

        /// <summary>
        /// Occurs when a response after a get recorder by IP command arrives.
        /// </summary>
        public event GetRecorderByIPResponse OnGetRecorderByIPResponse;

        /// <summary>
        /// Occurs when a response after a get recorder by GUID command arrives.
        /// </summary>
        public event GetRecorderByGUIDResponse OnGetRecorderByGUIDResponse;

        /// <summary>
        /// Occurs when a response containing the recording status arrives.
        /// </summary>
        public event GetRecordingStatusResponse OnGetRecordingStatusResponse;

        /// <summary>
        /// Occurs when a response after a get recording count command arrives.
        /// </summary>
        public event GetRecorderCountResponse OnGetRecorderCountResponse;

        /// <summary>
        /// Occurs when a response after a send report command arrives.
        /// </summary>
        public event SendReportResponse OnSendReportResponse;

        /// <summary>
        /// Occurs when a response for a video edit command arrives.
        /// </summary>
        public event VideoEditResponse OnVideoEditResponse;

        /// <summary>
        /// Passes on log messages.
        /// </summary>
        public event LogMessage OnLogMessage;

        /// <summary>
        /// The tcp connection.
        /// </summary>
        private TcpConnection _connection;

        private readonly UTF8Encoding _encoding = new UTF8Encoding();

        private readonly ResponeParser _parser = new ResponeParser();

        /// <summary>
        /// Connects to the RecordingServer.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="port">The port.</param>
        public void Connect(string ip, int port)
        {
            // Any earlier connection, also one still connecting or dropped, is closed and unhooked
            // first, so that two sockets never raise events into this instance.
            Disconnect();

            // The two numbers are passed as they stand to TcpLib. The 4-byte Header array is the
            // frame header that the library reads and writes around each packet, so every payload
            // sent or received is one complete XML document.
            _connection = new TcpConnection(0, 4)
            {
                Header = new byte[4]
            };
            _connection.OnConnectionStateChanged += OnConnectionStateChangedEvent;
            _connection.OnError += OnConnectionError;
            _connection.OnPacketReceived += OnPacketReceived;
            _connection.Connect(ip, port);
        }

        /// <summary>
        /// Disconnects from the RecordingServer.
        /// </summary>
        public void Disconnect()
        {
            // A connection that is not connected (yet or any more) is torn down as well, so it
            // raises nothing into this instance later.
            if (_connection == null)
            {
                return;
            }

            // The handlers are removed before Close, so any state change or error raised during
            // Close does not reach this instance's subscribers.
            _connection.OnConnectionStateChanged -= OnConnectionStateChangedEvent;
            _connection.OnError -= OnConnectionError;
            _connection.OnPacketReceived -= OnPacketReceived;
            _connection.Close();
            _connection = null;
        }

        /// <summary>
        /// Starts recordings for the specified cameras.
        /// </summary>
        /// <param name="cameras">The cameras.</param>
        /// <param name="driveMounts"></param>
        /// <param name="timeStamp">The time stamp</param>
        public void StartRecording(List<Camera> cameras, List<DriveMount> driveMounts = null, int timeStamp = 0)
        {
            // Subscribers are told through the MVVM Light messenger before the send is attempted.
            // The message is broadcast even when SendCommand then fails for lack of a connection.
            Messenger.Default.Send(new CommandMessage(CommandType.Start, cameras, driveMounts, timeStamp));
            SendCommand(Command.CreateCommand(CommandType.Start, cameras, driveMounts, timeStamp), CommandType.Start);
        }

        /// <summary>
        /// Stops recording for the specified recorders.
        /// </summary>
        /// <param name="recorder">The recorder.</param>
        public void StopRecording(List<RecorderEntry> recorder = null)
        {
            var cameras = new List<Camera>();

            if (recorder != null)
            {
                foreach (var r in recorder)
                {
                    // Only RecorderID is copied into each Camera. The other fields are left at
                    // their defaults for the Stop command.
                    var cam = new Camera { RecorderID = r.RecorderID };
                    cameras.Add(cam);
                }
            }

            // This runs with an empty camera list when recorder is null or empty. When
            // CreateCommand returns null, the method returns without sending a message and without
            // raising OnError, unlike the other commands.
            var command = Command.CreateCommand(CommandType.Stop, cameras);

            if (command == null)
                return;

            // The message for Stop is sent only after the command was built successfully. This
            // differs from StartRecording, which broadcasts first.
            Messenger.Default.Send(new CommandMessage(CommandType.Stop, cameras));

            SendCommand(command, CommandType.Stop);
        }

        /// <summary>
        /// Stopss all recordings.
        /// </summary>
        public void StopAllRecordings()
        {
            Messenger.Default.Send(new CommandMessage(CommandType.StopAll));
            SendCommand(Command.CreateCommand(CommandType.StopAll), CommandType.StopAll);
        }

        /// <summary>
        /// Requests the log.
        /// </summary>
        public void GetLog()
        {
            SendCommand(Command.CreateCommand(CommandType.GetLog), CommandType.GetLog);
        }


        /// <summary>
        /// Request the log details
        /// </summary>
        public void GetLogDetail()
        {
            SendCommand(Command.CreateCommand(CommandType.GetLogDetail), CommandType.GetLogDetail);
        }

        /// <summary>
        /// Clears the recording log.
        /// </summary>
        public void ClearLog()
        {
            SendCommand(Command.CreateCommand(CommandType.ClearLog), CommandType.ClearLog);
        }

        /// <summary>
        /// Requests the version.
        /// </summary>
        public void GetVersion()
        {
            SendCommand(Command.CreateCommand(CommandType.GetVersion), CommandType.GetVersion);
        }

        /// <summary>
        /// Sets the log level.
        /// </summary>
        /// <param name="logLevel">The log level.</param>
        public void SetLogLevel(LogLevelType logLevel)
        {
            // The level is passed through Command.LogLevel rather than as an argument to
            // CreateCommand. It stays set there for all later commands.
            Command.LogLevel = logLevel;
            SendCommand(Command.CreateCommand(CommandType.SetLogLevel), CommandType.SetLogLevel);
        }

        /// <summary>
        /// Sends mount drive command to recording server
        /// </summary>
        /// <param name="driveMounts"></param>
        public void MountDrives(List<DriveMount> driveMounts)
        {
            SendCommand(Command.CreateCommand(CommandType.MountDrives, null, driveMounts), CommandType.MountDrives);
        }

        /// <summary>
        /// Gets a recorder by IP.
        /// </summary>
        public void GetRecorderByIP()
        {
            SendCommand(Command.CreateCommand(CommandType.GetRecorderByIP), CommandType.GetRecorderByIP);
        }

        /// <summary>
        /// Gets a recorder by GUID.
        /// </summary>
        public void GetRecorderByGUID()
        {
            SendCommand(Command.CreateCommand(CommandType.GetRecorderByGUID), CommandType.GetRecorderByGUID);
        }

        /// <summary>
        /// Gets the recorder count.
        /// </summary>
        public void GetRecorderCount(bool allCameras = false)
        {
            // The AllCameras attribute is added to the root after the command is built. When the
            // document has no root element, the command is sent without it.
            XDocument command = Command.CreateCommand(CommandType.GetRecorderCount);
            if (command.Root != null)
            {
                command.Root.Add(new XAttribute("AllCameras", allCameras));
            }
            SendCommand(command, CommandType.GetRecorderCount);
        }

        /// <summary>
        /// Sends the report.
        /// </summary>
        public void SendReport()
        {
            SendCommand(Command.CreateCommand(CommandType.SendReport), CommandType.SendReport);
        }

        /// <summary>
        /// Gets the recording status.
        /// </summary>
        /// <param name="allCameras">If <see langword="true" /> it checks all cameras else only the aktive ones are checked.</param>
        public void GetRecordingStatus(bool allCameras = false)
        {
            XDocument command = Command.CreateCommand(CommandType.GetRecordingStatus);
            if (command.Root != null)
            {
                command.Root.Add(new XAttribute("AllCameras", allCameras));
            }
            SendCommand(command, CommandType.GetRecordingStatus);
        }

        /// <summary>
        /// Send the videoedit command
        /// </summary>
        /// <param name="jobs">List of jobs</param>
        public void VideoEdit(List<VideoEditJob> jobs, bool sendStatusMessages, int videoEditId)
        {
            // The positional arguments stand for no cameras, no drive mounts and a time stamp of
            // 0. Only the job list is filled in for this command.
            XDocument command = Command.CreateCommand(CommandType.VideoEdit, null, null, 0, jobs);
            
            if(command.Root != null)
            {
                // Both attributes go on the root element next to whatever CreateCommand wrote.
                // Booleans are written by XAttribute as "true" or "false".
                command.Root.Add(new XAttribute("SendStatusMessages", sendStatusMessages));
                command.Root.Add(new XAttribute("VideoEditID", videoEditId));
            }

            SendCommand(command, CommandType.VideoEdit);
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="type">The type.</param>
        private void SendCommand(XDocument command, CommandType type)
        {
            // This covers a null command and a missing or closed connection alike. In each case
            // OnError is raised with the command type and nothing is sent, so callers never see an
            // exception from these methods.
            if (command != null && _connection != null && _connection.IsConnected)
            {
                // The document is serialised without indentation and encoded as UTF-8 without a
                // BOM. It is sent as a single packet.
                _connection.SendPacket(_encoding.GetBytes(command.ToString(SaveOptions.DisableFormatting)));
            }
            else
            {
                if (OnError != null)
                {
                    OnError(this, new ErrorEventArgs(string.Format("unable to send command {0}", type), true));
                }
            }
        }

        /// <summary>
        /// Called when a packet was received.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TcpLib.PacketReceivedEventArgs"/> instance containing the event data.</param>
        private void OnPacketReceived(object sender, PacketReceivedEventArgs e)
        {
            try
            {
                // The whole packet is decoded as UTF-8. This relies on the header framing to
                // deliver exactly one reply per event.
                string xml = _encoding.GetString(e.Data, 0, e.Data.Length);

                XDocument doc;
                // The reader settings ignore any DTD and set no resolver, so a reply cannot pull
                // in external entities or expand declared ones. Replies go through this path, not
                // through XDocument.Parse on the raw string.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    doc = XDocument.Load(reader);
                }

                // Documents without a root element or without a Type attribute are dropped without
                // notice; OnError is not raised for them.
                if (doc.Root == null)
                    return;

                var typeAttribute = doc.Root.Attribute("Type");

                if (typeAttribute == null)
                {
                    return;
                }

                string xmlType = typeAttribute.Value;

                // Names that map to a type with no case here fall through the switch and are
                // ignored. When nobody subscribes to the matching event, the reply is not parsed
                // at all.
                switch (Command.CommandTypeByName(xmlType))
                {
                    case CommandType.Start:
                        if (OnStartResponse != null)
                        {
                            OnStartResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.Start));
                        }

                        break;

                    case CommandType.Stop:
                        if (OnStopResponse != null)
                        {
                            OnStopResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.Stop));
                        }

                        break;

                    case CommandType.StopAll:
                        if (OnStopAllResponse != null)
                        {
                            OnStopAllResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.StopAll));
                        }

                        break;

                    case CommandType.GetLog:
                        if (OnGetLogResponse != null)
                        {
                            OnGetLogResponse(this, this._parser.CreateGetLogEventArgs(doc));
                        }

                        break;

                    case CommandType.GetLogDetail:
                        if (OnGetLogDetailResponse != null)
                        {
                            OnGetLogDetailResponse(this, _parser.CreateGetLogDetailEventArgs(doc));
                        }
                        break;

                    case CommandType.ClearLog:
                        if (OnClearLogResponse != null)
                        {
                            OnClearLogResponse(this, this._parser.CreateResponseEventArgs(doc, CommandType.ClearLog));
                        }

                        break;

                    case CommandType.GetVersion:
                        if (OnGetVersionResponse != null)
                        {
                            OnGetVersionResponse(this, this._parser.CreateGetVersionEventArgs(doc));
                        }

                        break;

                    case CommandType.SetLogLevel:
                        if (OnSetLogLevelResponse != null)
                        {
                            OnSetLogLevelResponse(this, this._parser.CreateResponseEventArgs(doc, CommandType.SetLogLevel));
                        }

                        break;

                    case CommandType.MountDrives:
                        if (OnMountDrivesResponse != null)
                        {
                            OnMountDrivesResponse(this, this._parser.CreateResponseEventArgs(doc, CommandType.MountDrives));
                        }

                        break;

                    case CommandType.GetRecorderByIP:
                        if (OnGetRecorderByIPResponse != null)
                        {
                            OnGetRecorderByIPResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.GetRecorderByIP));
                        }

                        break;

                    case CommandType.GetRecorderByGUID:
                        if (OnGetRecorderByGUIDResponse != null)
                        {
                            OnGetRecorderByGUIDResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.GetRecorderByGUID));
                        }

                        break;

                    case CommandType.GetRecorderCount:
                        if (OnGetRecorderCountResponse != null)
                        {
                            OnGetRecorderCountResponse(this, this._parser.CreateRecorderCountEventArgs(doc));
                        }

                        break;

                    case CommandType.SendReport:
                        if (OnSendReportResponse != null)
                        {
                            OnSendReportResponse(this, this._parser.CreateResponseEventArgs(doc, CommandType.SendReport));
                        }

                        break;

                    case CommandType.GetRecordingStatus:
                        if (OnGetRecordingStatusResponse != null)
                        {
                            OnGetRecordingStatusResponse(this, this._parser.CreateRecorderEventArgs(doc, CommandType.GetRecordingStatus));
                        }

                        break;

                    case CommandType.VideoEdit:
                        if (OnVideoEditResponse != null)
                        {
                            OnVideoEditResponse(this, this._parser.CreateVideoEditEventArgs(doc, CommandType.VideoEdit));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                if (OnError != null)
                {
                    OnError(this, new ErrorEventArgs(ex.ToString(), true));
                }
            }
        }

        /// <summary>
        /// Called when a tcp error occured.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TcpLib.ErrorEventArgs"/> instance containing the event data.</param>
        private void OnConnectionError(object sender, TcpLib.ErrorEventArgs e)
        {
            if (OnError != null)
            {
                // The TCP error is passed on with its screen flag and its user-friendly text.
                // Packet and send errors, by contrast, always set the flag to true.
                OnError(this, new ErrorEventArgs(e.TcpError.ToString(), e.PrintErrorOnScreen, e.UserFriendlyMessage));
            }
        }

        /// <summary>
        /// Called when the connection state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TcpLib.ConnectionStateChangeEventArgs"/> instance containing the event data.</param>
        private void OnConnectionStateChangedEvent(object sender, TcpLib.ConnectionStateChangeEventArgs e)
        {
            if (e.State == ConnectionStates.Connected)
            {
                // Packets are only delivered after AutoReceive is switched on. It is set when the
                // state becomes Connected, because OnPacketReceived will never fire before that.
                _connection.AutoReceive = true;
            }

            if (OnConnectionStateChanged != null)
            {
                // The TcpLib connection is passed through as sender, not this instance. This
                // differs from every other event in the class.
                OnConnectionStateChanged(sender, new ConnectionStateChangedEventArgs(e.State, e.Exception));
            }
        }
    }
}
