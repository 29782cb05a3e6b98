/*
 * Turns a recording server's XML reply into the event data for its command type. Each Create
 * method first runs Fill, which sets the type, Success and the message, then reads the attributes
 * or child elements that type carries. Missing optional values fall back to defaults, while a
 * missing required one makes the conversion throw.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using RecordingServerBase.EventArguments;

namespace RecordingServerBase
{
    /// <summary>
    /// Reads the replies of the recording server. A reply is one document:
    /// <code>
    /// &lt;Command Type="Start" Result="OK" Message="text" Version="1.0" Count="2" VideoEditID="5" JobCount="1"&gt;
    ///   &lt;Recorder RecorderID="1" CameraID="0" IsRecording="true" Filename="path"/&gt;
    ///   &lt;Entry Time="2026-12-13T10:00:00" Level="Info"&gt;text&lt;/Entry&gt;
    /// &lt;/Command&gt;
    /// </code>
    /// Result is OK or Error; the other attributes and elements are present where the type needs them.
    /// </summary>
    public class ResponeParser
    {
        /// <summary>
        /// The caller supplies the type, so this one reader serves every reply that lists
        /// recorders.
        /// </summary>
        public RecorderEventArgs CreateRecorderEventArgs(XDocument doc, CommandType type)
        {
            var args = Fill(new RecorderEventArgs(), doc, type);
            foreach (XElement r in doc.Root.Elements("Recorder"))
            {
                // RecorderID is required, because the int cast throws when the attribute is
                // missing; a missing CameraID becomes -1 and a missing IsRecording becomes false.
                args.Recorders.Add(new RecorderEntry
                {
                    RecorderID = (int)r.Attribute("RecorderID"),
                    CameraID = (int?)r.Attribute("CameraID") ?? -1,
                    IsRecording = (bool?)r.Attribute("IsRecording") ?? false,
                    Filename = (string)r.Attribute("Filename")
                });
            }
            return args;
        }

        public LogEventArgs CreateGetLogEventArgs(XDocument doc)
        {
            var args = Fill(new LogEventArgs(), doc, CommandType.GetLog);
            foreach (XElement e in doc.Root.Elements("Entry"))
            {
                args.Entries.Add(e.Value);
            }
            return args;
        }

        public LogDetailEventArgs CreateGetLogDetailEventArgs(XDocument doc)
        {
            var args = Fill(new LogDetailEventArgs(), doc, CommandType.GetLogDetail);
            foreach (XElement e in doc.Root.Elements("Entry"))
            {
                args.Entries.Add(e.Value);
                // Time and Level are required here; a missing or unreadable value throws from
                // DateTime.Parse or Enum.Parse, and the level must match a LogLevelType name
                // exactly, e.g. "Info".
                args.Times.Add(DateTime.Parse((string)e.Attribute("Time"), CultureInfo.InvariantCulture));
                args.Levels.Add((LogLevelType)Enum.Parse(typeof(LogLevelType), (string)e.Attribute("Level")));
            }
            return args;
        }

        public ResponseEventArgs CreateResponseEventArgs(XDocument doc, CommandType type)
        {
            return Fill(new ResponseEventArgs(), doc, type);
        }

        public VersionEventArgs CreateGetVersionEventArgs(XDocument doc)
        {
            var args = Fill(new VersionEventArgs(), doc, CommandType.GetVersion);
            args.Version = (string)doc.Root.Attribute("Version");
            return args;
        }

        public RecorderCountEventArgs CreateRecorderCountEventArgs(XDocument doc)
        {
            var args = Fill(new RecorderCountEventArgs(), doc, CommandType.GetRecorderCount);
            // A missing Count reads as 0, the same as a server with no recorders.
            args.Count = (int?)doc.Root.Attribute("Count") ?? 0;
            return args;
        }

        public VideoEditEventArgs CreateVideoEditEventArgs(XDocument doc, CommandType type)
        {
            var args = Fill(new VideoEditEventArgs(), doc, type);
            // A missing id or job count reads as 0.
            args.VideoEditID = (int?)doc.Root.Attribute("VideoEditID") ?? 0;
            args.JobCount = (int?)doc.Root.Attribute("JobCount") ?? 0;
            return args;
        }

        private static T Fill<T>(T args, XDocument doc, CommandType type) where T : ResponseEventArgs
        {
            args.Type = type;
            // Only the exact text "OK" counts as success; "ok", "Error" or a missing Result all
            // give false.
            args.Success = (string)doc.Root.Attribute("Result") == "OK";
            // Message is never null, so handlers can pass it on without a check.
            args.Message = (string)doc.Root.Attribute("Message") ?? string.Empty;
            return args;
        }
    }
}
