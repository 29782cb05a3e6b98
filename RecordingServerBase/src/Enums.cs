namespace RecordingServerBase
{
    /// <summary>
    /// Type attribute of every command and of its reply.
    /// </summary>
    public enum CommandType
    {
        Start,
        Stop,
        StopAll,
        GetLog,
        GetLogDetail,
        ClearLog,
        GetVersion,
        SetLogLevel,
        MountDrives,
        GetRecorderByIP,
        GetRecorderByGUID,
        GetRecorderCount,
        SendReport,
        GetRecordingStatus,
        VideoEdit
    }

    public enum LogLevelType
    {
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Same order as the manufacturer combo, whose index is set from this value.
    /// </summary>
    public enum CameraManufacturerEnum
    {
        Bosch,
        Axis,
        IDS,
        Hikvision
    }

    /// <summary>
    /// Four recording types under the names of the combo items, the editor, the INI file and the
    /// camera: AutoDome = BoschRTSP = BrightChannel, VlcVideo = Normal = BoschRTSPffmpeg,
    /// IDSuEye = IDS = IDSIp, ffmpeg = FFMPEG = DHRTSP.
    /// </summary>
    public enum RecordingTypeEnum
    {
        AutoDome,
        BoschRTSP = AutoDome,
        BrightChannel = AutoDome,
        VlcVideo,
        Normal = VlcVideo,
        BoschRTSPffmpeg = VlcVideo,
        IDSuEye,
        IDS = IDSuEye,
        IDSIp = IDSuEye,
        ffmpeg,
        FFMPEG = ffmpeg,
        DHRTSP = ffmpeg
    }

    public enum MuxerEnum
    {
        mpeg1,
        ts,
        ps,
        mp4,
        avi,
        asf,
        ogg
    }

    public enum VideoCodecEnum
    {
        mp1v, mp2v, mp4v, SVQ1, SVQ3, DVDv, WMV1, WMV2, WMV3, DVSD, MJPG, H263, h264, theo,
        IV20, IV40, RV10, cvid, VP31, FLV1, CYUV, HFYU, MSVC, MRLE, AASC, FLIC, QPEG, VP8
    }

    public enum AudioCodecEnum
    {
        mpga,
        mp3,
        mp4a,
        a52,
        vorb,
        spx,
        flac
    }

    public enum ResolutionEnum
    {
        R1920x1080,
        R1600x900,
        R1366x768,
        R1280x720,
        R720x480
    }

    public enum RTSPProtocolEnum
    {
        UDP,
        TCP,
        UDPMulticast,
        HTTP,
        Default
    }
}
