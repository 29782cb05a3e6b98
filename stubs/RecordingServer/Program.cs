// Stand-in for the recording server, which cannot be had here: it listens on 127.0.0.1 and answers
// every command type from its own state (recorders, log, log level, mounts, video-edit jobs), in
// the reply format that RecordingServerBase.ResponeParser reads. It records nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using RecordingServerBase;

namespace RecordingServerStandIn
{
    public class Program
    {
        private class Recorder
        {
            public int ID;
            public Camera Camera;
            public string SenderGuid;
            public string ClientIP;
            public bool IsRecording;
        }

        private readonly object _lock = new object();
        private readonly List<Recorder> _recorders = new List<Recorder>();
        private readonly List<Tuple<DateTime, LogLevelType, string>> _log = new List<Tuple<DateTime, LogLevelType, string>>();
        private readonly List<XElement> _mounts = new List<XElement>();
        private readonly List<XElement> _jobs = new List<XElement>();
        private LogLevelType _logLevel = LogLevelType.Info;
        private int _nextVideoEditId = 1;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 4001;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("recording server stand-in listening on 127.0.0.1:{0}", port);
            var server = new Program();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => server.Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            string clientIP = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        int length = BitConverter.ToInt32(Read(stream, 4), 0);
                        XDocument command = XDocument.Parse(System.Text.Encoding.UTF8.GetString(Read(stream, length)));
                        Console.WriteLine("<- {0}", command.Root.Attribute("Type").Value);
                        XElement reply;
                        lock (_lock)
                        {
                            reply = Answer(command.Root, clientIP);
                        }
                        Console.WriteLine("-> {0}", reply);
                        byte[] data = System.Text.Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
                        stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
                        stream.Write(data, 0, data.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }

