using System;
using System.Diagnostics;

namespace RecordingServerBase.Resource
{
    /// <summary>
    /// Writes each entry to the trace listeners (the program's error.log) and hands it on.
    /// </summary>
    public static class Logger
    {
        public static event EventHandler<LogEntryEventArgs> EntryAdded;

        public static void Add(string source, string method, string message, LogLevelType level)
        {
            string entry = String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}.{3}: {4}", DateTime.Now, level, source, method, message);
            Trace.WriteLine(entry);
            Trace.Flush();
            EntryAdded?.Invoke(null, new LogEntryEventArgs(entry));
        }
    }
}
