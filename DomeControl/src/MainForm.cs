/*
 * Builds the camera grid, the remote-control listener and one connection per recording server from
 * Configuration.Instance, and tears them down on reconfiguration or close. StartAll creates, lays
 * out and starts the views, opens the listener and connects each server; StopAll undoes these
 * steps. Remote commands go to every connection, and the servers' start and stop replies update a
 * per-connection list of running recorders, the views' REC marks and the remote side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BoschAutoDome;
using CameraInterface;
using CameraView;
using RecordingServerBase;
using RecordingServerBase.EventArguments;
using RecordingServerBase.Resource;

namespace DomeControl
{
    /// <summary>
    /// The main window: the grid of camera views, the remote-control link and one connection to
    /// each recording server. F2 opens the configuration editor.
    /// </summary>
    public class MainForm : Form
    {
        public const string DEFAULT_CONFIG = "DomeControl.ini";
        public const Keys CONFIG_EDITOR_KEY = Keys.F2;

        private readonly string _configPath;
        /// <summary>
        /// One identity for the whole run, given to every connection, including those rebuilt after
        /// the editor closes.
        /// </summary>
        private readonly Guid _senderGuid = Guid.NewGuid();
        private readonly CameraViewControl _cameraView = new CameraViewControl();
        private readonly List<CameraViewBase> _views = new List<CameraViewBase>();
        private readonly List<Connection> _connections = new List<Connection>();
        /// <summary>
        /// Per connection, the recorders the server reported as started and not yet stopped; it is
        /// locked on itself because the reply handlers change it.
        /// </summary>
        private readonly Dictionary<Connection, List<RecorderEntry>> _recorders = new Dictionary<Connection, List<RecorderEntry>>();
        /// <summary>
        /// Null between StopAll and StartAll; the handlers test it before sending.
        /// </summary>
        private Remote _remote;

        /// <summary>
        /// Loads the INI file args[0], else DomeControl.ini beside the program, and starts.
        /// </summary>
        public MainForm(string[] args)
        {
            // A path given on the command line wins; otherwise the file beside the executable is
            // used, not one in the working directory.
            _configPath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEFAULT_CONFIG);
            Text = "DomeControl";
            ClientSize = new Size(1280, 720);
            _cameraView.Dock = DockStyle.Fill;
            _cameraView.KeyDown += CameraViewKeyDown;
            Controls.Add(_cameraView);

            Configuration.Instance.Load(_configPath);
            StartAll();
        }

        public CameraViewControl CameraView
        {
            get { return _cameraView; }
        }

        /// <summary>
        /// Opens the configuration editor; after OK the window follows the new settings, after
        /// Cancel the settings are read again from the file.
        /// </summary>
        public void OpenConfigEditor()
        {
            DialogResult result;
            using (var editor = new ConfigEditorForm(_configPath, Application.ProductVersion))
            {
                result = editor.ShowDialog(this);
            }
            // Reloaded on both outcomes so the settings in memory match the file; only OK rebuilds
            // the grid and links, so after Cancel the running setup keeps its old settings.
            Configuration.Instance.Load(_configPath);
            if (result == DialogResult.OK)
            {
                // StopAll must run first: StartAll appends to _views and _connections, so without
                // it the old views and connections would stay beside the new ones.
                StopAll();
                StartAll();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            StopAll();
            base.OnFormClosed(e);
        }

        private void StartAll()
        {
            Configuration config = Configuration.Instance;
            _cameraView.HeightPercentage3Cameras = config.HeightPercentage3Camers;
            _cameraView.HeightPercentage5Cameras = config.HeightPercentage5Camers;
            _cameraView.CameraIndexVisible = (CameraViewControl.OverlayVisible)config.ShowCameraIndex;

            // 3 cameras as 1 + 2 and 5 as 2 + 3, so the smaller row gets the height percentage.
            _views.AddRange(config.Cameras.Where(c => c.Show).Select(CreateView));
            // Row count: none for no views, one for 1 or 2, two for 3 to 6, otherwise the
            // rounded-up square root, e.g. 10 views give ceil(3.16) = 4 rows.
            int rows = _views.Count == 0 ? 0 : _views.Count <= 2 ? 1 : _views.Count <= 6 ? 2 : (int)Math.Ceiling(Math.Sqrt(_views.Count));
            for (int r = 0, taken = 0; r < rows; r++)
            {
                // Integer division leaves the remainder to the last rows, e.g. 10 views in 4 rows
                // give 10/4 = 2, 8/3 = 2, 6/2 = 3, 3/1 = 3.
                int count = (_views.Count - taken) / (rows - r);
                _cameraView.AddRow(_views.Skip(taken).Take(count).ToArray());
                taken += count;
            }
            foreach (CameraViewBase view in _views)
            {
                view.Start();
            }
            ActiveControl = _cameraView;

            _remote = new Remote(config.RemoteServerIP, config.ListeningPort);
            _remote.CommandReceived += RemoteCommandReceived;
            // A listener that fails to start is only logged; the server connections still come up,
            // and _remote stays set, so the handlers still call it.
            try
            {
                _remote.StartListening();
            }
            catch (Exception ex)
            {
                Logger.Add("MainForm", "StartAll", ex.ToString(), LogLevelType.Error);
            }

            foreach (RecordingServer server in config.RecordingServers)
            {
                // Each server gets its own Connection; its position in _connections later serves
                // as the server ID for configuration lookups, so the list keeps the order of
                // config.RecordingServers.
                var connection = new Connection { SenderGuid = _senderGuid };
                connection.OnError += ConnectionError;
                connection.OnStartResponse += ConnectionStartResponse;
                connection.OnStopResponse += ConnectionStopResponse;
                _connections.Add(connection);
                _recorders[connection] = new List<RecorderEntry>();
                // Connect is called after the handlers are attached and the recorder list exists,
                // so an early reply or error finds both.
                connection.Connect(server.IP.ToString(), server.Port);
            }
        }

        private void StopAll()
        {
            _cameraView.Clear();
            foreach (CameraViewBase view in _views)
            {
                view.Dispose();
            }
            _views.Clear();

            if (_remote != null)
            {
                _remote.CommandReceived -= RemoteCommandReceived;
                _remote.Close();
                _remote = null;
            }

            foreach (Connection connection in _connections)
            {
                connection.OnError -= ConnectionError;
                connection.OnStartResponse -= ConnectionStartResponse;
                connection.OnStopResponse -= ConnectionStopResponse;
                connection.Disconnect();
            }
            _connections.Clear();
            _recorders.Clear();
        }

        private CameraViewBase CreateView(Camera camera)
        {
            Configuration config = Configuration.Instance;
            CameraViewBase view;
            if (camera.RecordingType == RecordingTypeEnum.AutoDome)
            {
                // Only AutoDome and its alias names get the dedicated view, with width and height
                // taken from the resolution; every other type uses the base view with an RTSP
                // address.
                view = new CameraViewAutoDome(Convert.ToString(camera.IP), camera.Username, camera.Password, Camera.GetWidthFromResolutionEnum(camera.Resolution),
                    Camera.GetHeightFromResolutionEnum(camera.Resolution), camera.FPS, camera.StreamIndex, camera.BoschPTZEnabled);
            }
            else
            {
                view = new CameraViewBase("rtsp://" + camera.GetRecordingUrl, camera.Username, camera.Password, camera.StreamIndex);
            }
            // Index is the number shown on screen, shifted by the configured offset, while Tag
            // keeps the raw camera ID that ShowRecording matches against recorder CameraIDs.
            view.Index = camera.ID + config.CameraIDOffset;
            view.Tag = camera.ID;
            view.NoSignalImage = config.NoSignalImage;
            return view;
        }

        private void CameraViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == CONFIG_EDITOR_KEY)
            {
                OpenConfigEditor();
            }
        }

        #region Remote control and recording

        private void RemoteCommandReceived(object sender, CommandEventArgs e)
        {
            Configuration config = Configuration.Instance;
            // Loops over a copy of the list; each connection's index in the list is its recording
            // server ID.
            foreach (Connection connection in _connections.ToArray())
            {
                int serverID = _connections.IndexOf(connection);
                switch (e.Command.id)
                {
                    case CommandId.StartRecording:
                        // A server with no cameras assigned gets no start; the command parameter,
                        // the start time stamp, is passed on.
                        if (config.RecordingServerHasCamers(serverID))
                        {
                            connection.StartRecording(config.GetCamerasByRecordingServerID(serverID), config.GetDriveMountsByRecordingServerID(serverID), e.Command.parameter);
                        }
                        break;
                    case CommandId.StopRecording:
                        List<RecorderEntry> recorders;
                        // Stop sends a copy of the recorders this program saw started on that
                        // server, taken under the lock because replies change the list.
                        lock (_recorders)
                        {
                            recorders = _recorders[connection].ToList();
                        }
                        connection.StopRecording(recorders);
                        break;
                }
            }
        }

        private void ConnectionStartResponse(object sender, RecorderEventArgs e)
        {
            // A failed reply only forwards its message to the remote side; the recorder list and
            // REC marks stay as they were.
            if (!e.Success)
            {
                SendText(e.Message);
                return;
            }
            lock (_recorders)
            {
                _recorders[(Connection)sender].AddRange(e.Recorders);
            }
            ShowRecording(e.Recorders, true);
            if (_remote != null)
            {
                // The count covers only this server's reply, so several servers send several
                // responses.
                _remote.SendResponse(ResponseId.RecordingStarted, e.Recorders.Count);
            }
        }

        private void ConnectionStopResponse(object sender, RecorderEventArgs e)
        {
            if (!e.Success)
            {
                SendText(e.Message);
                return;
            }
            lock (_recorders)
            {
                // Recorders are matched by RecorderID, so the reply's entries need not be the same
                // objects that the start reply added.
                _recorders[(Connection)sender].RemoveAll(r => e.Recorders.Any(s => s.RecorderID == r.RecorderID));
            }
            ShowRecording(e.Recorders, false);
            if (_remote != null)
            {
                _remote.SendResponse(ResponseId.RecordingStopped, e.Recorders.Count);
            }
        }

        private void ConnectionError(object sender, RecordingServerBase.ErrorEventArgs e)
        {
            Logger.Add("MainForm", "ConnectionError", e.Message, LogLevelType.Error);
            SendText(e.UserFriendlyMessage);
            var connection = (Connection)sender;
            if (Configuration.Instance.AutoSendErrorReport && connection.IsConnected)
            {
                connection.SendReport();
            }
        }

        private void SendText(string message)
        {
            if (_remote != null)
            {
                _remote.SendTextMessage(message);
            }
        }

        private void ShowRecording(List<RecorderEntry> recorders, bool recording)
        {
            Action show = () =>
            {
                foreach (CameraViewBase view in _views.Where(v => recorders.Any(r => (int)v.Tag == r.CameraID)))
                {
                    view.Recording = recording;
                }
            };
            // BeginInvoke queues the update without waiting, so a reply handler on another thread
            // is not held up by the UI.
            if (InvokeRequired)
            {
                BeginInvoke(show);
            }
            else
            {
                show();
            }
        }

        #endregion
    }
}
