/*
 * Connects to an AutoDome camera's live stream with the settings given at construction and reports
 * progress through the base class's state events. Connect moves the state to Connecting, then to
 * Connected or, on any exception, to Disconnected; Disconnect closes the stream and reports
 * Disconnected.
 */
using System;
using Bosch.VideoSDK.Device;
using CameraInterface;
using RecordingServerBase;
using RecordingServerBase.Resource;

namespace BoschAutoDome
{
    /// <summary>
    /// Opens the live stream of an AutoDome through the Bosch SDK and tells of its state.
    /// </summary>
    public class BoschAutoDomeControl : CameraControlBase
    {
        private string _url;
        private string _user;
        private string _pass;
        private int _width;
        private int _height;
        private int _fps;
        private int _streamIndex;

        public BoschAutoDomeControl(string url, string user, string pass, int width, int height, int fps, int streamIndex)
        {
            _url = url;
            _user = user;
            _pass = pass;
            _width = width;
            _height = height;
            _fps = fps;
            _streamIndex = streamIndex;
        }

        /// <summary>
        /// The open stream, null while not connected.
        /// </summary>
        public VideoStream DataStream { get; private set; }

        public override void Connect()
        {
            SetState(ConnectionState.Connecting);
            try
            {
                // The stream index comes before width, height and frame rate in this call, unlike
                // the constructor's parameter order.
                DataStream = DeviceConnector.Connect(_url, _user, _pass, _streamIndex, _width, _height, _fps);
                SetState(ConnectionState.Connected);
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so a caller such as a
                // view's Start sees the Disconnected state rather than an exception.
                Logger.Add("BoschAutoDomeControl", "Connect", ex.Message, LogLevelType.Error);
                DataStream = null;
                SetState(ConnectionState.Disconnected);
            }
        }

        public override void Disconnect()
        {
            // With no open stream nothing happens and no state event is raised, so a second
            // Disconnect, or one after a failed Connect, does nothing.
            if (DataStream != null)
            {
                DataStream.Close();
                DataStream = null;
                SetState(ConnectionState.Disconnected);
            }
        }
    }
}
