/*
 * Edits one camera's settings in a Windows Forms panel, copying a Camera object into the controls
 * and, on request, back again. Picking a manufacturer rebuilds the recording-type list and moves
 * or hides the vendor group boxes. Picking a recording type then shows the matching settings group
 * and sets the muxer. SetCameraValues relies on this chain, so it selects the manufacturer before
 * the recording type and overrides what the handlers set afterwards. SaveCameraValues checks the
 * address or index for the chosen type first and writes nothing if that check fails, while name
 * edits are passed on at once through OnNameChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;

using RecordingServerBase;

using IPAddressControlLib;

namespace DomeControl
{
	public class CameraConfigControl : System.Windows.Forms.UserControl
	{

		public delegate void MessageEventHandler(object sender, MessageEventArgs e);
		/// <summary>
		/// Raised from NameTextChanged with the name box text on every change, including the
		/// assignment made while a camera is loaded.
		/// </summary>
		public event MessageEventHandler OnNameChanged;

		/// <summary>
		/// Camera object
		/// </summary>
		private Camera _camera;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox CommonGroup;
		private System.Windows.Forms.ComboBox _muxerTypeCombo;
		private System.Windows.Forms.Label _muxerLabel;
		private System.Windows.Forms.ComboBox _cameraManufacturerCombo;
		private System.Windows.Forms.Label _cameraManufacturerLabel;
		private System.Windows.Forms.Label _idsNumberLabel;
		private System.Windows.Forms.Label _passwordLabel;
		private System.Windows.Forms.Label _usernameLabel;
		private System.Windows.Forms.TextBox _passwordBox;
		private System.Windows.Forms.TextBox _usernameBox;
		private System.Windows.Forms.ComboBox _cameraTypeCombo;
		private System.Windows.Forms.Label _cameraTypeLabel;
		private System.Windows.Forms.Label _cameraIPLabel;
		/// <summary>
		/// Its Text is checked with IsValidIP and parsed with IPAddress.Parse on save. It sits at
		/// the same position as _idsNumberBox, and the manufacturer handler shows one or the other.
		/// </summary>
		private IPAddressControl _cameraIPBox;
		private System.Windows.Forms.NumericUpDown _idsNumberBox;
		private System.Windows.Forms.GroupBox IDSGroup;
		private System.Windows.Forms.Label _undestortEnabledLabel;
		private System.Windows.Forms.CheckBox _undistortCheckbox;
		private System.Windows.Forms.NumericUpDown _exposureTimeBox;
		private System.Windows.Forms.Label _exposureTimeLabel;
		private System.Windows.Forms.Label _fpsLabel;
		private System.Windows.Forms.NumericUpDown _fpsBox;
		private System.Windows.Forms.GroupBox BoschGroup;
		private System.Windows.Forms.Label _lineLabel;
		private System.Windows.Forms.NumericUpDown _lineBox;
		private System.Windows.Forms.Label _streamIndexLabel;
		private System.Windows.Forms.NumericUpDown _streamIndexBox;
		/// <summary>
		/// Holds the zero-based recording server ID; its Maximum is tied to the server count
		/// through RecordingServerCount and SetCameraValues.
		/// </summary>
		private System.Windows.Forms.NumericUpDown _recordingServerBox;
		private System.Windows.Forms.Label _recordingServerLabel;
		private System.Windows.Forms.Label _cameraRecordingPathLabel;
		private System.Windows.Forms.TextBox _cameraRecordingPathBox;
		private System.Windows.Forms.CheckBox _enableAudioBox;
		private System.Windows.Forms.Label _enableAudioLabel;
		private System.Windows.Forms.GroupBox VLCTranscodeGroup;
		private System.Windows.Forms.NumericUpDown _cameraFPSBox;
		private System.Windows.Forms.Label _cameraFPSLabel;
		private System.Windows.Forms.ComboBox _resolutionCombo;
		private System.Windows.Forms.Label _resolutionLabel;
		private System.Windows.Forms.NumericUpDown _bitrateBox;
		private System.Windows.Forms.Label _bitrateLabel;
		private System.Windows.Forms.ComboBox _audioCodecCombo;
		private System.Windows.Forms.Label _audioCodecLabel;
		private System.Windows.Forms.ComboBox _videoCodecCombo;
		private System.Windows.Forms.Label _videoCodecLabel;
		private System.Windows.Forms.CheckBox _enableTranscodingCheckbox;
		private System.Windows.Forms.Label _enableTranscodingLabel;
		private System.Windows.Forms.Label _showCameraLabel;
		private System.Windows.Forms.CheckBox _recordCameraBox;
		private System.Windows.Forms.CheckBox _showCameraBox;
		private System.Windows.Forms.Label _recordCameraLabel;
		private System.Windows.Forms.GroupBox FFMPEGGroup;
		private System.Windows.Forms.Label _minFragDurationUnit;
		private System.Windows.Forms.NumericUpDown _minFragDurationBox;
		private System.Windows.Forms.Label _minFragDurationLabel;
		private System.Windows.Forms.CheckBox _fragmentedHeaderCheckbox;
		private System.Windows.Forms.Label _fragmentedHeaderLabel;
		private System.Windows.Forms.ComboBox _rtspProtocolCombo;
		private System.Windows.Forms.Label _rtspProtocolLabel;
		private System.Windows.Forms.ToolTip _cameraToolTip;
		private System.Windows.Forms.Label _connectionTimeoutUnit;
		private System.Windows.Forms.NumericUpDown _connectionTimeoutBox;
		private System.Windows.Forms.Label _connectionTimeoutLabel;
		private System.Windows.Forms.TextBox _nameBox;
		private System.Windows.Forms.Label _nameLabel;
		private System.Windows.Forms.Label _ptzEnabledLabel;
		private System.Windows.Forms.CheckBox _ptzEnabledCheckbox;
		private System.Windows.Forms.GroupBox HikvisionGroup;
		private System.Windows.Forms.Label _hikvisionPTZEnabledLabel;
		/// <summary>
		/// Hikvision counterparts of the Bosch stream index and PTZ boxes; both sets are filled on
		/// load, but only one set is read on save, chosen by manufacturer.
		/// </summary>
		private System.Windows.Forms.CheckBox _HikvisionPTZEnabled;
		private System.Windows.Forms.Label _hikvisionStreamIndexLabel;
		private System.Windows.Forms.NumericUpDown _HikvisionSteamIndex;

		/// <summary>
		/// Server IDs run from zero, so the count is the box maximum plus one: a count of 3 sets
		/// Maximum to 2, allowing IDs 0 to 2. A count of 0 gives a Maximum of -1, the designer's
		/// starting value.
		/// </summary>
		public int RecordingServerCount
		{
			get { return (int)this._recordingServerBox.Maximum+1; }
			set { this._recordingServerBox.Maximum = value-1; }
		}

		/// <summary>
		/// Location of the recording type specific group (top)
		/// </summary>
		System.Drawing.Point _groupTopLocation = new System.Drawing.Point(282, 8);

		/// <summary>
		/// Location of the recording type specific group (Bosch specific)
		/// </summary>
		System.Drawing.Point _groupBoschLocation = new System.Drawing.Point(282, 135);

		/// <summary>
		/// Selecting index 4, "Default", fires RTSPProtocelSelectedIndexChanged, which sets the
		/// connection timeout box to 2.
		/// </summary>
		public CameraConfigControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set Location
			this.BoschGroup.Location = this._groupTopLocation;

			// default rtsp protocol
			this._rtspProtocolCombo.SelectedIndex = 4;
		}

		/// <summary>
		/// Selecting manufacturer index 0 fires the manufacturer handler, which fills the
		/// recording-type list, and type index 0 then fires the type handler; only after that are
		/// the camera's own values applied. With a null camera the controls keep their defaults,
		/// and SaveCameraValues, which writes to the camera without a null check, needs a camera
		/// given here.
		/// </summary>
		public CameraConfigControl(RecordingServerBase.Camera camera) : this()
		{
			this._camera = camera;
			if(this._camera != null)
			{
				// preselect
				this._cameraManufacturerCombo.SelectedIndex = 0;
				this._cameraTypeCombo.SelectedIndex = 0;

				// write values
				this.SetCameraValues();
			}
		}

		public Camera Camera 
		{
			get {return this._camera;}
		}

		/// <summary>
		/// Display camera data in control
		/// </summary>
		private void SetCameraValues()
		{
			if(this._camera != null)
			{
				// Setting the name fires NameTextChanged. The manufacturer enum is then used
				// directly as a combo index, so its numeric order must match the list Bosch, Axis,
				// IDS, Hikvision; a changed index rebuilds the recording-type list, which is why
				// the type is chosen only afterwards.
				this._nameBox.Text = this._camera.Name;

				// common
				this._cameraManufacturerCombo.SelectedIndex = (int)this._camera.Manufacturer;
				// The camera keeps a single PTZ flag: Bosch cameras show it in the Bosch group,
				// every other manufacturer in the Hikvision group.
				if (this._camera.Manufacturer == CameraManufacturerEnum.Bosch)
                    this._ptzEnabledCheckbox.Checked = this._camera.BoschPTZEnabled;
				else
					this._HikvisionPTZEnabled.Checked = this._camera.BoschPTZEnabled;

				// Each branch picks a recording type among the items the manufacturer handler just
				// added, which may fire the type handler, and then overrides the muxer that
				// handler chose.
				switch(this._camera.RecordingType)
				{
					case RecordingTypeEnum.AutoDome:
						this._cameraTypeCombo.SelectedIndex = 0;
						this._cameraIPBox.Text = this._camera.IP.ToString();
						// Matching is case-insensitive, so "ASF" finds "asf" at index 5, which is
						// also the fallback.
						this._muxerTypeCombo.SelectedIndex = this.GetIndexByName("ASF", this._muxerTypeCombo.Items, 5);
						break;
					case RecordingTypeEnum.Normal:
						// guess recording type (first version to identify axis cameras did not
						// include to write the recording type to the GlobalConfiguration file)
						if (this._camera.Manufacturer == CameraManufacturerEnum.Bosch)
							this._cameraTypeCombo.SelectedIndex = 1;
						else
							this._cameraTypeCombo.SelectedIndex = 0;
						this._cameraIPBox.Text = this._camera.IP.ToString();
						// When a stored name has no match, the fallbacks point to "mp4" (3),
						// "h264" (12), "mp3" (1) and "1280x720" (3) in the designer lists.
						this._muxerTypeCombo.SelectedIndex = this.GetIndexByEnum(this._camera.Muxer, this._muxerTypeCombo.Items, 3);
						this._videoCodecCombo.SelectedIndex = this.GetIndexByEnum(this._camera.VideoCodec, this._videoCodecCombo.Items, 12);
						this._audioCodecCombo.SelectedIndex = this.GetIndexByEnum(this._camera.AudioCodec, this._audioCodecCombo.Items, 1);
						this._enableTranscodingCheckbox.Checked = this._camera.EnableTranscoding;
						// NumericUpDown throws ArgumentOutOfRangeException for values outside its
						// range, so a stored Bitrate must lie in 1000 to 15000 and FPS in 5 to 60.
						this._bitrateBox.Value = this._camera.Bitrate;
						this._resolutionCombo.SelectedIndex = this.GetIndexByName(this._camera.ResolutionName, this._resolutionCombo.Items, 3);
						this._cameraFPSBox.Value = this._camera.FPS;
						break;
					case RecordingTypeEnum.IDS:
						// In the IDS manufacturer list, index 0 is the only entry, "IDSuEye".
						this._cameraTypeCombo.SelectedIndex = 0;
						this._idsNumberBox.Value = this._camera.IDSIndex;
						this._muxerTypeCombo.SelectedIndex = 1;
						this._fpsBox.Value = this._camera.IDSFPS;
						this._exposureTimeBox.Value = this._camera.IDSExposureTime;
						this._undistortCheckbox.Checked = this._camera.IDSUndistortEnabled;
						break;
					case RecordingTypeEnum.FFMPEG:
						// Found by name because "ffmpeg" sits at index 2 for Bosch, 1 for Axis and
						// 0 for Hikvision.
						this._cameraTypeCombo.SelectedIndex = this.GetIndexByName("ffmpeg", this._cameraTypeCombo.Items, 0);
						this._cameraIPBox.Text = this._camera.IP.ToString();
						this._muxerTypeCombo.SelectedIndex = 3;
						// Stored durations are divided by 1,000,000 into the seconds shown, and -1
						// appears as 0: 5000000 shows 5. Integer division drops any remainder, so
						// 2500000 shows 2.
						this._minFragDurationBox.Value = this._camera.MinFragDuration == -1 ? 0 : (this._camera.MinFragDuration/1000000);
						this._fragmentedHeaderCheckbox.Checked = this._camera.FragmentedHeader;
						// Changing the protocol fires RTSPProtocelSelectedIndexChanged, which
						// overwrites the timeout box, so the timeout line must stay after this one
						// to show the stored value.
						this._rtspProtocolCombo.SelectedIndex = this.GetIndexByEnum(this._camera.RTSPProtocol, this._rtspProtocolCombo.Items, 4);
						this._connectionTimeoutBox.Value = this._camera.ConnectionTimeout == -1 ? 0 : (this._camera.ConnectionTimeout/1000000);
						break;
				}
				

				// This must come before Value is assigned below, or an ID above the designer
				// Maximum of -1 would throw.
				this._recordingServerBox.Maximum = Configuration.Instance.NumberOfRecordingServer-1;
				this._cameraRecordingPathBox.Text = this._camera.RecordingPath;

				// manufacturer specific
				this._usernameBox.Text = this._camera.Username;
				this._passwordBox.Text = this._camera.Password;

				// Both stream index boxes get the same value; each accepts only 1 to 16 and throws
				// outside that range, even when its group is hidden.
				this._streamIndexBox.Value = this._camera.StreamIndex;
				this._HikvisionSteamIndex.Value = this._camera.StreamIndex;
				this._lineBox.Value = this._camera.Line;
				this._enableAudioBox.Checked = this._camera.EnableAudio;
				// Throws unless the ID lies between the box Minimum and the Maximum set above from
				// the server count.
				this._recordingServerBox.Value = this._camera.RecordingServerID;
				this._showCameraBox.Checked = this._camera.Show;
				this._recordCameraBox.Checked = this._camera.Record;
			}
			else
			{
				// default to Bosch
				this._cameraManufacturerCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Resets the FFMPEG, VLC and IDS groups to the top slot and hides the Bosch and Hikvision
		/// groups before the switch decides what to show. Items.Clear leaves no selection, so the
		/// check at the end selects the first new entry and fires the type handler.
		/// </summary>
		private void CameraManufacturerSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// reset vendor specific group box
			this._cameraTypeCombo.Items.Clear();
			this.FFMPEGGroup.Location = this._groupTopLocation;
			this.VLCTranscodeGroup.Location = this._groupTopLocation;
			this.IDSGroup.Location = this._groupTopLocation;

			// hide vendor specific config controls
			this.BoschGroup.Visible = false;
			this.HikvisionGroup.Visible = false;
			this._cameraIPBox.Visible = true;
			this._cameraIPLabel.Visible = true;
			this._idsNumberBox.Visible = false;
			this._idsNumberLabel.Visible = false;

			// add vendor specific camera types
			CameraManufacturerEnum manufacturer = Camera.GetCameraManufacturerByName(this._cameraManufacturerCombo.SelectedItem as string);
			switch(manufacturer)
			{
				case CameraManufacturerEnum.Bosch:
					this._cameraTypeCombo.Items.AddRange(new object[] {
																		  "AutoDome",
																		  "VlcVideo",
																		  "ffmpeg"});
					this._cameraTypeCombo.Enabled = true;

					// move vendor specific control boxes down
					this.FFMPEGGroup.Location = this._groupBoschLocation;
					this.VLCTranscodeGroup.Location = this._groupBoschLocation;
					this.IDSGroup.Location = this._groupBoschLocation;
					this.HikvisionGroup.Location = this._groupBoschLocation;

					// show custom controls
					this.BoschGroup.Visible = true;
					break;
				case CameraManufacturerEnum.Axis:
					this._cameraTypeCombo.Items.AddRange(new object[] {
																		  "VlcVideo",
																		  "ffmpeg"});
					this._cameraTypeCombo.Enabled = true;
					break;
				// IDS offers a single type, so the combo is disabled; the index box replaces the
				// address box at the same position.
				case CameraManufacturerEnum.IDS:
					this._cameraTypeCombo.Items.AddRange(new object[] {
																		  "IDSuEye"});
					this._cameraTypeCombo.Enabled = false;

					// IDS camera uses a number index, not an IP
					this._cameraIPBox.Visible = false;
					this._cameraIPLabel.Visible = false;
					this._idsNumberBox.Visible = true;
					this._idsNumberLabel.Visible = true;
					break;
				case CameraManufacturerEnum.Hikvision:
					this._cameraTypeCombo.Items.AddRange(new object[] {
																		  "ffmpeg"});
					// show custom controls
					this._cameraTypeCombo.Enabled = true;
					this.HikvisionGroup.Visible = true;
					break;
				default:
					this._cameraTypeCombo.Items.AddRange(new object[] {
																		  "AutoDome",
																		  "VlcVideo",
																		  "IDSuEye", 
																		  "ffmpeg"});
					this._cameraTypeCombo.Enabled = true;
					break;
			}

			if(this._cameraTypeCombo.SelectedIndex == -1)
				this._cameraTypeCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// Shows only the settings group for the chosen type and sets a fixed muxer: "asf" (5) for
		/// AutoDome, "mp4" (3) for Normal and FFMPEG, "avi" (4) for IDS. Only Normal leaves the
		/// muxer editable, and a type that matches no case changes nothing.
		/// </summary>
		private void CameraTypeComboSelectedIndexChanged(object sender, System.EventArgs e)
		{
			RecordingTypeEnum recordingType = Camera.GetRecordingTypeByName(this._cameraTypeCombo.SelectedItem as string);
			switch(recordingType)
			{
				case RecordingTypeEnum.AutoDome:
					this.VLCTranscodeGroup.Visible = false;
					this.IDSGroup.Visible = false;
					this.FFMPEGGroup.Visible = false;
					this._muxerTypeCombo.Enabled = false;
					this._muxerTypeCombo.SelectedIndex = 5;
					break;
				case RecordingTypeEnum.Normal:
					this.VLCTranscodeGroup.Visible = true;
					this.IDSGroup.Visible = false;
					this.FFMPEGGroup.Visible = false;
					this._muxerTypeCombo.Enabled = true;
					this._muxerTypeCombo.SelectedIndex = 3;
					break;
				case RecordingTypeEnum.IDS:
					this.VLCTranscodeGroup.Visible = false;
					this.IDSGroup.Visible = true;
					this.FFMPEGGroup.Visible = false;
					this._muxerTypeCombo.Enabled = false;
					this._muxerTypeCombo.SelectedIndex = 4;
					break;
				case RecordingTypeEnum.FFMPEG:
					this.VLCTranscodeGroup.Visible = false;
					this.IDSGroup.Visible = false;
					this.FFMPEGGroup.Visible = true;
					this._muxerTypeCombo.Enabled = false;
					this._muxerTypeCombo.SelectedIndex = 3;
					break;
			}
		}

		/// <summary>
		/// Transfers control values to camera configuration
		/// </summary>
		public void SaveCameraValues()
		{
			// Save input values only if they are meaningful
			RecordingTypeEnum recordingType = Camera.GetRecordingTypeByName(this._cameraTypeCombo.SelectedItem as string);
			// Only the address or IDS index is checked here. An invalid address, or a type that
			// matches no case, returns before any field is written and leaves the camera
			// unchanged.
			switch(recordingType)
			{
				case RecordingTypeEnum.AutoDome:
					if(this.IsValidIP(this._cameraIPBox.Text))
						this._camera.IP = IPAddress.Parse(this._cameraIPBox.Text);
					else
					{
						return;
					}
					break;
				case RecordingTypeEnum.Normal:
					if(this.IsValidIP(this._cameraIPBox.Text))
						this._camera.IP = IPAddress.Parse(this._cameraIPBox.Text);
					else
					{
						return;
					}
					break;
				case RecordingTypeEnum.IDS:
					this._camera.IDSIndex = (int)this._idsNumberBox.Value;
					break;
				case RecordingTypeEnum.FFMPEG:
					if(this.IsValidIP(this._cameraIPBox.Text))
						this._camera.IP = IPAddress.Parse(this._cameraIPBox.Text);
					else
					{
						return;
					}
					break;
				default:
					return;
			}
			

			// write values to camera list
			this._camera.Name = this._nameBox.Text;
			// Names are stored rather than indices; each comes from SelectedItem and is null if
			// its combo has no selection.
			this._camera.CameraManufacturerName = this._cameraManufacturerCombo.SelectedItem as string;
			this._camera.RecordingTypeName = this._cameraTypeCombo.SelectedItem as string;
			this._camera.MuxerName = this._muxerTypeCombo.SelectedItem as string;
			this._camera.RecordingPath = this._cameraRecordingPathBox.Text;


			this._camera.Username = this._usernameBox.Text;
			this._camera.Password = this._passwordBox.Text;
			// stream index and PTZ depend on the camera manufacturer
			if (this._camera.Manufacturer == CameraManufacturerEnum.Hikvision)
            {
				// Manufacturer is read after CameraManufacturerName was assigned above. Hikvision
				// takes stream index and PTZ from its own group, and all other manufacturers take
				// them from the Bosch group.
				this._camera.StreamIndex = (int)this._HikvisionSteamIndex.Value;
				this._camera.BoschPTZEnabled = this._HikvisionPTZEnabled.Checked;
			}
			else
            {
				this._camera.StreamIndex = (int)this._streamIndexBox.Value;
				this._camera.BoschPTZEnabled = this._ptzEnabledCheckbox.Checked;
			}
			this._camera.Line = (int)this._lineBox.Value;
			// values for the IDS cameras
			this._camera.IDSFPS = (int)this._fpsBox.Value;
			// IDS, transcoding and ffmpeg values are written for every recording type, not just
			// the visible one, so hidden groups save whatever they last held.
			this._camera.IDSExposureTime = (int)this._exposureTimeBox.Value;
			this._camera.RecordingServerID = (int)this._recordingServerBox.Value;
			this._camera.IDSUndistortEnabled = this._undistortCheckbox.Checked;
			
			this._camera.Record = this._recordCameraBox.Checked;
			this._camera.Show = this._showCameraBox.Checked;

			// new transcoding features
			this._camera.EnableAudio = this._enableAudioBox.Checked;
			this._camera.EnableTranscoding = this._enableTranscodingCheckbox.Checked;
			this._camera.VideoCodecName = this._videoCodecCombo.SelectedItem as string;
			this._camera.AudioCodecName = this._audioCodecCombo.SelectedItem as string;
			this._camera.Bitrate = (int)this._bitrateBox.Value;
			this._camera.ResolutionName = this._resolutionCombo.SelectedItem as string;
			this._camera.FPS = (int)this._cameraFPSBox.Value;

			// ffmpeg specific
			this._camera.FragmentedHeader = this._fragmentedHeaderCheckbox.Checked;
			// Reverses the load conversion: 0 seconds becomes -1, and any other value is
			// multiplied by 1,000,000, so 5 becomes 5000000. The box maximum of 600 gives
			// 600000000, which stays within int range.
			this._camera.MinFragDuration = this._minFragDurationBox.Value == 0 ? -1 : ((int)this._minFragDurationBox.Value)*1000000;
			this._camera.RTSPProtocolName = this._rtspProtocolCombo.SelectedItem as string;
			this._camera.ConnectionTimeout = this._connectionTimeoutBox.Value == 0 ? -1 : ((int)this._connectionTimeoutBox.Value)*1000000;
		}

		/// <summary>
		/// Returns index of enumeration item if existing
		/// </summary>
		/// <param name="value"></param>
		/// <param name="items"></param>
		/// <param name="defaultIndex"></param>
		/// <returns></returns>
		private int GetIndexByEnum(System.Enum value, ComboBox.ObjectCollection items, int defaultIndex)
		{
			// ToString on an enum yields the member name, which GetIndexByName then matches
			// without regard to case.
			return this.GetIndexByName(value.ToString(), items, defaultIndex);
		}

		/// <summary>
		/// Returns index of name item if existing
		/// </summary>
		/// <param name="value"></param>
		/// <param name="items"></param>
		/// <param name="defaultIndex"></param>
		/// <returns></returns>
		private int GetIndexByName(string name, ComboBox.ObjectCollection items, int defaultIndex)
		{
			// Both sides are lowered, so "VP8" matches "vp8", and a null name throws here. Items
			// that are not strings are skipped, and the first match wins.
			name = name.ToLower();
			for(int i=0; i<items.Count; i++)
			{
				if(items[i] is string)
				{
					string item = (items[i] as string).ToLower();
					if(item == name)
						return i;
				}
			}
			return defaultIndex;
		}

		/// <summary>
		/// Validates IP
		/// </summary>
		/// <param name="addr"></param>
		/// <returns></returns>
		private bool IsValidIP(string addr)
		{
			if (addr == string.Empty)
				return false;

			Regex rx = new Regex(@"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b");
			return rx.IsMatch(addr);
		}

        /// <summary>
        /// The designer container holds the tooltip, and base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.CommonGroup = new System.Windows.Forms.GroupBox();
			this._nameBox = new System.Windows.Forms.TextBox();
			this._nameLabel = new System.Windows.Forms.Label();
			this._showCameraLabel = new System.Windows.Forms.Label();
			this._recordCameraBox = new System.Windows.Forms.CheckBox();
			this._showCameraBox = new System.Windows.Forms.CheckBox();
			this._recordCameraLabel = new System.Windows.Forms.Label();
			this._recordingServerBox = new System.Windows.Forms.NumericUpDown();
			this._recordingServerLabel = new System.Windows.Forms.Label();
			this._cameraRecordingPathLabel = new System.Windows.Forms.Label();
			this._cameraRecordingPathBox = new System.Windows.Forms.TextBox();
			this._muxerTypeCombo = new System.Windows.Forms.ComboBox();
			this._muxerLabel = new System.Windows.Forms.Label();
			this._cameraManufacturerCombo = new System.Windows.Forms.ComboBox();
			this._cameraManufacturerLabel = new System.Windows.Forms.Label();
			this._idsNumberLabel = new System.Windows.Forms.Label();
			this._passwordLabel = new System.Windows.Forms.Label();
			this._usernameLabel = new System.Windows.Forms.Label();
			this._passwordBox = new System.Windows.Forms.TextBox();
			this._usernameBox = new System.Windows.Forms.TextBox();
			this._cameraTypeCombo = new System.Windows.Forms.ComboBox();
			this._cameraTypeLabel = new System.Windows.Forms.Label();
			this._cameraIPLabel = new System.Windows.Forms.Label();
			this._cameraIPBox = new IPAddressControlLib.IPAddressControl();
			this._idsNumberBox = new System.Windows.Forms.NumericUpDown();
			this.IDSGroup = new System.Windows.Forms.GroupBox();
			this._undestortEnabledLabel = new System.Windows.Forms.Label();
			this._undistortCheckbox = new System.Windows.Forms.CheckBox();
			this._exposureTimeBox = new System.Windows.Forms.NumericUpDown();
			this._exposureTimeLabel = new System.Windows.Forms.Label();
			this._fpsLabel = new System.Windows.Forms.Label();
			this._fpsBox = new System.Windows.Forms.NumericUpDown();
			this.BoschGroup = new System.Windows.Forms.GroupBox();
			this._ptzEnabledLabel = new System.Windows.Forms.Label();
			this._ptzEnabledCheckbox = new System.Windows.Forms.CheckBox();
			this._enableAudioBox = new System.Windows.Forms.CheckBox();
			this._enableAudioLabel = new System.Windows.Forms.Label();
			this._lineLabel = new System.Windows.Forms.Label();
			this._lineBox = new System.Windows.Forms.NumericUpDown();
			this._streamIndexLabel = new System.Windows.Forms.Label();
			this._streamIndexBox = new System.Windows.Forms.NumericUpDown();
			this.VLCTranscodeGroup = new System.Windows.Forms.GroupBox();
			this._cameraFPSBox = new System.Windows.Forms.NumericUpDown();
			this._cameraFPSLabel = new System.Windows.Forms.Label();
			this._resolutionCombo = new System.Windows.Forms.ComboBox();
			this._resolutionLabel = new System.Windows.Forms.Label();
			this._bitrateBox = new System.Windows.Forms.NumericUpDown();
			this._bitrateLabel = new System.Windows.Forms.Label();
			this._audioCodecCombo = new System.Windows.Forms.ComboBox();
			this._audioCodecLabel = new System.Windows.Forms.Label();
			this._videoCodecCombo = new System.Windows.Forms.ComboBox();
			this._videoCodecLabel = new System.Windows.Forms.Label();
			this._enableTranscodingCheckbox = new System.Windows.Forms.CheckBox();
			this._enableTranscodingLabel = new System.Windows.Forms.Label();
			this.FFMPEGGroup = new System.Windows.Forms.GroupBox();
			this._connectionTimeoutUnit = new System.Windows.Forms.Label();
			this._connectionTimeoutBox = new System.Windows.Forms.NumericUpDown();
			this._connectionTimeoutLabel = new System.Windows.Forms.Label();
			this._rtspProtocolLabel = new System.Windows.Forms.Label();
			this._rtspProtocolCombo = new System.Windows.Forms.ComboBox();
			this._minFragDurationUnit = new System.Windows.Forms.Label();
			this._minFragDurationBox = new System.Windows.Forms.NumericUpDown();
			this._minFragDurationLabel = new System.Windows.Forms.Label();
			this._fragmentedHeaderCheckbox = new System.Windows.Forms.CheckBox();
			this._fragmentedHeaderLabel = new System.Windows.Forms.Label();
			this._cameraToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.HikvisionGroup = new System.Windows.Forms.GroupBox();
			this._hikvisionPTZEnabledLabel = new System.Windows.Forms.Label();
			this._HikvisionPTZEnabled = new System.Windows.Forms.CheckBox();
			this._hikvisionStreamIndexLabel = new System.Windows.Forms.Label();
			this._HikvisionSteamIndex = new System.Windows.Forms.NumericUpDown();
			this.CommonGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._recordingServerBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._idsNumberBox)).BeginInit();
			this.IDSGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._exposureTimeBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._fpsBox)).BeginInit();
			this.BoschGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._lineBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._streamIndexBox)).BeginInit();
			this.VLCTranscodeGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraFPSBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bitrateBox)).BeginInit();
			this.FFMPEGGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._connectionTimeoutBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._minFragDurationBox)).BeginInit();
			this.HikvisionGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._HikvisionSteamIndex)).BeginInit();
			this.SuspendLayout();
			// 
			// CommonGroup
			// 
			this.CommonGroup.Controls.Add(this._nameBox);
			this.CommonGroup.Controls.Add(this._nameLabel);
			this.CommonGroup.Controls.Add(this._showCameraLabel);
			this.CommonGroup.Controls.Add(this._recordCameraBox);
			this.CommonGroup.Controls.Add(this._showCameraBox);
			this.CommonGroup.Controls.Add(this._recordCameraLabel);
			this.CommonGroup.Controls.Add(this._recordingServerBox);
			this.CommonGroup.Controls.Add(this._recordingServerLabel);
			this.CommonGroup.Controls.Add(this._cameraRecordingPathLabel);
			this.CommonGroup.Controls.Add(this._cameraRecordingPathBox);
			this.CommonGroup.Controls.Add(this._muxerTypeCombo);
			this.CommonGroup.Controls.Add(this._muxerLabel);
			this.CommonGroup.Controls.Add(this._cameraManufacturerCombo);
			this.CommonGroup.Controls.Add(this._cameraManufacturerLabel);
			this.CommonGroup.Controls.Add(this._idsNumberLabel);
			this.CommonGroup.Controls.Add(this._passwordLabel);
			this.CommonGroup.Controls.Add(this._usernameLabel);
			this.CommonGroup.Controls.Add(this._passwordBox);
			this.CommonGroup.Controls.Add(this._usernameBox);
			this.CommonGroup.Controls.Add(this._cameraTypeCombo);
			this.CommonGroup.Controls.Add(this._cameraTypeLabel);
			this.CommonGroup.Controls.Add(this._cameraIPLabel);
			this.CommonGroup.Controls.Add(this._cameraIPBox);
			this.CommonGroup.Controls.Add(this._idsNumberBox);
			this.CommonGroup.Location = new System.Drawing.Point(3, 8);
			this.CommonGroup.Name = "CommonGroup";
			this.CommonGroup.Size = new System.Drawing.Size(273, 316);
			this.CommonGroup.TabIndex = 114;
			this.CommonGroup.TabStop = false;
			this.CommonGroup.Text = "Common";
			// 
			// _nameBox
			// 
			this._nameBox.Location = new System.Drawing.Point(105, 20);
			this._nameBox.Name = "_nameBox";
			this._nameBox.Size = new System.Drawing.Size(162, 20);
			this._nameBox.TabIndex = 117;
			this._nameBox.TextChanged += new System.EventHandler(this.NameTextChanged);
			// 
			// _nameLabel
			// 
			this._nameLabel.AutoSize = true;
			this._nameLabel.Location = new System.Drawing.Point(6, 23);
			this._nameLabel.Name = "_nameLabel";
			this._nameLabel.Size = new System.Drawing.Size(38, 13);
			this._nameLabel.TabIndex = 116;
			this._nameLabel.Text = "Name:";
			// 
			// _showCameraLabel
			// 
			this._showCameraLabel.AutoSize = true;
			this._showCameraLabel.Location = new System.Drawing.Point(6, 252);
			this._showCameraLabel.Name = "_showCameraLabel";
			this._showCameraLabel.Size = new System.Drawing.Size(37, 13);
			this._showCameraLabel.TabIndex = 115;
			this._showCameraLabel.Text = "Show:";
			// 
			// _recordCameraBox
			// 
			this._recordCameraBox.AutoSize = true;
			this._recordCameraBox.Checked = true;
			this._recordCameraBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this._recordCameraBox.Location = new System.Drawing.Point(105, 232);
			this._recordCameraBox.Name = "_recordCameraBox";
			this._recordCameraBox.Size = new System.Drawing.Size(15, 14);
			this._recordCameraBox.TabIndex = 114;
			this._recordCameraBox.UseVisualStyleBackColor = true;
			// 
			// _showCameraBox
			// 
			this._showCameraBox.AutoSize = true;
			this._showCameraBox.Checked = true;
			this._showCameraBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this._showCameraBox.Location = new System.Drawing.Point(105, 252);
			this._showCameraBox.Name = "_showCameraBox";
			this._showCameraBox.Size = new System.Drawing.Size(15, 14);
			this._showCameraBox.TabIndex = 113;
			this._showCameraBox.UseVisualStyleBackColor = true;
			// 
			// _recordCameraLabel
			// 
			this._recordCameraLabel.AutoSize = true;
			this._recordCameraLabel.Location = new System.Drawing.Point(6, 232);
			this._recordCameraLabel.Name = "_recordCameraLabel";
			this._recordCameraLabel.Size = new System.Drawing.Size(45, 13);
			this._recordCameraLabel.TabIndex = 112;
			this._recordCameraLabel.Text = "Record:";
			// 
			// _recordingServerBox
			// 
			this._recordingServerBox.Location = new System.Drawing.Point(105, 206);
			this._recordingServerBox.Maximum = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 -2147483648});
			this._recordingServerBox.Minimum = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 -2147483648});
			this._recordingServerBox.Name = "_recordingServerBox";
			this._recordingServerBox.Size = new System.Drawing.Size(162, 20);
			this._recordingServerBox.TabIndex = 111;
			this._recordingServerBox.Value = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   -2147483648});
			// 
			// _recordingServerLabel
			// 
			this._recordingServerLabel.AutoSize = true;
			this._recordingServerLabel.Location = new System.Drawing.Point(6, 208);
			this._recordingServerLabel.Name = "_recordingServerLabel";
			this._recordingServerLabel.Size = new System.Drawing.Size(91, 13);
			this._recordingServerLabel.TabIndex = 110;
			this._recordingServerLabel.Text = "Recording server:";
			// 
			// _cameraRecordingPathLabel
			// 
			this._cameraRecordingPathLabel.AutoSize = true;
			this._cameraRecordingPathLabel.Location = new System.Drawing.Point(6, 275);
			this._cameraRecordingPathLabel.Name = "_cameraRecordingPathLabel";
			this._cameraRecordingPathLabel.Size = new System.Drawing.Size(83, 13);
			this._cameraRecordingPathLabel.TabIndex = 108;
			this._cameraRecordingPathLabel.Text = "Recording path:";
			// 
			// _cameraRecordingPathBox
			// 
			this._cameraRecordingPathBox.Location = new System.Drawing.Point(9, 291);
			this._cameraRecordingPathBox.Name = "_cameraRecordingPathBox";
			this._cameraRecordingPathBox.Size = new System.Drawing.Size(258, 20);
			this._cameraRecordingPathBox.TabIndex = 109;
			// 
			// _muxerTypeCombo
			// 
			this._muxerTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._muxerTypeCombo.Enabled = false;
			this._muxerTypeCombo.FormattingEnabled = true;
			this._muxerTypeCombo.Items.AddRange(new object[] {
																 "mpeg1",
																 "ts",
																 "ps",
																 "mp4",
																 "avi",
																 "asf",
																 "ogg"});
			this._muxerTypeCombo.Location = new System.Drawing.Point(105, 100);
			this._muxerTypeCombo.Name = "_muxerTypeCombo";
			this._muxerTypeCombo.Size = new System.Drawing.Size(162, 21);
			this._muxerTypeCombo.TabIndex = 107;
			// 
			// _muxerLabel
			// 
			this._muxerLabel.AutoSize = true;
			this._muxerLabel.Location = new System.Drawing.Point(6, 103);
			this._muxerLabel.Name = "_muxerLabel";
			this._muxerLabel.Size = new System.Drawing.Size(39, 13);
			this._muxerLabel.TabIndex = 106;
			this._muxerLabel.Text = "Muxer:";
			// 
			// _cameraManufacturerCombo
			// 
			this._cameraManufacturerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cameraManufacturerCombo.FormattingEnabled = true;
			this._cameraManufacturerCombo.Items.AddRange(new object[] {
																		  "Bosch",
																		  "Axis",
																		  "IDS",
																		  "Hikvision"});
			this._cameraManufacturerCombo.Location = new System.Drawing.Point(105, 46);
			this._cameraManufacturerCombo.Name = "_cameraManufacturerCombo";
			this._cameraManufacturerCombo.Size = new System.Drawing.Size(162, 21);
			this._cameraManufacturerCombo.TabIndex = 105;
			this._cameraManufacturerCombo.SelectedIndexChanged += new System.EventHandler(this.CameraManufacturerSelectedIndexChanged);
			// 
			// _cameraManufacturerLabel
			// 
			this._cameraManufacturerLabel.AutoSize = true;
			this._cameraManufacturerLabel.Location = new System.Drawing.Point(6, 49);
			this._cameraManufacturerLabel.Name = "_cameraManufacturerLabel";
			this._cameraManufacturerLabel.Size = new System.Drawing.Size(69, 13);
			this._cameraManufacturerLabel.TabIndex = 104;
			this._cameraManufacturerLabel.Text = "Camera type:";
			// 
			// _idsNumberLabel
			// 
			this._idsNumberLabel.AutoSize = true;
			this._idsNumberLabel.Location = new System.Drawing.Point(6, 130);
			this._idsNumberLabel.Name = "_idsNumberLabel";
			this._idsNumberLabel.Size = new System.Drawing.Size(74, 13);
			this._idsNumberLabel.TabIndex = 102;
			this._idsNumberLabel.Text = "Camera index:";
			this._idsNumberLabel.Visible = false;
			// 
			// _passwordLabel
			// 
			this._passwordLabel.AutoSize = true;
			this._passwordLabel.Location = new System.Drawing.Point(6, 183);
			this._passwordLabel.Name = "_passwordLabel";
			this._passwordLabel.Size = new System.Drawing.Size(56, 13);
			this._passwordLabel.TabIndex = 101;
			this._passwordLabel.Text = "Password:";
			// 
			// _usernameLabel
			// 
			this._usernameLabel.AutoSize = true;
			this._usernameLabel.Location = new System.Drawing.Point(6, 157);
			this._usernameLabel.Name = "_usernameLabel";
			this._usernameLabel.Size = new System.Drawing.Size(58, 13);
			this._usernameLabel.TabIndex = 100;
			this._usernameLabel.Text = "Username:";
			// 
			// _passwordBox
			// 
			this._passwordBox.Location = new System.Drawing.Point(106, 180);
			this._passwordBox.Name = "_passwordBox";
			this._passwordBox.PasswordChar = '*';
			this._passwordBox.Size = new System.Drawing.Size(162, 20);
			this._passwordBox.TabIndex = 99;
			// 
			// _usernameBox
			// 
			this._usernameBox.Location = new System.Drawing.Point(105, 154);
			this._usernameBox.Name = "_usernameBox";
			this._usernameBox.Size = new System.Drawing.Size(162, 20);
			this._usernameBox.TabIndex = 98;
			// 
			// _cameraTypeCombo
			// 
			this._cameraTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cameraTypeCombo.FormattingEnabled = true;
			this._cameraTypeCombo.Items.AddRange(new object[] {
																  "AutoDome",
																  "VlcVideo",
																  "IDSuEye",
																  "ffmpeg"});
			this._cameraTypeCombo.Location = new System.Drawing.Point(105, 73);
			this._cameraTypeCombo.Name = "_cameraTypeCombo";
			this._cameraTypeCombo.Size = new System.Drawing.Size(162, 21);
			this._cameraTypeCombo.TabIndex = 96;
			this._cameraTypeCombo.SelectedIndexChanged += new System.EventHandler(this.CameraTypeComboSelectedIndexChanged);
			// 
			// _cameraTypeLabel
			// 
			this._cameraTypeLabel.AutoSize = true;
			this._cameraTypeLabel.Location = new System.Drawing.Point(6, 76);
			this._cameraTypeLabel.Name = "_cameraTypeLabel";
			this._cameraTypeLabel.Size = new System.Drawing.Size(82, 13);
			this._cameraTypeLabel.TabIndex = 95;
			this._cameraTypeLabel.Text = "Recording type:";
			// 
			// _cameraIPLabel
			// 
			this._cameraIPLabel.AutoSize = true;
			this._cameraIPLabel.Location = new System.Drawing.Point(6, 130);
			this._cameraIPLabel.Name = "_cameraIPLabel";
			this._cameraIPLabel.Size = new System.Drawing.Size(20, 13);
			this._cameraIPLabel.TabIndex = 94;
			this._cameraIPLabel.Text = "IP:";
			// 
			// _cameraIPBox
			// 
			this._cameraIPBox.AllowInternalTab = false;
			this._cameraIPBox.AutoHeight = true;
			this._cameraIPBox.BackColor = System.Drawing.SystemColors.Window;
			this._cameraIPBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._cameraIPBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._cameraIPBox.Location = new System.Drawing.Point(105, 127);
			this._cameraIPBox.MinimumSize = new System.Drawing.Size(87, 20);
			this._cameraIPBox.Name = "_cameraIPBox";
			this._cameraIPBox.ReadOnly = false;
			this._cameraIPBox.Size = new System.Drawing.Size(162, 20);
			this._cameraIPBox.TabIndex = 97;
			this._cameraIPBox.Text = "...";
			// 
			// _idsNumberBox
			// 
			this._idsNumberBox.Location = new System.Drawing.Point(105, 127);
			this._idsNumberBox.Maximum = new decimal(new int[] {
																   15,
																   0,
																   0,
																   0});
			this._idsNumberBox.Name = "_idsNumberBox";
			this._idsNumberBox.Size = new System.Drawing.Size(162, 20);
			this._idsNumberBox.TabIndex = 103;
			this._idsNumberBox.Visible = false;
			// 
			// IDSGroup
			// 
			this.IDSGroup.Controls.Add(this._undestortEnabledLabel);
			this.IDSGroup.Controls.Add(this._undistortCheckbox);
			this.IDSGroup.Controls.Add(this._exposureTimeBox);
			this.IDSGroup.Controls.Add(this._exposureTimeLabel);
			this.IDSGroup.Controls.Add(this._fpsLabel);
			this.IDSGroup.Controls.Add(this._fpsBox);
			this.IDSGroup.Location = new System.Drawing.Point(282, 135);
			this.IDSGroup.Name = "IDSGroup";
			this.IDSGroup.Size = new System.Drawing.Size(273, 100);
			this.IDSGroup.TabIndex = 115;
			this.IDSGroup.TabStop = false;
			this.IDSGroup.Text = "IDS µEye";
			// 
			// _undestortEnabledLabel
			// 
			this._undestortEnabledLabel.AutoSize = true;
			this._undestortEnabledLabel.Location = new System.Drawing.Point(6, 77);
			this._undestortEnabledLabel.Name = "_undestortEnabledLabel";
			this._undestortEnabledLabel.Size = new System.Drawing.Size(66, 13);
			this._undestortEnabledLabel.TabIndex = 83;
			this._undestortEnabledLabel.Text = "Undistortion:";
			// 
			// _undistortCheckbox
			// 
			this._undistortCheckbox.AutoSize = true;
			this._undistortCheckbox.Location = new System.Drawing.Point(108, 77);
			this._undistortCheckbox.Name = "_undistortCheckbox";
			this._undistortCheckbox.Size = new System.Drawing.Size(15, 14);
			this._undistortCheckbox.TabIndex = 82;
			this._undistortCheckbox.UseVisualStyleBackColor = true;
			// 
			// _exposureTimeBox
			// 
			this._exposureTimeBox.Location = new System.Drawing.Point(108, 51);
			this._exposureTimeBox.Maximum = new decimal(new int[] {
																	  64,
																	  0,
																	  0,
																	  0});
			this._exposureTimeBox.Minimum = new decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  -2147483648});
			this._exposureTimeBox.Name = "_exposureTimeBox";
			this._exposureTimeBox.Size = new System.Drawing.Size(159, 20);
			this._exposureTimeBox.TabIndex = 81;
			this._exposureTimeBox.Value = new decimal(new int[] {
																	1,
																	0,
																	0,
																	-2147483648});
			// 
			// _exposureTimeLabel
			// 
			this._exposureTimeLabel.AutoSize = true;
			this._exposureTimeLabel.Location = new System.Drawing.Point(6, 53);
			this._exposureTimeLabel.Name = "_exposureTimeLabel";
			this._exposureTimeLabel.Size = new System.Drawing.Size(76, 13);
			this._exposureTimeLabel.TabIndex = 80;
			this._exposureTimeLabel.Text = "Exposure time:";
			// 
			// _fpsLabel
			// 
			this._fpsLabel.AutoSize = true;
			this._fpsLabel.Location = new System.Drawing.Point(6, 27);
			this._fpsLabel.Name = "_fpsLabel";
			this._fpsLabel.Size = new System.Drawing.Size(30, 13);
			this._fpsLabel.TabIndex = 79;
			this._fpsLabel.Text = "FPS:";
			// 
			// _fpsBox
			// 
			this._fpsBox.Location = new System.Drawing.Point(108, 25);
			this._fpsBox.Maximum = new decimal(new int[] {
															 60,
															 0,
															 0,
															 0});
			this._fpsBox.Minimum = new decimal(new int[] {
															 10,
															 0,
															 0,
															 0});
			this._fpsBox.Name = "_fpsBox";
			this._fpsBox.Size = new System.Drawing.Size(159, 20);
			this._fpsBox.TabIndex = 78;
			this._fpsBox.Value = new decimal(new int[] {
														   20,
														   0,
														   0,
														   0});
			// 
			// BoschGroup
			// 
			this.BoschGroup.Controls.Add(this._ptzEnabledLabel);
			this.BoschGroup.Controls.Add(this._ptzEnabledCheckbox);
			this.BoschGroup.Controls.Add(this._enableAudioBox);
			this.BoschGroup.Controls.Add(this._enableAudioLabel);
			this.BoschGroup.Controls.Add(this._lineLabel);
			this.BoschGroup.Controls.Add(this._lineBox);
			this.BoschGroup.Controls.Add(this._streamIndexLabel);
			this.BoschGroup.Controls.Add(this._streamIndexBox);
			this.BoschGroup.Location = new System.Drawing.Point(282, 8);
			this.BoschGroup.Name = "BoschGroup";
			this.BoschGroup.Size = new System.Drawing.Size(273, 117);
			this.BoschGroup.TabIndex = 116;
			this.BoschGroup.TabStop = false;
			this.BoschGroup.Text = "Bosch";
			// 
			// _ptzEnabledLabel
			// 
			this._ptzEnabledLabel.AutoSize = true;
			this._ptzEnabledLabel.Location = new System.Drawing.Point(6, 97);
			this._ptzEnabledLabel.Name = "_ptzEnabledLabel";
			this._ptzEnabledLabel.Size = new System.Drawing.Size(72, 13);
			this._ptzEnabledLabel.TabIndex = 120;
			this._ptzEnabledLabel.Text = "PTZ enabled:";
			// 
			// _ptzEnabledCheckbox
			// 
			this._ptzEnabledCheckbox.AutoSize = true;
			this._ptzEnabledCheckbox.Location = new System.Drawing.Point(103, 97);
			this._ptzEnabledCheckbox.Name = "_ptzEnabledCheckbox";
			this._ptzEnabledCheckbox.Size = new System.Drawing.Size(15, 14);
			this._ptzEnabledCheckbox.TabIndex = 119;
			this._ptzEnabledCheckbox.UseVisualStyleBackColor = true;
			// 
			// _enableAudioBox
			// 
			this._enableAudioBox.AutoSize = true;
			this._enableAudioBox.Location = new System.Drawing.Point(103, 77);
			this._enableAudioBox.Name = "_enableAudioBox";
			this._enableAudioBox.Size = new System.Drawing.Size(15, 14);
			this._enableAudioBox.TabIndex = 114;
			this._enableAudioBox.UseVisualStyleBackColor = true;
			// 
			// _enableAudioLabel
			// 
			this._enableAudioLabel.AutoSize = true;
			this._enableAudioLabel.Location = new System.Drawing.Point(6, 77);
			this._enableAudioLabel.Name = "_enableAudioLabel";
			this._enableAudioLabel.Size = new System.Drawing.Size(72, 13);
			this._enableAudioLabel.TabIndex = 113;
			this._enableAudioLabel.Text = "Enable audio:";
			// 
			// _lineLabel
			// 
			this._lineLabel.AutoSize = true;
			this._lineLabel.Location = new System.Drawing.Point(6, 53);
			this._lineLabel.Name = "_lineLabel";
			this._lineLabel.Size = new System.Drawing.Size(30, 13);
			this._lineLabel.TabIndex = 112;
			this._lineLabel.Text = "Line:";
			// 
			// _lineBox
			// 
			this._lineBox.Location = new System.Drawing.Point(103, 51);
			this._lineBox.Maximum = new decimal(new int[] {
															  16,
															  0,
															  0,
															  0});
			this._lineBox.Minimum = new decimal(new int[] {
															  1,
															  0,
															  0,
															  0});
			this._lineBox.Name = "_lineBox";
			this._lineBox.Size = new System.Drawing.Size(164, 20);
			this._lineBox.TabIndex = 111;
			this._lineBox.Value = new decimal(new int[] {
															1,
															0,
															0,
															0});
			// 
			// _streamIndexLabel
			// 
			this._streamIndexLabel.AutoSize = true;
			this._streamIndexLabel.Location = new System.Drawing.Point(6, 27);
			this._streamIndexLabel.Name = "_streamIndexLabel";
			this._streamIndexLabel.Size = new System.Drawing.Size(71, 13);
			this._streamIndexLabel.TabIndex = 110;
			this._streamIndexLabel.Text = "Stream index:";
			// 
			// _streamIndexBox
			// 
			this._streamIndexBox.Location = new System.Drawing.Point(103, 25);
			this._streamIndexBox.Maximum = new decimal(new int[] {
																	 16,
																	 0,
																	 0,
																	 0});
			this._streamIndexBox.Minimum = new decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this._streamIndexBox.Name = "_streamIndexBox";
			this._streamIndexBox.Size = new System.Drawing.Size(164, 20);
			this._streamIndexBox.TabIndex = 109;
			this._streamIndexBox.Value = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			// 
			// VLCTranscodeGroup
			// 
			this.VLCTranscodeGroup.Controls.Add(this._cameraFPSBox);
			this.VLCTranscodeGroup.Controls.Add(this._cameraFPSLabel);
			this.VLCTranscodeGroup.Controls.Add(this._resolutionCombo);
			this.VLCTranscodeGroup.Controls.Add(this._resolutionLabel);
			this.VLCTranscodeGroup.Controls.Add(this._bitrateBox);
			this.VLCTranscodeGroup.Controls.Add(this._bitrateLabel);
			this.VLCTranscodeGroup.Controls.Add(this._audioCodecCombo);
			this.VLCTranscodeGroup.Controls.Add(this._audioCodecLabel);
			this.VLCTranscodeGroup.Controls.Add(this._videoCodecCombo);
			this.VLCTranscodeGroup.Controls.Add(this._videoCodecLabel);
			this.VLCTranscodeGroup.Controls.Add(this._enableTranscodingCheckbox);
			this.VLCTranscodeGroup.Controls.Add(this._enableTranscodingLabel);
			this.VLCTranscodeGroup.Location = new System.Drawing.Point(3, 330);
			this.VLCTranscodeGroup.Name = "VLCTranscodeGroup";
			this.VLCTranscodeGroup.Size = new System.Drawing.Size(273, 185);
			this.VLCTranscodeGroup.TabIndex = 117;
			this.VLCTranscodeGroup.TabStop = false;
			this.VLCTranscodeGroup.Text = "VLC Transcoding";
			// 
			// _cameraFPSBox
			// 
			this._cameraFPSBox.Increment = new decimal(new int[] {
																	 100,
																	 0,
																	 0,
																	 0});
			this._cameraFPSBox.Location = new System.Drawing.Point(101, 154);
			this._cameraFPSBox.Maximum = new decimal(new int[] {
																   60,
																   0,
																   0,
																   0});
			this._cameraFPSBox.Minimum = new decimal(new int[] {
																   5,
																   0,
																   0,
																   0});
			this._cameraFPSBox.Name = "_cameraFPSBox";
			this._cameraFPSBox.Size = new System.Drawing.Size(166, 20);
			this._cameraFPSBox.TabIndex = 118;
			this._cameraFPSBox.Value = new decimal(new int[] {
																 30,
																 0,
																 0,
																 0});
			// 
			// _cameraFPSLabel
			// 
			this._cameraFPSLabel.AutoSize = true;
			this._cameraFPSLabel.Location = new System.Drawing.Point(6, 156);
			this._cameraFPSLabel.Name = "_cameraFPSLabel";
			this._cameraFPSLabel.Size = new System.Drawing.Size(30, 13);
			this._cameraFPSLabel.TabIndex = 117;
			this._cameraFPSLabel.Text = "FPS:";
			// 
			// _resolutionCombo
			// 
			this._resolutionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._resolutionCombo.FormattingEnabled = true;
			this._resolutionCombo.Items.AddRange(new object[] {
																  "1920x1080",
																  "1600x900",
																  "1366x768",
																  "1280x720",
																  "720x480"});
			this._resolutionCombo.Location = new System.Drawing.Point(101, 127);
			this._resolutionCombo.Name = "_resolutionCombo";
			this._resolutionCombo.Size = new System.Drawing.Size(166, 21);
			this._resolutionCombo.TabIndex = 116;
			// 
			// _resolutionLabel
			// 
			this._resolutionLabel.AutoSize = true;
			this._resolutionLabel.Location = new System.Drawing.Point(6, 130);
			this._resolutionLabel.Name = "_resolutionLabel";
			this._resolutionLabel.Size = new System.Drawing.Size(60, 13);
			this._resolutionLabel.TabIndex = 115;
			this._resolutionLabel.Text = "Resolution:";
			// 
			// _bitrateBox
			// 
			this._bitrateBox.Increment = new decimal(new int[] {
																   100,
																   0,
																   0,
																   0});
			this._bitrateBox.Location = new System.Drawing.Point(101, 101);
			this._bitrateBox.Maximum = new decimal(new int[] {
																 15000,
																 0,
																 0,
																 0});
			this._bitrateBox.Minimum = new decimal(new int[] {
																 1000,
																 0,
																 0,
																 0});
			this._bitrateBox.Name = "_bitrateBox";
			this._bitrateBox.Size = new System.Drawing.Size(166, 20);
			this._bitrateBox.TabIndex = 114;
			this._bitrateBox.Value = new decimal(new int[] {
															   3500,
															   0,
															   0,
															   0});
			// 
			// _bitrateLabel
			// 
			this._bitrateLabel.AutoSize = true;
			this._bitrateLabel.Location = new System.Drawing.Point(6, 103);
			this._bitrateLabel.Name = "_bitrateLabel";
			this._bitrateLabel.Size = new System.Drawing.Size(40, 13);
			this._bitrateLabel.TabIndex = 113;
			this._bitrateLabel.Text = "Bitrate:";
			// 
			// _audioCodecCombo
			// 
			this._audioCodecCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._audioCodecCombo.FormattingEnabled = true;
			this._audioCodecCombo.Items.AddRange(new object[] {
																  "mpga",
																  "mp3",
																  "mp4a",
																  "a52",
																  "vorb",
																  "spx",
																  "flac"});
			this._audioCodecCombo.Location = new System.Drawing.Point(101, 74);
			this._audioCodecCombo.Name = "_audioCodecCombo";
			this._audioCodecCombo.Size = new System.Drawing.Size(166, 21);
			this._audioCodecCombo.TabIndex = 112;
			// 
			// _audioCodecLabel
			// 
			this._audioCodecLabel.AutoSize = true;
			this._audioCodecLabel.Location = new System.Drawing.Point(6, 77);
			this._audioCodecLabel.Name = "_audioCodecLabel";
			this._audioCodecLabel.Size = new System.Drawing.Size(70, 13);
			this._audioCodecLabel.TabIndex = 111;
			this._audioCodecLabel.Text = "Audio codec:";
			// 
			// _videoCodecCombo
			// 
			this._videoCodecCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._videoCodecCombo.FormattingEnabled = true;
			this._videoCodecCombo.Items.AddRange(new object[] {
																  "mp1v",
																  "mp2v",
																  "mp4v",
																  "SVQ1",
																  "SVQ3",
																  "DVDv",
																  "WMV1",
																  "WMV2",
																  "WMV3",
																  "DVSD",
																  "MJPG",
																  "H263",
																  "h264",
																  "theo",
																  "IV20",
																  "IV40",
																  "RV10",
																  "cvid",
																  "VP31",
																  "FLV1",
																  "CYUV",
																  "HFYU",
																  "MSVC",
																  "MRLE",
																  "AASC",
																  "FLIC",
																  "QPEG",
																  "VP8"});
			this._videoCodecCombo.Location = new System.Drawing.Point(101, 47);
			this._videoCodecCombo.Name = "_videoCodecCombo";
			this._videoCodecCombo.Size = new System.Drawing.Size(166, 21);
			this._videoCodecCombo.TabIndex = 110;
			// 
			// _videoCodecLabel
			// 
			this._videoCodecLabel.AutoSize = true;
			this._videoCodecLabel.Location = new System.Drawing.Point(6, 50);
			this._videoCodecLabel.Name = "_videoCodecLabel";
			this._videoCodecLabel.Size = new System.Drawing.Size(70, 13);
			this._videoCodecLabel.TabIndex = 109;
			this._videoCodecLabel.Text = "Video codec:";
			// 
			// _enableTranscodingCheckbox
			// 
			this._enableTranscodingCheckbox.AutoSize = true;
			this._enableTranscodingCheckbox.Location = new System.Drawing.Point(101, 27);
			this._enableTranscodingCheckbox.Name = "_enableTranscodingCheckbox";
			this._enableTranscodingCheckbox.Size = new System.Drawing.Size(15, 14);
			this._enableTranscodingCheckbox.TabIndex = 108;
			this._enableTranscodingCheckbox.UseVisualStyleBackColor = true;
			// 
			// _enableTranscodingLabel
			// 
			this._enableTranscodingLabel.AutoSize = true;
			this._enableTranscodingLabel.Location = new System.Drawing.Point(6, 27);
			this._enableTranscodingLabel.Name = "_enableTranscodingLabel";
			this._enableTranscodingLabel.Size = new System.Drawing.Size(43, 13);
			this._enableTranscodingLabel.TabIndex = 107;
			this._enableTranscodingLabel.Text = "Enable:";
			// 
			// FFMPEGGroup
			// 
			this.FFMPEGGroup.Controls.Add(this._connectionTimeoutUnit);
			this.FFMPEGGroup.Controls.Add(this._connectionTimeoutBox);
			this.FFMPEGGroup.Controls.Add(this._connectionTimeoutLabel);
			this.FFMPEGGroup.Controls.Add(this._rtspProtocolLabel);
			this.FFMPEGGroup.Controls.Add(this._rtspProtocolCombo);
			this.FFMPEGGroup.Controls.Add(this._minFragDurationUnit);
			this.FFMPEGGroup.Controls.Add(this._minFragDurationBox);
			this.FFMPEGGroup.Controls.Add(this._minFragDurationLabel);
			this.FFMPEGGroup.Controls.Add(this._fragmentedHeaderCheckbox);
			this.FFMPEGGroup.Controls.Add(this._fragmentedHeaderLabel);
			this.FFMPEGGroup.Location = new System.Drawing.Point(282, 241);
			this.FFMPEGGroup.Name = "FFMPEGGroup";
			this.FFMPEGGroup.Size = new System.Drawing.Size(273, 125);
			this.FFMPEGGroup.TabIndex = 118;
			this.FFMPEGGroup.TabStop = false;
			this.FFMPEGGroup.Text = "FFMPEG";
			// 
			// _connectionTimeoutUnit
			// 
			this._connectionTimeoutUnit.AutoSize = true;
			this._connectionTimeoutUnit.Location = new System.Drawing.Point(243, 27);
			this._connectionTimeoutUnit.Name = "_connectionTimeoutUnit";
			this._connectionTimeoutUnit.Size = new System.Drawing.Size(24, 13);
			this._connectionTimeoutUnit.TabIndex = 123;
			this._connectionTimeoutUnit.Text = "sec";
			// 
			// _connectionTimeoutBox
			// 
			this._connectionTimeoutBox.Location = new System.Drawing.Point(126, 25);
			this._connectionTimeoutBox.Maximum = new decimal(new int[] {
																		   600,
																		   0,
																		   0,
																		   0});
			this._connectionTimeoutBox.Name = "_connectionTimeoutBox";
			this._connectionTimeoutBox.Size = new System.Drawing.Size(111, 20);
			this._connectionTimeoutBox.TabIndex = 122;
			this._cameraToolTip.SetToolTip(this._connectionTimeoutBox, "0 = ffmpeg default");
			// 
			// _connectionTimeoutLabel
			// 
			this._connectionTimeoutLabel.AutoSize = true;
			this._connectionTimeoutLabel.Location = new System.Drawing.Point(6, 27);
			this._connectionTimeoutLabel.Name = "_connectionTimeoutLabel";
			this._connectionTimeoutLabel.Size = new System.Drawing.Size(101, 13);
			this._connectionTimeoutLabel.TabIndex = 121;
			this._connectionTimeoutLabel.Text = "Connection timeout:";
			// 
			// _rtspProtocolLabel
			// 
			this._rtspProtocolLabel.AutoSize = true;
			this._rtspProtocolLabel.Location = new System.Drawing.Point(6, 100);
			this._rtspProtocolLabel.Name = "_rtspProtocolLabel";
			this._rtspProtocolLabel.Size = new System.Drawing.Size(80, 13);
			this._rtspProtocolLabel.TabIndex = 120;
			this._rtspProtocolLabel.Text = "RTSP protocol:";
			// 
			// _rtspProtocolCombo
			// 
			this._rtspProtocolCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._rtspProtocolCombo.FormattingEnabled = true;
			this._rtspProtocolCombo.Items.AddRange(new object[] {
																	"UDP",
																	"TCP",
																	"UDPMulticast",
																	"HTTP",
																	"Default"});
			this._rtspProtocolCombo.Location = new System.Drawing.Point(126, 97);
			this._rtspProtocolCombo.Name = "_rtspProtocolCombo";
			this._rtspProtocolCombo.Size = new System.Drawing.Size(111, 21);
			this._rtspProtocolCombo.TabIndex = 119;
			this._rtspProtocolCombo.SelectedIndexChanged += new System.EventHandler(this.RTSPProtocelSelectedIndexChanged);
			// 
			// _minFragDurationUnit
			// 
			this._minFragDurationUnit.AutoSize = true;
			this._minFragDurationUnit.Location = new System.Drawing.Point(243, 73);
			this._minFragDurationUnit.Name = "_minFragDurationUnit";
			this._minFragDurationUnit.Size = new System.Drawing.Size(24, 13);
			this._minFragDurationUnit.TabIndex = 118;
			this._minFragDurationUnit.Text = "sec";
			// 
			// _minFragDurationBox
			// 
			this._minFragDurationBox.Location = new System.Drawing.Point(126, 71);
			this._minFragDurationBox.Maximum = new decimal(new int[] {
																		 600,
																		 0,
																		 0,
																		 0});
			this._minFragDurationBox.Name = "_minFragDurationBox";
			this._minFragDurationBox.Size = new System.Drawing.Size(111, 20);
			this._minFragDurationBox.TabIndex = 117;
			this._cameraToolTip.SetToolTip(this._minFragDurationBox, "0 = disabled");
			// 
			// _minFragDurationLabel
			// 
			this._minFragDurationLabel.AutoSize = true;
			this._minFragDurationLabel.Location = new System.Drawing.Point(6, 74);
			this._minFragDurationLabel.Name = "_minFragDurationLabel";
			this._minFragDurationLabel.Size = new System.Drawing.Size(92, 13);
			this._minFragDurationLabel.TabIndex = 116;
			this._minFragDurationLabel.Text = "Min frag. duration:";
			// 
			// _fragmentedHeaderCheckbox
			// 
			this._fragmentedHeaderCheckbox.AutoSize = true;
			this._fragmentedHeaderCheckbox.Location = new System.Drawing.Point(126, 51);
			this._fragmentedHeaderCheckbox.Name = "_fragmentedHeaderCheckbox";
			this._fragmentedHeaderCheckbox.Size = new System.Drawing.Size(15, 14);
			this._fragmentedHeaderCheckbox.TabIndex = 115;
			this._fragmentedHeaderCheckbox.UseVisualStyleBackColor = true;
			// 
			// _fragmentedHeaderLabel
			// 
			this._fragmentedHeaderLabel.AutoSize = true;
			this._fragmentedHeaderLabel.Location = new System.Drawing.Point(6, 51);
			this._fragmentedHeaderLabel.Name = "_fragmentedHeaderLabel";
			this._fragmentedHeaderLabel.Size = new System.Drawing.Size(102, 13);
			this._fragmentedHeaderLabel.TabIndex = 114;
			this._fragmentedHeaderLabel.Text = "Fragmented header:";
			// 
			// HikvisionGroup
			// 
			this.HikvisionGroup.Controls.Add(this._hikvisionPTZEnabledLabel);
			this.HikvisionGroup.Controls.Add(this._HikvisionPTZEnabled);
			this.HikvisionGroup.Controls.Add(this._hikvisionStreamIndexLabel);
			this.HikvisionGroup.Controls.Add(this._HikvisionSteamIndex);
			this.HikvisionGroup.Location = new System.Drawing.Point(282, 372);
			this.HikvisionGroup.Name = "HikvisionGroup";
			this.HikvisionGroup.Size = new System.Drawing.Size(273, 79);
			this.HikvisionGroup.TabIndex = 119;
			this.HikvisionGroup.TabStop = false;
			this.HikvisionGroup.Text = "Hikvision";
			// 
			// _hikvisionPTZEnabledLabel
			// 
			this._hikvisionPTZEnabledLabel.AutoSize = true;
			this._hikvisionPTZEnabledLabel.Location = new System.Drawing.Point(6, 54);
			this._hikvisionPTZEnabledLabel.Name = "_hikvisionPTZEnabledLabel";
			this._hikvisionPTZEnabledLabel.Size = new System.Drawing.Size(72, 13);
			this._hikvisionPTZEnabledLabel.TabIndex = 120;
			this._hikvisionPTZEnabledLabel.Text = "PTZ enabled:";
			// 
			// _HikvisionPTZEnabled
			// 
			this._HikvisionPTZEnabled.AutoSize = true;
			this._HikvisionPTZEnabled.Location = new System.Drawing.Point(103, 53);
			this._HikvisionPTZEnabled.Name = "_HikvisionPTZEnabled";
			this._HikvisionPTZEnabled.Size = new System.Drawing.Size(15, 14);
			this._HikvisionPTZEnabled.TabIndex = 119;
			this._HikvisionPTZEnabled.UseVisualStyleBackColor = true;
			// 
			// _hikvisionStreamIndexLabel
			// 
			this._hikvisionStreamIndexLabel.AutoSize = true;
			this._hikvisionStreamIndexLabel.Location = new System.Drawing.Point(6, 27);
			this._hikvisionStreamIndexLabel.Name = "_hikvisionStreamIndexLabel";
			this._hikvisionStreamIndexLabel.Size = new System.Drawing.Size(71, 13);
			this._hikvisionStreamIndexLabel.TabIndex = 110;
			this._hikvisionStreamIndexLabel.Text = "Stream index:";
			// 
			// _HikvisionSteamIndex
			// 
			this._HikvisionSteamIndex.Location = new System.Drawing.Point(103, 25);
			this._HikvisionSteamIndex.Maximum = new decimal(new int[] {
																		  16,
																		  0,
																		  0,
																		  0});
			this._HikvisionSteamIndex.Minimum = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this._HikvisionSteamIndex.Name = "_HikvisionSteamIndex";
			this._HikvisionSteamIndex.Size = new System.Drawing.Size(164, 20);
			this._HikvisionSteamIndex.TabIndex = 109;
			this._HikvisionSteamIndex.Value = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			// 
			// CameraConfigControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.HikvisionGroup);
			this.Controls.Add(this.IDSGroup);
			this.Controls.Add(this.BoschGroup);
			this.Controls.Add(this.VLCTranscodeGroup);
			this.Controls.Add(this.FFMPEGGroup);
			this.Controls.Add(this.CommonGroup);
			this.Name = "CameraConfigControl";
			this.Size = new System.Drawing.Size(579, 522);
			this.CommonGroup.ResumeLayout(false);
			this.CommonGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._recordingServerBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._idsNumberBox)).EndInit();
			this.IDSGroup.ResumeLayout(false);
			this.IDSGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._exposureTimeBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._fpsBox)).EndInit();
			this.BoschGroup.ResumeLayout(false);
			this.BoschGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._lineBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._streamIndexBox)).EndInit();
			this.VLCTranscodeGroup.ResumeLayout(false);
			this.VLCTranscodeGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraFPSBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bitrateBox)).EndInit();
			this.FFMPEGGroup.ResumeLayout(false);
			this.FFMPEGGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._connectionTimeoutBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._minFragDurationBox)).EndInit();
			this.HikvisionGroup.ResumeLayout(false);
			this.HikvisionGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._HikvisionSteamIndex)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Does nothing when there are no subscribers; otherwise the current text is wrapped in a
		/// MessageEventArgs.
		/// </summary>
		private void NameTextChanged(object sender, System.EventArgs e)
		{
			if (this.OnNameChanged != null)
				this.OnNameChanged(this, new MessageEventArgs(_nameBox.Text));
		}

		/// <summary>
		/// Choosing TCP sets the timeout to 0, which saves as -1 and which the tooltip calls the
		/// ffmpeg default. Any other protocol sets 2 seconds, saved as 2000000. This handler also
		/// runs when a protocol is loaded, which is why SetCameraValues assigns the timeout
		/// afterwards.
		/// </summary>
		private void RTSPProtocelSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this._rtspProtocolCombo.SelectedItem as string == "TCP")
				this._connectionTimeoutBox.Value = 0;
			else
				this._connectionTimeoutBox.Value = 2;
		}
	}
}
