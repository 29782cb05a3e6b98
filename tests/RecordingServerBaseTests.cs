/*
 * Tests the RecordingServerBase library. Camera is checked for XML round trips, parsing, recording
 * URLs and ffmpeg argument strings. Logger is checked for passing entries to both Trace listeners
 * and EntryAdded. Command is checked for building XML messages. Connection is checked against a
 * recording server from TestSupport.StartRecordingServer. Connection replies arrive on events, so
 * each test completes a TaskCompletionSource from the handler and waits up to 5 seconds for it.
 * Command.SenderGuid and Command.LogLevel are static, so each test that depends on them sets them
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using RecordingServerBase;
using RecordingServerBase.EventArguments;
using Xunit;

namespace Tests
{
    public class CameraTests
    {
        [Fact]
        public void XmlRoundTripKeepsSettingsAndSplitsThePath()
        {
            var camera = new Camera
            {
                ID = 3, Name = "Gate", IP = IPAddress.Parse("10.1.2.3"), Manufacturer = CameraManufacturerEnum.Hikvision,
                RecordingType = RecordingTypeEnum.ffmpeg, RecordingPath = "rec", Filename = "gate.mp4", Username = "u", Password = "p",
                Resolution = ResolutionEnum.R1920x1080, RTSPProtocol = RTSPProtocolEnum.TCP, Muxer = MuxerEnum.avi, MinFragDuration = 7
            };
            var copy = new Camera();
            // The element name passed to ToXElement does not matter for reading back; FromXElement
            // reports success with true.
            Assert.True(copy.FromXElement(camera.ToXElement("unused")));
            Assert.Equal(new object[] { 3, "Gate", "10.1.2.3", CameraManufacturerEnum.Hikvision, RecordingTypeEnum.ffmpeg, "rec", ResolutionEnum.R1920x1080, RTSPProtocolEnum.TCP, MuxerEnum.avi, 7 },
                new object[] { copy.ID, copy.Name, copy.IP.ToString(), copy.Manufacturer, copy.RecordingType, copy.RecordingPath, copy.Resolution, copy.RTSPProtocol, copy.Muxer, copy.MinFragDuration });
            // Only the end of Filename is checked, since the value read back may carry the
            // recording path in front of "gate.mp4".
            Assert.EndsWith("gate.mp4", copy.Filename);
        }

        [Fact]
        public void FromXElementSkipsUnknownNamesAndStopsAtMalformedValues()
        {
            var camera = new Camera();
            // An unknown Type value still parses, falling back to VlcVideo. The text "720x480"
            // maps to R720x480, and the call returns true.
            Assert.True(camera.FromXElement(XElement.Parse("<Camera><Type>Nonsense</Type><Resolution>720x480</Resolution></Camera>")));
            Assert.Equal(RecordingTypeEnum.VlcVideo, camera.RecordingType);
            Assert.Equal(ResolutionEnum.R720x480, camera.Resolution);

            // Reading stops at the bad IP: ID, which comes before it, is set, while Name, which
            // comes after, stays null and false is returned.
            Assert.False(camera.FromXElement(XElement.Parse("<Camera><ID>5</ID><IP>not-an-ip</IP><Name>late</Name></Camera>")));
            Assert.Equal(5, camera.ID);
            Assert.Null(camera.Name);
        }

        [Fact]
        public void RecordingUrlFollowsTheManufacturer()
        {
            var camera = new Camera { IP = IPAddress.Parse("10.0.0.9"), Username = "u", Password = "p", StreamIndex = 2, Line = 3, IDSIndex = 4 };
            // With the default manufacturer the URL is
            // "user:password@ip/?inst=StreamIndex&line=Line", here 2 and 3.
            Assert.Equal("u:p@10.0.0.9/?inst=2&line=3", camera.GetRecordingUrl);
            camera.EnableAudio = true;
            Assert.Equal("u:p@10.0.0.9/?inst=2&line=3&enableaudio=1&audio_line=1", camera.GetRecordingUrl);
            camera.RecordingType = RecordingTypeEnum.BrightChannel;
            // For BrightChannel the URL is just the IP.
            Assert.Equal("10.0.0.9", camera.GetRecordingUrl);
            camera.Manufacturer = CameraManufacturerEnum.Axis;
            Assert.Equal("u:p@10.0.0.9/axis-media/media.amp", camera.GetRecordingUrl);
            camera.Manufacturer = CameraManufacturerEnum.IDS;
            // For IDS the URL is only the IDSIndex as text.
            Assert.Equal("4", camera.GetRecordingUrl);
            camera.Manufacturer = CameraManufacturerEnum.Hikvision;
            camera.Password = string.Empty;
            // An empty password drops the "u:p@" part, and StreamIndex 2 becomes the channel
            // number in the path.
            Assert.Equal("10.0.0.9/Streaming/channels/2", camera.GetRecordingUrl);
        }

        [Fact]
        public void FfmpegArgumentsPutInputOptionsFirstAndEscapeQuotedValues()
        {
            var camera = new Camera { IP = IPAddress.Parse("10.0.0.9"), Name = "say \"hi\"", RTSPProtocol = RTSPProtocolEnum.UDPMulticast, FragmentedHeader = true, MinFragDuration = 5 };
            // The transport and timeout options come before -i, and the output options follow it.
            // Quotes in Name are escaped with a backslash. The trailing backslash of the path is
            // doubled, so it does not escape the closing quote.
            Assert.Equal("-rtsp_transport udp_multicast -stimeout 5000000 -i \"rtsp://10.0.0.9/?inst=1&line=1\" -movflags frag_keyframe -min_frag_duration 5 -c:v copy -b:a 64k -bufsize 14000 -metadata title=\"say \\\"hi\\\"\" \"C:\\rec\\\\\"",
                camera.GetFFMPEGArguments("C:\\rec\\"));
            camera.RTSPProtocol = RTSPProtocolEnum.Default;
            // Default transport and a zero timeout leave no input options, so the string begins
            // with " -i". Enabling audio adds the audio query and the libvo_aacenc codec.
            camera.ConnectionTimeout = 0;
            camera.EnableAudio = true;
            Assert.StartsWith(" -i \"rtsp://10.0.0.9/?inst=1&line=1&enableaudio=1&audio_line=1\" -movflags frag_keyframe -min_frag_duration 5 -c:v copy -c:a libvo_aacenc", camera.GetFFMPEGArguments("x"));
        }

        [Fact]
        public void NameLookupsFallBackToDefaults()
        {
            // Unknown and null names fall back to VlcVideo and Bosch instead of throwing.
            Assert.Equal(RecordingTypeEnum.VlcVideo, Camera.GetRecordingTypeByName("bogus"));
            Assert.Equal(CameraManufacturerEnum.Bosch, Camera.GetCameraManufacturerByName(null));
            Assert.Equal(new[] { 1600, 900 }, new[] { Camera.GetWidthFromResolutionEnum(ResolutionEnum.R1600x900), Camera.GetHeightFromResolutionEnum(ResolutionEnum.R1600x900) });
        }
    }

    public class LoggerTests
    {
        [Fact]
        public void EveryEntryReachesTheTraceListenersAndItsSubscribers()
        {
            var writer = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(writer);
            string handed = null;
            EventHandler<LogEntryEventArgs> handler = (s, e) => handed = e.Message;
            // The listener and the handler are removed in finally, so the global Trace listeners
            // and the static Logger do not keep them for later tests.
            System.Diagnostics.Trace.Listeners.Add(listener);
            RecordingServerBase.Resource.Logger.EntryAdded += handler;
            try
            {
                // The unknown name makes this call log an error entry, which both receivers must
                // get.
                Camera.GetRecordingTypeByName("Bogus");
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
                RecordingServerBase.Resource.Logger.EntryAdded -= handler;
            }
            Assert.EndsWith("Error Camera.GetRecordingTypeByName: unknown recording type: Bogus - using VlcVideo", writer.ToString().Trim());
            // The subscriber receives exactly the text the trace listener wrote.
            Assert.Equal(writer.ToString().Trim(), handed);
        }
    }

    public class CommandTests
    {
        [Fact]
        public void StartListsMountsBeforeCamerasWithTheTimeStamp()
        {
            // With an empty SenderGuid, CreateCommand returns null.
            Command.SenderGuid = Guid.Empty;
            Assert.Null(Command.CreateCommand(CommandType.GetVersion));
            Command.SenderGuid = Guid.NewGuid();

            var cameras = new List<Camera> { new Camera { ID = 1, RecordingPath = "rec" }, new Camera { ID = 2 } };
            // The mounts are listed before the cameras, and the time stamp 99 becomes the
            // TimeStamp attribute.
            XElement root = Command.CreateCommand(CommandType.Start, cameras, new List<DriveMount> { new DriveMount { Path = "\\\\nas\\v" } }, 99).Root;
            Assert.Equal(new[] { "DriveMount", "Camera", "Camera" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("99", (string)root.Attribute("TimeStamp"));
            Assert.Equal(Command.SenderGuid.ToString(), (string)root.Attribute("SenderGUID"));
            // Start with no cameras and MountDrives with no mounts both give null.
            Assert.Null(Command.CreateCommand(CommandType.Start, new List<Camera>()));
            Assert.Null(Command.CreateCommand(CommandType.MountDrives));
        }

        [Fact]
        public void StopSendsOnlyRecorderIdsAndSetLogLevelTheStoredLevel()
        {
            Command.SenderGuid = Guid.NewGuid();
            XElement stop = Command.CreateCommand(CommandType.Stop, new List<Camera> { new Camera { RecorderID = 7 } }).Root;
            // A stop entry carries only the RecorderID.
            Assert.Equal("<Recorder RecorderID=\"7\" />", stop.Elements().Single().ToString());
            Assert.False(Command.CreateCommand(CommandType.Stop).Root.HasElements);

            Command.LogLevel = LogLevelType.Warning;
            // SetLogLevel takes its level from the static Command.LogLevel set just before.
            Assert.Equal("Warning", (string)Command.CreateCommand(CommandType.SetLogLevel).Root.Attribute("LogLevel"));
            // An unknown command name throws instead of falling back.
            Assert.Throws<ArgumentException>(() => Command.CommandTypeByName("Reboot"));
        }
    }

    public class ConnectionTests
    {
        private static Connection Connect(int port)
        {
            var connection = new Connection { SenderGuid = Guid.NewGuid() };
            var connected = new TaskCompletionSource<bool>();
            // Connecting is skipped, and the first later state resolves the task with whether the
            // connection is up.
            connection.OnConnectionStateChanged += (s, e) => { if (e.State != TcpLib.ConnectionStates.Connecting) connected.TrySetResult(connection.IsConnected); };
            connection.Connect("127.0.0.1", port);
            Assert.True(connected.Task.Wait(5000) && connected.Task.Result);
            return connection;
        }

        private static T Await<T>(TaskCompletionSource<T> reply)
        {
            Assert.True(reply.Task.Wait(5000), "no reply");
            return reply.Task.Result;
        }

        [Fact]
        public void StartThenStopReachTheServerAndRaiseTheirReplies()
        {
            Connection connection = Connect(TestSupport.StartRecordingServer());
            var started = new TaskCompletionSource<RecorderEventArgs>();
            var stopped = new TaskCompletionSource<RecorderEventArgs>();
            connection.OnStartResponse += (s, e) => started.TrySetResult(e);
            connection.OnStopResponse += (s, e) => stopped.TrySetResult(e);

            // The recorders come back with the camera IDs in the order the cameras were given, 4
            // then 6.
            connection.StartRecording(new List<Camera> { new Camera { ID = 4, RecordingPath = "rec" }, new Camera { ID = 6, RecordingPath = "rec" } });
            RecorderEventArgs start = Await(started);
            Assert.True(start.Success);
            Assert.Equal(new[] { 4, 6 }, start.Recorders.Select(r => r.CameraID));

            connection.StopRecording(start.Recorders);
            RecorderEventArgs stop = Await(stopped);
            // Stop answers for the same recorder IDs that Start returned, and none of them is
            // still recording.
            Assert.Equal(start.Recorders.Select(r => r.RecorderID), stop.Recorders.Select(r => r.RecorderID));
            Assert.All(stop.Recorders, r => Assert.False(r.IsRecording));

            // A new completion source is needed, because TrySetResult on the old one would keep
            // the first reply.
            stopped = new TaskCompletionSource<RecorderEventArgs>();
            connection.StopRecording(start.Recorders);
            // Stopping recorders that are already stopped is reported as a failure.
            Assert.False(Await(stopped).Success);
            connection.Disconnect();
        }

        [Fact]
        public void EachReplyRaisesItsEventWithTheParsedContent()
        {
            Connection connection = Connect(TestSupport.StartRecordingServer());
            var count = new TaskCompletionSource<int>();
            var log = new TaskCompletionSource<LogDetailEventArgs>();
            var level = new TaskCompletionSource<string>();
            var edit = new TaskCompletionSource<VideoEditEventArgs>();
            var version = new TaskCompletionSource<string>();
            connection.OnGetRecorderCountResponse += (s, e) => count.TrySetResult(e.Count);
            connection.OnGetLogDetailResponse += (s, e) => log.TrySetResult(e);
            connection.OnSetLogLevelResponse += (s, e) => level.TrySetResult(e.Message);
            connection.OnVideoEditResponse += (s, e) => edit.TrySetResult(e);
            connection.OnGetVersionResponse += (s, e) => version.TrySetResult(e.Version);

            // One camera is started so that the recorder count below is 1.
            connection.StartRecording(new List<Camera> { new Camera { RecordingPath = "rec" } });
            connection.GetRecorderCount();
            Assert.Equal(1, Await(count));
            connection.SetLogLevel(LogLevelType.Error);
            Assert.Equal("log level Error", Await(level));
            connection.GetLogDetail();
            Assert.Empty(Await(log).Entries);
            connection.VideoEdit(new List<VideoEditJob> { new VideoEditJob { SourceFile = "a", TargetFile = "b" } }, false, 12);
            // The ID 12 passed to VideoEdit comes back with a job count of 1. Both reads return
            // the same completed result.
            Assert.Equal(new[] { 12, 1 }, new[] { Await(edit).VideoEditID, Await(edit).JobCount });
            connection.GetVersion();
            Assert.False(string.IsNullOrEmpty(Await(version)));
            connection.Disconnect();
        }

        [Fact]
        public void CallsWithoutAConnectionRaiseOnError()
        {
            // Never connected, so each request can only fail.
            var connection = new Connection { SenderGuid = Guid.NewGuid() };
            var errors = new List<string>();
            connection.OnError += (s, e) => errors.Add(e.Message);
            connection.GetVersion();
            connection.StartRecording(new List<Camera>());
            // Each failed request raises OnError at once, with messages in call order. The server
            // address stays IPAddress.None.
            Assert.Equal(new[] { "unable to send command GetVersion", "unable to send command Start" }, errors);
            Assert.Equal(IPAddress.None, connection.ServerIPAddress);
        }

        [Fact]
        public void ConnectingToAClosedPortRaisesOnErrorAndDisconnected()
        {
            // A port from FreePort is used so that nothing accepts the connection.
            int port = TestSupport.FreePort();
            var connection = new Connection();
            var error = new TaskCompletionSource<bool>();
            var state = new TaskCompletionSource<TcpLib.ConnectionStates>();
            connection.OnError += (s, e) => error.TrySetResult(e.PrintErrorOnScreen);
            connection.OnConnectionStateChanged += (s, e) => { if (e.State != TcpLib.ConnectionStates.Connecting) state.TrySetResult(e.State); };
            connection.Connect("127.0.0.1", port);
            // A failed connect asks for the error to be printed on screen.
            Assert.True(Await(error));
            Assert.Equal(TcpLib.ConnectionStates.Disconnected, Await(state));
        }
    }
}
