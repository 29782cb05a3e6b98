/*
 * Event data for the recording-server link: a connection state change with its exception, and the
 * replies to commands. Each reply type extends ResponseEventArgs with what its command returns,
 * such as recorders, log entries, a version, a count or video-edit figures. The setters are
 * internal, so only this assembly sets the values; the lists are get-only properties that are
 * filled in place.
 */
using System;
using System.Collections.Generic;
using TcpLib;

namespace RecordingServerBase.EventArguments
{
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionStates state, Exception exception)
        {
            State = state;
            Exception = exception;
        }

        public ConnectionStates State { get; private set; }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// A reply: its type, whether the server carried the command out, and its message.
    /// </summary>
    public class ResponseEventArgs : EventArgs
    {
        public CommandType Type { get; internal set; }

        public bool Success { get; internal set; }

        public string Message { get; internal set; }
    }

    public class RecorderEventArgs : ResponseEventArgs
    {
        public List<RecorderEntry> Recorders { get; } = new List<RecorderEntry>();
    }

    public class LogEventArgs : ResponseEventArgs
    {
        public List<string> Entries { get; } = new List<string>();
    }

    public class LogDetailEventArgs : LogEventArgs
    {
        /// <summary>
        /// Times and Levels run parallel to the inherited Entries, so the same index describes one
        /// log entry.
        /// </summary>
        public List<DateTime> Times { get; } = new List<DateTime>();

        public List<LogLevelType> Levels { get; } = new List<LogLevelType>();
    }

    public class VersionEventArgs : ResponseEventArgs
    {
        public string Version { get; internal set; }
    }

    public class RecorderCountEventArgs : ResponseEventArgs
    {
        public int Count { get; internal set; }
    }

    public class VideoEditEventArgs : ResponseEventArgs
    {
        public int VideoEditID { get; internal set; }

        public int JobCount { get; internal set; }
    }
}
