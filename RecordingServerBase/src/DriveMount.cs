using System;
using System.Xml.Linq;

namespace RecordingServerBase
{
    /// <summary>
    /// A network share that a recording server mounts before it records.
    /// </summary>
    public class DriveMount
    {
        public int ID { get; set; }

        public string Path { get; set; } = string.Empty;

        public string Domain { get; set; } = string.Empty;

        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public char DriveLetter { get; set; } = 'S';

        /// <summary>
        /// -1 is a mount that belongs to no recording server.
        /// </summary>
        public int RecordingServerID { get; set; } = -1;

        /// <summary>
        /// "UNC" or "Drive", the items of the editor's type combo.
        /// </summary>
        public string MountTypeName { get; set; } = "Drive";

        public XElement ToXElement()
        {
            return new XElement("DriveMount",
                new XElement("ID", ID),
                new XElement("Path", Path),
                new XElement("Domain", Domain),
                new XElement("Username", Username),
                new XElement("Password", Password),
                new XElement("DriveLetter", DriveLetter),
                new XElement("MountType", MountTypeName),
                new XElement("RecordingServerID", RecordingServerID));
        }

        /// <summary>
        /// Compares the settings, not the ID, so the editor's copy equals the stored mount.
        /// </summary>
        public override bool Equals(object obj)
        {
            DriveMount other = obj as DriveMount;
            return other != null && Path == other.Path && Domain == other.Domain && Username == other.Username
                && Password == other.Password && DriveLetter == other.DriveLetter
                && RecordingServerID == other.RecordingServerID && MountTypeName == other.MountTypeName;
        }

        public override int GetHashCode()
        {
            return (Path ?? string.Empty).GetHashCode() ^ DriveLetter.GetHashCode() ^ RecordingServerID;
        }

        public override string ToString()
        {
            return String.Format("{0} - {1}: {2}", ID, DriveLetter, Path);
        }
    }
}
