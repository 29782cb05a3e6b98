/*
 * Holds the program's settings as a single shared object that is filled from an INI file and
 * written back to it. Load reads a SETTINGS section for global values, then numbered DRIVEMOUNTn,
 * RECORDINGSERVERn and CAMERAn sections into three lists, using helper parsers that fall back to
 * defaults and clamp ranges. Save rebuilds the whole file as text from the same fields and lists,
 * so both methods must keep the same key names and section numbering. The Add and Remove methods
 * keep each list item's ID equal to its list index and keep the stored counts equal to the list
 * lengths, which Save relies on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using RecordingServerBase;
using RecordingServerBase.Resource;

namespace DomeControl
{
    /// <summary>
    /// Keeps global values in private fields that have public properties, and keeps cameras,
    /// recording servers and drive mounts in lists whose element IDs double as section numbers on
    /// Save.
    /// </summary>
    class Configuration
    {
        #region - Consts -

        private const int DEFAULT_LISTENINGPORT = 4000;
        private const string DEFAULT_RECORDING_PATH = "C:\\Temp";
        private const int DEFAULT_RECORDING_SERVER_PORT = 4001;
        /// <summary>
        /// Upper bound for the NumberOfCameras value Load reads. Lists built later through
        /// AddCamera are not checked against it.
        /// </summary>
        private const int MAX_CAMERAS = 32;
        private const int MAX_RECORDING_SERVER = 16;
        private const int MAX_DRIVES = 16;
        /// <summary>
        /// Largest TCP port number. It clamps the Port read for each recording server.
        /// </summary>
        private const int MAX_PORT = 65535;

        #endregion

        #region - Configuration -

        private static Configuration _config = null;
        /// <summary>
        /// Creates the shared object on first access and returns that same object afterwards. The
        /// constructor is public, so separately created objects do not share this state.
        /// </summary>
        public static Configuration Instance
        {
            get
            {
                if (_config == null)
                {
                    _config = new Configuration();
                }
                return _config;
            }
        }

        private int _listeningPort = DEFAULT_LISTENINGPORT;
        public int ListeningPort
        {
            get { return _listeningPort; }
            set { _listeningPort = value; }
        }

        private IPAddress _remoteServerIP = null;
        public IPAddress RemoteServerIP
        {
            get { return _remoteServerIP; }
            set { _remoteServerIP = value; }
        }

        private string _recordingPath = DEFAULT_RECORDING_PATH;
        public string RecordingPath
        {
            get { return _recordingPath; }
            set { _recordingPath = value; }
        }

        private int _cameraIdOffset = 1;
        public int CameraIDOffset
        {
            get { return _cameraIdOffset; }
            set { _cameraIdOffset = value; }
        }

        /// <summary>
        /// Read-only. Load, AddCamera and RemoveCamera set it to the list length, and Save writes
        /// it as the NumberOfCameras key.
        /// </summary>
        private int _numberOfCameras = 0;
        public int NumberOfCameras
        {
            get { return _numberOfCameras; }
        }

        private int _showCameraIndex = 0;
        public int ShowCameraIndex
        {
            get { return _showCameraIndex; }
            set { _showCameraIndex = value; }
        }

        /// <summary>
        /// Set only when Load finds the file at NoSignalImagePath and decodes it. Otherwise it
        /// stays null, which HasNoSignalImage reports as false.
        /// </summary>
        private Bitmap _noSignalImage = null;
        public Bitmap NoSignalImage
        {
            get { return _noSignalImage; }
        }

        public bool HasNoSignalImage
        {
            get { return NoSignalImage != null; }
        }

        private string _noSignalImagePath = string.Empty;
        public string NoSignalImagePath
        {
            get { return _noSignalImagePath; }
            set { _noSignalImagePath = value; }
        }

        /// <summary>
        /// The list is returned itself, not a copy, so callers edit the stored cameras directly.
        /// Adding through AddCamera keeps IDs and NumberOfCameras in step.
        /// </summary>
        private List<Camera> _cameras = new List<Camera>();
        public List<Camera> Cameras
        {
            get { return _cameras; }
        }

        private List<RecordingServer> _recordingServer = new List<RecordingServer>();
        public List<RecordingServer> RecordingServers
        {
            get { return _recordingServer; }
        }

        private List<DriveMount> _drives = new List<DriveMount>();
        public List<DriveMount> DriveMounts
        {
            get { return _drives; }
        }

        /// <summary>
        /// Read-only count of recording servers. It is kept equal to the list length by Load,
        /// AddRecordingServer and RemoveRecordingServer.
        /// </summary>
        private int _numberOffRecordingServer = 0;
        public int NumberOfRecordingServer
        {
            get { return _numberOffRecordingServer; }
        }

        private int _numberOffDriveMounts = 0;
        public int NumberOfDriveMounts
        {
            get { return _numberOffDriveMounts; }
        }

        /// <summary>
        /// Load clamps the file value to 1 to 99 with a default of 50. The setter stores whatever
        /// it is given.
        /// </summary>
        private int _heightPercentage3Cameras = 50;
        public int HeightPercentage3Camers
        {
            get { return _heightPercentage3Cameras; }
            set { _heightPercentage3Cameras = value; }
        }

        private int _heightPercentage5Cameras = 60;
        public int HeightPercentage5Camers
        {
            get { return _heightPercentage5Cameras; }
            set { _heightPercentage5Cameras = value; }
        }

        private bool _autoSendErrorReport = false;
        public bool AutoSendErrorReport
        {
            get { return _autoSendErrorReport; }
            set { _autoSendErrorReport = value; }
        }

        /// <summary>
        /// Counts cameras whose RecordingServerID is -1 and whose Record flag is set. -1 is also
        /// what Load assigns when a camera section has no RecordingServerID key.
        /// </summary>
        public int NumberOfLocalRecordedCameras
        {
            get
            {
                int count = 0;
                foreach (Camera cam in _cameras)
                {
                    if (cam.RecordingServerID == -1 && cam.Record)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Same filter as the count above, but on the Show flag instead of Record.
        /// </summary>
        public int NumberOfLocalReplayCameras
        {
            get
            {
                int count = 0;
                foreach (Camera cam in _cameras)
                {
                    if (cam.RecordingServerID == -1 && cam.Show)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        #endregion

        #region - Constructor -

        public Configuration()
        {
        }

        #endregion

        #region - Functions -

        #region - Load / Save -

        /// <summary>
        /// Always returns true. A section that throws is logged and skipped, and the loop continues
        /// with the next section. Drive mounts and servers are loaded before cameras, and the
        /// stored counts are replaced at the end by the number of items actually added.
        /// </summary>
        public bool Load(string path)
        {
            IniFile config = new IniFile(path);

            // A second Load (after the editor) replaces what the first one read.
            _cameras.Clear();
            _recordingServer.Clear();
            _drives.Clear();
            _noSignalImage = null;

            // Server settings

            _remoteServerIP = IPAddressFromString(config["SETTINGS"]["ServerIP"], null);
            // Each key goes through a helper that returns the default for a missing or empty
            // value. For example, an absent ListeningPort gives 4000, and an absent ServerIP
            // leaves RemoteServerIP null.
            _listeningPort = IntFromString(config["SETTINGS"]["ListeningPort"], DEFAULT_LISTENINGPORT);
            _recordingPath = StringFromString(config["SETTINGS"]["RecordingPath"], DEFAULT_RECORDING_PATH);
            // Clamped to at least 1 and not capped. A file value of 0 becomes 1, and so does any
            // non-numeric text, which parses to 0.
            _cameraIdOffset = IntFromString(config["SETTINGS"]["CameraIdOffset"], 1, 1);
            // The number of sections to try, clamped to 0 to 32. A value of 40 gives 32 reads. The
            // final count can be smaller if some sections fail.
            _numberOfCameras = IntFromString(config["SETTINGS"]["NumberOfCameras"], 0, 0, MAX_CAMERAS);
            _showCameraIndex = IntFromString(config["SETTINGS"]["ShowCameraIndex"], 0);
            _noSignalImagePath = StringFromString(config["SETTINGS"]["NoSignalImage"], string.Empty);
            _numberOffRecordingServer = IntFromString(config["SETTINGS"]["NumberOfRecordingServer"], 0, 0, MAX_RECORDING_SERVER);
            _numberOffDriveMounts = IntFromString(config["SETTINGS"]["NumberOfDriveMounts"], 0, 0, MAX_DRIVES);
            _heightPercentage3Cameras = IntFromString(config["SETTINGS"]["HeightPercentage3Cameras"], 50, 1, 99);
            _heightPercentage5Cameras = IntFromString(config["SETTINGS"]["HeightPercentage5Cameras"], 60, 1, 99);
            // Any non-zero integer means true. For example, "2" is true and "abc" is false.
            _autoSendErrorReport = BoolFromIntString(config["SETTINGS"]["AutoSendErrorReport"], false);

            try
            {
                // An empty path fails File.Exists, so it goes to the else branch and stays empty.
                // Save then omits the NoSignalImage key.
                if (System.IO.File.Exists(_noSignalImagePath))
                {
                    _noSignalImage = (Bitmap)Bitmap.FromFile(_noSignalImagePath);
                }
                else
                {
                    // Clears a path to a missing file so that Save does not write it back.
                    _noSignalImagePath = string.Empty;
                }
            }
            catch (Exception e)
            {
                // A file that exists but cannot be decoded keeps its path and leaves the image
                // null.
                Logger.Add("Configuration", "Load(string path)", e.ToString(), LogLevelType.Error);
            }

            // Load datamounts
            for (int index = 0; index < _numberOffDriveMounts; index++)
            {
                try
                {
                    // Section numbers are one-based, so index 0 reads DRIVEMOUNT1.
                    string sectionName = string.Format("DRIVEMOUNT{0}", index + 1);
                    DriveMount drivemount = new DriveMount();
                    // IDs are zero-based while section numbers are one-based: ID 0 is read from
                    // DRIVEMOUNT1. The ID is the list position, so a section that failed leaves no
                    // gap for Save.
                    drivemount.ID = _drives.Count;
                    drivemount.Path = StringFromString(config[sectionName]["Path"], string.Empty);
                    drivemount.Domain = StringFromString(config[sectionName]["Domain"], string.Empty);
                    drivemount.Username = StringFromString(config[sectionName]["Username"], string.Empty);
                    drivemount.Password = StringFromString(config[sectionName]["Password"], string.Empty);
                    // Only the first character is kept, so "T:" gives 'T'. An empty value gives
                    // 'S'.
                    drivemount.DriveLetter = CharFromString(config[sectionName]["DriveLetter"], "S");
                    drivemount.RecordingServerID = IntFromString(config[sectionName]["RecordingServerID"], -1);
                    drivemount.MountTypeName = StringFromString(config[sectionName]["MountType"], "Drive");

                    _drives.Add(drivemount);
                }
                catch (Exception e)
                {
                    Logger.Add("Configuration", "Load(string path)", e.ToString(), LogLevelType.Error);
                }
            }

            // Load recordingserver
            for (int index = 0; index < _numberOffRecordingServer; index++)
            {
                try
                {
                    string sectionName = string.Format("RECORDINGSERVER{0}", index + 1);
                    RecordingServer server = new RecordingServer();
                    // Same numbering rule as drive mounts: the ID is the list position, and Save
                    // writes RECORDINGSERVER(ID+1).
                    server.ID = _recordingServer.Count;
                    // An absent or unparseable IP becomes the loopback address, and a port given
                    // in CIDR form has everything from the "/" stripped first.
                    server.IP = IPAddressFromString(config[sectionName]["IP"], IPAddress.Loopback);
                    // An absent port gives 4001, and values outside 0 to 65535 are clamped to the
                    // nearest end.
                    server.Port = IntFromString(config[sectionName]["Port"], DEFAULT_RECORDING_SERVER_PORT, 0, MAX_PORT);
                    _recordingServer.Add(server);
                }
                catch (Exception e)
                {
                    Logger.Add("Configuration", "Load(string path)", e.ToString(), LogLevelType.Error);
                }
            }

            // Load camras
            for (int index = 0; index < _numberOfCameras; index++)
            {
                try
                {
                    // Camera sections start at CameraIdOffset, not at 1. With an offset of 5 and
                    // three cameras, Load reads CAMERA5, CAMERA6 and CAMERA7, and Save writes them
                    // back under the same names because it uses ID plus offset.
                    string sectionName = string.Format("CAMERA{0}", index + _cameraIdOffset);

                    Camera cam = new Camera();
                    // The ID is the list position, so a skipped section shifts later cameras down.
                    // With offset 1, if CAMERA2 throws, the camera from CAMERA3 gets ID 1 and is
                    // saved as CAMERA2.
                    cam.ID = _cameras.Count;
                    // Type is read first because the switch below branches on RecordingType.
                    // Username and Password are taken as read, without a default.
                    cam.RecordingTypeName = config[sectionName]["Type"];
                    cam.RecordingPath = StringFromString(config[sectionName]["RecordingPath"], string.Empty);
                    cam.Username = config[sectionName]["Username"];
                    cam.Password = config[sectionName]["Password"];
                    cam.RecordingServerID = IntFromString(config[sectionName]["RecordingServerID"], -1);
                    cam.Record = BoolFromIntString(config[sectionName]["Record"], true);
                    cam.Show = BoolFromIntString(config[sectionName]["Show"], true);
                    cam.Name = StringFromString(config[sectionName]["Name"], "undefined");
                    // Each recording type reads its own set of keys. A type outside these cases
                    // gets no IP or manufacturer from the file.
                    switch (cam.RecordingType)
                    {
                        case RecordingTypeEnum.BoschRTSP:
                            cam.IP = IPAddressFromString(config[sectionName]["IP"], null);
                            cam.CameraManufacturerName = StringFromString(config[sectionName]["Manufacturer"], "Bosch");
                            break;
                        case RecordingTypeEnum.BoschRTSPffmpeg:
                            cam.IP = IPAddressFromString(config[sectionName]["IP"], null);
                            cam.CameraManufacturerName = StringFromString(config[sectionName]["Manufacturer"], "Bosch");
                            cam.MuxerName = StringFromString(config[sectionName]["Muxer"], "mp4");
                            cam.EnableTranscoding = BoolFromIntString(config[sectionName]["EnableTranscoding"], false);
                            cam.VideoCodecName = StringFromString(config[sectionName]["VideoCodec"], "h264");
                            cam.AudioCodecName = StringFromString(config[sectionName]["AudioCodec"], "mp3");
                            cam.Bitrate = IntFromString(config[sectionName]["Bitrate"], 3500);
                            cam.ResolutionName = StringFromString(config[sectionName]["Resolution"], "1280x720");
                            cam.FPS = IntFromString(config[sectionName]["FPS"], 30);
                            break;
                        case RecordingTypeEnum.IDSIp:
                            // For this type the IP key holds an integer index rather than an
                            // address. Non-numeric text parses to 0.
                            cam.IDSIndex = IntFromString(config[sectionName]["IP"], 0); // Cam ID
                            cam.CameraManufacturerName = StringFromString(config[sectionName]["Manufacturer"], "IDS");
                            cam.IDSUndistortEnabled = BoolFromIntString(config[sectionName]["UndistEnabled"], false);
                            cam.IDSFPS = IntFromString(config[sectionName]["FPS"], 20);
                            cam.IDSExposureTime = IntFromString(config[sectionName]["ExposureTime"], -1);
                            break;
                        case RecordingTypeEnum.DHRTSP:
                            cam.IP = IPAddressFromString(config[sectionName]["IP"], null);
                            cam.CameraManufacturerName = StringFromString(config[sectionName]["Manufacturer"], "Bosch");
                            cam.MuxerName = StringFromString(config[sectionName]["Muxer"], "mp4");
                            cam.FragmentedHeader = BoolFromIntString(config[sectionName]["FragmentedHeader"], false);
                            // The key is parsed twice: once to test it and once to take its value.
                            // Anything under 1000 becomes 0, including the missing-key default of
                            // -1. For example, "500" gives 0 and "1500" gives 1500.
                            cam.MinFragDuration = IntFromString(config[sectionName]["MinFragDuration"], -1) < 1000 ? 0 : IntFromString(config[sectionName]["MinFragDuration"], -1);
                            cam.RTSPProtocolName = StringFromString(config[sectionName]["RTSPProtocol"], "Default");
                            // An absent key gives the 2000000 default, which passes the test
                            // unchanged. Values under 1000 become 0.
                            cam.ConnectionTimeout = IntFromString(config[sectionName]["ConnectionTimeout"], 2000000) < 1000 ? 0 : IntFromString(config[sectionName]["ConnectionTimeout"], 2000000);
                            break;
                    }
                    cam.BoschPTZEnabled = BoolFromIntString(config[sectionName]["BoschPTZEnabled"], true);
                    // StreamIndex is raised to at least 1, so "0" and non-numeric text both give
                    // 1. Line below follows the same rule.
                    cam.StreamIndex = IntFromString(config[sectionName]["StreamIndex"], 1) < 1 ? 1 : IntFromString(config[sectionName]["StreamIndex"], 1);

                    // Line and EnableAudio are read only when the manufacturer resolves to Bosch.
                    // Save writes them under the same test.
                    if (cam.Manufacturer == CameraManufacturerEnum.Bosch)
                    {
                        cam.Line = IntFromString(config[sectionName]["Line"], 1) < 1 ? 1 : IntFromString(config[sectionName]["Line"], 1);
                        cam.EnableAudio = BoolFromIntString(config[sectionName]["EnableAudio"], false);
                    }
                    _cameras.Add(cam);
                }
                catch (Exception e)
                {
                    Logger.Add("Configuration", "Load(string path)", e.ToString(), LogLevelType.Error);
                }
            }
            // Counts are replaced with the number of items actually loaded, so Save writes counts
            // that match the sections it emits.
            _numberOfCameras = _cameras.Count;
            _numberOffRecordingServer = _recordingServer.Count;
            _numberOffDriveMounts = _drives.Count;
            return true;
        }

        /// <summary>
        /// Builds the whole file as one string, then deletes the old file and writes the new one.
        /// Returns false and logs if any step throws. The file is written directly as text, not
        /// through IniFile. Section order is SETTINGS, then drive mounts, servers and cameras.
        /// </summary>
        public bool Save(string path)
        {
            Logger.Add("Configuration", "Save(string path)", string.Format("Save config to {0}",path), LogLevelType.Debug);

            try
            {
                // Accumulator passed by ref to SettingAddCategory and SettingAddEntry, which
                // append to it in call order.
                string setting = string.Empty;

                SettingAddCategory(ref setting, "SETTINGS");

                // A null address is left out entirely. On the next Load the missing key gives null
                // again.
                if (_remoteServerIP != null)
                {
                    SettingAddEntry(ref setting, "ServerIP", _remoteServerIP);
                }
                SettingAddEntry(ref setting, "ListeningPort", _listeningPort);
                SettingAddEntry(ref setting, "NumberOfRecordingServer", _numberOffRecordingServer);
                SettingAddEntry(ref setting, "NumberOfCameras", _numberOfCameras);
                SettingAddEntry(ref setting, "NumberOfDriveMounts", _numberOffDriveMounts);
                SettingAddEntry(ref setting, "CameraIdOffset", _cameraIdOffset);
                SettingAddEntry(ref setting, "ShowCameraIndex", _showCameraIndex);
                SettingAddEntry(ref setting, "RecordingPath", _recordingPath);
                // Omitted when empty. Load clears the path when the file does not exist, so only
                // existing image paths are written.
                if (_noSignalImagePath != string.Empty)
                {
                    SettingAddEntry(ref setting, "NoSignalImage", _noSignalImagePath);
                }
                SettingAddEntry(ref setting, "HeightPercentage3Cameras", _heightPercentage3Cameras);
                SettingAddEntry(ref setting, "HeightPercentage5Cameras", _heightPercentage5Cameras);
                SettingAddEntry(ref setting, "AutoSendErrorReport", BoolToIntString(_autoSendErrorReport));


                foreach (DriveMount drive in _drives)
                {
                    // Section numbers come from ID + 1. Because the Add and Remove methods keep
                    // each ID equal to its list index, drive mounts are written as DRIVEMOUNT1
                    // through DRIVEMOUNTn, matching what Load reads.
                    SettingAddCategory(ref setting, string.Format("DRIVEMOUNT{0}", drive.ID + 1));
                    SettingAddEntry(ref setting, "Path", drive.Path);
                    SettingAddEntry(ref setting, "Domain", drive.Domain);
                    SettingAddEntry(ref setting, "Username", drive.Username);
                    SettingAddEntry(ref setting, "Password", drive.Password);
                    SettingAddEntry(ref setting, "DriveLetter", drive.DriveLetter);
                    SettingAddEntry(ref setting, "RecordingServerID", drive.RecordingServerID);
                    SettingAddEntry(ref setting, "MountType", drive.MountTypeName);
                }

                foreach (RecordingServer rserver in _recordingServer)
                {
                    SettingAddCategory(ref setting, string.Format("RECORDINGSERVER{0}", rserver.ID + 1));
                    SettingAddEntry(ref setting, "IP", rserver.IP);
                    SettingAddEntry(ref setting, "Port", rserver.Port);
                }

                foreach (Camera cam in _cameras)
                {
                    // Uses the same ID plus CameraIdOffset rule that Load uses for the section
                    // name.
                    SettingAddCategory(ref setting, string.Format("CAMERA{0}", cam.ID + _cameraIdOffset));
                    SettingAddEntry(ref setting, "Name", cam.Name);
                    SettingAddEntry(ref setting, "Manufacturer", cam.CameraManufacturerName);
                    SettingAddEntry(ref setting, "Type", cam.RecordingTypeName);
                    // Empty values are not written. Load reads a missing RecordingPath back as
                    // empty, and a missing Username or Password back as the empty string IniFile
                    // returns for an absent key.
                    if (cam.RecordingPath != string.Empty)
                    {
                        SettingAddEntry(ref setting, "RecordingPath", cam.RecordingPath);
                    }
                    if (cam.Username != string.Empty)
                    {
                        SettingAddEntry(ref setting, "Username", cam.Username);
                    }
                    if (cam.Password != string.Empty)
                    {
                        SettingAddEntry(ref setting, "Password", cam.Password);
                    }
                    SettingAddEntry(ref setting, "RecordingServerID", cam.RecordingServerID);
                    SettingAddEntry(ref setting, "Record", BoolToIntString(cam.Record));
                    SettingAddEntry(ref setting, "Show", BoolToIntString(cam.Show));
                    SettingAddEntry(ref setting, "StreamIndex", cam.StreamIndex);
                    SettingAddEntry(ref setting, "BoschPTZEnabled", BoolToIntString(cam.BoschPTZEnabled));

                    if (cam.Manufacturer == CameraManufacturerEnum.Bosch)
                    {
                        SettingAddEntry(ref setting, "Line", cam.Line);
                        SettingAddEntry(ref setting, "EnableAudio", BoolToIntString(cam.EnableAudio));
                    }
                    // Writes the type-specific keys. BoschRTSP, IDSIp and DHRTSP always write
                    // Muxer as "mp4", whatever MuxerName holds.
                    switch (cam.RecordingType)
                    {
                        case RecordingTypeEnum.BoschRTSP:
                            SettingAddEntry(ref setting, "IP", Convert.ToString(cam.IP));
                            SettingAddEntry(ref setting, "Muxer", "mp4");
                            break;
                        case RecordingTypeEnum.BoschRTSPffmpeg:
                            SettingAddEntry(ref setting, "IP", Convert.ToString(cam.IP));
                            SettingAddEntry(ref setting, "Muxer", cam.MuxerName);
                            SettingAddEntry(ref setting, "EnableTranscoding", BoolToIntString(cam.EnableTranscoding));
                            // Codec, bitrate, resolution and FPS are written only when transcoding
                            // is on. Otherwise the next Load falls back to h264, mp3, 3500,
                            // 1280x720 and 30.
                            if (cam.EnableTranscoding)
                            {
                                SettingAddEntry(ref setting, "VideoCodec", cam.VideoCodecName);
                                SettingAddEntry(ref setting, "AudioCodec", cam.AudioCodecName);
                                SettingAddEntry(ref setting, "Bitrate", cam.Bitrate);
                                SettingAddEntry(ref setting, "Resolution", cam.ResolutionName);
                                SettingAddEntry(ref setting, "FPS", cam.FPS);
                            }
                            break;
                        case RecordingTypeEnum.IDSIp:
                            // The IDS index goes under the IP key, matching how Load reads it.
                            SettingAddEntry(ref setting, "IP", cam.IDSIndex);
                            SettingAddEntry(ref setting, "UndistEnabled", BoolToIntString(cam.IDSUndistortEnabled));
                            SettingAddEntry(ref setting, "FPS", cam.IDSFPS);
                            SettingAddEntry(ref setting, "ExposureTime", cam.IDSExposureTime);
                            SettingAddEntry(ref setting, "Muxer", "mp4");
                            break;
                        case RecordingTypeEnum.DHRTSP:
                            SettingAddEntry(ref setting, "IP", Convert.ToString(cam.IP));
                            SettingAddEntry(ref setting, "Muxer", "mp4");
                            SettingAddEntry(ref setting, "FragmentedHeader", BoolToIntString(cam.FragmentedHeader));
                            // Values under 1000 are written as -1, and Load turns anything under
                            // 1000 into 0. So 0 round-trips as -1 in the file and 0 in memory.
                            SettingAddEntry(ref setting, "MinFragDuration", cam.MinFragDuration < 1000 ? -1 : cam.MinFragDuration);
                            SettingAddEntry(ref setting, "RTSPProtocol", cam.RTSPProtocolName);
                            SettingAddEntry(ref setting, "ConnectionTimeout", cam.ConnectionTimeout < 1000 ? -1 : cam.ConnectionTimeout);
                            break;
                    }
                }

                // Deleted first so the new text fully replaces the old contents.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }


                // Disposing the writer flushes and closes the file before the method returns true.
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.Write(setting);
                }
            }
            catch (Exception e)
            {
                Logger.Add("Configuration", "Save(string path)", e.ToString(), LogLevelType.Error);
                // Any exception, whether while building the text, deleting or writing, is logged
                // and reported as false. The old file may already be deleted by then.
                return false;
            }
            return true;
        }

        #endregion

        #region - Stuff -

        /// <summary>
        /// Returns a new list holding the drive mounts whose RecordingServerID equals id, ignoring
        /// other flags. An id with no match gives an empty list.
        /// </summary>
        public List<DriveMount> GetDriveMountsByRecordingServerID(int id)
        {
            List<DriveMount> dmlist = new List<DriveMount>();
            foreach (DriveMount dm in _drives)
            {
                if (dm.RecordingServerID == id)
                {
                    dmlist.Add(dm);
                }
            }
            return dmlist;
        }

        /// <summary>
        /// Unlike the drive mount query, this also requires Record to be set, so cameras with
        /// Record off are excluded even when their server matches.
        /// </summary>
        public List<Camera> GetCamerasByRecordingServerID(int id)
        {
            List<Camera> camlist = new List<Camera>();
            foreach (Camera cam in _cameras)
            {
                if (cam.RecordingServerID == id && cam.Record)
                {
                    camlist.Add(cam);
                }
            }
            return camlist;
        }

        /// <summary>
        /// Matches on RecordingServerID alone, ignoring Record. It can therefore return true for a
        /// server whose GetCamerasByRecordingServerID list is empty.
        /// </summary>
        public bool RecordingServerHasCamers(int id)
        {
            foreach (Camera cam in _cameras)
            {
                if (cam.RecordingServerID == id)
                {
                    return true;
                }
            }
            return false;
        }

        #region - Internal -

        /// <summary>
        /// The first category is written with no leading newline. Each later one gets two newlines
        /// before its header, leaving a blank line between sections.
        /// </summary>
        private void SettingAddCategory(ref string setting, string category)
        {
            if (setting == string.Empty)
            {
                setting = string.Format("[{0}]", category);
            }
            else
            {
                setting = string.Format("{0}{1}{2}[{3}]", setting, Environment.NewLine, Environment.NewLine, category);
            }
        }

        /// <summary>
        /// Starts each entry on a new line unless the text already ends with a newline. After a
        /// header "[SETTINGS]", adding ListeningPort 4000 gives "[SETTINGS]", a newline, then
        /// "ListeningPort=4000". The value's ToString produces the written text.
        /// </summary>
        private void SettingAddEntry(ref string setting, string name, object value)
        {
            if (setting == string.Empty)
            {
                setting = string.Format("{0}={1}", name, value.ToString());
            }
            else
            {
                if (setting.EndsWith(Environment.NewLine))
                {
                    setting = string.Format("{0}{1}={2}", setting, name, value.ToString());
                }
                else
                {
                    setting = string.Format("{0}{1}{2}={3}", setting, Environment.NewLine, name, value.ToString());
                }
            }
        }

        #endregion

        #region - Cameras -

        /// <summary>
        /// The ID is taken before adding, so it equals the new item's index. The new camera has
        /// default property values until the caller sets them.
        /// </summary>
        public Camera AddCamera()
        {
            Camera cam = new Camera();
            cam.ID = _cameras.Count;
            _cameras.Add(cam);
            _numberOfCameras = _cameras.Count();
            return cam;
        }

        /// <summary>
        /// An out-of-range index is ignored. After removal, every remaining camera is renumbered so
        /// IDs stay equal to list positions. For example, removing index 1 of three cameras turns
        /// IDs 0 and 2 into 0 and 1, which Save then writes as consecutive sections.
        /// </summary>
        public void RemoveCamera(int index)
        {
            if (index >= 0)
            {
                if (index < _cameras.Count)
                {
                    _cameras.RemoveAt(index);
                    for (int i = 0; i < _cameras.Count; i++)
                    {
                        _cameras[i].ID = i;
                    }
                    _numberOfCameras = _cameras.Count;
                }
            }
        }

        #endregion

        #region - RecordingServer -

        /// <summary>
        /// Gives the new server the next ID and updates the stored count, as AddCamera does for
        /// cameras.
        /// </summary>
        public RecordingServer AddRecordingServer()
        {
            RecordingServer rserver = new RecordingServer();
            rserver.ID = _recordingServer.Count;
            _recordingServer.Add(rserver);
            _numberOffRecordingServer = _recordingServer.Count;
            return rserver;
        }

        /// <summary>
        /// Same renumbering as RemoveCamera. Removing index 0 of servers 0, 1 and 2 leaves IDs 0
        /// and 1.
        /// </summary>
        public void RemoveRecordingServer(int index)
        {
            if (index >= 0)
            {
                if (index < _recordingServer.Count)
                {
                    _recordingServer.RemoveAt(index);
                    for (int i = 0; i < _recordingServer.Count; i++)
                    {
                        _recordingServer[i].ID = i;
                    }
                    _numberOffRecordingServer = _recordingServer.Count;
                }
            }
        }

        #endregion

        #region - DriveMounts -

        /// <summary>
        /// Gives the new drive mount the next ID and keeps NumberOfDriveMounts equal to the list
        /// length.
        /// </summary>
        public DriveMount AddDriveMount()
        {
            DriveMount drive = new DriveMount();
            drive.ID = _drives.Count;
            _drives.Add(drive);
            _numberOffDriveMounts = _drives.Count;
            return drive;
        }

        /// <summary>
        /// Ignores out-of-range indexes and renumbers the remaining drive mounts so Save writes
        /// DRIVEMOUNT1 through DRIVEMOUNTn without gaps.
        /// </summary>
        public void RemoveDriveMount(int index)
        {
            if (index >= 0)
            {
                if (index < _drives.Count)
                {
                    _drives.RemoveAt(index);
                    for (int i = 0; i < _drives.Count; i++)
                    {
                        _drives[i].ID = i;
                    }
                    _numberOffDriveMounts = _drives.Count;
                }
            }
        }

        #endregion



        #endregion

        #region - Helpers -

        /// <summary>
        /// A null or empty value gives the default. Any other text gives whatever int.TryParse
        /// produces.
        /// </summary>
        private int IntFromString(string value, int defaultValue)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                int result = defaultValue;
                // TryParse always assigns its out argument, so a failed parse leaves 0 rather than
                // the default. For example, "12a" gives 0.
                int.TryParse(value, out result);
                return result;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Int from String with min value check
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        private int IntFromString(string value, int defaultValue, int min)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                int result = defaultValue;
                int.TryParse(value, out result);

                // Only a parsed value is clamped. For example, "0" with min 1 gives 1, while an
                // empty value returns the default without a check.
                if (result < min)
                {
                    result = min;
                }
                return result;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Int from String with min and max value check
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        private int IntFromString(string value, int defaultValue, int min, int max)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                int result = defaultValue;
                int.TryParse(value, out result);

                // Both bounds apply to the parsed value. With 1 to 99, "100" gives 99 and "abc"
                // gives 0, which is then raised to 1.
                if (result < min)
                {
                    result = min;
                }
                if (result > max)
                {
                    result = max;
                }
                return result;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A null or empty value gives the default. Otherwise any integer other than 0 is true, so
        /// "-1" is true and "yes" is false.
        /// </summary>
        private bool BoolFromIntString(string value, bool defaultValue)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                // Delegates to IntFromString, so non-numeric text parses to 0 and returns false.
                int val = IntFromString(value, 0);
                return val != 0;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Inverse of BoolFromIntString for the values Save writes: "1" for true and "0" for false.
        /// </summary>
        private string BoolToIntString(bool value)
        {
            if (value)
            {
                return "1";
            }
            return "0";
        }

        private double DoubleFromString(string value, double defaultValue)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                double result = defaultValue;
                double.TryParse(value, out result);

                return result;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Text that does not parse as an address returns the default.
        /// </summary>
        private IPAddress IPAddressFromString(string value, IPAddress defaultValue)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                if (value.Contains("/"))
                {
                    value = value.Substring(0 , value.IndexOf("/"));
                }
                IPAddress result = null;
                if (IPAddress.TryParse(value, out result))
                {
                    return result;
                }
                return defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Only null and the empty string are replaced. Whitespace-only text is returned unchanged.
        /// </summary>
        private string StringFromString(string value, string defaultValue)
        {
            try
            {
                if (value == null || value == string.Empty)
                {
                    return defaultValue;
                }
                return value;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the first character of the value, or of the default when the value is null or
        /// empty. For example, "T:" gives 'T'.
        /// </summary>
        private char CharFromString(string value, string defaultValue)
        {
            try
            {
                // An empty default becomes a space, so the default always has a first character to
                // return.
                if (defaultValue == null || defaultValue == string.Empty)
                {
                    defaultValue = " ";
                }
                if (value == null || value == string.Empty)
                {
                    return defaultValue[0];
                }
                return value[0];
            }
            catch
            {
                return defaultValue[0];
            }
        }

        #endregion

        #endregion


    }
}
