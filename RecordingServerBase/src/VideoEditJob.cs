using System.Xml.Linq;

namespace RecordingServerBase
{
    /// <summary>
    /// Cuts Duration seconds from Start seconds of SourceFile into TargetFile.
    /// </summary>
    public class VideoEditJob
    {
        public string SourceFile { get; set; }

        public string TargetFile { get; set; }

        public double Start { get; set; }

        public double Duration { get; set; }

        public static XElement ToXElement(VideoEditJob job)
        {
            return new XElement("Job",
                new XAttribute("SourceFile", job.SourceFile ?? string.Empty),
                new XAttribute("TargetFile", job.TargetFile ?? string.Empty),
                new XAttribute("Start", job.Start),
                new XAttribute("Duration", job.Duration));
        }
    }
}
