/*
 * Event data for errors and logged exceptions: ErrorEventArgs carries a technical message, a flag
 * for showing it on screen and a text for users; LogMessageArgs pairs an exception with its log
 * level.
 */
using System;

namespace RecordingServerBase
{
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message, bool printOnScreen, string userFriendlyMessage = null)
        {
            Message = message;
            PrintErrorOnScreen = printOnScreen;
            // Without a separate user text, the technical message is shown to users too.
            UserFriendlyMessage = userFriendlyMessage ?? message;
        }

        public string Message { get; private set; }

        public bool PrintErrorOnScreen { get; private set; }

        public string UserFriendlyMessage { get; private set; }
    }

    public class LogMessageArgs : EventArgs
    {
        public LogMessageArgs(Exception exception, LogLevelType level)
        {
            Exception = exception;
            Level = level;
        }

        public Exception Exception { get; private set; }

        public LogLevelType Level { get; private set; }
    }
}
