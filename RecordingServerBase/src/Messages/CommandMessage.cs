using System.Collections.Generic;

namespace RecordingServerBase.Messages
{
    /// <summary>
    /// Sent through the MVVM Light messenger for every start and stop a Connection sends.
    /// </summary>
    public class CommandMessage
    {
        public CommandMessage(CommandType type, List<Camera> cameras = null, List<DriveMount> driveMounts = null, int timeStamp = 0)
        {
            Type = type;
            Cameras = cameras;
            DriveMounts = driveMounts;
            TimeStamp = timeStamp;
        }

        public CommandType Type { get; private set; }

        public List<Camera> Cameras { get; private set; }

        public List<DriveMount> DriveMounts { get; private set; }

        public int TimeStamp { get; private set; }
    }
}