        private XElement Answer(XElement command, string clientIP)
        {
            CommandType type = Command.CommandTypeByName((string)command.Attribute("Type"));
            string sender = (string)command.Attribute("SenderGUID");
            bool allCameras = (bool?)command.Attribute("AllCameras") ?? false;
            Log(LogLevelType.Info, string.Format("{0} from {1} ({2})", type, clientIP, sender));
            var reply = new XElement("Command", new XAttribute("Type", type), new XAttribute("Result", "OK"));
            switch (type)
            {
                case CommandType.Start:
                    Mount(command.Elements("DriveMount"));
                    foreach (XElement element in command.Elements("Camera"))
                    {
                        var camera = new Camera();
                        camera.FromXElement(element);
                        var recorder = new Recorder { ID = _recorders.Count + 1, Camera = camera, SenderGuid = sender, ClientIP = clientIP, IsRecording = true };
                        _recorders.Add(recorder);
                        Log(LogLevelType.Info, string.Format("recorder {0} records camera {1} ({2}) to {3}", recorder.ID, camera.ID, camera.GetRecordingUrl, camera.Filename));
                        reply.Add(ToXElement(recorder));
                    }
                    if (!reply.HasElements)
                    {
                        return Error(reply, "no camera to record");
                    }
                    break;
                case CommandType.Stop:
                case CommandType.StopAll:
                    IEnumerable<int> ids = type == CommandType.StopAll
                        ? _recorders.Where(r => r.IsRecording).Select(r => r.ID).ToList()
                        : command.Elements("Recorder").Select(r => (int)r.Attribute("RecorderID"));
                    foreach (int id in ids)
                    {
                        Recorder recorder = _recorders.FirstOrDefault(r => r.ID == id && r.IsRecording);
                        if (recorder == null)
                        {
                            return Error(reply, string.Format("recorder {0} is not recording", id));
                        }
                        recorder.IsRecording = false;
                        Log(LogLevelType.Info, string.Format("recorder {0} stopped", id));
                        reply.Add(ToXElement(recorder));
                    }
                    break;
                case CommandType.GetLog:
                case CommandType.GetLogDetail:
                    foreach (var entry in _log.Where(e => e.Item2 >= _logLevel))
                    {
                        reply.Add(new XElement("Entry", new XAttribute("Time", entry.Item1.ToString("s")), new XAttribute("Level", entry.Item2), entry.Item3));
                    }
                    break;
                case CommandType.ClearLog:
                    reply.Add(new XAttribute("Message", string.Format("{0} entries cleared", _log.Count)));
                    _log.Clear();
                    break;
                case CommandType.GetVersion:
                    reply.Add(new XAttribute("Version", "1.0 (stand-in)"));
                    break;
                case CommandType.SetLogLevel:
                    _logLevel = (LogLevelType)Enum.Parse(typeof(LogLevelType), (string)command.Attribute("LogLevel"));
                    reply.Add(new XAttribute("Message", "log level " + _logLevel));
                    break;
                case CommandType.MountDrives:
                    Mount(command.Elements("DriveMount"));
                    reply.Add(new XAttribute("Message", string.Join(", ", _mounts.Select(m => (string)m.Element("DriveLetter") + ": " + (string)m.Element("Path")))));
                    break;
                case CommandType.GetRecorderByIP:
                    reply.Add(_recorders.Where(r => r.ClientIP == clientIP && r.IsRecording).Select(ToXElement));
                    break;
                case CommandType.GetRecorderByGUID:
                    reply.Add(_recorders.Where(r => r.SenderGuid == sender && r.IsRecording).Select(ToXElement));
                    break;
                case CommandType.GetRecorderCount:
                    reply.Add(new XAttribute("Count", _recorders.Count(r => allCameras || r.IsRecording)));
                    break;
                case CommandType.GetRecordingStatus:
                    reply.Add(_recorders.Where(r => allCameras || r.IsRecording).Select(ToXElement));
                    break;
                case CommandType.SendReport:
                    Console.WriteLine("report: {0} recorders, {1} log entries", _recorders.Count, _log.Count);
                    reply.Add(new XAttribute("Message", string.Format("report of {0} log entries sent", _log.Count)));
                    break;
                case CommandType.VideoEdit:
                    var jobs = command.Elements("Job").ToList();
                    if (jobs.Count == 0)
                    {
                        return Error(reply, "no job");
                    }
                    _jobs.AddRange(jobs);
                    reply.Add(new XAttribute("VideoEditID", (int?)command.Attribute("VideoEditID") ?? _nextVideoEditId++), new XAttribute("JobCount", jobs.Count),
                        new XAttribute("Message", string.Join(", ", jobs.Select(j => (string)j.Attribute("SourceFile") + " -> " + (string)j.Attribute("TargetFile")))));
                    break;
            }
            return reply;
        }

        private void Mount(IEnumerable<XElement> mounts)
        {
            foreach (XElement mount in mounts)
            {
                _mounts.RemoveAll(m => (string)m.Element("DriveLetter") == (string)mount.Element("DriveLetter"));
                _mounts.Add(mount);
                Log(LogLevelType.Info, string.Format("mounted {0} as {1}:", (string)mount.Element("Path"), (string)mount.Element("DriveLetter")));
            }
        }

        private XElement Error(XElement reply, string message)
        {
            Log(LogLevelType.Error, message);
            reply.RemoveNodes();
            reply.SetAttributeValue("Result", "Error");
            reply.SetAttributeValue("Message", message);
            return reply;
        }

        private void Log(LogLevelType level, string message)
        {
            _log.Add(Tuple.Create(DateTime.Now, level, message));
        }

        private static XElement ToXElement(Recorder recorder)
        {
            return new XElement("Recorder", new XAttribute("RecorderID", recorder.ID), new XAttribute("CameraID", recorder.Camera.ID),
                new XAttribute("IsRecording", recorder.IsRecording), new XAttribute("Filename", recorder.Camera.Filename ?? string.Empty));
        }
    }
}
