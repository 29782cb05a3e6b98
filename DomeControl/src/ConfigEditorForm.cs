/*
 * Lets the user edit the shared Configuration.Instance in a dialog. The constructor copies its
 * values into the controls built by InitializeComponent, and OkButtonClick copies them back and
 * saves them to the path given at construction. Recording servers and drive mounts each share one
 * set of edit fields; _lastActiveServer and _lastActiveDrive record which item those fields were
 * loaded from, so the selection handlers write edits back before loading the next item. Each
 * camera gets a CameraConfigControl on its own tab, always ahead of a fixed add tab. Adding and
 * deleting servers, mounts and cameras changes Configuration.Instance at once, not only on OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using Ookii.Dialogs.Wpf;
using System.Drawing.Imaging;
using RecordingServerBase;

namespace DomeControl
{
    public partial class ConfigEditorForm : Form
    {
        /// <summary>
        /// Target file for Configuration.Save on OK; set only by the constructor.
        /// </summary>
        private string _configPath = string.Empty;
        /// <summary>
        /// One control per camera tab, in the order the tabs were added. Each control is told the
        /// recording server count and is asked to save its values on OK.
        /// </summary>
        private List<CameraConfigControl> _cameras = new List<CameraConfigControl>();
        /// <summary>
        /// Server whose values the IP and port fields were loaded from. Null means the fields
        /// belong to no server, so the next selection change only loads and writes nothing back.
        /// </summary>
        private RecordingServerBase.RecordingServer _lastActiveServer = null;
        /// <summary>
        /// Drive mount whose values the mount fields were loaded from, with the same null rule as
        /// _lastActiveServer.
        /// </summary>
        private RecordingServerBase.DriveMount _lastActiveDrive = null;

        /// <summary>
        /// configPath is kept so OK can save to the same file.
        /// </summary>
        public ConfigEditorForm( string configPath , string version )
        {
            // Any failure while loading is logged and swallowed, so the form can still open with
            // only part of the values filled in; OK is then disabled, so the defaults left in the
            // other fields cannot overwrite the configuration.
            try
            {
                // Creates every control, so it must come before the value copies below.
                InitializeComponent();
                RecordingServerBase.Resource.Logger.Add("ConfigEditorForm" , "ConfigEditorForm(string configPath)" , string.Format( "Config path: {0}" , configPath ) , LogLevelType.Info );

                _configPath = configPath;

                // Initialize values from config
                if( Configuration.Instance.RemoteServerIP != null )
                {
                    // With no stored address the box keeps its designer text, which IsValidIP
                    // rejects on OK, so a null address stays null.
                    _serverIPBox.Text = Configuration.Instance.RemoteServerIP.ToString();
                }

                // A stored value outside a box's range (port 1..65535, offset at least 1, heights
                // 1..99) throws here and lands in the catch.
                _portBox.Value = Configuration.Instance.ListeningPort;
                _cameraIDOffsetBox.Value = Configuration.Instance.CameraIDOffset;
                // Stored as an index into the Never, Always and SingleView items, so 1 selects
                // Always.
                _showCameraIndexBox.SelectedIndex = Configuration.Instance.ShowCameraIndex;
                _recordingPathBox.Text = Configuration.Instance.RecordingPath;
                _noSignalImageBox.Text = Configuration.Instance.NoSignalImagePath;
                _height3CamsBox.Value = Configuration.Instance.HeightPercentage3Camers;
                _height5CamsBox.Value = Configuration.Instance.HeightPercentage5Camers;
                _autoErrorReportMailBox.Checked = Configuration.Instance.AutoSendErrorReport;
                // Fields for a new mount start on item 0, UNC.
                _mountTypeCombo.SelectedIndex = 0;

                // Binding to the configuration's own list means the list box items are the live
                // server objects, and writes to them change the configuration.
                _recordingServerList.DataSource = Configuration.Instance.RecordingServers;
                // Highest zero-based server index, so three servers allow 0 to 2. The designer's
                // Minimum is -1, so with no servers the only value left is -1.
                _mountServerBox.Maximum = Configuration.Instance.RecordingServers.Count - 1;
                _mountList.DataSource = Configuration.Instance.DriveMounts;

                if( Configuration.Instance.NumberOfCameras > 0 )
                {
                    foreach( var camera in Configuration.Instance.Cameras )
                    {
                        if( camera.Name == string.Empty )
                        {
                            // Gives an unnamed camera a title from its ID, so ID 3 becomes "Dome
                            // 3"; this also writes the name into the camera object.
                            camera.Name = string.Format("Dome {0}" , camera.ID );
                        }

                        // Each call inserts the tab ahead of the add tab, so cameras keep their
                        // configuration order.
                        AddCamera( camera.Name , camera );
                    }
                }

                foreach( var camera in _cameras )
                {
                    // Runs once all tabs exist; every later add or delete of a server repeats this
                    // update.
                    camera.RecordingServerCount = Configuration.Instance.RecordingServers.Count;
                }
            }
            catch( System.Exception ex )
            {
                RecordingServerBase.Resource.Logger.Add("ConfigEditorForm" , "ConfigEditorForm(string configPath)" , ex.ToString() , LogLevelType.Error );
                _okButton.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps a camera tab's title in step with the name typed in its control. An empty name
        /// shows as "undefined", the same title a new camera starts with.
        /// </summary>
        private void CameraControlOnNameChanged( object sender , MessageEventArgs e )
        {
            var configControl = sender as CameraConfigControl;
            var tabPage = configControl.Parent as System.Windows.Forms.TabPage;
            if( tabPage != null )
            {
                string newTabText = string.Empty;
                if( e.Message == string.Empty )
                {
                    newTabText = "undefined";
                }
                else
                {
                    newTabText = e.Message;
                }
                tabPage.Text = newTabText;
            }
        }

        /// <summary>
        /// Ok button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButtonClick(object sender, EventArgs e)
        {
            try
            {
                if ( IsValidIP( _serverIPBox.Text ) )
                {
                    // IsValidIP has already matched a dotted quad, so Parse gets a well-formed
                    // address.
                    Configuration.Instance.RemoteServerIP = IPAddress.Parse( _serverIPBox.Text );
                }
                else
                {
                    Configuration.Instance.RemoteServerIP = null;
                }
                // The boxes keep zero decimal places and ranges that fit in int, so these casts
                // keep the value.
                Configuration.Instance.ListeningPort = (int)_portBox.Value;
                Configuration.Instance.CameraIDOffset = (int)_cameraIDOffsetBox.Value;
                Configuration.Instance.ShowCameraIndex = _showCameraIndexBox.SelectedIndex;
                Configuration.Instance.RecordingPath = _recordingPathBox.Text;
                Configuration.Instance.NoSignalImagePath = _noSignalImageBox.Text;
                Configuration.Instance.HeightPercentage3Camers = (int)_height3CamsBox.Value;
                Configuration.Instance.HeightPercentage5Camers = (int)_height5CamsBox.Value;
                Configuration.Instance.AutoSendErrorReport = _autoErrorReportMailBox.Checked;

                // Save changes to selected recording server and drive mount data
                RecordingServerListSelectedIndexChanged( null , null );
                MountListSelectedIndexChanged( null , null );

                // Must come before Save so each camera control's edits reach the file.
                foreach( var camera in _cameras )
                {
                    camera.SaveCameraValues();
                }
                // Save runs before DialogResult is set, so if anything above throws, the catch
                // logs it, the dialog stays open and the file is not written; a failed Save, which
                // logs its own error, keeps the dialog open too.
                if( !Configuration.Instance.Save( _configPath ) )
                {
                    return;
                }
                // Reached only after a successful save, so Cancel or the close button leave the
                // file untouched.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch( System.Exception ex )
            {
                RecordingServerBase.Resource.Logger.Add("ConfigEditorForm" , "OkButtonClick(object sender, EventArgs e)" , ex.ToString() , LogLevelType.Error );
            }
        }

        /// <summary>
        /// IP validation regexp
        /// </summary>
        private bool IsValidIP(string addr)
        {
            return ( addr != string.Empty && new Regex(@"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$").IsMatch(addr) );
        }

        /// <summary>
        /// Uses the enum member's name as the item text to look for.
        /// </summary>
        private int GetIndexByEnum( Enum value , ComboBox.ObjectCollection items , int defaultIndex )
        {
            return GetIndexByName( value.ToString() , items , defaultIndex );
        }

        /// <summary>
        /// Case-insensitive linear search over the item texts that skips items that are not
        /// strings; the first match wins. For example, "unc" finds "UNC" at 0, and a name with no
        /// match returns defaultIndex.
        /// </summary>
        private int GetIndexByName( string name , ComboBox.ObjectCollection items , int defaultIndex )
        {
            name = name.ToLower();
            for( int i = 0; i < items.Count; i++ )
            {
                if( items[ i ] is string )
                {
                    string text = ( items[ i ] as string ).ToLower();
                    if( text == name )
                    {
                        return i;
                    }
                }
            }

            return defaultIndex;
        }

        /// <summary>
        /// Path selection browser
        /// </summary>
        private void RecordingPathButtonClick(object sender, EventArgs e)
        {
            VistaFolderBrowserDialog fbd = new VistaFolderBrowserDialog();
            fbd.ShowNewFolderButton = true;

            var result = fbd.ShowDialog();
            // ShowDialog returns bool?, and only true replaces the path; Cancel leaves the text as
            // it was.
            if( result.GetValueOrDefault() && result.HasValue )
            {
                _recordingPathBox.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Image selection dialog
        /// </summary>
        private void NoSignalImageButtonClick( object sender, EventArgs e )
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
            string format = string.Empty;

            int defaultFile = 1; // Filter is 1 based
            int counter = 0;
            // Builds one "label (extensions)|extensions" filter pair per GDI+ encoder. format is
            // empty before the first pair and "|" between pairs.
            foreach( ImageCodecInfo i in info )
            {
                counter++;
                // Drops the first 8 characters of the codec name, then renames Codec to Files for
                // the label.
                string name = i.CodecName.Substring( 8 ).Replace( "Codec" , "Files" ).Trim();
                ofd.Filter = string.Format( "{0}{1}{2} ({3})|{3}" , ofd.Filter , format , name , i.FilenameExtension );
                format = "|";

                // counter is this pair's 1-based filter position, so the last encoder whose
                // extensions mention png becomes the preselected filter.
                if( i.FilenameExtension.ToLower().Contains("png") )
                {
                    defaultFile = counter;
                }
            }

            // "All Files" is always appended as the last filter.
            ofd.Filter = string.Format( "{0}{1}{2} ({3})|{3}" , ofd.Filter , format , "All Files" , "*.*" );
            ofd.DefaultExt = ".png";
            ofd.FilterIndex = defaultFile;

            if( ofd.ShowDialog() == DialogResult.OK )
            {
                _noSignalImageBox.Text = ofd.FileName;
            }
        }

        private void CameraAddButtonClick( object sender, EventArgs e )
        {
        }

        private void CameraListKeyDown( object sender, KeyEventArgs ev )
        {
        }

        private void RecodingServerAddButtonClick( object sender, EventArgs e )
        {
            // Text that is not an address adds no server.
            if( !IsValidIP( _recordingServerIP.Text ) )
            {
                return;
            }

            // The server is appended to the configuration before its fields are set. The camera
            // counts and the mount server range are then raised to match.
            var newServer = Configuration.Instance.AddRecordingServer();
            foreach( var camera in _cameras )
            {
                camera.RecordingServerCount = Configuration.Instance.RecordingServers.Count;
            }
            _mountServerBox.Maximum = Configuration.Instance.RecordingServers.Count - 1;

            newServer.IP = IPAddress.Parse( _recordingServerIP.Text );
            newServer.Port = ( int )_recordingServerPort.Value;

            // The editor held the new server's values, not an edit of the selected server, so the
            // rebind below must not write them into it.
            _lastActiveServer = null;

            // Refresh data list
            _recordingServerList.DataSource = null;
            // Setting null first makes the list re-read the items, so the new server and its text
            // appear.
            _recordingServerList.DataSource = Configuration.Instance.RecordingServers;
        }

        /// <summary>
        /// Writes the IP and port fields into the server they were loaded from, then loads the
        /// newly selected server. OkButtonClick calls it with nulls to commit the last edit.
        /// Example: with A shown and B clicked, A gets the field values, the index of B is
        /// restored, and that triggers the load of B's values.
        /// </summary>
        private void RecordingServerListSelectedIndexChanged( object sender, EventArgs e )
        {
            if( _lastActiveServer != null )
            {
                int tempIndex = _recordingServerList.SelectedIndex;
                bool bNeedRefresh = false;

                // Rebinding resets the selection and raises this handler again, so it is done only
                // when a value really changed.
                if( _lastActiveServer.IP.ToString() != _recordingServerIP.Text || _lastActiveServer.Port != ( int )_recordingServerPort.Value )
                {
                    bNeedRefresh = true;
                }

                _lastActiveServer.IP = IPAddress.Parse( _recordingServerIP.Text );
                _lastActiveServer.Port = ( int )_recordingServerPort.Value;

                if( bNeedRefresh )
                {
                    _recordingServerList.DataSource = null;
                    _recordingServerList.DataSource = Configuration.Instance.RecordingServers;
                }

                // Cleared before the index is restored, so any event raised by that assignment
                // takes the load branch instead of writing again.
                _lastActiveServer = null;
                _recordingServerList.SelectedIndex = tempIndex;
                // Restoring an unchanged index raises no event, so the loading branch runs here.
                if( _lastActiveServer == null )
                {
                    RecordingServerListSelectedIndexChanged( sender , e );
                }
            }
            else
            {
                if( _recordingServerList.SelectedIndex >= 0 )
                {
                    // The bound items are the configuration's server objects, so later write-backs
                    // change the configuration directly.
                    _lastActiveServer = ( _recordingServerList.SelectedItem as RecordingServerBase.RecordingServer );
                    if( _lastActiveServer == null )
                    {
                        return;
                    }

                    _recordingServerIP.Text = _lastActiveServer.IP.ToString();
                    _recordingServerPort.Value = _lastActiveServer.Port;
                }
                else
                {
                    // No selection: the next change has nothing to write back.
                    _lastActiveServer = null;
                }
            }
        }

        private void RecordingServerListKeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Delete )
            {
                if( MessageBox.Show( "Delete recording server?" , "Delete" , MessageBoxButtons.OKCancel , MessageBoxIcon.Question ) == DialogResult.OK )
                {
                    // Removes the server at the selected list position, then rebinds and lowers
                    // every camera count and the mount server range to match.
                    Configuration.Instance.RemoveRecordingServer( _recordingServerList.SelectedIndex );
                    _recordingServerList.DataSource = null;
                    _recordingServerList.DataSource = Configuration.Instance.RecordingServers;
                    foreach( var camera in _cameras )
                    {
                        camera.RecordingServerCount = Configuration.Instance.RecordingServers.Count;
                    }
                    _mountServerBox.Maximum = Configuration.Instance.RecordingServers.Count - 1;
                }
            }
        }

        private void AddDriveMountButtonClick( object sender, EventArgs e )
        {
            // The new mount takes whatever the fields hold now. Selecting it below runs
            // MountListSelectedIndexChanged, which loads it back into the fields.
            var newMount = Configuration.Instance.AddDriveMount();
            DriveMountFromGUI( newMount );

            _mountList.DataSource = null;
            _mountList.DataSource = Configuration.Instance.DriveMounts;
            // Count - 1 is the new mount, which is appended last.
            _mountList.SelectedIndex = _mountList.Items.Count - 1;
        }


        /// <summary>
        /// Same write-back-then-load scheme as the server handler. Edits are detected through
        /// DriveMount.Equals, and the mount is written and the list rebound only when something
        /// differs.
        /// </summary>
        private void MountListSelectedIndexChanged( object sender, EventArgs e )
        {
            if( _lastActiveDrive != null && _mountList.SelectedIndex >= 0 )
            {
                int tempIndex = _mountList.SelectedIndex;

                // A scratch mount filled from the fields lets Equals compare every field at once.
                DriveMount tempDriveMount = new DriveMount();
                DriveMountFromGUI( tempDriveMount );

                if( !_lastActiveDrive.Equals( tempDriveMount ) )
                {
                    DriveMountFromGUI( _lastActiveDrive );
                    _mountList.DataSource = null;
                    _mountList.DataSource = Configuration.Instance.DriveMounts;
                }

                // Cleared before the index is restored. The load step below then runs in every
                // case, whether or not the restore raised an event.
                _lastActiveDrive = null;
                _mountList.SelectedIndex = tempIndex;
            }

            if( _mountList.SelectedIndex >= 0 )
            {
                _lastActiveDrive = ( _mountList.SelectedItem as DriveMount );
                if( _lastActiveDrive == null )
                {
                    return;
                }
                GUIFromDriveMount( _lastActiveDrive );
            }
            else
            {
                _lastActiveDrive = null;
            }
        }


        /// <summary>
        /// Copies every mount field from the controls. Only the first character of the drive letter
        /// is kept, and empty text falls back to 'S'. The blank first drive item is a space, not an
        /// empty string, so choosing it stores ' '.
        /// </summary>
        private void DriveMountFromGUI( DriveMount drive )
        {
            drive.Path = _mountPath.Text;
            drive.Domain = _mountDomain.Text;
            drive.Username = _mountUsername.Text;
            drive.Password = _mountPassword.Text;
            if( _mountDriveLetter.Text != string.Empty )
            {
                drive.DriveLetter = _mountDriveLetter.Text[ 0 ];
            }
            else
            {
                drive.DriveLetter = 'S';
            }

            drive.MountTypeName = _mountTypeCombo.Text;
            // Zero-based index of a recording server, matching the box range set from the server
            // count.
            drive.RecordingServerID = ( int )_mountServerBox.Value;
        }


        /// <summary>
        /// Reverse of DriveMountFromGUI. An unknown type name selects item 1, "Drive", and an
        /// unknown letter selects item 0, the blank; a stored ' ' matches that blank item.
        /// </summary>
        private void GUIFromDriveMount( DriveMount drive )
        {
            _mountPath.Text = drive.Path;
            _mountDomain.Text = drive.Domain;
            _mountUsername.Text = drive.Username;
            _mountPassword.Text = drive.Password;
            _mountTypeCombo.SelectedIndex = GetIndexByName( drive.MountTypeName , _mountTypeCombo.Items , 1 );
            _mountDriveLetter.SelectedIndex = GetIndexByName( drive.DriveLetter.ToString() , _mountDriveLetter.Items , 0 );
            // NumericUpDown throws ArgumentOutOfRangeException for a Value outside
            // Minimum..Maximum, so an ID of a server that is gone shows as the highest one left,
            // as the camera boxes do.
            _mountServerBox.Value = Math.Min( drive.RecordingServerID , _mountServerBox.Maximum );
        }

        private void MountListKeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Delete )
            {
                if( MessageBox.Show( "Delete drive mount?" , "Delete" , MessageBoxButtons.OKCancel , MessageBoxIcon.Question ) == DialogResult.OK )
                {
                    // Removes the mount at the selected position. Afterwards the first remaining
                    // mount is selected, if any remain.
                    Configuration.Instance.RemoveDriveMount( _mountList.SelectedIndex );
                    _mountList.DataSource = null;
                    _mountList.DataSource = Configuration.Instance.DriveMounts;
                    if( _mountList.Items.Count > 0 )
                    {
                        _mountList.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to MouseDown. Finds the tab header under the cursor. A click on the add tab
        /// creates a camera, and a click in the 16-pixel strip that starts 6 pixels inside a camera
        /// tab's left edge asks to remove that camera.
        /// </summary>
        private void CameraTabMouseClick( object sender, MouseEventArgs e )
        {
            if( e.Button != System.Windows.Forms.MouseButtons.Left )
            {
                return;
            }

            // Uses the current cursor position, converted to the tab control's coordinates.
            var p = CameraTab.PointToClient( Control.MousePosition );

            for( int i = 0; i < CameraTab.TabPages.Count; i++ )
            {
                var tabRect = CameraTab.GetTabRect( i );
                if( tabRect.Contains( p ) == true )
                {
                    if( CameraTab.TabPages[ i ] == _addTabPage )
                    {
                        // The camera is added to the configuration at once and marked as shown;
                        // its tab reads "undefined" until a name is typed.
                        var camera = Configuration.Instance.AddCamera();
                        camera.Show = true;
                        AddCamera( "undefined" , camera );
                        // Clears the selection first: the new tab took the add tab's index, and
                        // setting an unchanged index does not show the new page.
                        CameraTab.SelectedIndex = -1;
                        // Count - 2 is the new camera's tab, because the add tab is always last.
                        CameraTab.SelectedIndex = CameraTab.TabPages.Count - 2;
                        return;
                    }
                    else
                    {
                        Rectangle r = new Rectangle( tabRect.Left + 6 , tabRect.Y , 16 , tabRect.Height );
                        if( r.Contains( p ) )
                        {
                            // Index i is a camera tab here, because a click on the add tab returns
                            // above.
                            RemoveCameraAt( i , true );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tab that holds a new CameraConfigControl for the camera and records the control
        /// in _cameras. It then removes and re-adds _addTabPage so the add tab always stays last.
        /// ImageIndex 1 is the image keyed Delete.bmp in _tabImages.
        /// </summary>
        private void AddCamera( string title , Camera camera )
        {
            System.Windows.Forms.TabPage dynamicTabPage = new System.Windows.Forms.TabPage();
            dynamicTabPage.Text = title;
            dynamicTabPage.ImageIndex = 1;
            var cameraControl = new CameraConfigControl( camera );
            cameraControl.Dock = DockStyle.Fill;
            // Name edits in the control retitle this tab through CameraControlOnNameChanged.
            cameraControl.OnNameChanged += CameraControlOnNameChanged;

            dynamicTabPage.Controls.Add( cameraControl );
            _cameras.Add( cameraControl );

            CameraTab.TabPages.Add( dynamicTabPage );
            CameraTab.TabPages.Remove( _addTabPage );
            CameraTab.TabPages.Add( _addTabPage );
        }

        private void RemoveCameraAt( int index , bool ask )
        {
            // Count - 1 leaves out the trailing add tab, so only camera tabs can be removed.
            if( index < 0 || index >= CameraTab.TabPages.Count-1 )
            {
                return;
            }

            if( ask )
            {
                var result = MessageBox.Show( this , "Are you sure you want to delete this camera?" , "Warning" , MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
                if( result != DialogResult.Yes )
                {
                    return;
                }
            }

            CameraConfigControl cameraControl = null;

            var tabPageControl = CameraTab.TabPages[ index ];
            // Finds the camera control on the page; a page without one is left in place.
            foreach( var control in tabPageControl.Controls )
            {
                if( control is CameraConfigControl )
                {
                    cameraControl = ( control as CameraConfigControl );
                    break;
                }
            }

            if( cameraControl != null )
            {
                CameraTab.TabPages.Remove( tabPageControl );

                // Selects the tab to the left, or the first tab when index 0 was removed. For
                // example, removing index 2 selects 1.
                CameraTab.SelectedIndex = index - 1 < 0 ? 0 : index - 1;

                // Removes the camera from the configuration by its ID, then drops its control from
                // _cameras.
                Configuration.Instance.RemoveCamera( cameraControl.Camera.ID );
                _cameras.Remove( cameraControl );
            }
        }
    }
}
