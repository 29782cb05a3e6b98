/*
 * Event data that carries a single log message string to event handlers.
 */
using System;

namespace RecordingServerBase
{
    public class LogEntryEventArgs:EventArgs
    {
        public string Message { get; internal set; }

        /// <summary>
        /// Leaves Message null until set from inside this assembly.
        /// </summary>
        public LogEntryEventArgs()
        {
        }

        public LogEntryEventArgs(string message)
        {
            Message = message;
        }
    }
}
