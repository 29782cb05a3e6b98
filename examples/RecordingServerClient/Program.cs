// Example of the recording-server client library: connects to the server named on the command
// line, makes every public call of Connection and prints each reply and each error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using RecordingServerBase;
using RecordingServerBase.EventArguments;

namespace RecordingServerClient
{
    internal static class Program
    {
        private static readonly AutoResetEvent Replied = new AutoResetEvent(false);

        private static void Main(string[] args)
        {
            var connection = new Connection { SenderGuid = Guid.NewGuid() };
            var recorders = new List<RecorderEntry>();
            connection.OnError += (s, e) => Print("error: " + e.UserFriendlyMessage);
            connection.OnConnectionStateChanged += (s, e) => { Console.WriteLine("state: {0}", e.State); if (e.State != TcpLib.ConnectionStates.Connecting) Replied.Set(); };
            connection.OnStartResponse += (s, e) => { recorders.AddRange(e.Recorders); Print(Recorders(e)); };
            connection.OnStopResponse += (s, e) => Print(Recorders(e));
            connection.OnStopAllResponse += (s, e) => Print(Recorders(e));
            connection.OnGetRecorderByIPResponse += (s, e) => Print(Recorders(e));
            connection.OnGetRecorderByGUIDResponse += (s, e) => Print(Recorders(e));
            connection.OnGetRecordingStatusResponse += (s, e) => Print(Recorders(e));
            connection.OnGetLogResponse += (s, e) => Print(Response(e) + "\n  " + string.Join("\n  ", e.Entries));
            connection.OnGetLogDetailResponse += (s, e) => Print(Response(e) + string.Concat(e.Entries.Select((m, i) => string.Format("\n  {0:T} {1} {2}", e.Times[i], e.Levels[i], m))));
            connection.OnClearLogResponse += (s, e) => Print(Response(e));
            connection.OnSetLogLevelResponse += (s, e) => Print(Response(e));
            connection.OnMountDrivesResponse += (s, e) => Print(Response(e));
            connection.OnSendReportResponse += (s, e) => Print(Response(e));
            connection.OnGetVersionResponse += (s, e) => Print(Response(e) + " version " + e.Version);
            connection.OnGetRecorderCountResponse += (s, e) => Print(Response(e) + " count " + e.Count);
            connection.OnVideoEditResponse += (s, e) => Print(Response(e) + string.Format(" edit {0}, {1} jobs", e.VideoEditID, e.JobCount));

            connection.Connect(args.Length > 0 ? args[0] : "127.0.0.1", args.Length > 1 ? int.Parse(args[1]) : 4001);
            Replied.WaitOne(5000);
            if (!connection.IsConnected)
            {
                return;
            }

            var cameras = new List<Camera>
            {
                new Camera { ID = 0, Name = "Dome 0", IP = IPAddress.Parse("127.0.0.1"), RecordingPath = "rec" },
                new Camera { ID = 1, Name = "Axis 1", IP = IPAddress.Parse("127.0.0.2"), RecordingPath = "rec", Manufacturer = CameraManufacturerEnum.Axis }
            };
            var mounts = new List<DriveMount> { new DriveMount { Path = @"\\nas\video", DriveLetter = 'V' } };
            Call("StartRecording", () => connection.StartRecording(cameras, mounts, 42));
            Call("GetRecorderByIP", connection.GetRecorderByIP);
            Call("GetRecorderByGUID", connection.GetRecorderByGUID);
            Call("GetRecorderCount", () => connection.GetRecorderCount());
            Call("StopRecording", () => connection.StopRecording(recorders.Take(1).ToList()));
            Call("GetRecordingStatus", () => connection.GetRecordingStatus(true));
            Call("StopAllRecordings", connection.StopAllRecordings);
            Call("MountDrives", () => connection.MountDrives(new List<DriveMount> { new DriveMount { Path = @"\\nas\archive", DriveLetter = 'W' } }));
            Call("SetLogLevel", () => connection.SetLogLevel(LogLevelType.Debug));
            Call("GetLog", connection.GetLog);
            Call("GetLogDetail", connection.GetLogDetail);
            Call("ClearLog", connection.ClearLog);
            Call("GetVersion", connection.GetVersion);
            Call("SendReport", connection.SendReport);
            Call("VideoEdit", () => connection.VideoEdit(new List<VideoEditJob> { new VideoEditJob { SourceFile = "rec/a.mp4", TargetFile = "rec/cut.mp4", Start = 5, Duration = 10 } }, true, 7));
            connection.Disconnect();
        }

        private static void Call(string name, Action call)
        {
            Console.WriteLine("> {0}", name);
            call();
            if (!Replied.WaitOne(5000))
            {
                Console.WriteLine("  no reply");
            }
        }

        private static void Print(string text)
        {
            Console.WriteLine("  " + text);
            Replied.Set();
        }

        private static string Response(ResponseEventArgs e)
        {
            return string.Format("{0} {1} {2}", e.Type, e.Success ? "OK" : "Error", e.Message);
        }

        private static string Recorders(RecorderEventArgs e)
        {
            return Response(e) + string.Concat(e.Recorders.Select(r => string.Format("\n  recorder {0}: camera {1}, recording {2}, {3}", r.RecorderID, r.CameraID, r.IsRecording, r.Filename)));
        }
    }
}
