/*
 * Hosts a Cameo ActiveX video player in a WinForms view built on CameraViewBase and links it to an
 * AutoDome camera control. Its overrides give the base class the player object, a no-signal
 * picture and a BoschAutoDomeControl built from the stored URL, credentials, size, frame rate and
 * stream index. On a Connected state the control's data stream is attached to the player, which
 * becomes active and interactive, and on Disconnected this is undone. Mouse actions from the
 * player are turned into interaction, zoom and double-click events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bosch.VideoSDK.AxCameoLib;
using CameraInterface;

namespace BoschAutoDome
{
    public partial class CameraViewAutoDome : CameraViewBase
    {
        #region Fields

        /// <summary>
        /// When false, presses, drags and wheel turns raise no interaction or zoom event; it is set
        /// only in the constructor.
        /// </summary>
        private bool _sendPTZEnabeld;
        /// <summary>
        /// Set by a left drag while PTZ is sent and cleared by the next left press, so it hides
        /// only the double click that follows a drag.
        /// </summary>
        private bool _ignoreDoubleClick;
        /// <summary>
        /// Records an unreleased left press, so a button-up with no matching press raises nothing.
        /// </summary>
        private bool _leftButtonDown;

        private IContainer components;
        private AxCameo axCameo;

        #endregion
        #region Constants

        /// <summary>
        /// Defaults that the constructor always overwrites; InitializeCameraControl passes them on.
        /// </summary>
        private int _videoWidth = 1280;
        private int _videoHeight = 720;
        private int _videoFps = 30;


        #endregion
        #region Constructor
        public CameraViewAutoDome(string videoUrl, string user, string pass, int videoWidth, int videoHeight, int videoFps, int streamIndex, bool sendPTZEnabled)
            : base(videoUrl, user, pass, streamIndex)
        {
            // Runs first, so axCameo exists before any member that forwards to it is used.
            InitializeComponent();

            _videoWidth = videoWidth;
            _videoHeight = videoHeight;
            _videoFps = videoFps;

            _sendPTZEnabeld = sendPTZEnabled;
        }
        #endregion
        #region Events

        public event EventHandler UserChangedZoom;
        public event EventHandler UserInteractionStart;
        public event EventHandler UserInteractionEnd;

        /// <summary>
        /// raise event UserChangeZoom
        /// </summary>
        protected void OnUserChangedZoom()
        {
            if (this.UserChangedZoom != null)
                this.UserChangedZoom(this, new EventArgs());
        }

        protected void OnUserInteractionStart()
        {
            if (this.UserInteractionStart != null)
                this.UserInteractionStart(this, new EventArgs());
        }
        protected void OnUserInteractionEnd()
        {
            if (this.UserInteractionEnd != null)
                this.UserInteractionEnd(this, new EventArgs());
        }
        #endregion

        #region CameraViewBase Overrides

        /// <summary>
        /// Forwards to axCameo, which Unload sets to null, so this is only usable between
        /// InitializeComponent and Unload.
        /// </summary>
        public override bool Active
        {
            get
            {
                return axCameo.Active;
            }
            set
            {
                axCameo.Active = value;
            }
        }

        /// <summary>
        /// Interactive is the player's EnableInWinPTZ setting, read and written directly.
        /// </summary>
        public override bool Interactive
        {
            get
            {
                return axCameo.EnableInWinPTZ;
            }
            set
            {
                axCameo.EnableInWinPTZ = value;
            }
        }

        protected override void InitializeCameoObject()
        {
            // Clears the view's own background image; the player shows the no-signal picture
            // instead.
            this.BackgroundImage = null;

            SetNoSignalImage();
            
            _cameoObject = axCameo;
        }

        protected override void SetNoSignalImage()
        {
            if (_nosignalImage == null)
            {
                // Built once at a 16 by 9 size and filled with the view's back color; later calls
                // reuse it.
                _nosignalImage = new Bitmap(16, 9);
                var gr = Graphics.FromImage(_nosignalImage);
                gr.Clear(BackColor);
                gr.Dispose();
            }

            axCameo.BackgroundPicture = _nosignalImage;
        }

        protected override void InitializeCameraControl()
        {
            _cameraControl = new BoschAutoDomeControl(_videoUrl, _user, _pass, _videoWidth, _videoHeight, _videoFps, _streamIndex);
        }

        protected override void OnConnectionStateChanged(ConnectionState state)
        {
            switch (state)
            {
                // The casts rely on _cameoObject holding axCameo, set in InitializeCameoObject,
                // and _cameraControl being a BoschAutoDomeControl.
                case ConnectionState.Connected:
                    ((AxCameo)_cameoObject).EnableOverlay = true;
                    ((AxCameo)_cameoObject).SetVideoStream(((BoschAutoDomeControl)_cameraControl).DataStream);
                    Interactive = true;
                    Active = true;
                    break;
                case ConnectionState.Disconnected:
                    ((AxCameo)_cameoObject).EnableOverlay = false;
                    ((AxCameo)_cameoObject).SetVideoStream(null);
                    Interactive = false;
                    Active = false;
                    break;
                // Connecting leaves the player unchanged; only the base class handles it.
                case ConnectionState.Connecting:
                    break;
            }
            // Runs for every state, after the player has been updated.
            base.OnConnectionStateChanged(state);
        }

        protected override void Unload()
        {
            // The null check makes a repeated Unload skip the player and still reach the base.
            if (axCameo != null)
            {
                axCameo.Dispose();
                axCameo = null;
            }
            base.Unload();
        }
        #endregion
        #region Event Handler
        /// <summary>
        /// A left press and its release frame a user interaction; a press that moves steers the
        /// dome, so the double click that may follow it does not toggle the view. Interaction and
        /// zoom are told only while PTZ is sent.
        /// </summary>
        private void axCameo_MouseAction(object sender, _ICameoEvents_MouseActionEvent e)
        {
            // For press, move, release and double click with PTZ sent, the move sets the flag and
            // the double click is dropped; a press and release with no move lets it through.
            switch (e.action)
            {
                case CameoMouseAction.ButtonDown:
                    if (e.button == MouseButtons.Left)
                    {
                        _leftButtonDown = true;
                        _ignoreDoubleClick = false;
                        if (_sendPTZEnabeld)
                            OnUserInteractionStart();
                    }
                    break;
                case CameoMouseAction.Move:
                    if (_leftButtonDown && _sendPTZEnabeld)
                        _ignoreDoubleClick = true;
                    break;
                case CameoMouseAction.ButtonUp:
                    if (_leftButtonDown && e.button == MouseButtons.Left)
                    {
                        _leftButtonDown = false;
                        if (_sendPTZEnabeld)
                            OnUserInteractionEnd();
                    }
                    break;
                case CameoMouseAction.Wheel:
                    if (_sendPTZEnabeld)
                        OnUserChangedZoom();
                    break;
                case CameoMouseAction.DoubleClick:
                    // With PTZ off the flag is never set, so every double click reaches
                    // OnDoubleClick.
                    if (!_ignoreDoubleClick)
                        OnDoubleClick(EventArgs.Empty);
                    break;
            }
        }

        private void axCameo_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Keys caught by the player are raised as this view's KeyDown with the same key data.
            this.OnKeyDown(new System.Windows.Forms.KeyEventArgs(e.KeyData));
        }
        #endregion
        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The player fills the view and loads its saved state; the last SetChildIndex puts axCameo
        /// in front of the camera-number label and the recording image.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CameraViewAutoDome));
            this.axCameo = new AxCameo();
            ((ISupportInitialize)(this.axCameo)).BeginInit();
            this.SuspendLayout();
            // 
            // axCameo
            // 
            this.axCameo.Dock = DockStyle.Fill;
            this.axCameo.Enabled = true;
            this.axCameo.Location = new Point(0, 0);
            this.axCameo.Name = "axCameo";
            this.axCameo.OcxState = ((AxHost.State)(resources.GetObject("axCameo.OcxState")));
            this.axCameo.Size = new Size(317, 214);
            this.axCameo.TabIndex = 0;
            this.axCameo.MouseAction += new _ICameoEvents_MouseActionEventHandler(this.axCameo_MouseAction);
            this.axCameo.PreviewKeyDown += new PreviewKeyDownEventHandler(this.axCameo_PreviewKeyDown);
            // 
            // CameraViewAutoDome
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.Controls.Add(this.axCameo);
            this.Name = "CameraViewAutoDome";
            this.Controls.SetChildIndex(this._labelCameraNumber, 0);
            this.Controls.SetChildIndex(this._recImage, 0);
            this.Controls.SetChildIndex(this.axCameo, 0);
            ((ISupportInitialize)(this.axCameo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
