/*
 * Builds XML command documents: a root Command element carrying Type and SenderGUID attributes,
 * plus child elements or attributes for the payload. CreateCommand picks a private builder by
 * CommandType; each starts from CreateSimpleCommand and then adds cameras, drive mounts, edit
 * jobs, recorder ids or a log level. The sender id and the log level are static state shared by
 * all calls, so SenderGuid must be set before any command can be built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RecordingServerBase
{
    public class Command
    {
        #region properties
        /// <summary>
        /// Guid.Empty is the unset state; while it holds, CreateCommand returns null for every
        /// command type.
        /// </summary>
        static Guid _senderGuid = Guid.Empty;

        public static Guid SenderGuid
        {
            get { return Command._senderGuid; }
            set { Command._senderGuid = value; }
        }

        // default loglevel
        static LogLevelType _logLevel = LogLevelType.Info;

        /// <summary>
        /// Read only when a SetLogLevel command is built; setting it sends nothing by itself.
        /// </summary>
        public static LogLevelType LogLevel
        {
            get { return Command._logLevel; }
            set { Command._logLevel = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// create a command xml doc from a given command with lists of cameras
        /// the parameter cameras will only set on some commands: start, stop
        /// </summary>
        /// <param name="command"></param>
        /// <param name="cameras"></param>
        /// <returns></returns>
        public static XDocument CreateCommand(CommandType command, List<Camera> cameras = null, List<DriveMount> driveMounts = null, int timeStamp = 0, List<VideoEditJob> videoEditJobs = null)
        {
            if(_senderGuid == Guid.Empty)
            {
                return null;
            }
            // Start, MountDrives and VideoEdit need a non-empty list and otherwise fall through to
            // return null; Stop and SetLogLevel always yield a document, and any other type gets
            // only the bare root.
            switch(command)
            {
                case CommandType.Start:
                    if(cameras != null && cameras.Count > 0)
                    {
                        return CreateStartCommand(driveMounts, cameras, timeStamp);
                    }
                    break;
                case CommandType.Stop:
                        // With null cameras this still returns a document, just without Recorder
                        // entries.
                        return CreateStopCommand(cameras);
                case CommandType.SetLogLevel:
                    return CreateSetLogLevelCommand(_logLevel);
                case CommandType.MountDrives:
                    if(driveMounts != null && driveMounts.Count > 0)
                    {
                        return CreateDriveMountCommand(driveMounts);
                    }
                    break;
                case CommandType.VideoEdit:
                    if(videoEditJobs != null && videoEditJobs.Count > 0)
                    {
                        return CreateVideoEditCommand(videoEditJobs);
                    }
                    break;
                default:
                    return CreateSimpleCommand(command, _senderGuid);
            }
            return null;
        }
        #endregion

        #region private methods
        private static XDocument CreateVideoEditCommand(List<VideoEditJob> videoEditJobs)
        {
            XDocument command = CreateSimpleCommand(CommandType.VideoEdit, _senderGuid);
            if(command.Root == null)
            {
                return command;
            }
            foreach(VideoEditJob job in videoEditJobs)
            {
                command.Root.Add(VideoEditJob.ToXElement(job));
            }
            return command;
        }

        private static XDocument CreateDriveMountCommand(List<DriveMount> driveMounts)
        {
            XDocument command = CreateSimpleCommand(CommandType.MountDrives, _senderGuid);
            if (command.Root == null)
            {
                return command;
            }
            foreach (DriveMount mount in driveMounts)
            {
                command.Root.Add(mount.ToXElement());
            }
            return command;
        }

        /// <summary>
        /// Drive mounts are added before cameras; each camera passes its own RecordingPath as the
        /// common path, so an empty RecordingPath leaves the file name without a directory, and a
        /// camera whose ToXElement returns null is left out.
        /// </summary>
        private static XDocument CreateStartCommand(List<DriveMount> driveMounts, List<Camera> cameras, int timeStamp)
        {
            XDocument command = CreateSimpleCommand(CommandType.Start, _senderGuid);
            if (command.Root == null)
            {
                return command;
            }
            //add all mounts for network shares if there are any
            if (driveMounts != null)
            {
                foreach (DriveMount mount in driveMounts)
                {
                    command.Root.Add(mount.ToXElement());
                }
            }
            foreach (Camera camera in cameras)
            {
                command.Root.Add(camera.ToXElement(camera.RecordingPath));
            }
            // TimeStamp is written as given, including the default 0.
            command.Root.Add(new XAttribute("TimeStamp", timeStamp));
            return command;
        }

        private static XDocument CreateStopCommand(List<Camera> cameras)
        {
            XDocument command = CreateSimpleCommand(CommandType.Stop, _senderGuid);
            if (cameras == null || command.Root == null)
            {
                return command;
            }
            foreach (Camera camera in cameras)
            {
                // Stop identifies recordings by each camera's RecorderID, not by its camera ID.
                command.Root.Add(new XElement("Recorder", new XAttribute("RecorderID", camera.RecorderID)));
            }
            return command;
        }

        private static XDocument CreateSetLogLevelCommand(LogLevelType level)
        {
            XDocument command = CreateSimpleCommand(CommandType.SetLogLevel, _senderGuid);
            if(command.Root != null)
            {
                command.Root.Add(new XAttribute("LogLevel", level.ToString()));
            }
            return command;
        }

        private static XDocument CreateSimpleCommand(CommandType type, Guid senderGuid)
        {

            XDocument command = new XDocument();
            command.Add(new XElement("Command"));
            if (command.Root == null)
            {
                return command;
            }
            // Type holds the enum member name, which CommandTypeByName turns back into a
            // CommandType.
            command.Root.Add(new XAttribute("Type", type.ToString()));
            command.Root.Add(new XAttribute("SenderGUID", senderGuid));
            return command;
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Unlike the Camera name helpers this has no fallback: an unknown or null name makes
        /// Enum.Parse throw to the caller.
        /// </summary>
        public static CommandType CommandTypeByName(string name)
        {
            return (CommandType)Enum.Parse(typeof(CommandType), name);
        }
        #endregion
    }
}
