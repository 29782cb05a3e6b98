using System;
using System.Net;

namespace RecordingServerBase
{
    public class RecordingServer
    {
        public int ID { get; set; }

        public IPAddress IP { get; set; } = IPAddress.Loopback;

        public int Port { get; set; } = 4001;

        public override string ToString()
        {
            return String.Format("{0} - {1}:{2}", ID, IP, Port);
        }
    }

    /// <summary>
    /// One recorder that a recording server runs, as named in its replies.
    /// </summary>
    public class RecorderEntry
    {
        public int RecorderID { get; set; }

        public int CameraID { get; set; }

        public bool IsRecording { get; set; }

        public string Filename { get; set; }
    }
}
