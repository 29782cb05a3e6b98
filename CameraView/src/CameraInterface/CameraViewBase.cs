using System;
using System.Drawing;
using System.Windows.Forms;

namespace CameraInterface
{
    /// <summary>
    /// One view of the grid. It shows the no-signal picture; views of a camera type override the
    /// Initialize* methods to bring their player (the cameo object) and the control that connects
    /// to the camera. Start sets the view going; disposing it unloads it.
    /// </summary>
    public class CameraViewBase : UserControl
    {
        protected string _videoUrl;
        protected string _user;
        protected string _pass;
        protected int _streamIndex;

        protected CameraControlBase _cameraControl;
        protected object _cameoObject;
        protected Image _nosignalImage;

        protected Label _labelCameraNumber;
        protected Label _recImage;

        private int _index;
        private bool _active;
        private bool _interactive;

        public CameraViewBase()
        {
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Zoom;

            _labelCameraNumber = new Label { AutoSize = true, ForeColor = Color.White, Location = new Point(4, 4), Visible = false };
            _labelCameraNumber.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            _recImage = new Label { AutoSize = true, ForeColor = Color.Red, Text = "REC", Location = new Point(4, 30), Visible = false };
            Controls.Add(_labelCameraNumber);
            Controls.Add(_recImage);
        }

        public CameraViewBase(string videoUrl, string user, string pass, int streamIndex)
            : this()
        {
            _videoUrl = videoUrl;
            _user = user;
            _pass = pass;
            _streamIndex = streamIndex;
        }

        /// <summary>
        /// The camera number that the view shows when SetCameraIndexVisible(true).
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                _labelCameraNumber.Text = value.ToString();
            }
        }

        /// <summary>
        /// Shows the recording indicator while the camera records.
        /// </summary>
        public bool Recording
        {
            get { return _recImage.Visible; }
            set
            {
                _recImage.Visible = value;
                _recImage.BringToFront();
            }
        }

        /// <summary>
        /// The configured no-signal picture; null keeps the view's own.
        /// </summary>
        public Image NoSignalImage
        {
            get { return _nosignalImage; }
            set
            {
                _nosignalImage = value;
                SetNoSignalImage();
            }
        }

        public virtual bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public virtual bool Interactive
        {
            get { return _interactive; }
            set { _interactive = value; }
        }

        public void SetCameraIndexVisible(bool visible)
        {
            _labelCameraNumber.Visible = visible;
            _labelCameraNumber.BringToFront();
        }

        /// <summary>
        /// Creates the cameo object and the camera control and connects.
        /// </summary>
        public void Start()
        {
            InitializeCameoObject();
            InitializeCameraControl();
            if (_cameraControl != null)
            {
                _cameraControl.ConnectionStateChanged += CameraControlConnectionStateChanged;
                _cameraControl.Connect();
            }
        }

        protected virtual void InitializeCameoObject()
        {
            SetNoSignalImage();
        }

        protected virtual void SetNoSignalImage()
        {
            BackgroundImage = _nosignalImage;
        }

        protected virtual void InitializeCameraControl()
        {
        }

        protected virtual void OnConnectionStateChanged(ConnectionState state)
        {
        }

        protected virtual void Unload()
        {
            if (_cameraControl != null)
            {
                _cameraControl.ConnectionStateChanged -= CameraControlConnectionStateChanged;
                _cameraControl.Disconnect();
                _cameraControl = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unload();
            }
            base.Dispose(disposing);
        }

        private void CameraControlConnectionStateChanged(object sender, ConnectionState state)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => OnConnectionStateChanged(state)));
            }
            else
            {
                OnConnectionStateChanged(state);
            }
        }
    }
}
