/*
 * Holds the settings of one recording camera and turns them into two outputs: ffmpeg command-line
 * arguments for recording an RTSP stream, and an XML element holding every setting.
 * GetFFMPEGArguments builds on GetRecordingUrl, which picks an address layout by manufacturer, and
 * quotes each inserted value through EscapeArgument. ToXElement and FromXElement write and read
 * one child element per setting. Enum settings pass through the string-named properties, whose
 * setters log and keep the old value on unknown names instead of throwing. ToXElement may assign
 * Filename as a side effect, so its first call fixes the file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace RecordingServerBase
{
    /// <summary>
    /// Mutable settings object; the constructor gives every property a default except Filename,
    /// Name and RecorderID, which stay null or 0 until assigned.
    /// </summary>
    public class Camera
    {
        #region constants
        /// <summary>
        /// Appended directly after the host part in GetRecordingUrl, so it must start with a slash.
        /// </summary>
        const string AXIS_STREAM = "/axis-media/media.amp";
        #endregion

        #region constructor
        
        /// <summary>
        /// Defaults describe a camera on the loopback address without credentials; the -1 values
        /// act as "not set" markers, e.g. RecordingServerID -1 makes IsLocal true and
        /// MinFragDuration -1 keeps its flag out of the ffmpeg arguments.
        /// </summary>
        public Camera()
        {
            //Default values:
            ID = 0;
            IP = IPAddress.Loopback;
            IDSIndex = 0;
            Manufacturer = CameraManufacturerEnum.Bosch;
            RecordingType = RecordingTypeEnum.VlcVideo;
            Username = String.Empty;
            Password = String.Empty;
            RecordingPath = String.Empty;
            // StreamIndex and Line feed the inst, line and channel parts of the address built by
            // GetRecordingUrl.
            StreamIndex = 1;
            Line = 1;
            BoschPTZEnabled = false; //Bosch PTZ Camera 
            IDSUndistortEnabled = false;
            IDSFPS = 30; //frames in sec
            IDSExposureTime = -1; // [us] -> 1/100 sec > 1/60 starts to flicker 
            RecordingServerID = -1; //-1 means "not using ServerRecordingCommand"
            IsRecording = false;
            RecordingIndex = 0;

            // FFMPEG config values
            EnableAudio = false;
            Muxer = MuxerEnum.mp4;
            Record = true;
            Show = false;
            EnableTranscoding = false;
            VideoCodec = VideoCodecEnum.h264;
            AudioCodec = AudioCodecEnum.mp3;
            Bitrate = 3500;
            Resolution = ResolutionEnum.R1280x720;
            FPS = 30;
            // 18000000 ms is five hours; here the value is only stored and serialized.
            TimeoutInMS = 18000000;
            FragmentedHeader = false;
            MinFragDuration = -1;
            RTSPProtocol = RTSPProtocolEnum.Default;
            // Being positive, this default makes GetFFMPEGArguments emit -stimeout 5000000
            // unchanged; set it to 0 or below to drop the flag.
            ConnectionTimeout = 5000000;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Returns the ffmpeg arguments as string
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public string GetFFMPEGArguments(string fullPath)
        {
            // see for options: https://trac.ffmpeg.org/wiki/EncodingForStreamingSites
            // see for example: https://video.stackexchange.com/questions/22872/continuously-merging-rtsp-streams-into-mp4-playlist
            // see: https://stackoverflow.com/questions/523634/merging-a-live-stream-rtsp-with-a-local-video-in-a-rtmp-stream
            // docu: http://ffmpeg.org/ffmpeg-formats.html#rtsp
            
            string args = string.Empty;
            // The scheme is prefixed here, so GetRecordingUrl returns only host, credentials and
            // path.
            string url = "rtsp://" + GetRecordingUrl;

            // For Default no -rtsp_transport flag is written, leaving ffmpeg's own choice in
            // place; other values are mapped through RTSPProtocolFFMPEGParam.
            if(RTSPProtocol != RTSPProtocolEnum.Default)
            {
                args = string.Format("-rtsp_transport {0}", RTSPProtocolFFMPEGParam);
            }

            // Only a positive value is required, and it is passed on unchanged; with the defaults
            // args becomes " -stimeout 5000000", the leading space coming from the empty start
            // value.
            if (ConnectionTimeout > 0)
            {
                args = string.Format("{0} -stimeout {1}", args, ConnectionTimeout);
            }

            // Transport and timeout are built before -i because ffmpeg applies options placed
            // before an input to that input; the URL is escaped since it may carry a password
            // containing quotes or backslashes.
            args = string.Format("{0} -i \"{1}\"", args, EscapeArgument(url));

            // These flags come after the input, so ffmpeg applies them to the output file rather
            // than the stream.
            if (FragmentedHeader)
            {
                args = string.Format("{0} -movflags frag_keyframe", args);
            }


            if(MinFragDuration > 0)
            {
                args = string.Format("{0} -min_frag_duration {1}", args, MinFragDuration);
            }

            // http://support.akamai.com/hc/en-us/articles/115001944547-FFmpeg-commands-for-encoding-pushing-video-to-an-RTMP-live-stream
            if (EnableAudio)
            {
                // Both branches copy the video stream without re-encoding; only this branch
                // re-encodes audio, to mono 44.1 kHz at 64 kbit/s. The escaped output path stays
                // last, so ffmpeg takes it as the output file.
                args = string.Format("{0} -c:v copy -c:a libvo_aacenc -ac 1 -ar 44100 -b:a 64k -bufsize 14000 -metadata title=\"{1}\" \"{2}\"", args, EscapeArgument(Name), EscapeArgument(fullPath));
            }
            else
            {
                args = string.Format("{0} -c:v copy -b:a 64k -bufsize 14000 -metadata title=\"{1}\" \"{2}\"", args, EscapeArgument(Name), EscapeArgument(fullPath));
            }
            return args;
        }
        #endregion

        #region private methods
        /// <summary>
        /// escape a value that is placed inside a quoted command line argument
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeArgument(string value)
        {
            // Null and empty values are returned as they are; string.Format then prints a null
            // Name as an empty title.
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            // Applies the Windows command-line quoting rule: backslashes directly before a quote
            // are doubled and the quote gets its own backslash, so a\"b becomes a\\\"b.
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled because the caller appends a closing quote; C:\rec\
            // becomes C:\rec\\, so the quote still ends the argument.
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }
        #endregion

        #region properties
        public int ID { get; set; }

        public IPAddress IP { get; set; }

        public int IDSIndex { get; set; }

        public RecordingTypeEnum RecordingType { get; set; }

        /// <summary>
        /// An empty RecordingPath makes ToXElement use the path passed in instead; FromXElement
        /// sets it from the directory of the stored file name.
        /// </summary>
        public string RecordingPath { get; set; }

        /// <summary>
        /// Holds either a bare name made by CreateFilename or a full path read by FromXElement.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Username and Password enter the URL only when both are non-empty.
        /// </summary>
        public String Username { get; set; }

        public String Password { get; set; }

        public int StreamIndex { get; set; }

        public int Line { get; set; }

        public bool BoschPTZEnabled { get; set; }

        public bool IDSUndistortEnabled { get; set; }

        public int IDSFPS { get; set; }

        public int IDSExposureTime { get; set; }

        /// <summary>
        /// -1 marks a camera recorded locally, as read by IsLocal.
        /// </summary>
        public int RecordingServerID { get; set; }

        public CameraManufacturerEnum Manufacturer { get; set; }
        #endregion

        #region FFMPEG properties
        public Boolean Record { get; set; }

        // is camera visible in the WPF app
        public Boolean Show { get; set; }

        public Boolean IsRecording { get; set; }

        // counter to create runnning filename index: DomeXXX,DomeYYY
        public int RecordingIndex { get; set; }

        // Ffmpeg recordId
        public int RecorderID { get; set; }

        public Boolean EnableAudio { get; set; }

        // display name of camera
        public string Name { get; set; }

        public MuxerEnum Muxer { get; set; }

        public Boolean EnableTranscoding { get; set; }

        public VideoCodecEnum VideoCodec { get; set; }

        public AudioCodecEnum AudioCodec { get; set; }

        // bitrate in k
        public int Bitrate { get; set; }

        public ResolutionEnum Resolution { get; set; }

        public int FPS { get; set; }

        // timeout in milliseconds
        public long TimeoutInMS { get; set; }

        // min_frag_duration in seconds: -1 is not set
        public int MinFragDuration { get; set; }

        public bool FragmentedHeader { get; set; }

        public RTSPProtocolEnum RTSPProtocol { get; set; }

        public int ConnectionTimeout { get; set; }

        /// <summary>
        /// True exactly while RecordingServerID holds -1; any other value, including 0, counts as
        /// remote.
        /// </summary>
        public Boolean IsLocal
        {
            get { return (RecordingServerID == -1); }
        }

        /// <summary>
        /// This and the other name setters use Enum.Parse, which matches case-sensitively and also
        /// accepts numeric strings; on any failure, including null, they only log, so the previous
        /// value stays.
        /// </summary>
        public string RecordingTypeName
        {
            get
            {
                return RecordingType.ToString();
            }
            set
            {
                try
                {
                    RecordingType = (RecordingTypeEnum)Enum.Parse(typeof(RecordingTypeEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "RecordingTypeName", String.Format("unknown recording type: {0}", value), LogLevelType.Error);
                }
            }
        }

        public string CameraManufacturerName
        {
            get
            {
                return Manufacturer.ToString();
            }
            set
            {
                try
                {
                    Manufacturer = (CameraManufacturerEnum)Enum.Parse(typeof(CameraManufacturerEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "CameraManufacturerName", String.Format("unknown camera manufacturer: {0}", value), LogLevelType.Error);
                }
            }
        }

        public string RTSPProtocolName
        {
            get
            {
                return RTSPProtocol.ToString();
            }
            set
            {
                try
                {
                    RTSPProtocol = (RTSPProtocolEnum)Enum.Parse(typeof(RTSPProtocolEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "RTSPProtocolName", String.Format("unknown rtsp protocol: {0}", value), LogLevelType.Error);
                }
            }
        }

        /// <summary>
        /// Maps the protocol to a value for ffmpeg's -rtsp_transport option; Default yields an
        /// empty string, but GetFFMPEGArguments skips the flag for Default before reading this.
        /// </summary>
        public string RTSPProtocolFFMPEGParam
        {
            get
            {
                switch(RTSPProtocol)
                {
                    case RTSPProtocolEnum.HTTP:
                        return "http";
                    case RTSPProtocolEnum.TCP:
                        return "tcp";
                    case RTSPProtocolEnum.UDP:
                        return "udp";
                    case RTSPProtocolEnum.UDPMulticast:
                        return "udp_multicast";
                    default:
                        return string.Empty;
                }
            }
        }

        public string VideoCodecName
        {
            get
            {
                return VideoCodec.ToString();
            }
            set
            {
                try
                {
                    VideoCodec = (VideoCodecEnum)Enum.Parse(typeof(VideoCodecEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "VideoCodecName", String.Format("unknown video codec: {0}", value), LogLevelType.Error);
                }
            }
        }

        public string AudioCodecName
        {
            get
            {
                return AudioCodec.ToString();
            }
            set
            {
                try
                {
                    AudioCodec = (AudioCodecEnum)Enum.Parse(typeof(AudioCodecEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "AudioCodecName", String.Format("unknown audio codec: {0}", value), LogLevelType.Error);
                }
            }
        }

        public string MuxerName
        {
            get
            {
                return Muxer.ToString();
            }
            set
            {
                try
                {
                    Muxer = (MuxerEnum)Enum.Parse(typeof(MuxerEnum), value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "MuxerName", String.Format("unknown muxer: {0}", value), LogLevelType.Error);
                }
            }
        }

        /// <summary>
        /// Member names carry an R prefix because C# identifiers cannot begin with a digit; the
        /// getter strips it (R1280x720 gives 1280x720) and the setter adds it back, so the XML
        /// holds the plain size.
        /// </summary>
        public string ResolutionName
        {
            get
            {
                return Resolution.ToString().TrimStart('R');
            }
            set
            {
                try
                {
                    Resolution = (ResolutionEnum)Enum.Parse(typeof(ResolutionEnum), "R" + value);
                }
                catch
                {
                    Resource.Logger.Add("Camera", "ResolutionName", String.Format("unknown resolution: {0}", "R" + value), LogLevelType.Error);
                }
            }
        }

        /// <summary>
        /// get the adapted url for different manufacturers
        /// </summary>
        public string GetRecordingUrl
        {
            get
            {
                // With user u and password p this is "u:p@" followed by the IP; with either one
                // empty only the IP remains.
                string authString = !String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password)
                  ? $"{Username}:{Password}@{IP}"
                  : $"{IP}";

                // Each manufacturer has its own address layout; none of the results carries a
                // scheme.
                switch (Manufacturer)
                {
                    case CameraManufacturerEnum.Bosch:
                        {
                            if (RecordingType == RecordingTypeEnum.BrightChannel)
                            {
                                return IP.ToString();
                            }
                            else
                            {
                                if (EnableAudio)
                                {
                                    // EnableAudio drives both this query and the audio branch of
                                    // GetFFMPEGArguments, so one flag keeps the requested stream
                                    // and the encoder settings in step.
                                    return string.Format("{0}/?inst={1}&line={2}&enableaudio=1&audio_line=1", authString, StreamIndex, Line);
                                }
                                else
                                {
                                    return string.Format("{0}/?inst={1}&line={2}", authString, StreamIndex, Line);
                                }
                            }
                        }
                    case CameraManufacturerEnum.Axis:
                        return $"{authString}{AXIS_STREAM}";
                    case CameraManufacturerEnum.IDS:
                        // Here the result is only the device index, with no host or credentials.
                        return IDSIndex.ToString();
                    case CameraManufacturerEnum.Hikvision:
                        // StreamIndex picks the channel, e.g. 1 gives
                        // "<auth>/Streaming/channels/1".
                        return $"{authString}/Streaming/channels/{StreamIndex}";
                    default:
                        // Unlisted manufacturers get only the host part, with credentials if both
                        // are set.
                        return authString;
                }
            }
        }

        
        #endregion

        #region toString
        /// <summary>
        /// Cameras addressed by index show IDSIndex in place of the IP; a tab separates it from the
        /// type, e.g. "3 - VlcVideo" then a tab and the address.
        /// </summary>
        public override string ToString()
        {
            if (Manufacturer == CameraManufacturerEnum.IDS)
            {
                return ID + " - " + RecordingTypeName + "\t" + IDSIndex;
            }
            else
            {
                return ID + " - " + RecordingTypeName + "\t" + IP;
            }   
        }
        #endregion

        #region to / from XElement
        /// <summary>
        /// convert properties to xml 
        /// </summary>
        /// <returns></returns>
        public XElement ToXElement(string commonRecordingPath)
        {
            XElement camera = new XElement("Camera");
            
            try
            {
                // A time-stamped name is assigned only once; later calls reuse it, so repeated
                // serialization keeps the same file name.
                if (String.IsNullOrEmpty(Filename))
                {
                    CreateFilename();
                }
                camera.Add(new XElement("ID", this.ID));
                camera.Add(new XElement("Manufacturer", this.CameraManufacturerName));
                camera.Add(new XElement("Type", this.RecordingTypeName));
                // A non-empty RecordingPath wins over commonRecordingPath; when Filename is
                // already a rooted path, as FromXElement leaves it, Path.Combine returns it
                // unchanged.
                if (this.RecordingPath != String.Empty) camera.Add(new XElement("Filename", Path.Combine(this.RecordingPath, this.Filename)));
                else camera.Add(new XElement("Filename", Path.Combine(commonRecordingPath, this.Filename)));
                // Written in its text form, which FromXElement reads back with IPAddress.Parse.
                camera.Add(new XElement("IP", this.IP));
                camera.Add(new XElement("IDSIndex", this.IDSIndex));
                camera.Add(new XElement("Username", this.Username));
                camera.Add(new XElement("Password", this.Password));
                camera.Add(new XElement("StreamIndex", this.StreamIndex));
                camera.Add(new XElement("Line", this.Line));
                camera.Add(new XElement("IDSFPS", this.IDSFPS));
                camera.Add(new XElement("IDSExposureTime", this.IDSExposureTime));
                camera.Add(new XElement("IDSUndistortEnabled", this.IDSUndistortEnabled));
                // Booleans are written as lowercase true or false; Boolean.Parse reads them back
                // regardless of case.
                camera.Add(new XElement("EnableAudio", this.EnableAudio));
                // Settings that have a name property are written through it so FromXElement can
                // parse them back; VideoCodec and AudioCodec are written directly, and XElement
                // stores an enum by its member name, which the name setters accept.
                camera.Add(new XElement("Muxer", this.MuxerName));
                camera.Add(new XElement("BoschPTZEnabled", this.BoschPTZEnabled));
                camera.Add(new XElement("RecordingServerID", this.RecordingServerID));
                camera.Add(new XElement("Record", this.Record));
                camera.Add(new XElement("Show", this.Show));
                camera.Add(new XElement("IsRecording", this.IsRecording));
                camera.Add(new XElement("RecordingIndex", this.RecordingIndex));
                camera.Add(new XElement("Name", this.Name));
                camera.Add(new XElement("EnableTranscoding", this.EnableTranscoding));
                camera.Add(new XElement("VideoCodec", this.VideoCodec));
                camera.Add(new XElement("AudioCodec", this.AudioCodec));
                camera.Add(new XElement("Bitrate", this.Bitrate));
                // Written without the R prefix; the ResolutionName setter restores it on reading.
                camera.Add(new XElement("Resolution", this.ResolutionName));
                camera.Add(new XElement("FPS", this.FPS));
                camera.Add(new XElement("TimeoutInMS", this.TimeoutInMS));
                camera.Add(new XElement("FragmentedHeader", this.FragmentedHeader));
                camera.Add(new XElement("MinFragDuration", this.MinFragDuration));
                camera.Add(new XElement("RTSPProtocol", this.RTSPProtocolName));
                camera.Add(new XElement("ConnectionTimeout", this.ConnectionTimeout));
            }
            catch (Exception e)
            {
                // Any failure is logged and null returned rather than a partial element;
                // XContainer.Add ignores null, so a caller adding this result simply gets no
                // camera element.
                Resource.Logger.Add("Camera", "ToXElement", e.ToString(), LogLevelType.Error);
                return null;
            }
            return camera;
        }

        /// <summary>
        /// create new filename for camera
        /// </summary>
        private void CreateFilename()
        {
            // The pattern is date and time separated by a space, then "_dome" and RecordingIndex,
            // e.g. index 7 ends in "_dome7"; two calls in the same second with the same index give
            // the same name.
            Filename = string.Format("{0}_dome{1}", DateTime.Now.ToString("yyyyMMdd HHmmss"), RecordingIndex);
        }

        /// <summary>
        /// read properties from xml
        /// </summary>
        /// <param name="camera"></param>
        public bool FromXElement(XElement camera)
        {
            // Each element is optional, and a missing one keeps the current value, so on a fresh
            // Camera the constructor defaults fill the gaps.
            try
            {
                // Numbers, booleans and the IP use Parse methods that throw on bad text; that ends
                // the method with false, and fields assigned before the failing one stay changed.
                if (camera.Element("ID") != null) this.ID = int.Parse(camera.Element("ID").Value);
                // Name setters log and ignore unknown values, so a bad enum name does not make the
                // method return false.
                if (camera.Element("Manufacturer") != null) this.CameraManufacturerName = camera.Element("Manufacturer").Value;
                if (camera.Element("Type") != null) this.RecordingTypeName = camera.Element("Type").Value;
                if (camera.Element("Filename") != null)
                {
                    // The stored value is a full path: Filename keeps it whole and RecordingPath
                    // gets its directory; for a bare name RecordingPath becomes empty, and
                    // ToXElement then uses the common path.
                    Filename = camera.Element("Filename").Value;
                    RecordingPath = Path.GetDirectoryName(Filename);
                }
                if (camera.Element("IP") != null) this.IP = IPAddress.Parse(camera.Element("IP").Value);
                if (camera.Element("IDSIndex") != null) this.IDSIndex = int.Parse(camera.Element("IDSIndex").Value);
                if (camera.Element("Username") != null) this.Username = camera.Element("Username").Value;
                if (camera.Element("Password") != null) this.Password = camera.Element("Password").Value;
                if (camera.Element("StreamIndex") != null) this.StreamIndex= int.Parse(camera.Element("StreamIndex").Value);
                if (camera.Element("Line") != null) this.Line = int.Parse(camera.Element("Line").Value);
                if (camera.Element("IDSFPS") != null) this.IDSFPS = int.Parse(camera.Element("IDSFPS").Value);
                if (camera.Element("IDSExposureTime") != null) this.IDSExposureTime = int.Parse(camera.Element("IDSExposureTime").Value);
                if (camera.Element("IDSUndistortEnabled") != null) this.IDSUndistortEnabled = Boolean.Parse(camera.Element("IDSUndistortEnabled").Value);
                if (camera.Element("EnableAudio") != null) this.EnableAudio = Boolean.Parse(camera.Element("EnableAudio").Value);
                if (camera.Element("Muxer") != null) this.MuxerName = camera.Element("Muxer").Value;
                if (camera.Element("BoschPTZEnabled") != null) this.BoschPTZEnabled = Boolean.Parse(camera.Element("BoschPTZEnabled").Value);
                if (camera.Element("RecordingServerID") != null) this.RecordingServerID = int.Parse(camera.Element("RecordingServerID").Value);
                if (camera.Element("Record") != null) this.Record = Boolean.Parse(camera.Element("Record").Value);
                if (camera.Element("Show") != null) this.Show = Boolean.Parse(camera.Element("Show").Value);
                if (camera.Element("IsRecording") != null) this.IsRecording = Boolean.Parse(camera.Element("IsRecording").Value);
                if (camera.Element("RecordingIndex") != null) this.RecordingIndex = int.Parse(camera.Element("RecordingIndex").Value);
                if (camera.Element("Name") != null) this.Name = camera.Element("Name").Value;
                if (camera.Element("EnableTranscoding") != null) this.EnableTranscoding = Boolean.Parse(camera.Element("EnableTranscoding").Value);
                if (camera.Element("VideoCodec") != null) this.VideoCodecName = camera.Element("VideoCodec").Value;
                if (camera.Element("AudioCodec") != null) this.AudioCodecName = camera.Element("AudioCodec").Value;
                if (camera.Element("Bitrate") != null) this.Bitrate = int.Parse(camera.Element("Bitrate").Value);
                if (camera.Element("Resolution") != null) this.ResolutionName = camera.Element("Resolution").Value;
                if (camera.Element("FPS") != null) this.FPS = int.Parse(camera.Element("FPS").Value);
                if (camera.Element("TimeoutInMS") != null) this.TimeoutInMS = long.Parse(camera.Element("TimeoutInMS").Value);
                if (camera.Element("FragmentedHeader") != null) this.FragmentedHeader = Boolean.Parse(camera.Element("FragmentedHeader").Value);
                if (camera.Element("MinFragDuration") != null) this.MinFragDuration = int.Parse(camera.Element("MinFragDuration").Value);
                if (camera.Element("RTSPProtocol") != null) this.RTSPProtocolName = camera.Element("RTSPProtocol").Value;
                if (camera.Element("ConnectionTimeout") != null) this.ConnectionTimeout = int.Parse(camera.Element("ConnectionTimeout").Value);
            }
            catch(Exception e)
            {
                Resource.Logger.Add("Camera", "FromXElement", e.ToString(), LogLevelType.Error);
                return false;
            }
            return true;
        }
        #endregion //Read/Write to XML

        /// <summary>
        /// get the recording type enum by name (saved to config as string)
        /// </summary>
        /// <param name="name">recording type enum name</param>
        /// <returns></returns>
        public static RecordingTypeEnum GetRecordingTypeByName(string name)
        {
            // Unlike the RecordingTypeName setter, this always returns a value, falling back to
            // VlcVideo, the constructor default.
            try
            {
                return (RecordingTypeEnum)Enum.Parse(typeof(RecordingTypeEnum), name);
            }
            catch
            {
                Resource.Logger.Add("Camera", "GetRecordingTypeByName", String.Format("unknown recording type: {0} - using VlcVideo", name), LogLevelType.Error);
                return RecordingTypeEnum.VlcVideo;
            }
        }


        /// <summary>
        /// get the camera manufacturer enum by name (saved to config as string)
        /// </summary>
        /// <param name="name">camera manafacturer enum name</param>
        /// <returns></returns>
        public static CameraManufacturerEnum GetCameraManufacturerByName(string name)
        {
            try
            {
                // Falls back to the constructor's default manufacturer when the name does not
                // parse.
                return (CameraManufacturerEnum)Enum.Parse(typeof(CameraManufacturerEnum), name);
            }
            catch
            {
                Resource.Logger.Add("Camera", "GetCameraManufacturerByName", String.Format("unknown camera manufacturer: {0} - using Bosch", name), LogLevelType.Error);
                return CameraManufacturerEnum.Bosch;
            }
        }

        /// <summary>
        /// Unlisted values fall back to 1280, matching the constructor default R1280x720; the
        /// height helper falls back to 720, so the pair stays consistent.
        /// </summary>
        public static int GetWidthFromResolutionEnum(ResolutionEnum res)
        {
            switch(res)
            {
                case ResolutionEnum.R1920x1080:
                    return 1920;
                case ResolutionEnum.R1600x900:
                    return 1600;
                case ResolutionEnum.R1366x768:
                    return 1366;
                case ResolutionEnum.R1280x720:
                    return 1280;
                case ResolutionEnum.R720x480:
                    return 720;
                default:
                    return 1280;
            }
        }

        public static int GetHeightFromResolutionEnum(ResolutionEnum res)
        {
            switch (res)
            {
                case ResolutionEnum.R1920x1080:
                    return 1080;
                case ResolutionEnum.R1600x900:
                    return 900;
                case ResolutionEnum.R1366x768:
                    return 768;
                case ResolutionEnum.R1280x720:
                    return 720;
                case ResolutionEnum.R720x480:
                    return 480;
                default:
                    return 720;
            }
        }
    }
}
