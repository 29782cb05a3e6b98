namespace DomeControl
{
    partial class ConfigEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ConfigEditorForm ) );
            this._configTabControl = new System.Windows.Forms.TabControl();
            this._commonTab = new System.Windows.Forms.TabPage();
            this._autoErrorReportMailBox = new System.Windows.Forms.CheckBox();
            this._height5PercentageLabel = new System.Windows.Forms.Label();
            this._height3PercentageLabel = new System.Windows.Forms.Label();
            this._height5CamsLabel = new System.Windows.Forms.Label();
            this._height5CamsBox = new System.Windows.Forms.NumericUpDown();
            this._height3CamsBox = new System.Windows.Forms.NumericUpDown();
            this._height3CamsLabel = new System.Windows.Forms.Label();
            this._showCameraIndexBox = new System.Windows.Forms.ComboBox();
            this._noSignalImageButton = new System.Windows.Forms.Button();
            this._noSignalImageLabel = new System.Windows.Forms.Label();
            this._noSignalImageBox = new System.Windows.Forms.TextBox();
            this._recordingPathButton = new System.Windows.Forms.Button();
            this._recordingPathLabel = new System.Windows.Forms.Label();
            this._recordingPathBox = new System.Windows.Forms.TextBox();
            this._showCameraIndexLabel = new System.Windows.Forms.Label();
            this._cameraIDOffsetLabel = new System.Windows.Forms.Label();
            this._cameraIDOffsetBox = new System.Windows.Forms.NumericUpDown();
            this._portBox = new System.Windows.Forms.NumericUpDown();
            this._portLabel = new System.Windows.Forms.Label();
            this._serverIPLabel = new System.Windows.Forms.Label();
            this._serverIPBox = new IPAddressControlLib.IPAddressControl();
            this._recordingTab = new System.Windows.Forms.TabPage();
            this._recordingServerPort = new System.Windows.Forms.NumericUpDown();
            this._recordingServerPortLabel = new System.Windows.Forms.Label();
            this._recodingServerAddButton = new System.Windows.Forms.Button();
            this._recordingServerIP = new IPAddressControlLib.IPAddressControl();
            this._recordingServerIPLabel = new System.Windows.Forms.Label();
            this._recordingServerList = new System.Windows.Forms.ListBox();
            this._mountTab = new System.Windows.Forms.TabPage();
            this._mountTypeCombo = new System.Windows.Forms.ComboBox();
            this._mountTypeLabel = new System.Windows.Forms.Label();
            this._mountServerBox = new System.Windows.Forms.NumericUpDown();
            this._mountRecordingServerLabel = new System.Windows.Forms.Label();
            this._mountDriveLetter = new System.Windows.Forms.ComboBox();
            this._mountDriveLabel = new System.Windows.Forms.Label();
            this._addDriveMountButton = new System.Windows.Forms.Button();
            this._mountPassLabel = new System.Windows.Forms.Label();
            this._mountUserLabel = new System.Windows.Forms.Label();
            this._mountPassword = new System.Windows.Forms.TextBox();
            this._mountUsername = new System.Windows.Forms.TextBox();
            this._mountDomain = new System.Windows.Forms.TextBox();
            this._mountDomainLabel = new System.Windows.Forms.Label();
            this._mountPathLabel = new System.Windows.Forms.Label();
            this._mountPath = new System.Windows.Forms.TextBox();
            this._mountList = new System.Windows.Forms.ListBox();
            this._cameraTab = new System.Windows.Forms.TabPage();
            this.CameraTab = new System.Windows.Forms.TabControl();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._tabImages = new System.Windows.Forms.ImageList( this.components );
            this._addTabPage = new System.Windows.Forms.TabPage();
            this._configTabControl.SuspendLayout();
            this._commonTab.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._height5CamsBox ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._height3CamsBox ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._cameraIDOffsetBox ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._portBox ) ).BeginInit();
            this._recordingTab.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._recordingServerPort ) ).BeginInit();
            this._mountTab.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._mountServerBox ) ).BeginInit();
            this._cameraTab.SuspendLayout();
            this.CameraTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // _configTabControl
            // 
            this._configTabControl.Controls.Add( this._commonTab );
            this._configTabControl.Controls.Add( this._recordingTab );
            this._configTabControl.Controls.Add( this._mountTab );
            this._configTabControl.Controls.Add( this._cameraTab );
            this._configTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._configTabControl.Location = new System.Drawing.Point( 0 , 0 );
            this._configTabControl.Name = "_configTabControl";
            this._configTabControl.SelectedIndex = 0;
            this._configTabControl.Size = new System.Drawing.Size( 569 , 415 );
            this._configTabControl.TabIndex = 0;
            // 
            // _commonTab
            // 
            this._commonTab.Controls.Add( this._autoErrorReportMailBox );
            this._commonTab.Controls.Add( this._height5PercentageLabel );
            this._commonTab.Controls.Add( this._height3PercentageLabel );
            this._commonTab.Controls.Add( this._height5CamsLabel );
            this._commonTab.Controls.Add( this._height5CamsBox );
            this._commonTab.Controls.Add( this._height3CamsBox );
            this._commonTab.Controls.Add( this._height3CamsLabel );
            this._commonTab.Controls.Add( this._showCameraIndexBox );
            this._commonTab.Controls.Add( this._noSignalImageButton );
            this._commonTab.Controls.Add( this._noSignalImageLabel );
            this._commonTab.Controls.Add( this._noSignalImageBox );
            this._commonTab.Controls.Add( this._recordingPathButton );
            this._commonTab.Controls.Add( this._recordingPathLabel );
            this._commonTab.Controls.Add( this._recordingPathBox );
            this._commonTab.Controls.Add( this._showCameraIndexLabel );
            this._commonTab.Controls.Add( this._cameraIDOffsetLabel );
            this._commonTab.Controls.Add( this._cameraIDOffsetBox );
            this._commonTab.Controls.Add( this._portBox );
            this._commonTab.Controls.Add( this._portLabel );
            this._commonTab.Controls.Add( this._serverIPLabel );
            this._commonTab.Controls.Add( this._serverIPBox );
            this._commonTab.Location = new System.Drawing.Point( 4 , 22 );
            this._commonTab.Name = "_commonTab";
            this._commonTab.Padding = new System.Windows.Forms.Padding( 3 );
            this._commonTab.Size = new System.Drawing.Size( 561 , 389 );
            this._commonTab.TabIndex = 0;
            this._commonTab.Text = "Common";
            this._commonTab.UseVisualStyleBackColor = true;
            // 
            // _autoErrorReportMailBox
            // 
            this._autoErrorReportMailBox.AutoSize = true;
            this._autoErrorReportMailBox.Location = new System.Drawing.Point( 9 , 243 );
            this._autoErrorReportMailBox.Name = "_autoErrorReportMailBox";
            this._autoErrorReportMailBox.Size = new System.Drawing.Size( 107 , 17 );
            this._autoErrorReportMailBox.TabIndex = 21;
            this._autoErrorReportMailBox.Text = "Auto error reports";
            this._autoErrorReportMailBox.UseVisualStyleBackColor = true;
            // 
            // _height5PercentageLabel
            // 
            this._height5PercentageLabel.AutoSize = true;
            this._height5PercentageLabel.Location = new System.Drawing.Point( 218 , 197 );
            this._height5PercentageLabel.Name = "_height5PercentageLabel";
            this._height5PercentageLabel.Size = new System.Drawing.Size( 15 , 13 );
            this._height5PercentageLabel.TabIndex = 20;
            this._height5PercentageLabel.Text = "%";
            // 
            // _height3PercentageLabel
            // 
            this._height3PercentageLabel.AutoSize = true;
            this._height3PercentageLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( ( byte )( 0 ) ) );
            this._height3PercentageLabel.Location = new System.Drawing.Point( 218 , 171 );
            this._height3PercentageLabel.Name = "_height3PercentageLabel";
            this._height3PercentageLabel.Size = new System.Drawing.Size( 15 , 13 );
            this._height3PercentageLabel.TabIndex = 19;
            this._height3PercentageLabel.Text = "%";
            // 
            // _height5CamsLabel
            // 
            this._height5CamsLabel.AutoSize = true;
            this._height5CamsLabel.Location = new System.Drawing.Point( 6 , 197 );
            this._height5CamsLabel.Name = "_height5CamsLabel";
            this._height5CamsLabel.Size = new System.Drawing.Size( 93 , 13 );
            this._height5CamsLabel.TabIndex = 18;
            this._height5CamsLabel.Text = "Height 5 cameras:";
            // 
            // _height5CamsBox
            // 
            this._height5CamsBox.Location = new System.Drawing.Point( 125 , 195 );
            this._height5CamsBox.Maximum = new decimal( new int[] { 99 , 0 , 0 , 0 } );
            this._height5CamsBox.Minimum = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            this._height5CamsBox.Name = "_height5CamsBox";
            this._height5CamsBox.Size = new System.Drawing.Size( 87 , 20 );
            this._height5CamsBox.TabIndex = 17;
            this._height5CamsBox.Value = new decimal( new int[] { 60 , 0 , 0 , 0 } );
            // 
            // _height3CamsBox
            // 
            this._height3CamsBox.Location = new System.Drawing.Point( 125 , 169 );
            this._height3CamsBox.Maximum = new decimal( new int[] { 99 , 0 , 0 , 0 } );
            this._height3CamsBox.Minimum = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            this._height3CamsBox.Name = "_height3CamsBox";
            this._height3CamsBox.Size = new System.Drawing.Size( 87 , 20 );
            this._height3CamsBox.TabIndex = 16;
            this._height3CamsBox.Value = new decimal( new int[] { 50 , 0 , 0 , 0 } );
            // 
            // _height3CamsLabel
            // 
            this._height3CamsLabel.AutoSize = true;
            this._height3CamsLabel.Location = new System.Drawing.Point( 6 , 171 );
            this._height3CamsLabel.Name = "_height3CamsLabel";
            this._height3CamsLabel.Size = new System.Drawing.Size( 93 , 13 );
            this._height3CamsLabel.TabIndex = 15;
            this._height3CamsLabel.Text = "Height 3 cameras:";
            // 
            // _showCameraIndexBox
            // 
            this._showCameraIndexBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._showCameraIndexBox.FormattingEnabled = true;
            this._showCameraIndexBox.Items.AddRange( new object[] {
            "Never",
            "Always",
            "SingleView"} );
            this._showCameraIndexBox.Location = new System.Drawing.Point( 125 , 90 );
            this._showCameraIndexBox.Name = "_showCameraIndexBox";
            this._showCameraIndexBox.Size = new System.Drawing.Size( 128 , 21 );
            this._showCameraIndexBox.TabIndex = 14;
            // 
            // _noSignalImageButton
            // 
            this._noSignalImageButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._noSignalImageButton.Location = new System.Drawing.Point( 528 , 142 );
            this._noSignalImageButton.Name = "_noSignalImageButton";
            this._noSignalImageButton.Size = new System.Drawing.Size( 29 , 22 );
            this._noSignalImageButton.TabIndex = 13;
            this._noSignalImageButton.Text = "...";
            this._noSignalImageButton.UseVisualStyleBackColor = true;
            this._noSignalImageButton.Click += new System.EventHandler( this.NoSignalImageButtonClick );
            // 
            // _noSignalImageLabel
            // 
            this._noSignalImageLabel.AutoSize = true;
            this._noSignalImageLabel.Location = new System.Drawing.Point( 6 , 147 );
            this._noSignalImageLabel.Name = "_noSignalImageLabel";
            this._noSignalImageLabel.Size = new System.Drawing.Size( 99 , 13 );
            this._noSignalImageLabel.TabIndex = 12;
            this._noSignalImageLabel.Text = "Background image:";
            // 
            // _noSignalImageBox
            // 
            this._noSignalImageBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._noSignalImageBox.Location = new System.Drawing.Point( 125 , 143 );
            this._noSignalImageBox.Name = "_noSignalImageBox";
            this._noSignalImageBox.Size = new System.Drawing.Size( 397 , 20 );
            this._noSignalImageBox.TabIndex = 11;
            // 
            // _recordingPathButton
            // 
            this._recordingPathButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._recordingPathButton.Location = new System.Drawing.Point( 528 , 116 );
            this._recordingPathButton.Name = "_recordingPathButton";
            this._recordingPathButton.Size = new System.Drawing.Size( 29 , 22 );
            this._recordingPathButton.TabIndex = 10;
            this._recordingPathButton.Text = "...";
            this._recordingPathButton.UseVisualStyleBackColor = true;
            this._recordingPathButton.Click += new System.EventHandler( this.RecordingPathButtonClick );
            // 
            // _recordingPathLabel
            // 
            this._recordingPathLabel.AutoSize = true;
            this._recordingPathLabel.Location = new System.Drawing.Point( 6 , 121 );
            this._recordingPathLabel.Name = "_recordingPathLabel";
            this._recordingPathLabel.Size = new System.Drawing.Size( 83 , 13 );
            this._recordingPathLabel.TabIndex = 9;
            this._recordingPathLabel.Text = "Recording path:";
            // 
            // _recordingPathBox
            // 
            this._recordingPathBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._recordingPathBox.Location = new System.Drawing.Point( 125 , 117 );
            this._recordingPathBox.Name = "_recordingPathBox";
            this._recordingPathBox.Size = new System.Drawing.Size( 397 , 20 );
            this._recordingPathBox.TabIndex = 8;
            // 
            // _showCameraIndexLabel
            // 
            this._showCameraIndexLabel.AutoSize = true;
            this._showCameraIndexLabel.Location = new System.Drawing.Point( 6 , 93 );
            this._showCameraIndexLabel.Name = "_showCameraIndexLabel";
            this._showCameraIndexLabel.Size = new System.Drawing.Size( 103 , 13 );
            this._showCameraIndexLabel.TabIndex = 7;
            this._showCameraIndexLabel.Text = "Show camera index:";
            // 
            // _cameraIDOffsetLabel
            // 
            this._cameraIDOffsetLabel.AutoSize = true;
            this._cameraIDOffsetLabel.Location = new System.Drawing.Point( 6 , 66 );
            this._cameraIDOffsetLabel.Name = "_cameraIDOffsetLabel";
            this._cameraIDOffsetLabel.Size = new System.Drawing.Size( 86 , 13 );
            this._cameraIDOffsetLabel.TabIndex = 5;
            this._cameraIDOffsetLabel.Text = "Camera id offset:";
            // 
            // _cameraIDOffsetBox
            // 
            this._cameraIDOffsetBox.Location = new System.Drawing.Point( 125 , 64 );
            this._cameraIDOffsetBox.Minimum = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            this._cameraIDOffsetBox.Name = "_cameraIDOffsetBox";
            this._cameraIDOffsetBox.Size = new System.Drawing.Size( 128 , 20 );
            this._cameraIDOffsetBox.TabIndex = 4;
            this._cameraIDOffsetBox.Value = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            // 
            // _portBox
            // 
            this._portBox.Location = new System.Drawing.Point( 125 , 38 );
            this._portBox.Maximum = new decimal( new int[] { 65535 , 0 , 0 , 0 } );
            this._portBox.Minimum = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            this._portBox.Name = "_portBox";
            this._portBox.Size = new System.Drawing.Size( 128 , 20 );
            this._portBox.TabIndex = 3;
            this._portBox.Tag = "";
            this._portBox.Value = new decimal( new int[] { 4000 , 0 , 0 , 0 } );
            // 
            // _portLabel
            // 
            this._portLabel.AutoSize = true;
            this._portLabel.Location = new System.Drawing.Point( 6 , 40 );
            this._portLabel.Name = "_portLabel";
            this._portLabel.Size = new System.Drawing.Size( 73 , 13 );
            this._portLabel.TabIndex = 2;
            this._portLabel.Text = "Listening port:";
            // 
            // _serverIPLabel
            // 
            this._serverIPLabel.AutoSize = true;
            this._serverIPLabel.Location = new System.Drawing.Point( 6 , 15 );
            this._serverIPLabel.Name = "_serverIPLabel";
            this._serverIPLabel.Size = new System.Drawing.Size( 68 , 13 );
            this._serverIPLabel.TabIndex = 1;
            this._serverIPLabel.Text = "welteVio ip:";
            // 
            // _serverIPBox
            // 
            this._serverIPBox.AllowInternalTab = false;
            this._serverIPBox.AutoHeight = true;
            this._serverIPBox.BackColor = System.Drawing.SystemColors.Window;
            this._serverIPBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._serverIPBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._serverIPBox.Enabled = false;
            this._serverIPBox.Location = new System.Drawing.Point( 125 , 12 );
            this._serverIPBox.MinimumSize = new System.Drawing.Size( 87 , 20 );
            this._serverIPBox.Name = "_serverIPBox";
            this._serverIPBox.ReadOnly = false;
            this._serverIPBox.Size = new System.Drawing.Size( 128 , 20 );
            this._serverIPBox.TabIndex = 0;
            this._serverIPBox.Text = "...";
            // 
            // _recordingTab
            // 
            this._recordingTab.Controls.Add( this._recordingServerPort );
            this._recordingTab.Controls.Add( this._recordingServerPortLabel );
            this._recordingTab.Controls.Add( this._recodingServerAddButton );
            this._recordingTab.Controls.Add( this._recordingServerIP );
            this._recordingTab.Controls.Add( this._recordingServerIPLabel );
            this._recordingTab.Controls.Add( this._recordingServerList );
            this._recordingTab.Location = new System.Drawing.Point( 4 , 22 );
            this._recordingTab.Name = "_recordingTab";
            this._recordingTab.Size = new System.Drawing.Size( 561 , 389 );
            this._recordingTab.TabIndex = 2;
            this._recordingTab.Text = "Recording Server";
            this._recordingTab.UseVisualStyleBackColor = true;
            // 
            // _recordingServerPort
            // 
            this._recordingServerPort.Enabled = false;
            this._recordingServerPort.Location = new System.Drawing.Point( 119 , 37 );
            this._recordingServerPort.Maximum = new decimal( new int[] { 65535 , 0 , 0 , 0 } );
            this._recordingServerPort.Minimum = new decimal( new int[] { 1 , 0 , 0 , 0 } );
            this._recordingServerPort.Name = "_recordingServerPort";
            this._recordingServerPort.Size = new System.Drawing.Size( 95 , 20 );
            this._recordingServerPort.TabIndex = 11;
            this._recordingServerPort.Tag = "";
            this._recordingServerPort.Value = new decimal( new int[] { 4001 , 0 , 0 , 0 } );
            // 
            // _recordingServerPortLabel
            // 
            this._recordingServerPortLabel.AutoSize = true;
            this._recordingServerPortLabel.Location = new System.Drawing.Point( 8 , 39 );
            this._recordingServerPortLabel.Name = "_recordingServerPortLabel";
            this._recordingServerPortLabel.Size = new System.Drawing.Size( 29 , 13 );
            this._recordingServerPortLabel.TabIndex = 10;
            this._recordingServerPortLabel.Text = "Port:";
            // 
            // _recodingServerAddButton
            // 
            this._recodingServerAddButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._recodingServerAddButton.Location = new System.Drawing.Point( 119 , 323 );
            this._recodingServerAddButton.Name = "_recodingServerAddButton";
            this._recodingServerAddButton.Size = new System.Drawing.Size( 95 , 23 );
            this._recodingServerAddButton.TabIndex = 9;
            this._recodingServerAddButton.Text = "Add";
            this._recodingServerAddButton.UseVisualStyleBackColor = true;
            this._recodingServerAddButton.Click += new System.EventHandler( this.RecodingServerAddButtonClick );
            // 
            // _recordingServerIP
            // 
            this._recordingServerIP.AllowInternalTab = false;
            this._recordingServerIP.AutoHeight = true;
            this._recordingServerIP.BackColor = System.Drawing.SystemColors.Window;
            this._recordingServerIP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._recordingServerIP.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._recordingServerIP.Location = new System.Drawing.Point( 119 , 11 );
            this._recordingServerIP.MinimumSize = new System.Drawing.Size( 87 , 20 );
            this._recordingServerIP.Name = "_recordingServerIP";
            this._recordingServerIP.ReadOnly = false;
            this._recordingServerIP.Size = new System.Drawing.Size( 95 , 20 );
            this._recordingServerIP.TabIndex = 8;
            this._recordingServerIP.Text = "...";
            // 
            // _recordingServerIPLabel
            // 
            this._recordingServerIPLabel.AutoSize = true;
            this._recordingServerIPLabel.Location = new System.Drawing.Point( 8 , 14 );
            this._recordingServerIPLabel.Name = "_recordingServerIPLabel";
            this._recordingServerIPLabel.Size = new System.Drawing.Size( 20 , 13 );
            this._recordingServerIPLabel.TabIndex = 5;
            this._recordingServerIPLabel.Text = "IP:";
            // 
            // _recordingServerList
            // 
            this._recordingServerList.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._recordingServerList.FormattingEnabled = true;
            this._recordingServerList.Location = new System.Drawing.Point( 220 , 11 );
            this._recordingServerList.Name = "_recordingServerList";
            this._recordingServerList.Size = new System.Drawing.Size( 334 , 290 );
            this._recordingServerList.TabIndex = 4;
            this._recordingServerList.SelectedIndexChanged += new System.EventHandler( this.RecordingServerListSelectedIndexChanged );
            this._recordingServerList.KeyDown += new System.Windows.Forms.KeyEventHandler( this.RecordingServerListKeyDown );
            // 
            // _mountTab
            // 
            this._mountTab.Controls.Add( this._mountTypeCombo );
            this._mountTab.Controls.Add( this._mountTypeLabel );
            this._mountTab.Controls.Add( this._mountServerBox );
            this._mountTab.Controls.Add( this._mountRecordingServerLabel );
            this._mountTab.Controls.Add( this._mountDriveLetter );
            this._mountTab.Controls.Add( this._mountDriveLabel );
            this._mountTab.Controls.Add( this._addDriveMountButton );
            this._mountTab.Controls.Add( this._mountPassLabel );
            this._mountTab.Controls.Add( this._mountUserLabel );
            this._mountTab.Controls.Add( this._mountPassword );
            this._mountTab.Controls.Add( this._mountUsername );
            this._mountTab.Controls.Add( this._mountDomain );
            this._mountTab.Controls.Add( this._mountDomainLabel );
            this._mountTab.Controls.Add( this._mountPathLabel );
            this._mountTab.Controls.Add( this._mountPath );
            this._mountTab.Controls.Add( this._mountList );
            this._mountTab.Location = new System.Drawing.Point( 4 , 22 );
            this._mountTab.Name = "_mountTab";
            this._mountTab.Padding = new System.Windows.Forms.Padding( 3 );
            this._mountTab.Size = new System.Drawing.Size( 561 , 389 );
            this._mountTab.TabIndex = 3;
            this._mountTab.Text = "Mount Drive";
            this._mountTab.UseVisualStyleBackColor = true;
            // 
            // _mountTypeCombo
            // 
            this._mountTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mountTypeCombo.FormattingEnabled = true;
            this._mountTypeCombo.Items.AddRange( new object[] {
            "UNC",
            "Drive"} );
            this._mountTypeCombo.Location = new System.Drawing.Point( 72 , 36 );
            this._mountTypeCombo.Name = "_mountTypeCombo";
            this._mountTypeCombo.Size = new System.Drawing.Size( 141 , 21 );
            this._mountTypeCombo.TabIndex = 48;
            // 
            // _mountTypeLabel
            // 
            this._mountTypeLabel.AutoSize = true;
            this._mountTypeLabel.Location = new System.Drawing.Point( 8 , 39 );
            this._mountTypeLabel.Name = "_mountTypeLabel";
            this._mountTypeLabel.Size = new System.Drawing.Size( 34 , 13 );
            this._mountTypeLabel.TabIndex = 47;
            this._mountTypeLabel.Text = "Type:";
            // 
            // _mountServerBox
            // 
            this._mountServerBox.Location = new System.Drawing.Point( 119 , 168 );
            this._mountServerBox.Maximum = new decimal( new int[] { 1 , 0 , 0 , -2147483648 } );
            this._mountServerBox.Minimum = new decimal( new int[] { 1 , 0 , 0 , -2147483648 } );
            this._mountServerBox.Name = "_mountServerBox";
            this._mountServerBox.Size = new System.Drawing.Size( 94 , 20 );
            this._mountServerBox.TabIndex = 46;
            this._mountServerBox.Value = new decimal( new int[] { 1 , 0 , 0 , -2147483648 } );
            // 
            // _mountRecordingServerLabel
            // 
            this._mountRecordingServerLabel.AutoSize = true;
            this._mountRecordingServerLabel.Location = new System.Drawing.Point( 8 , 170 );
            this._mountRecordingServerLabel.Name = "_mountRecordingServerLabel";
            this._mountRecordingServerLabel.Size = new System.Drawing.Size( 91 , 13 );
            this._mountRecordingServerLabel.TabIndex = 45;
            this._mountRecordingServerLabel.Text = "Recording server:";
            // 
            // _mountDriveLetter
            // 
            this._mountDriveLetter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mountDriveLetter.FormattingEnabled = true;
            this._mountDriveLetter.Items.AddRange( new object[] {
            " ",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"} );
            this._mountDriveLetter.Location = new System.Drawing.Point( 72 , 141 );
            this._mountDriveLetter.Name = "_mountDriveLetter";
            this._mountDriveLetter.Size = new System.Drawing.Size( 142 , 21 );
            this._mountDriveLetter.TabIndex = 44;
            // 
            // _mountDriveLabel
            // 
            this._mountDriveLabel.AutoSize = true;
            this._mountDriveLabel.Location = new System.Drawing.Point( 8 , 144 );
            this._mountDriveLabel.Name = "_mountDriveLabel";
            this._mountDriveLabel.Size = new System.Drawing.Size( 35 , 13 );
            this._mountDriveLabel.TabIndex = 43;
            this._mountDriveLabel.Text = "Drive:";
            // 
            // _addDriveMountButton
            // 
            this._addDriveMountButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._addDriveMountButton.Location = new System.Drawing.Point( 119 , 323 );
            this._addDriveMountButton.Name = "_addDriveMountButton";
            this._addDriveMountButton.Size = new System.Drawing.Size( 95 , 23 );
            this._addDriveMountButton.TabIndex = 42;
            this._addDriveMountButton.Text = "Add";
            this._addDriveMountButton.UseVisualStyleBackColor = true;
            this._addDriveMountButton.Click += new System.EventHandler( this.AddDriveMountButtonClick );
            // 
            // _mountPassLabel
            // 
            this._mountPassLabel.AutoSize = true;
            this._mountPassLabel.Location = new System.Drawing.Point( 8 , 118 );
            this._mountPassLabel.Name = "_mountPassLabel";
            this._mountPassLabel.Size = new System.Drawing.Size( 56 , 13 );
            this._mountPassLabel.TabIndex = 41;
            this._mountPassLabel.Text = "Password:";
            // 
            // _mountUserLabel
            // 
            this._mountUserLabel.AutoSize = true;
            this._mountUserLabel.Location = new System.Drawing.Point( 8 , 92 );
            this._mountUserLabel.Name = "_mountUserLabel";
            this._mountUserLabel.Size = new System.Drawing.Size( 58 , 13 );
            this._mountUserLabel.TabIndex = 40;
            this._mountUserLabel.Text = "Username:";
            // 
            // _mountPassword
            // 
            this._mountPassword.Location = new System.Drawing.Point( 72 , 115 );
            this._mountPassword.Name = "_mountPassword";
            this._mountPassword.Size = new System.Drawing.Size( 142 , 20 );
            this._mountPassword.TabIndex = 39;
            // 
            // _mountUsername
            // 
            this._mountUsername.Location = new System.Drawing.Point( 72 , 89 );
            this._mountUsername.Name = "_mountUsername";
            this._mountUsername.Size = new System.Drawing.Size( 142 , 20 );
            this._mountUsername.TabIndex = 38;
            // 
            // _mountDomain
            // 
            this._mountDomain.Location = new System.Drawing.Point( 72 , 63 );
            this._mountDomain.Name = "_mountDomain";
            this._mountDomain.Size = new System.Drawing.Size( 142 , 20 );
            this._mountDomain.TabIndex = 37;
            // 
            // _mountDomainLabel
            // 
            this._mountDomainLabel.AutoSize = true;
            this._mountDomainLabel.Location = new System.Drawing.Point( 8 , 66 );
            this._mountDomainLabel.Name = "_mountDomainLabel";
            this._mountDomainLabel.Size = new System.Drawing.Size( 46 , 13 );
            this._mountDomainLabel.TabIndex = 36;
            this._mountDomainLabel.Text = "Domain:";
            // 
            // _mountPathLabel
            // 
            this._mountPathLabel.AutoSize = true;
            this._mountPathLabel.Location = new System.Drawing.Point( 8 , 14 );
            this._mountPathLabel.Name = "_mountPathLabel";
            this._mountPathLabel.Size = new System.Drawing.Size( 32 , 13 );
            this._mountPathLabel.TabIndex = 34;
            this._mountPathLabel.Text = "Path:";
            // 
            // _mountPath
            // 
            this._mountPath.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._mountPath.Location = new System.Drawing.Point( 72 , 11 );
            this._mountPath.Name = "_mountPath";
            this._mountPath.Size = new System.Drawing.Size( 481 , 20 );
            this._mountPath.TabIndex = 35;
            // 
            // _mountList
            // 
            this._mountList.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._mountList.FormattingEnabled = true;
            this._mountList.Location = new System.Drawing.Point( 219 , 36 );
            this._mountList.Name = "_mountList";
            this._mountList.Size = new System.Drawing.Size( 334 , 264 );
            this._mountList.TabIndex = 5;
            this._mountList.SelectedIndexChanged += new System.EventHandler( this.MountListSelectedIndexChanged );
            this._mountList.KeyDown += new System.Windows.Forms.KeyEventHandler( this.MountListKeyDown );
            // 
            // _cameraTab
            // 
            this._cameraTab.Controls.Add( this.CameraTab );
            this._cameraTab.Location = new System.Drawing.Point( 4 , 22 );
            this._cameraTab.Name = "_cameraTab";
            this._cameraTab.Padding = new System.Windows.Forms.Padding( 3 );
            this._cameraTab.Size = new System.Drawing.Size( 561 , 389 );
            this._cameraTab.TabIndex = 1;
            this._cameraTab.Text = "Camera";
            this._cameraTab.UseVisualStyleBackColor = true;
            // 
            // CameraTab
            // 
            this.CameraTab.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.CameraTab.Controls.Add( this._addTabPage );
            this.CameraTab.ImageList = this._tabImages;
            this.CameraTab.Location = new System.Drawing.Point( -4 , 0 );
            this.CameraTab.Name = "CameraTab";
            this.CameraTab.SelectedIndex = 0;
            this.CameraTab.Size = new System.Drawing.Size( 565 , 352 );
            this.CameraTab.TabIndex = 0;
            this.CameraTab.MouseDown += new System.Windows.Forms.MouseEventHandler( this.CameraTabMouseClick );
            // 
            // _okButton
            // 
            this._okButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._okButton.Location = new System.Drawing.Point( 482 , 380 );
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size( 75 , 23 );
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler( this.OkButtonClick );
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point( 401 , 380 );
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size( 75 , 23 );
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _tabImages
            // 
            this._tabImages.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "_tabImages.ImageStream" ) ) );
            this._tabImages.TransparentColor = System.Drawing.Color.Black;
            this._tabImages.Images.SetKeyName( 0 , "Add.bmp" );
            this._tabImages.Images.SetKeyName( 1 , "Delete.bmp" );
            // 
            // _addTabPage
            // 
            this._addTabPage.ImageIndex = 0;
            this._addTabPage.Location = new System.Drawing.Point( 4 , 23 );
            this._addTabPage.Name = "_addTabPage";
            this._addTabPage.Size = new System.Drawing.Size( 557 , 325 );
            this._addTabPage.TabIndex = 0;
            this._addTabPage.Text = "Add camera";
            this._addTabPage.UseVisualStyleBackColor = true;
            // 
            // ConfigEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size( 569 , 415 );
            this.Controls.Add( this._cancelButton );
            this.Controls.Add( this._okButton );
            this.Controls.Add( this._configTabControl );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size( 476 , 366 );
            this.Name = "ConfigEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration";
            this._configTabControl.ResumeLayout( false );
            this._commonTab.ResumeLayout( false );
            this._commonTab.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._height5CamsBox ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._height3CamsBox ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._cameraIDOffsetBox ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this._portBox ) ).EndInit();
            this._recordingTab.ResumeLayout( false );
            this._recordingTab.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._recordingServerPort ) ).EndInit();
            this._mountTab.ResumeLayout( false );
            this._mountTab.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this._mountServerBox ) ).EndInit();
            this._cameraTab.ResumeLayout( false );
            this.CameraTab.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        private System.Windows.Forms.TabControl _configTabControl;
        private System.Windows.Forms.TabPage _commonTab;
        private System.Windows.Forms.TabPage _cameraTab;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TabPage _recordingTab;
        private System.Windows.Forms.Label _serverIPLabel;
        private IPAddressControlLib.IPAddressControl _serverIPBox;
        private System.Windows.Forms.NumericUpDown _portBox;
        private System.Windows.Forms.Label _portLabel;
        private System.Windows.Forms.NumericUpDown _cameraIDOffsetBox;
        private System.Windows.Forms.Label _cameraIDOffsetLabel;
        private System.Windows.Forms.Label _showCameraIndexLabel;
        private System.Windows.Forms.Button _recordingPathButton;
        private System.Windows.Forms.Label _recordingPathLabel;
        private System.Windows.Forms.TextBox _recordingPathBox;
        private System.Windows.Forms.Button _noSignalImageButton;
        private System.Windows.Forms.Label _noSignalImageLabel;
        private System.Windows.Forms.TextBox _noSignalImageBox;
        private System.Windows.Forms.ComboBox _showCameraIndexBox;
        private System.Windows.Forms.Button _recodingServerAddButton;
        private IPAddressControlLib.IPAddressControl _recordingServerIP;
        private System.Windows.Forms.Label _recordingServerIPLabel;
        private System.Windows.Forms.ListBox _recordingServerList;
        private System.Windows.Forms.NumericUpDown _recordingServerPort;
        private System.Windows.Forms.Label _recordingServerPortLabel;
        private System.Windows.Forms.TabPage _mountTab;
        private System.Windows.Forms.Label _mountPassLabel;
        private System.Windows.Forms.Label _mountUserLabel;
        private System.Windows.Forms.TextBox _mountPassword;
        private System.Windows.Forms.TextBox _mountUsername;
        private System.Windows.Forms.TextBox _mountDomain;
        private System.Windows.Forms.Label _mountDomainLabel;
        private System.Windows.Forms.Label _mountPathLabel;
        private System.Windows.Forms.TextBox _mountPath;
        private System.Windows.Forms.ListBox _mountList;
        private System.Windows.Forms.Button _addDriveMountButton;
        private System.Windows.Forms.ComboBox _mountDriveLetter;
        private System.Windows.Forms.Label _mountDriveLabel;
        private System.Windows.Forms.NumericUpDown _mountServerBox;
        private System.Windows.Forms.Label _mountRecordingServerLabel;
        private System.Windows.Forms.ComboBox _mountTypeCombo;
        private System.Windows.Forms.Label _mountTypeLabel;
        private System.Windows.Forms.Label _height5CamsLabel;
        private System.Windows.Forms.NumericUpDown _height5CamsBox;
        private System.Windows.Forms.NumericUpDown _height3CamsBox;
        private System.Windows.Forms.Label _height3CamsLabel;
        private System.Windows.Forms.Label _height5PercentageLabel;
        private System.Windows.Forms.Label _height3PercentageLabel;
        private System.Windows.Forms.CheckBox _autoErrorReportMailBox;
        private System.Windows.Forms.TabControl CameraTab;
        private System.Windows.Forms.ImageList _tabImages;
        private System.Windows.Forms.TabPage _addTabPage;
    }
}
